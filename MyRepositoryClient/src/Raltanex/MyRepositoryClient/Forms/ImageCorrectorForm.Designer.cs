using System.ComponentModel;
using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    partial class ImageCorrectorForm
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImageCorrectorForm));
            lblCount = new Label();
            lblSize = new Label();
            numWidth = new NumericUpDown();
            numHeight = new NumericUpDown();
            btnResize = new Button();
            cmbRotateFlip = new ComboBox();
            btnRotateFlip = new Button();
            lblBrightness = new Label();
            numBrightness = new NumericUpDown();
            lblContrast = new Label();
            numContrast = new NumericUpDown();
            lblIntensity = new Label();
            numIntensity = new NumericUpDown();
            btnColor = new Button();
            btnClose = new Button();
            SuspendLayout();
            resources.ApplyResources(lblCount, "lblCount");
            lblCount.AutoSize = true;
            resources.ApplyResources(lblSize, "lblSize");
            lblSize.AutoSize = true;
            resources.ApplyResources(numWidth, "numWidth");
            numWidth.Maximum = 20000;
            numWidth.Minimum = 1;
            numWidth.Value = 800;
            resources.ApplyResources(numHeight, "numHeight");
            numHeight.Maximum = 20000;
            numHeight.Minimum = 1;
            numHeight.Value = 600;
            resources.ApplyResources(btnResize, "btnResize");
            btnResize.Click += btnResize_Click;
            resources.ApplyResources(cmbRotateFlip, "cmbRotateFlip");
            cmbRotateFlip.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(btnRotateFlip, "btnRotateFlip");
            btnRotateFlip.Click += btnRotateFlip_Click;
            resources.ApplyResources(lblBrightness, "lblBrightness");
            lblBrightness.AutoSize = true;
            resources.ApplyResources(numBrightness, "numBrightness");
            numBrightness.DecimalPlaces = 2;
            numBrightness.Increment = 0.05M;
            numBrightness.Maximum = 1;
            numBrightness.Minimum = -1;
            resources.ApplyResources(lblContrast, "lblContrast");
            lblContrast.AutoSize = true;
            resources.ApplyResources(numContrast, "numContrast");
            numContrast.DecimalPlaces = 2;
            numContrast.Increment = 0.05M;
            numContrast.Maximum = 2;
            numContrast.Value = 1;
            resources.ApplyResources(lblIntensity, "lblIntensity");
            lblIntensity.AutoSize = true;
            resources.ApplyResources(numIntensity, "numIntensity");
            numIntensity.DecimalPlaces = 2;
            numIntensity.Increment = 0.05M;
            numIntensity.Maximum = 2;
            numIntensity.Value = 1;
            resources.ApplyResources(btnColor, "btnColor");
            btnColor.Click += btnColor_Click;
            resources.ApplyResources(btnClose, "btnClose");
            btnClose.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this, "$this");
            CancelButton = btnClose;
            Controls.Add(lblCount);
            Controls.Add(lblSize);
            Controls.Add(numWidth);
            Controls.Add(numHeight);
            Controls.Add(btnResize);
            Controls.Add(cmbRotateFlip);
            Controls.Add(btnRotateFlip);
            Controls.Add(lblBrightness);
            Controls.Add(numBrightness);
            Controls.Add(lblContrast);
            Controls.Add(numContrast);
            Controls.Add(lblIntensity);
            Controls.Add(numIntensity);
            Controls.Add(btnColor);
            Controls.Add(btnClose);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ImageCorrectorForm";
            ShowInTaskbar = false;
            ResumeLayout(false);
            PerformLayout();
        }

        private Label lblCount;
        private Label lblSize;
        private NumericUpDown numWidth;
        private NumericUpDown numHeight;
        private Button btnResize;
        private ComboBox cmbRotateFlip;
        private Button btnRotateFlip;
        private Label lblBrightness;
        private NumericUpDown numBrightness;
        private Label lblContrast;
        private NumericUpDown numContrast;
        private Label lblIntensity;
        private NumericUpDown numIntensity;
        private Button btnColor;
        private Button btnClose;
    }
}
