using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Raltanex.Common.CBO;
using Raltanex.MyRepositoryClient.Properties;

namespace Raltanex.MyRepositoryClient.Controls
{
    /// <summary>
    /// Edits the custom property values of a member: one row per property (name and value), with a
    /// check box per row when ShowCheckBoxes is set, so that only the checked rows are written.
    /// </summary>
    public partial class CustomPropertiesUserControl : UserControl
    {
        private const int RowHeight = 28;

        private readonly List<Row> rows = new List<Row>();

        public CustomPropertiesUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Whether each row has a check box that decides if the row is written.
        /// </summary>
        public bool ShowCheckBoxes { get; set; }

        /// <summary>
        /// Checks the rows to be written, marks the invalid ones and tells whether all are valid.
        /// </summary>
        public bool ValidateAll()
        {
            bool allValid = true;
            foreach (Row row in rows)
            {
                string error = "";
                string value = row.Value.Text;
                double number;
                if (IsWritten(row) && value.Length > 0)
                {
                    if (row.Property.Type == TypeCode.Double && !double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                    {
                        error = string.Format(Resources.T075, row.Property.Name);
                    }
                    else if (!string.IsNullOrEmpty(row.Property.RegularExpression) && !Regex.IsMatch(value, row.Property.RegularExpression, row.Property.RegExOptions))
                    {
                        error = string.IsNullOrEmpty(row.Property.RegExErrorMessage) ? Resources.T040 : row.Property.RegExErrorMessage;
                    }
                }
                errorProvider.SetError(row.Value, error);
                allValid &= error.Length == 0;
            }
            return allValid;
        }

        /// <summary>
        /// Writes the rows to be written into the member: an empty value removes the property.
        /// </summary>
        public void SetProperties(AlbumMember albumMember)
        {
            foreach (Row row in rows)
            {
                string value = row.Value.Text;
                if (!IsWritten(row))
                {
                    continue;
                }
                if (value.Length == 0)
                {
                    albumMember.CustomProperties.Remove(row.Property.Id);
                }
                else if (row.Property.Type == TypeCode.Double)
                {
                    albumMember.CustomProperties[row.Property.Id] = double.Parse(value, NumberStyles.Float, CultureInfo.CurrentCulture);
                }
                else
                {
                    albumMember.CustomProperties[row.Property.Id] = value;
                }
            }
        }

        /// <summary>
        /// Builds one row per property with the member's value; no values when albumMember is null.
        /// </summary>
        public void LoadCustomProperties(List<CustomPropertyInfo> customProperties, AlbumMember albumMember)
        {
            SuspendLayout();
            Controls.Clear();
            rows.Clear();
            int y = 6;
            int x = ShowCheckBoxes ? 28 : 6;
            foreach (CustomPropertyInfo property in customProperties)
            {
                Row row = new Row { Property = property };
                row.Check = new CheckBox { Location = new System.Drawing.Point(6, y + 3), Size = new System.Drawing.Size(18, 18), Visible = ShowCheckBoxes };
                Label name = new Label { Text = property.Name, AutoEllipsis = true, Location = new System.Drawing.Point(x, y + 4), Size = new System.Drawing.Size(108, 18) };
                object value;
                row.Value = new TextBox
                {
                    Location = new System.Drawing.Point(x + 112, y),
                    Width = Math.Max(100, ClientSize.Width - x - 140),
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                    Text = albumMember != null && albumMember.CustomProperties.TryGetValue(property.Id, out value) ? Convert.ToString(value, CultureInfo.CurrentCulture) : ""
                };
                row.Value.TextChanged += delegate { row.Check.Checked = true; };
                Controls.AddRange(new Control[] { row.Check, name, row.Value });
                rows.Add(row);
                y += RowHeight;
            }
            ResumeLayout();
        }

        private bool IsWritten(Row row)
        {
            return !ShowCheckBoxes || row.Check.Checked;
        }

        /// <summary>
        /// The controls of one property.
        /// </summary>
        private class Row
        {
            public CustomPropertyInfo Property;
            public CheckBox Check;
            public TextBox Value;
        }
    }
}
