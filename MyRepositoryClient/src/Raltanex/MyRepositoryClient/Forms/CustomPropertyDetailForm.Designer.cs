namespace Raltanex.MyRepositoryClient.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Text;
    using System.Windows.Forms;
    using Raltanex.Common;
    using Raltanex.Common.CBO;
    using Raltanex.MyRepositoryClient;
    using Raltanex.Utils;


    partial class CustomPropertyDetailForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomPropertyDetailForm));
            this.gbAddNewCustomProperty = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label errorMessageLabel = new System.Windows.Forms.Label();
            this.txbRegExErrorMessage = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label expressionLabel = new System.Windows.Forms.Label();
            this.chLbRegExOptions = new System.Windows.Forms.CheckedListBox();
            this.txbRegEx = new System.Windows.Forms.TextBox();
            this.chbRegEx = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.rdTypeNumber = new System.Windows.Forms.RadioButton();
            this.rdTypeText = new System.Windows.Forms.RadioButton();
            System.Windows.Forms.Label typeLabel = new System.Windows.Forms.Label();
            this.txbName = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label nameLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label optionsLabel = new System.Windows.Forms.Label();
            this.gbAddNewCustomProperty.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorMessageLabel
            // 
            resources.ApplyResources(errorMessageLabel, "errorMessageLabel");
            errorMessageLabel.Name = "errorMessageLabel";
            // 
            // expressionLabel
            // 
            resources.ApplyResources(expressionLabel, "expressionLabel");
            expressionLabel.Name = "expressionLabel";
            // 
            // typeLabel
            // 
            resources.ApplyResources(typeLabel, "typeLabel");
            typeLabel.Name = "typeLabel";
            // 
            // nameLabel
            // 
            resources.ApplyResources(nameLabel, "nameLabel");
            nameLabel.Name = "nameLabel";
            // 
            // optionsLabel
            // 
            resources.ApplyResources(optionsLabel, "optionsLabel");
            optionsLabel.Name = "optionsLabel";
            // 
            // gbAddNewCustomProperty
            // 
            this.gbAddNewCustomProperty.Controls.Add(optionsLabel);
            this.gbAddNewCustomProperty.Controls.Add(errorMessageLabel);
            this.gbAddNewCustomProperty.Controls.Add(this.txbRegExErrorMessage);
            this.gbAddNewCustomProperty.Controls.Add(expressionLabel);
            this.gbAddNewCustomProperty.Controls.Add(this.chLbRegExOptions);
            this.gbAddNewCustomProperty.Controls.Add(this.txbRegEx);
            this.gbAddNewCustomProperty.Controls.Add(this.chbRegEx);
            this.gbAddNewCustomProperty.Controls.Add(this.btnSave);
            this.gbAddNewCustomProperty.Controls.Add(this.rdTypeNumber);
            this.gbAddNewCustomProperty.Controls.Add(this.rdTypeText);
            this.gbAddNewCustomProperty.Controls.Add(typeLabel);
            this.gbAddNewCustomProperty.Controls.Add(this.txbName);
            this.gbAddNewCustomProperty.Controls.Add(nameLabel);
            resources.ApplyResources(this.gbAddNewCustomProperty, "gbAddNewCustomProperty");
            this.gbAddNewCustomProperty.Name = "gbAddNewCustomProperty";
            this.gbAddNewCustomProperty.TabStop = false;
            // 
            // txbRegExErrorMessage
            // 
            resources.ApplyResources(this.txbRegExErrorMessage, "txbRegExErrorMessage");
            this.txbRegExErrorMessage.Name = "txbRegExErrorMessage";
            // 
            // chLbRegExOptions
            // 
            resources.ApplyResources(this.chLbRegExOptions, "chLbRegExOptions");
            this.chLbRegExOptions.FormattingEnabled = true;
            this.chLbRegExOptions.Items.AddRange(new object[] {
            resources.GetString("chLbRegExOptions.Items"),
            resources.GetString("chLbRegExOptions.Items1"),
            resources.GetString("chLbRegExOptions.Items2"),
            resources.GetString("chLbRegExOptions.Items3"),
            resources.GetString("chLbRegExOptions.Items4"),
            resources.GetString("chLbRegExOptions.Items5"),
            resources.GetString("chLbRegExOptions.Items6"),
            resources.GetString("chLbRegExOptions.Items7"),
            resources.GetString("chLbRegExOptions.Items8")});
            this.chLbRegExOptions.Name = "chLbRegExOptions";
            this.chLbRegExOptions.ThreeDCheckBoxes = true;
            // 
            // txbRegEx
            // 
            resources.ApplyResources(this.txbRegEx, "txbRegEx");
            this.txbRegEx.Name = "txbRegEx";
            // 
            // chbRegEx
            // 
            resources.ApplyResources(this.chbRegEx, "chbRegEx");
            this.chbRegEx.Name = "chbRegEx";
            this.chbRegEx.UseVisualStyleBackColor = true;
            this.chbRegEx.CheckedChanged += new System.EventHandler(this.chbRegEx_CheckedChanged);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // rdTypeNumber
            // 
            resources.ApplyResources(this.rdTypeNumber, "rdTypeNumber");
            this.rdTypeNumber.Name = "rdTypeNumber";
            this.rdTypeNumber.UseVisualStyleBackColor = true;
            // 
            // rdTypeText
            // 
            resources.ApplyResources(this.rdTypeText, "rdTypeText");
            this.rdTypeText.Checked = true;
            this.rdTypeText.Name = "rdTypeText";
            this.rdTypeText.TabStop = true;
            this.rdTypeText.UseVisualStyleBackColor = true;
            // 
            // txbName
            // 
            resources.ApplyResources(this.txbName, "txbName");
            this.txbName.Name = "txbName";
            // 
            // CustomPropertyDetailForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnSave;
            this.Controls.Add(this.gbAddNewCustomProperty);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomPropertyDetailForm";
            this.Load += new System.EventHandler(this.CustomPropertyDetailForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CustomPropertyDetailForm_KeyDown);
            this.gbAddNewCustomProperty.ResumeLayout(false);
            this.gbAddNewCustomProperty.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbAddNewCustomProperty;
        private System.Windows.Forms.TextBox txbRegExErrorMessage;
        private System.Windows.Forms.CheckedListBox chLbRegExOptions;
        private System.Windows.Forms.TextBox txbRegEx;
        private System.Windows.Forms.CheckBox chbRegEx;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.RadioButton rdTypeNumber;
        private System.Windows.Forms.RadioButton rdTypeText;
        private System.Windows.Forms.TextBox txbName;

        private CustomPropertyInfo _editedProp;
    }
}
