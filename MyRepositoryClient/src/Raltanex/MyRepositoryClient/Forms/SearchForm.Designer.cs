namespace Raltanex.MyRepositoryClient.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Raltanex.Common;
    using DirectShowLib;
    using Raltanex.MyRepositoryClient;
    using Raltanex.MyRepositoryData;
    using Raltanex.MyRepositoryNetwork;
    using Raltanex.Utils;
    using Raltanex.Utils.Exceptions;

    partial class SearchForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.rdBtnParameters = new System.Windows.Forms.RadioButton();
            this.rdBtnFullText = new System.Windows.Forms.RadioButton();
            this.gbFilterConditions = new System.Windows.Forms.GroupBox();
            this.rdBtnAND = new System.Windows.Forms.RadioButton();
            this.rdBtnOR = new System.Windows.Forms.RadioButton();
            this.btnAddCondition = new System.Windows.Forms.Button();
            this.searchConditionUserControl = new MyRepositoryClient.Controls.SearchConditionUserControl();
            this.chbCaseSensitive = new System.Windows.Forms.CheckBox();
            this.txbFullTextSearch = new System.Windows.Forms.TextBox();
            this.gbFilterConditions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Image = global::Raltanex.MyRepositoryClient.Properties.Resources.close;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // rdBtnParameters
            // 
            resources.ApplyResources(this.rdBtnParameters, "rdBtnParameters");
            this.rdBtnParameters.Name = "rdBtnParameters";
            this.rdBtnParameters.UseVisualStyleBackColor = true;
            this.rdBtnParameters.CheckedChanged += new System.EventHandler(this.rdBtnParameters_CheckedChanged);
            // 
            // rdBtnFullText
            // 
            resources.ApplyResources(this.rdBtnFullText, "rdBtnFullText");
            this.rdBtnFullText.Checked = true;
            this.rdBtnFullText.Name = "rdBtnFullText";
            this.rdBtnFullText.TabStop = true;
            this.rdBtnFullText.UseVisualStyleBackColor = true;
            this.rdBtnFullText.CheckedChanged += new System.EventHandler(this.rdBtnFullText_CheckedChanged);
            // 
            // gbFilterConditions
            // 
            resources.ApplyResources(this.gbFilterConditions, "gbFilterConditions");
            this.gbFilterConditions.Controls.Add(this.rdBtnAND);
            this.gbFilterConditions.Controls.Add(this.rdBtnOR);
            this.gbFilterConditions.Controls.Add(this.btnAddCondition);
            this.gbFilterConditions.Controls.Add(this.searchConditionUserControl);
            this.gbFilterConditions.Controls.Add(this.chbCaseSensitive);
            this.gbFilterConditions.Name = "gbFilterConditions";
            this.gbFilterConditions.TabStop = false;
            // 
            // rdBtnAND
            // 
            resources.ApplyResources(this.rdBtnAND, "rdBtnAND");
            this.rdBtnAND.Checked = true;
            this.rdBtnAND.Name = "rdBtnAND";
            this.rdBtnAND.TabStop = true;
            this.rdBtnAND.UseVisualStyleBackColor = true;
            // 
            // rdBtnOR
            // 
            resources.ApplyResources(this.rdBtnOR, "rdBtnOR");
            this.rdBtnOR.Name = "rdBtnOR";
            this.rdBtnOR.TabStop = true;
            this.rdBtnOR.UseVisualStyleBackColor = true;
            // 
            // btnAddCondition
            // 
            this.btnAddCondition.Image = global::Raltanex.MyRepositoryClient.Properties.Resources.Add;
            resources.ApplyResources(this.btnAddCondition, "btnAddCondition");
            this.btnAddCondition.Name = "btnAddCondition";
            this.btnAddCondition.UseVisualStyleBackColor = true;
            this.btnAddCondition.Click += new System.EventHandler(this.btnAddCondition_Click);
            // 
            // searchConditionUserControl
            // 
            resources.ApplyResources(this.searchConditionUserControl, "searchConditionUserControl");
            this.searchConditionUserControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.searchConditionUserControl.Name = "searchConditionUserControl";
            // 
            // chbCaseSensitive
            // 
            resources.ApplyResources(this.chbCaseSensitive, "chbCaseSensitive");
            this.chbCaseSensitive.Name = "chbCaseSensitive";
            this.chbCaseSensitive.UseVisualStyleBackColor = true;
            // 
            // txbFullTextSearch
            // 
            resources.ApplyResources(this.txbFullTextSearch, "txbFullTextSearch");
            this.txbFullTextSearch.Name = "txbFullTextSearch";
            // 
            // SearchForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnSearch;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.txbFullTextSearch);
            this.Controls.Add(this.gbFilterConditions);
            this.Controls.Add(this.rdBtnFullText);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.rdBtnParameters);
            this.MinimizeBox = false;
            this.Name = "SearchForm";
            this.Load += new System.EventHandler(this.SearchForm_Load);
            this.gbFilterConditions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.CheckBox chbCaseSensitive;
        private System.Windows.Forms.TextBox txbFullTextSearch;
        private System.Windows.Forms.GroupBox gbFilterConditions;
        private System.Windows.Forms.RadioButton rdBtnFullText;
        private System.Windows.Forms.RadioButton rdBtnParameters;
        private System.Windows.Forms.Button btnAddCondition;
        private Controls.SearchConditionUserControl searchConditionUserControl;
        private System.Windows.Forms.RadioButton rdBtnAND;
        private System.Windows.Forms.RadioButton rdBtnOR;
    }
}
