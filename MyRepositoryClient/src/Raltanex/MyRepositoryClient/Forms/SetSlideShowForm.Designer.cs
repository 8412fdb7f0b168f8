using System.ComponentModel;
using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    partial class SetSlideShowForm
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetSlideShowForm));
            lblSeconds = new Label();
            numSeconds = new NumericUpDown();
            grpOrder = new GroupBox();
            rbInOrder = new RadioButton();
            rbRandom = new RadioButton();
            chbDisabled = new CheckBox();
            btnOK = new Button();
            btnCancel = new Button();
            grpOrder.SuspendLayout();
            SuspendLayout();
            resources.ApplyResources(lblSeconds, "lblSeconds");
            lblSeconds.AutoSize = true;
            resources.ApplyResources(numSeconds, "numSeconds");
            numSeconds.Maximum = 3600;
            numSeconds.Minimum = 1;
            resources.ApplyResources(grpOrder, "grpOrder");
            grpOrder.Controls.Add(rbInOrder);
            grpOrder.Controls.Add(rbRandom);
            grpOrder.TabStop = false;
            resources.ApplyResources(rbInOrder, "rbInOrder");
            rbInOrder.AutoSize = true;
            resources.ApplyResources(rbRandom, "rbRandom");
            rbRandom.AutoSize = true;
            resources.ApplyResources(chbDisabled, "chbDisabled");
            chbDisabled.AutoSize = true;
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Click += btnOK_Click;
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this, "$this");
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.Add(lblSeconds);
            Controls.Add(numSeconds);
            Controls.Add(grpOrder);
            Controls.Add(chbDisabled);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SetSlideShowForm";
            ShowInTaskbar = false;
            VisibleChanged += SetSlideShowForm_VisibleChanged;
            grpOrder.ResumeLayout(false);
            grpOrder.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private Label lblSeconds;
        private NumericUpDown numSeconds;
        private GroupBox grpOrder;
        private RadioButton rbInOrder;
        private RadioButton rbRandom;
        private CheckBox chbDisabled;
        private Button btnOK;
        private Button btnCancel;
    }
}
