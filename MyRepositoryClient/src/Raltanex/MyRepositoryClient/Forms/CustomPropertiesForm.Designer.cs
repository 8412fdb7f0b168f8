using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Raltanex.MyRepositoryClient.Forms
{
    partial class CustomPropertiesForm
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomPropertiesForm));
            lvProperties = new ListView();
            chName = new ColumnHeader();
            chType = new ColumnHeader();
            chRegEx = new ColumnHeader();
            btnAdd = new Button();
            btnEdit = new Button();
            btnDelete = new Button();
            btnClose = new Button();
            SuspendLayout();

            resources.ApplyResources(lvProperties, "lvProperties");
            lvProperties.Columns.AddRange(new ColumnHeader[] { chName, chType, chRegEx });
            lvProperties.FullRowSelect = true;
            lvProperties.HideSelection = false;
            lvProperties.MultiSelect = false;
            lvProperties.Name = "lvProperties";
            lvProperties.View = View.Details;
            lvProperties.SelectedIndexChanged += new EventHandler(UpdateButtons);
            lvProperties.DoubleClick += new EventHandler(btnEdit_Click);

            resources.ApplyResources(chName, "chName");
            chName.Width = 150;
            resources.ApplyResources(chType, "chType");
            chType.Width = 70;
            resources.ApplyResources(chRegEx, "chRegEx");
            chRegEx.Width = 230;

            resources.ApplyResources(btnAdd, "btnAdd");
            btnAdd.Name = "btnAdd";
            btnAdd.Click += new EventHandler(btnAdd_Click);

            resources.ApplyResources(btnEdit, "btnEdit");
            btnEdit.Name = "btnEdit";
            btnEdit.Click += new EventHandler(btnEdit_Click);

            resources.ApplyResources(btnDelete, "btnDelete");
            btnDelete.Name = "btnDelete";
            btnDelete.Click += new EventHandler(btnDelete_Click);

            resources.ApplyResources(btnClose, "btnClose");
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Name = "btnClose";

            resources.ApplyResources(this, "$this");
            CancelButton = btnClose;
            Controls.Add(lvProperties);
            Controls.Add(btnAdd);
            Controls.Add(btnEdit);
            Controls.Add(btnDelete);
            Controls.Add(btnClose);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CustomPropertiesForm";
            ResumeLayout(false);
        }

        private ListView lvProperties;
        private ColumnHeader chName;
        private ColumnHeader chType;
        private ColumnHeader chRegEx;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDelete;
        private Button btnClose;
    }
}
