/*
 * Shows the repository's custom properties in a details list and reloads that list after each add,
 * edit or delete. LoadProperties asks the client logic to reload its properties, then refills the
 * list with one row per property (name, type label, regular expression) and keeps each property in
 * its row's Tag, where SelectedProperty reads it back. UpdateButtons runs after each reload and on
 * every selection change.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Raltanex.Common.CBO;
using Raltanex.Utils;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// Lists the custom properties of the repository, and adds, edits and deletes them.
    /// </summary>
    public partial class CustomPropertiesForm : BaseClientForm
    {
        private readonly ComponentResourceManager texts = new ComponentResourceManager(typeof(CustomPropertiesForm));

        public CustomPropertiesForm()
        {
            InitializeComponent();
            LoadProperties();
        }

        private CustomPropertyInfo SelectedProperty
        {
            // Null when no row is selected; otherwise the property that LoadProperties stored in
            // Tag, and with MultiSelect off there is at most one such row.
            get { return lvProperties.SelectedItems.Count == 0 ? null : (CustomPropertyInfo)lvProperties.SelectedItems[0].Tag; }
        }

        private void LoadProperties()
        {
            CurrentClientLogic.ReloadCustomProperties();
            lvProperties.Items.Clear();
            foreach (CustomPropertyInfo property in CurrentClientLogic.CustomProperties)
            {
                // Only TypeCode.Double gets the number label; every other type code shows the text
                // label.
                string type = texts.GetString(property.Type == TypeCode.Double ? "typeNumber" : "typeText");
                lvProperties.Items.Add(new ListViewItem(new[] { property.Name, type, property.RegularExpression })).Tag = property;
            }
            // Called directly because the refilled list has no selection, so edit and delete must
            // be worked out again.
            UpdateButtons(this, EventArgs.Empty);
        }

        private void UpdateButtons(object sender, EventArgs e)
        {
            btnAdd.Enabled = CurrentClientLogic.Connected;
            // Edit and delete need both a connection and a selected row; add needs only the
            // connection.
            btnEdit.Enabled = btnDelete.Enabled = btnAdd.Enabled && SelectedProperty != null;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (new CustomPropertyDetailForm().ShowDialog(this) == DialogResult.OK)
            {
                LoadProperties();
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // The Enabled check is needed because a double-click on the list also lands here, even
            // when disconnected or with nothing selected.
            if (btnEdit.Enabled && new CustomPropertyDetailForm(SelectedProperty).ShowDialog(this) == DialogResult.OK)
            {
                LoadProperties();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (MessageBoxUtils.WarningOkCancel(string.Format(Properties.Resources.T104, SelectedProperty.Name)) == DialogResult.OK)
            {
                CurrentClientLogic.RemoveCustomProperty(SelectedProperty);
                LoadProperties();
            }
        }
    }
}
