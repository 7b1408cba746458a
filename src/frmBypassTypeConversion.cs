/*
 * A modal dialog for editing the list of fully qualified type names in TorbeLio._omitTypes. The
 * constructor loads the list into a sorted, single-select ListView. Add and Delete change only the
 * ListView. OK checks each entry and, only if all of them pass, writes the list back and closes
 * with DialogResult.OK. Cancel leaves the stored list as it was.
 */
#region  USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

internal class frmBypassTypeConversion : FormBase
{
    #region  MEMBER DATA

    private IContainer components;
    private Button cmdCancel;
    private Button cmdOK;
    private Panel panel1;
    private Button cmdDeleteType;
    private Button cmdAddType;
    private ListView lsvOmitTypes;
    private ColumnHeader clmMember;
    private Label lblBypass;

    #endregion

    #region  CONSTRUCTORS

    public frmBypassTypeConversion()
    {
        InitializeComponent();

        Text = "Omit Types from Conversion";

        // Fits the single column to 95% of the list width, replacing the 160 set by the designer.
        lsvOmitTypes.Columns[0].Width = (int) (lsvOmitTypes.Width*0.95);

        foreach (var typeName in TorbeLio._omitTypes)
        {
            var item = new ListViewItem(typeName);
            lsvOmitTypes.Items.Add(item);
        }

        // Nothing is selected yet, so Delete starts disabled; the SelectedIndexChanged handler
        // turns it on.
        cmdDeleteType.Enabled = false;
    }

    #endregion

    #region  EVENT HANDLERS

    private void _cmdAddType_Click(object sender, EventArgs e)
    {
        var existingTypes = new List<string>();

        foreach (ListViewItem existingItem in lsvOmitTypes.Items)
        {
            existingTypes.Add(existingItem.Text);
        }

        // The current entries are passed so the add dialog can compare against them. Only an OK
        // result appends the entered text, and the ListView's ascending sort places it.
        using (var frmAddTypeWindow = new frmAddStatement("Add Type to Omit", "Fully qualified type", existingTypes, true))
        {
            if (frmAddTypeWindow.ShowDialog(this) == DialogResult.OK)
                lsvOmitTypes.Items.Add(new ListViewItem(frmAddTypeWindow._enteredText));
        }
    }

    private void _cmdDeleteType_Click(object sender, EventArgs e)
    {
        if (lsvOmitTypes.SelectedItems.Count == 1)
        {
            // MultiSelect is false, so SelectedIndices[0] is the only selection; the button is
            // then disabled because the selection is gone.
            lsvOmitTypes.Items.RemoveAt(lsvOmitTypes.SelectedIndices[0]);

            cmdDeleteType.Enabled = false;
        }
    }

    private void _lsvOmitTypes_SelectedIndexChanged(object sender, EventArgs e)
    {
        cmdDeleteType.Enabled = lsvOmitTypes.SelectedItems.Count == 1;
    }

    private void _cmdOK_Click(object sender, EventArgs e)
    {
        var omitTypes = new List<string>();

        for (var index = 0; index < lsvOmitTypes.Items.Count; index++)
        {
            var omitType = lsvOmitTypes.Items[index].Text;

            // The first entry that fails stops the method, so the dialog stays open and
            // TorbeLio._omitTypes is unchanged. The checks run in order: identifier format, then
            // target keyword, then source keyword.
            if (!ConversionTypeStrings.IsIdentifierFormat(omitType))
            {
                MessagePromptWithNeverShowOption.Show(this, "The term '" + omitType + "' does not have identifier format.");
                return;
            }

            if (LanguageKeywordUtil._isTargetLanguageKeyword(omitType))
            {
                MessagePromptWithNeverShowOption.Show(this, "The term '" + omitType + "' is a " +
                                                            App.TargetLanguageString + " language keyword.");
                return;
            }

            if (LanguageKeywordUtil._isSourceLanguageKeyword(omitType))
            {
                MessagePromptWithNeverShowOption.Show(this, "The term '" + omitType + "' is a " +
                                                            App.SourceLanguageString + " language keyword.");
                return;
            }

            omitTypes.Add(omitType);
        }

        TorbeLio._omitTypes = omitTypes;

        // cmdOK has no DialogResult of its own, unlike cmdCancel, so it is set here before
        // closing.
        DialogResult = DialogResult.OK;

        Close();
    }

    private void _cmdCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    #endregion

    #region  NON-EVENT METHODS

    protected override void OnHelpButtonClicked(CancelEventArgs e)
    {
        base.OnHelpButtonClicked(e);
        HelpDocument.ShowHelp("bypass-type-conversion");
        // Cancelling the event stops the default help handling after the help page is shown.
        e.Cancel = true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    #endregion

    #region  WINDOWS FORM DESIGNER GENERATED CODE

    private void InitializeComponent()
    {
        cmdCancel = new System.Windows.Forms.Button();
        cmdOK = new System.Windows.Forms.Button();
        panel1 = new System.Windows.Forms.Panel();
        cmdDeleteType = new System.Windows.Forms.Button();
        cmdAddType = new System.Windows.Forms.Button();
        lsvOmitTypes = new System.Windows.Forms.ListView();
        clmMember = new System.Windows.Forms.ColumnHeader();
        lblBypass = new System.Windows.Forms.Label();
        panel1.SuspendLayout();
        SuspendLayout();
        // 
        // cmdCancel
        // 
        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(525, 318);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(90, 32);
        cmdCancel.TabIndex = 5;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new System.EventHandler(_cmdCancel_Click);
        // 
        // cmdOK
        // 
        cmdOK.Location = new System.Drawing.Point(430, 318);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(90, 32);
        cmdOK.TabIndex = 4;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new System.EventHandler(_cmdOK_Click);
        // 
        // panel1
        // 
        panel1.BackColor = System.Drawing.SystemColors.Window;
        panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        panel1.Controls.Add(cmdDeleteType);
        panel1.Controls.Add(cmdAddType);
        panel1.Controls.Add(lsvOmitTypes);
        panel1.Controls.Add(lblBypass);
        panel1.Location = new System.Drawing.Point(15, 15);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(600, 292);
        panel1.TabIndex = 0;
        // 
        // cmdDeleteType
        // 
        cmdDeleteType.Location = new System.Drawing.Point(107, 249);
        cmdDeleteType.Name = "cmdDeleteType";
        cmdDeleteType.Size = new System.Drawing.Size(90, 32);
        cmdDeleteType.TabIndex = 7;
        cmdDeleteType.Text = "&Delete";
        cmdDeleteType.UseVisualStyleBackColor = true;
        cmdDeleteType.Click += new System.EventHandler(_cmdDeleteType_Click);
        // 
        // cmdAddType
        // 
        cmdAddType.Location = new System.Drawing.Point(12, 249);
        cmdAddType.Name = "cmdAddType";
        cmdAddType.Size = new System.Drawing.Size(90, 32);
        cmdAddType.TabIndex = 6;
        cmdAddType.Text = "&Add...";
        cmdAddType.UseVisualStyleBackColor = true;
        cmdAddType.Click += new System.EventHandler(_cmdAddType_Click);
        // 
        // lsvOmitTypes
        // 
        lsvOmitTypes.Activation = System.Windows.Forms.ItemActivation.OneClick;
        lsvOmitTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { clmMember });
        lsvOmitTypes.FullRowSelect = true;
        lsvOmitTypes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
        lsvOmitTypes.HideSelection = false;
        lsvOmitTypes.Location = new System.Drawing.Point(12, 37);
        lsvOmitTypes.MultiSelect = false;
        lsvOmitTypes.Name = "lsvOmitTypes";
        lsvOmitTypes.ShowItemToolTips = true;
        lsvOmitTypes.Size = new System.Drawing.Size(574, 206);
        lsvOmitTypes.Sorting = System.Windows.Forms.SortOrder.Ascending;
        lsvOmitTypes.TabIndex = 5;
        lsvOmitTypes.UseCompatibleStateImageBehavior = false;
        lsvOmitTypes.View = System.Windows.Forms.View.Details;
        lsvOmitTypes.SelectedIndexChanged += new System.EventHandler(_lsvOmitTypes_SelectedIndexChanged);
        // 
        // clmMember
        // 
        clmMember.Text = "";
        clmMember.Width = 160;
        // 
        // lblBypass
        // 
        lblBypass.Location = new System.Drawing.Point(12, 12);
        lblBypass.Name = "lblBypass";
        lblBypass.Size = new System.Drawing.Size(574, 20);
        lblBypass.TabIndex = 4;
        lblBypass.Text = "Omit the following types from conversion:";
        // 
        // frmBypassTypeConversion
        // 
        AcceptButton = cmdOK;
        AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        BackColor = System.Drawing.SystemColors.Control;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(629, 362);
        Controls.Add(panel1);
        Controls.Add(cmdCancel);
        Controls.Add(cmdOK);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(501, 346);
        Name = "frmBypassTypeConversion";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "<set at runtime>";
        panel1.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion
}
