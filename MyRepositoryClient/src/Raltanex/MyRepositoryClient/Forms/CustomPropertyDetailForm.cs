/*
 * A dialog that creates a new custom property or edits an existing one: a name, a text or number
 * type, and an optional regular expression with its options and error message. The constructor
 * that is used sets the mode. Load fills the option list and, when editing, copies the property
 * into the controls. Save checks the name and the pattern, passes a new CustomPropertyInfo to
 * CurrentClientLogic for insert or update, and closes with OK. Escape closes with Cancel.
 */
namespace Raltanex.MyRepositoryClient.Forms
{
    using System;
    using System.Windows.Forms;
    using Raltanex.Common;
    using Raltanex.Common.CBO;
    using Raltanex.MyRepositoryClient.Properties;
    using Raltanex.Utils;
    using System.Text.RegularExpressions;

    public partial class CustomPropertyDetailForm : BaseClientForm
    {
        /// <summary>
        /// Edit mode holds only when the property-taking constructor got a non-null object; passing
        /// null there gives add mode.
        /// </summary>
        public bool IsEditMode { get { return _editedProp != null; } }

        public CustomPropertyDetailForm()
        {
            InitializeComponent();
            btnSave.Text = Resources.T096; 
        }

        public CustomPropertyDetailForm(CustomPropertyInfo editedProp)
        {
            InitializeComponent();
            _editedProp = editedProp;
            btnSave.Text = Resources.T097;
        }

        private void CustomPropertyDetailForm_Load(object sender, EventArgs e)
        {
            // Clears the items the designer loaded from resources, so the list holds only the
            // eight pairs below. Each pair shows a flag's name and carries the flag itself, which
            // btnSave_Click reads back.
            chLbRegExOptions.Items.Clear();
            chLbRegExOptions.Items.Add(new GenericDuoCBO<string, RegexOptions>(RegexOptions.IgnoreCase.ToString(), RegexOptions.IgnoreCase));
            chLbRegExOptions.Items.Add(new GenericDuoCBO<string, RegexOptions>(RegexOptions.Multiline.ToString(), RegexOptions.Multiline));
            chLbRegExOptions.Items.Add(new GenericDuoCBO<string, RegexOptions>(RegexOptions.ExplicitCapture.ToString(), RegexOptions.ExplicitCapture));
            chLbRegExOptions.Items.Add(new GenericDuoCBO<string, RegexOptions>(RegexOptions.Singleline.ToString(), RegexOptions.Singleline));
            chLbRegExOptions.Items.Add(new GenericDuoCBO<string, RegexOptions>(RegexOptions.IgnorePatternWhitespace.ToString(), RegexOptions.IgnorePatternWhitespace));
            chLbRegExOptions.Items.Add(new GenericDuoCBO<string, RegexOptions>(RegexOptions.RightToLeft.ToString(), RegexOptions.RightToLeft));
            chLbRegExOptions.Items.Add(new GenericDuoCBO<string, RegexOptions>(RegexOptions.ECMAScript.ToString(), RegexOptions.ECMAScript));
            chLbRegExOptions.Items.Add(new GenericDuoCBO<string, RegexOptions>(RegexOptions.CultureInvariant.ToString(), RegexOptions.CultureInvariant));
            if (IsEditMode)
            {
                // The type radio buttons are disabled when editing, so an existing property keeps
                // its type; any type other than Double leaves the designer's default, text,
                // checked.
                rdTypeNumber.Checked = _editedProp.Type == TypeCode.Double;
                rdTypeNumber.Enabled = rdTypeText.Enabled = false;
                txbName.Text = _editedProp.Name;
                txbRegEx.Text = _editedProp.RegularExpression;
                txbRegExErrorMessage.Text = _editedProp.RegExErrorMessage;
                for (int i = 0; i < chLbRegExOptions.Items.Count; i++)
                {
                    RegexOptions opt = ((GenericDuoCBO<string, RegexOptions>)chLbRegExOptions.Items[i]).SecondObject;
                    // A box is checked when every bit of its flag is set in the stored options.
                    // For IgnoreCase | Singleline (1 | 16 = 17), IgnoreCase gives 1 & 17 = 1 and
                    // is checked, while Multiline gives 2 & 17 = 0 and is not.
                    if ((opt & _editedProp.RegExOptions) == opt)
                    {
                        chLbRegExOptions.SetItemChecked(i, true);
                    }
                }
                chbRegEx.Checked = !String.IsNullOrEmpty(txbRegEx.Text);
                // Called directly because setting Checked to the value it already has raises no
                // CheckedChanged, which would leave the expression controls' enabled state out of
                // step with the box.
                chbRegEx_CheckedChanged(this, null);
            }
        }

        //...............................................
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only a blank or whitespace-only name is rejected; the name is stored as typed,
            // without trimming.
            if (String.IsNullOrEmpty(txbName.Text.Trim()))
            {
                MessageBoxUtils.WarningOk(Resources.T043);
                return;
            }
            TypeCode type = TypeCode.String;
            RegexOptions opts = RegexOptions.None;
            String regEx = null;
            if(rdTypeNumber.Checked)
            {
                type = TypeCode.Double;
            }
            // With the box unchecked or the pattern empty, the property is saved with a null
            // expression and RegexOptions.None, though the error message text is saved either way.
            if (chbRegEx.Checked && !string.IsNullOrEmpty(txbRegEx.Text))
            {
                regEx = txbRegEx.Text;
                try
                {
                    foreach (GenericDuoCBO<string, RegexOptions> opt in chLbRegExOptions.CheckedItems)
                    {
                        // Checked flags are OR-ed together; IgnoreCase (1) and Multiline (2) give
                        // 3.
                        opts = opts | opt.SecondObject;
                    }
                    // Constructing the Regex only tests that the pattern and option combination
                    // are accepted, and the object is discarded; anything Regex rejects throws and
                    // is reported below, leaving the form open.
                    new Regex(regEx, opts);
                }
                catch (Exception ex)
                {
                    MessageBoxUtils.WarningOk(Resources.T042 + " " + ex.Message);
                    return;
                }
            }
            if (IsEditMode)
            {
                // The update sends a fresh object carrying the edited property's Id and TimeStamp
                // with the new field values; exceptions from CurrentClientLogic are not caught
                // here.
                CurrentClientLogic.UpdateCustomProperty(new CustomPropertyInfo()
                    {
                        Id = _editedProp.Id,
                        TimeStamp = _editedProp.TimeStamp,
                        Name = txbName.Text,
                        Type = type,
                        RegularExpression = regEx,
                        RegExOptions = opts,
                        RegExErrorMessage = txbRegExErrorMessage.Text
                    });
            }
            else
            {
                CurrentClientLogic.InsertCustomProperty(new CustomPropertyInfo()
                    {
                        Name = txbName.Text,
                        Type = type,
                        RegularExpression = regEx,
                        RegExOptions = opts,
                        RegExErrorMessage = txbRegExErrorMessage.Text
                    });
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        //.....................................................
        private void chbRegEx_CheckedChanged(object sender, EventArgs e)
        {
            // One checkbox enables or disables the expression, its options and its error message
            // together.
            txbRegExErrorMessage.Enabled = chLbRegExOptions.Enabled = txbRegEx.Enabled = chbRegEx.Checked;
        }

        //...............................................
        private void CustomPropertyDetailForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview, set in the designer, lets the form see keys before the focused control,
            // so Escape cancels from any field.
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    this.Close();
                    break;
                default:
                    break;
            }
        }
    }
}
