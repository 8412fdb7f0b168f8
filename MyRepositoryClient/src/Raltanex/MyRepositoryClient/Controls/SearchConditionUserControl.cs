/*
 * Builds a list of search-condition rows and turns them into criteria on an AlbumMemberSearcher.
 * Each row has a remove link, a property combo, an operator combo and a value control.
 * AddConditionsRow creates a row, lays out every row, then runs the property-change handler once
 * so the value editor and operator list fit the first property. That handler swaps the value
 * control by the property's TypeCode, and SetAlbumMemberSearcher casts it back by the same
 * TypeCode, so the two switches must stay in step. Rows left without a value are removed
 * afterwards, but at least one row always stays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Raltanex.MyRepositoryClient.Forms;
using Raltanex.Common.CBO;
using Raltanex.Utils;
using Raltanex.Common.Enums;
using Raltanex.Utils.Exceptions;
using Raltanex.MyRepositoryClient.Properties;
using Raltanex.MyRepositoryData;
using System.Globalization;

namespace Raltanex.MyRepositoryClient.Controls
{
    public class SearchConditionUserControl : UserControl
    {
        private IContainer components;
        private Label lblProperty;
        private Label lblOperator;
        private Label lblValue;

        /// <summary>
        /// Ordered rows; list order sets the vertical position of each row in LocateControls, and
        /// RemoveConditionRow never lets the count fall below one.
        /// </summary>
        private List<ConditioRow> conditionsControl = new List<ConditioRow>();

        /// <summary>
        /// Top-left of the first row, under the header labels; each following row sits 30 pixels
        /// lower, so the third row is at Y = 35 + 60 = 95.
        /// </summary>
        private Point startLocation = new Point(7, 35);
        /// <summary>
        /// Controller delle condizioni per la ricerca
        /// </summary>
        public SearchConditionUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nome della proprietà selezionata
        /// </summary>
        /// <param name="cbProperty"></param>
        /// <returns></returns>
        public string SelectedPropCaption(ComboBox cbProperty)
        {
            // Items must be GenericDuoCBO<string, object> as built in AddConditionsRow;
            // FirstObject is the shown caption, the enum description for integrated properties or
            // the Name for custom ones.
            return ((GenericDuoCBO<string, object>)cbProperty.SelectedItem).FirstObject;
        }

        /// <summary>
        /// INformazioni sulla proprietà selezionata
        /// </summary>
        /// <param name="cbProperty"></param>
        /// <returns></returns>
        public object SelectedProp(ComboBox cbProperty)
        {
            // SecondObject holds either an IntegratedPropertyEnum value or a CustomPropertyInfo.
            return ((GenericDuoCBO<string, object>)cbProperty.SelectedItem).SecondObject;
        }

        /// <summary>
        /// Tipo di proprietà selezionata
        /// </summary>
        /// <param name="cbProperty"></param>
        /// <returns></returns>
        public TypeCode SelectedPropType(ComboBox cbProperty)
        {
            // Custom properties carry their own TypeCode; any other item is treated as an
            // IntegratedPropertyEnum and typed by IntegratedPropertyHelper.
            if (SelectedProp(cbProperty) is CustomPropertyInfo)
                return ((CustomPropertyInfo)SelectedProp(cbProperty)).Type;
            return IntegratedPropertyHelper.GetType((IntegratedPropertyEnum)SelectedProp(cbProperty));
        }

        private void SearchConditionUserControl_Load(object sender, EventArgs e)
        {
            try
            {
                // The count check keeps a repeated Load from adding a second starting row.
                if (conditionsControl.Count == 0)
                    AddConditionsRow();
            }
            catch { /* Agevola il designer */}
        }

        public void AddConditionsRow()
        {
            LinkLabel btnMinus = new LinkLabel();
            btnMinus.Text = Resources.T085;
            btnMinus.Click += new EventHandler(btnMinus_Click);

            ComboBox cbProperty = new ComboBox();
            cbProperty.DropDownStyle = ComboBoxStyle.DropDownList;
            cbProperty.Size = new Size(333, 25);
            // EnumAsCollection pairs value then description, so the pair is swapped to put the
            // caption first, matching DisplayMember "FirstObject"; integrated properties come
            // first, custom properties after.
            var col = EnumDescriptor.EnumAsCollection<IntegratedPropertyEnum>().Select(ip => new GenericDuoCBO<string, object>(ip.SecondObject, ip.FirstObject)).ToList();
            col.AddRange(MyRepositoryClient.Forms.BaseClientForm.CurrentClientLogic.CustomProperties.Select(cp => new GenericDuoCBO<string, object>(cp.Name, cp)).ToList());
            cbProperty.DataSource = col;
            cbProperty.DisplayMember = "FirstObject";

            ComboBox cbOperator = new ComboBox();
            cbOperator.DropDownStyle = ComboBoxStyle.DropDownList;
            cbOperator.Size = new Size(190, 25);
            // ValueMember "FirstObject" makes SelectedValue the enum value, which
            // SetAlbumMemberSearcher casts to SearchOperatorEnum.
            cbOperator.DataSource = EnumDescriptor.EnumAsCollection<SearchOperatorEnum>();
            cbOperator.ValueMember = "FirstObject";
            cbOperator.DisplayMember = "SecondObject";

            // Placeholder only: the handler call at the end of this method disposes it and puts a
            // type-specific editor in its place.
            TextBox txtValue = new TextBox();
            txtValue.Size = new Size(200, 22);

            // The row must be in the list before LocateControls so its new controls get positions.
            conditionsControl.Add(new ConditioRow { PropCombo = cbProperty, OperatorCombo = cbOperator, ValueControl = txtValue, RemoveButton = btnMinus });

            LocateControls();

            // Tags link controls back to their row for btnMinus_Click and
            // cbProperty_SelectedIndexChanged.
            btnMinus.Tag = conditionsControl.Last();
            cbProperty.Tag = conditionsControl.Last();
            Controls.AddRange(new Control[] { cbProperty, cbOperator, txtValue, btnMinus });
            // Subscribing after Tag is set keeps the handler from running, during the DataSource
            // binding, with no row to read; the direct call below does the first setup instead.
            cbProperty.SelectedIndexChanged += new EventHandler(cbProperty_SelectedIndexChanged);

            ScrollToControl(txtValue);

            // Builds the value control and operator list for the initially selected property.
            cbProperty_SelectedIndexChanged(cbProperty, null);
        }

        private void RemoveConditionRow(ConditioRow condition)
        {
            // Unknown rows and the only remaining row are ignored, so the control always shows at
            // least one row.
            if (!conditionsControl.Contains(condition) || conditionsControl.Count == 1) return;

            conditionsControl.Remove(condition);

            // Controls leave the Controls collection before disposal so nothing disposed stays
            // displayed.
            Controls.Remove(condition.OperatorCombo);
            Controls.Remove(condition.PropCombo);
            Controls.Remove(condition.ValueControl);
            Controls.Remove(condition.RemoveButton);
            condition.OperatorCombo.Dispose();
            condition.PropCombo.Dispose();
            condition.ValueControl.Dispose();
            // The link may be the one whose Click removes the row, so it is disposed after that.
            BeginInvoke(new MethodInvoker(condition.RemoveButton.Dispose));
        }

        private void btnMinus_Click(object sender, EventArgs e)
        {
            // Tag was set to the owning row in AddConditionsRow.
            ConditioRow condition = (ConditioRow)((LinkLabel)sender).Tag;

            RemoveConditionRow(condition);

            // Moves the remaining rows up to close the gap.
            LocateControls();
        }

        /// <summary>
        /// Columns sit at offsets 0, 80, 425 and 660; the link is 2 pixels lower to line up with
        /// the combos. For the second row the property combo lands at (87, 65).
        /// </summary>
        private void LocateControls()
        {
            Point location = startLocation;
            foreach (var row in conditionsControl)
            {
                row.RemoveButton.Location = new Point(location.X, location.Y + 2);
                row.PropCombo.Location = new Point(location.X + 80, location.Y);
                row.OperatorCombo.Location = new Point(location.X + 425, location.Y);
                row.ValueControl.Location = new Point(location.X + 660, location.Y);
                location.Y += 30;
            }
        }

        /// <summary>
        /// Clears the searcher's criteria and rebuilds them from the rows. An unparsable double
        /// throws NoticeException after the clear and before any row is removed.
        /// </summary>
        public void SetAlbumMemberSearcher(AlbumMemberSearcher searcher)
        {
            object val = null;
            searcher.searchCriteria.Clear();
            // Rows cannot be removed while the foreach walks conditionsControl, so empty ones are
            // collected here.
            List<ConditioRow> toRemove = new List<ConditioRow>();
            foreach (var condition in conditionsControl)
            {
                val = null;
                switch (SelectedPropType(condition.PropCombo))
                {
                    // An unchecked box still yields false, whose text "False" is not empty, so
                    // Boolean rows are never dropped.
                    case TypeCode.Boolean:
                        val = ((CheckBox)condition.ValueControl).Checked;
                        break;
                    // Double properties use the default text box; empty text leaves val null and
                    // drops the row, and NumberStyles.Float accepts exponents, so "1e3" gives
                    // 1000.
                    case TypeCode.Double:
                        try
                        {
                            if (!string.IsNullOrEmpty(condition.ValueControl.Text))
                                val = double.Parse(condition.ValueControl.Text, NumberStyles.Float);
                        }
                        catch
                        {
                            throw new NoticeException(string.Format(Resources.T075, condition.PropCombo.SelectedValue));
                        }
                        break;
                    // Empty text gives an empty string, which the check below treats as no value.
                    case TypeCode.String:
                        val = condition.ValueControl.Text;
                        break;
                    // A DateTimePicker always has a value, so date rows are kept.
                    case TypeCode.DateTime:
                        val = ((DateTimePicker)condition.ValueControl).Value;
                        break;
                    case TypeCode.UInt16:
                        // For the user combo, SelectedValue is the user's Id through ValueMember
                        // "Id".
                        if (condition.ValueControl is ComboBox)
                            val = (UInt16)((ComboBox)condition.ValueControl).SelectedValue;
                        else
                            val = (UInt16)((NumericUpDown)condition.ValueControl).Value;
                        break;
                    case TypeCode.UInt32:
                        // The category combo gives the category Id; other UInt32 properties give
                        // the NumericUpDown decimal, cast explicitly.
                        if (condition.ValueControl is ComboBox)
                            val = (UInt32)((ComboBox)condition.ValueControl).SelectedValue;
                        else
                            val = (UInt32)((NumericUpDown)condition.ValueControl).Value;
                        break;
                    case TypeCode.Int16:
                        val = (Int16)((NumericUpDown)condition.ValueControl).Value;
                        break;
                    // These types leave val null, so their rows are always dropped.
                    case TypeCode.Int32:
                    case TypeCode.Decimal:
                    case TypeCode.Object:
                        break;
                }
                // Null or empty-text values drop the row; every other row becomes one criterion.
                if (val == null || string.IsNullOrEmpty(val.ToString()))
                    toRemove.Add(condition);
                else
                    searcher.AddCriterium(SelectedPropCaption(condition.PropCombo), SelectedProp(condition.PropCombo), val, (SearchOperatorEnum)condition.OperatorCombo.SelectedValue);
            }

            // RemoveConditionRow keeps the last row, so a single empty row stays on screen.
            foreach (var item in toRemove)
                RemoveConditionRow(item);

            toRemove.Clear();
            toRemove = null;

            LocateControls();
        }

        /// <summary>
        /// Cambiato il tipo di proprietà --> cambio la lista delgi operatori combinatori e il tipo di valore della ricerca
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbProperty_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender is the property combo, whose Tag holds its row.
            ConditioRow con = (ConditioRow)((Control)sender).Tag;
            var selectedProperty = ((GenericDuoCBO<string, object>)con.PropCombo.SelectedItem);
            // A fresh operator list each time; RemoveRange keeps only the leading operators in
            // enum order: one for Boolean, two for user and category combos, six for dates and
            // numbers, all for the text box.
            var ops = EnumDescriptor.EnumAsCollection<SearchOperatorEnum>();
            // The old editor and its value are discarded before the new one is built.
            Controls.Remove(con.ValueControl);
            con.ValueControl.Dispose();
            switch (SelectedPropType(con.PropCombo))
            {
                case TypeCode.Boolean:
                    CheckBox checkBox = new CheckBox();
                    con.ValueControl = checkBox;
                    ops.RemoveRange(1, ops.Count - 1);
                    break;
                case TypeCode.DateTime:
                    DateTimePicker datePicker = new DateTimePicker();
                    datePicker.Size = new Size(200, 22);
                    datePicker.Format = DateTimePickerFormat.Custom;
                    // The short date pattern plus time, for example "dd/MM/yyyy ; H:mm" under an
                    // Italian culture.
                    datePicker.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " ; H:mm";
                    con.ValueControl = datePicker;
                    ops.RemoveRange(6, ops.Count - 6);
                    break;
                case TypeCode.UInt16:
                    // Users are reloaded so the combo lists current users; UInt16 properties pick
                    // a user.
                    BaseClientForm.CurrentClientLogic.ReloadUsers();
                    List<UserItem> users = new List<UserItem>();
                    for (int i = 0; i < BaseClientForm.CurrentClientLogic.Users.Count; i++)
                        users.Add((UserItem)BaseClientForm.CurrentClientLogic.Users[i]);

                    ComboBox cbUsers = new ComboBox();
                    cbUsers.DropDownStyle = ComboBoxStyle.DropDownList;
                    cbUsers.Size = new Size(202, 24);

                    cbUsers.DataSource = users;
                    cbUsers.ValueMember = "Id";
                    cbUsers.DisplayMember = "FullName";

                    con.ValueControl = cbUsers;
                    ops.RemoveRange(2, ops.Count - 2);
                    break;
                case TypeCode.UInt32:
                    if (selectedProperty.SecondObject is int && (IntegratedPropertyEnum)selectedProperty.SecondObject == IntegratedPropertyEnum.Category)
                    {
                        // Refreshes client data before Categories is read into the combo.
                        BaseClientForm.CurrentClientLogic.ReloadCustomProperties();
                        List<CategoryItem> cats = new List<CategoryItem>();
                        for (int i = 0; i < BaseClientForm.CurrentClientLogic.Categories.Count; i++)
                            cats.Add((CategoryItem)BaseClientForm.CurrentClientLogic.Categories[i]);

                        ComboBox cbCategs = new ComboBox();
                        cbCategs.DropDownStyle = ComboBoxStyle.DropDownList;
                        cbCategs.Size = new Size(202, 24);
                        cbCategs.DataSource = cats;
                        cbCategs.ValueMember = "Id";
                        cbCategs.DisplayMember = "Name";

                        con.ValueControl = cbCategs;
                        ops.RemoveRange(2, ops.Count - 2);
                    }
                    else
                    {
                        NumericUpDown numUpDown1 = new NumericUpDown();
                        numUpDown1.Size = new Size(145, 22);
                        // 4294967295 is UInt32.MaxValue, so any UInt32 value fits.
                        numUpDown1.Maximum = 4294967295;
                        numUpDown1.Minimum = 0;
                        numUpDown1.DecimalPlaces = 0;
                        con.ValueControl = numUpDown1;
                        ops.RemoveRange(6, ops.Count - 6);
                    }
                    break;
                case TypeCode.Int16:
                    NumericUpDown numUpDown = new NumericUpDown();
                    numUpDown.Size = new Size(145, 22);
                    numUpDown.Maximum = Int16.MaxValue;
                    numUpDown.Minimum = Int16.MinValue;
                    numUpDown.DecimalPlaces = 0;
                    con.ValueControl = numUpDown;
                    ops.RemoveRange(6, ops.Count - 6);
                    break;
                // String, Double and other types get a plain text box with every operator.
                default:
                    TextBox txtBox = new TextBox();
                    txtBox.Size = new Size(200, 22);
                    con.ValueControl = txtBox;
                    break;
            }
            // Added first, then positioned with every other row by LocateControls.
            Controls.Add(con.ValueControl);

            LocateControls();

            // The operator list is bound last; the members are set again because a new DataSource
            // is assigned.
            con.OperatorCombo.DataSource = ops;
            con.OperatorCombo.ValueMember = "FirstObject";
            con.OperatorCombo.DisplayMember = "SecondObject";
        }

        protected override void Dispose(bool disposing)
        {
            // Only designer components are freed here; row controls are in Controls and go with
            // the base disposal.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Label texts and positions come from the resource file; the Load handler that adds the
        /// first row is hooked here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SearchConditionUserControl));
            lblProperty = new Label();
            lblOperator = new Label();
            lblValue = new Label();
            SuspendLayout();

            resources.ApplyResources(lblProperty, "lblProperty");
            lblProperty.Name = "lblProperty";

            resources.ApplyResources(lblOperator, "lblOperator");
            lblOperator.Name = "lblOperator";

            resources.ApplyResources(lblValue, "lblValue");
            lblValue.Name = "lblValue";

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lblValue);
            Controls.Add(lblOperator);
            Controls.Add(lblProperty);
            Name = "SearchConditionUserControl";
            Load += new EventHandler(SearchConditionUserControl_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// Holds the four controls of one row; ValueControl is replaced by the property handler, so its
    /// concrete type depends on the chosen property.
    /// </summary>
    public class ConditioRow
    {
        public ComboBox PropCombo { get; set; }

        public ComboBox OperatorCombo { get; set; }

        public Control ValueControl { get; set; }

        public LinkLabel RemoveButton { get; set; }
    }
}
