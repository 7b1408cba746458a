using System.ComponentModel;
using System.Windows.Forms;
using JavaToVBConverter;

#pragma warning disable IDE0044 // Add readonly modifier

internal class frmMiscOptions : StyledForm
{
    private IContainer components = null;
    private Button cmdCancel;
    private Button cmdOK;
    private Panel panel1;
    private CheckBox chkPromoteNestedClassPrivateMembersToInternal;
    private CheckBox chkCopyNonCodeFilesInFolderConversions;
    private CheckBox chkAddImportsStatementsToMinimizeNamespaceReferences;
    private TextBox txtDefaultNamespaceIfPackageMissing;
    private CheckBox chkConvertGenericTypeArgsToPrimitiveTypes;
    private CheckBox chkFunctionalInterfacesToDelegates;
    private GroupBox groupBox1;
    /// <summary>
    /// Both radio buttons sit in groupBox1, so checking one clears the other; Suffix is the
    /// designer default.
    /// </summary>
    private RadioButton optConflictRenamingPrefix;
    private RadioButton optConflictRenamingSuffix;
    private TextBox txtConflictRenamingTag;
    /// <summary>
    /// Stored as one trimmed string; the semicolon delimiting named on its label is not split here.
    /// </summary>
    private TextBox txtIgnoreImports;
    private Label lblIgnoreImports;
    private GroupBox groupBox2;
    private CheckBox chkConvertComplexEnumsToClasses;
    private CheckBox chkUseNullableEnumsForInstancesNotConvertedToClasses;
    private CheckBox chkPromoteNonPrivateInstanceMethodsToPublic;
    private CheckBox chkAssumeImportJavaUtilForSnippetConversions;
    private Label label8;
    private CheckBox chkPromoteTypesToPublic;
    private CheckBox chkAssumeImportJavaUtilStreamForSnippetConversions;
    private CheckBox chkAssumeImportJavaUtilFunctionForSnippetConversions;
    private CheckBox chkAssumeImportJavaUtilConcurrentForSnippetConversions;

    public frmMiscOptions()
    {
        InitializeComponent();
        Text = "Miscellaneous Options";
        txtConflictRenamingTag.Text = Options._g223._g255;
        txtConflictRenamingTag.SelectionStart = 0;
        // The else branch is needed because the designer leaves Suffix checked, so a prefix
        // setting would otherwise show as suffix.
        if (Options._g223._g257) optConflictRenamingSuffix.Checked = true;
        else optConflictRenamingPrefix.Checked = true;
        chkConvertComplexEnumsToClasses.Checked = Options._g2038._g2064;
        chkUseNullableEnumsForInstancesNotConvertedToClasses.Checked = Options._g2038.Copyright_LorriVik_g2066;
        chkCopyNonCodeFilesInFolderConversions.Checked = Options._g223.Copyright_LorriVik_g236;
        chkPromoteTypesToPublic.Checked = Options._g2038._g2040;
        chkPromoteNonPrivateInstanceMethodsToPublic.Checked = Options._g2038._g2042;
        chkPromoteNestedClassPrivateMembersToInternal.Checked = Options._g2038._g2052;
        chkFunctionalInterfacesToDelegates.Checked = Options._g2038.Copyright_LorriVik_g2046;
        chkAddImportsStatementsToMinimizeNamespaceReferences.Checked = Options._g2038._g2050;
        chkConvertGenericTypeArgsToPrimitiveTypes.Checked = Options._g1779.Copyright_LorriVik_g1781;
        chkAssumeImportJavaUtilForSnippetConversions.Checked = Options._g1779._g1783;
        chkAssumeImportJavaUtilConcurrentForSnippetConversions.Checked = Options._g1779._g1785;
        chkAssumeImportJavaUtilFunctionForSnippetConversions.Checked = Options._g1779._g1787;
        chkAssumeImportJavaUtilStreamForSnippetConversions.Checked = Options._g1779._g1789;
        txtDefaultNamespaceIfPackageMissing.Text = Options._g2038._g2044;
        txtIgnoreImports.Text = Options._g1779._g1800;
    }
    /// <summary>
    /// Setting e.Cancel stops WinForms from switching to its built-in help cursor after the help
    /// page is opened.
    /// </summary>
    protected override void OnHelpButtonClicked(CancelEventArgs e)
    {
        base.OnHelpButtonClicked(e);
        Form1._g3078("misc-options");
        e.Cancel = true;
    }

    /// <summary>
    /// The tag is checked before anything is saved, so a rejected tag leaves every option unchanged
    /// and the dialog open with focus on the tag box. cmdOK has no DialogResult of its own, so the
    /// form closes only through the success path. Enter also reaches this handler because cmdOK is
    /// the AcceptButton.
    /// </summary>
    private void cmdOK_Click(object sender, System.EventArgs e)
    {
        if (Options._g223.Copyright_LorriVik_g251(txtConflictRenamingTag.Text.Trim()))
        {
            Options._g223._g255 = txtConflictRenamingTag.Text.Trim();
            // True means suffix, the same mapping the constructor reads.
            Options._g223._g257 = optConflictRenamingSuffix.Checked;
        }
        else
        {
            _g3090.Copyright_LorriVik_g3091(this, "Enter a renaming tag identifier");
            txtConflictRenamingTag.Focus();
            return;
        }

        Options._g2038._g2064 = chkConvertComplexEnumsToClasses.Checked;
        Options._g2038.Copyright_LorriVik_g2066 = chkUseNullableEnumsForInstancesNotConvertedToClasses.Checked;
        Options._g223.Copyright_LorriVik_g236 = chkCopyNonCodeFilesInFolderConversions.Checked;
        Options._g2038._g2040 = chkPromoteTypesToPublic.Checked;
        Options._g2038._g2042 = chkPromoteNonPrivateInstanceMethodsToPublic.Checked;
        Options._g2038._g2052 = chkPromoteNestedClassPrivateMembersToInternal.Checked;
        Options._g2038.Copyright_LorriVik_g2046 = chkFunctionalInterfacesToDelegates.Checked;
        Options._g2038._g2050 = chkAddImportsStatementsToMinimizeNamespaceReferences.Checked;
        Options._g1779.Copyright_LorriVik_g1781 = chkConvertGenericTypeArgsToPrimitiveTypes.Checked;
        Options._g1779._g1783 = chkAssumeImportJavaUtilForSnippetConversions.Checked;
        Options._g1779._g1785 = chkAssumeImportJavaUtilConcurrentForSnippetConversions.Checked;
        Options._g1779._g1787 = chkAssumeImportJavaUtilFunctionForSnippetConversions.Checked;
        Options._g1779._g1789 = chkAssumeImportJavaUtilStreamForSnippetConversions.Checked;
        // Text boxes are saved trimmed, so a value of only spaces becomes an empty string.
        Options._g2038._g2044 = txtDefaultNamespaceIfPackageMissing.Text.Trim();
        Options._g1779._g1800 = txtIgnoreImports.Text.Trim();

        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// cmdCancel carries DialogResult.Cancel and is the CancelButton, so a click or Escape returns
    /// Cancel with no option written.
    /// </summary>
    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) components.Dispose();
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Controls are built with layout suspended and resumed once at the end. Sizes scale from a
    /// 120-dpi base through AutoScaleMode.Dpi, and the placeholder title is overwritten by the
    /// constructor.
    /// </summary>
    private void InitializeComponent()
    {
        this.cmdCancel = new System.Windows.Forms.Button();
        this.cmdOK = new System.Windows.Forms.Button();
        this.panel1 = new System.Windows.Forms.Panel();
        this.chkAssumeImportJavaUtilStreamForSnippetConversions = new System.Windows.Forms.CheckBox();
        this.chkAssumeImportJavaUtilFunctionForSnippetConversions = new System.Windows.Forms.CheckBox();
        this.chkAssumeImportJavaUtilConcurrentForSnippetConversions = new System.Windows.Forms.CheckBox();
        this.chkAddImportsStatementsToMinimizeNamespaceReferences = new System.Windows.Forms.CheckBox();
        this.chkPromoteNestedClassPrivateMembersToInternal = new System.Windows.Forms.CheckBox();
        this.chkCopyNonCodeFilesInFolderConversions = new System.Windows.Forms.CheckBox();
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.chkConvertComplexEnumsToClasses = new System.Windows.Forms.CheckBox();
        this.chkUseNullableEnumsForInstancesNotConvertedToClasses = new System.Windows.Forms.CheckBox();
        this.txtIgnoreImports = new System.Windows.Forms.TextBox();
        this.lblIgnoreImports = new System.Windows.Forms.Label();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.optConflictRenamingPrefix = new System.Windows.Forms.RadioButton();
        this.optConflictRenamingSuffix = new System.Windows.Forms.RadioButton();
        this.txtConflictRenamingTag = new System.Windows.Forms.TextBox();
        this.chkPromoteNonPrivateInstanceMethodsToPublic = new System.Windows.Forms.CheckBox();
        this.chkPromoteTypesToPublic = new System.Windows.Forms.CheckBox();
        this.chkAssumeImportJavaUtilForSnippetConversions = new System.Windows.Forms.CheckBox();
        this.txtDefaultNamespaceIfPackageMissing = new System.Windows.Forms.TextBox();
        this.label8 = new System.Windows.Forms.Label();
        this.chkConvertGenericTypeArgsToPrimitiveTypes = new System.Windows.Forms.CheckBox();
        this.chkFunctionalInterfacesToDelegates = new System.Windows.Forms.CheckBox();
        this.panel1.SuspendLayout();
        this.groupBox2.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmdCancel
        // 
        this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cmdCancel.Location = new System.Drawing.Point(749, 582);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new System.Drawing.Size(90, 32);
        this.cmdCancel.TabIndex = 23;
        this.cmdCancel.Text = "Cancel";
        this.cmdCancel.UseVisualStyleBackColor = true;
        this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
        // 
        // cmdOK
        // 
        this.cmdOK.Location = new System.Drawing.Point(654, 582);
        this.cmdOK.Name = "cmdOK";
        this.cmdOK.Size = new System.Drawing.Size(90, 32);
        this.cmdOK.TabIndex = 22;
        this.cmdOK.Text = "OK";
        this.cmdOK.UseVisualStyleBackColor = true;
        this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.SystemColors.Window;
        this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panel1.Controls.Add(this.chkAssumeImportJavaUtilStreamForSnippetConversions);
        this.panel1.Controls.Add(this.chkAssumeImportJavaUtilFunctionForSnippetConversions);
        this.panel1.Controls.Add(this.chkAssumeImportJavaUtilConcurrentForSnippetConversions);
        this.panel1.Controls.Add(this.chkAddImportsStatementsToMinimizeNamespaceReferences);
        this.panel1.Controls.Add(this.chkPromoteNestedClassPrivateMembersToInternal);
        this.panel1.Controls.Add(this.chkCopyNonCodeFilesInFolderConversions);
        this.panel1.Controls.Add(this.groupBox2);
        this.panel1.Controls.Add(this.txtIgnoreImports);
        this.panel1.Controls.Add(this.lblIgnoreImports);
        this.panel1.Controls.Add(this.groupBox1);
        this.panel1.Controls.Add(this.chkPromoteNonPrivateInstanceMethodsToPublic);
        this.panel1.Controls.Add(this.chkPromoteTypesToPublic);
        this.panel1.Controls.Add(this.chkAssumeImportJavaUtilForSnippetConversions);
        this.panel1.Controls.Add(this.txtDefaultNamespaceIfPackageMissing);
        this.panel1.Controls.Add(this.label8);
        this.panel1.Controls.Add(this.chkConvertGenericTypeArgsToPrimitiveTypes);
        this.panel1.Controls.Add(this.chkFunctionalInterfacesToDelegates);
        this.panel1.Location = new System.Drawing.Point(15, 15);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(824, 557);
        this.panel1.TabIndex = 0;
        // 
        // chkAssumeImportJavaUtilStreamForSnippetConversions
        // 
        this.chkAssumeImportJavaUtilStreamForSnippetConversions.Location = new System.Drawing.Point(12, 447);
        this.chkAssumeImportJavaUtilStreamForSnippetConversions.Name = "chkAssumeImportJavaUtilStreamForSnippetConversions";
        this.chkAssumeImportJavaUtilStreamForSnippetConversions.Size = new System.Drawing.Size(605, 24);
        this.chkAssumeImportJavaUtilStreamForSnippetConversions.TabIndex = 38;
        this.chkAssumeImportJavaUtilStreamForSnippetConversions.Text = "Assume \'import java.util.stream.*\' for snippet conversions";
        this.chkAssumeImportJavaUtilStreamForSnippetConversions.UseVisualStyleBackColor = true;
        // 
        // chkAssumeImportJavaUtilFunctionForSnippetConversions
        // 
        this.chkAssumeImportJavaUtilFunctionForSnippetConversions.Location = new System.Drawing.Point(12, 422);
        this.chkAssumeImportJavaUtilFunctionForSnippetConversions.Name = "chkAssumeImportJavaUtilFunctionForSnippetConversions";
        this.chkAssumeImportJavaUtilFunctionForSnippetConversions.Size = new System.Drawing.Size(605, 24);
        this.chkAssumeImportJavaUtilFunctionForSnippetConversions.TabIndex = 37;
        this.chkAssumeImportJavaUtilFunctionForSnippetConversions.Text = "Assume \'import java.util.function.*\' for snippet conversions";
        this.chkAssumeImportJavaUtilFunctionForSnippetConversions.UseVisualStyleBackColor = true;
        // 
        // chkAssumeImportJavaUtilConcurrentForSnippetConversions
        // 
        this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.Location = new System.Drawing.Point(12, 397);
        this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.Name = "chkAssumeImportJavaUtilConcurrentForSnippetConversions";
        this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.Size = new System.Drawing.Size(605, 24);
        this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.TabIndex = 36;
        this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.Text = "Assume \'import java.util.concurrent.*\' for snippet conversions";
        this.chkAssumeImportJavaUtilConcurrentForSnippetConversions.UseVisualStyleBackColor = true;
        // 
        // chkAddImportsStatementsToMinimizeNamespaceReferences
        // 
        this.chkAddImportsStatementsToMinimizeNamespaceReferences.Location = new System.Drawing.Point(12, 322);
        this.chkAddImportsStatementsToMinimizeNamespaceReferences.Name = "chkAddImportsStatementsToMinimizeNamespaceReferences";
        this.chkAddImportsStatementsToMinimizeNamespaceReferences.Size = new System.Drawing.Size(558, 24);
        this.chkAddImportsStatementsToMinimizeNamespaceReferences.TabIndex = 33;
        this.chkAddImportsStatementsToMinimizeNamespaceReferences.Text = "Add \'Imports\' statements to minimize namespace references";
        this.chkAddImportsStatementsToMinimizeNamespaceReferences.UseVisualStyleBackColor = true;
        // 
        // chkPromoteNestedClassPrivateMembersToInternal
        // 
        this.chkPromoteNestedClassPrivateMembersToInternal.Location = new System.Drawing.Point(12, 272);
        this.chkPromoteNestedClassPrivateMembersToInternal.Name = "chkPromoteNestedClassPrivateMembersToInternal";
        this.chkPromoteNestedClassPrivateMembersToInternal.Size = new System.Drawing.Size(531, 24);
        this.chkPromoteNestedClassPrivateMembersToInternal.TabIndex = 31;
        this.chkPromoteNestedClassPrivateMembersToInternal.Text = "Promote nested class private members to \'Friend\' access";
        this.chkPromoteNestedClassPrivateMembersToInternal.UseMnemonic = false;
        this.chkPromoteNestedClassPrivateMembersToInternal.UseVisualStyleBackColor = true;
        // 
        // chkCopyNonCodeFilesInFolderConversions
        // 
        this.chkCopyNonCodeFilesInFolderConversions.Location = new System.Drawing.Point(12, 197);
        this.chkCopyNonCodeFilesInFolderConversions.Name = "chkCopyNonCodeFilesInFolderConversions";
        this.chkCopyNonCodeFilesInFolderConversions.Size = new System.Drawing.Size(426, 24);
        this.chkCopyNonCodeFilesInFolderConversions.TabIndex = 2;
        this.chkCopyNonCodeFilesInFolderConversions.Text = "Copy non-code files in folder conversions";
        this.chkCopyNonCodeFilesInFolderConversions.UseVisualStyleBackColor = true;
        // 
        // groupBox2
        // 
        this.groupBox2.Controls.Add(this.chkConvertComplexEnumsToClasses);
        this.groupBox2.Controls.Add(this.chkUseNullableEnumsForInstancesNotConvertedToClasses);
        this.groupBox2.Location = new System.Drawing.Point(12, 93);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.Size = new System.Drawing.Size(654, 90);
        this.groupBox2.TabIndex = 1;
        this.groupBox2.TabStop = false;
        this.groupBox2.Text = "Enum conversion";
        // 
        // chkConvertComplexEnumsToClasses
        // 
        this.chkConvertComplexEnumsToClasses.Location = new System.Drawing.Point(30, 30);
        this.chkConvertComplexEnumsToClasses.Name = "chkConvertComplexEnumsToClasses";
        this.chkConvertComplexEnumsToClasses.Size = new System.Drawing.Size(396, 24);
        this.chkConvertComplexEnumsToClasses.TabIndex = 0;
        this.chkConvertComplexEnumsToClasses.Text = "Convert complex enums to classes";
        this.chkConvertComplexEnumsToClasses.UseMnemonic = false;
        this.chkConvertComplexEnumsToClasses.UseVisualStyleBackColor = true;
        // 
        // chkUseNullableEnumsForInstancesNotConvertedToClasses
        // 
        this.chkUseNullableEnumsForInstancesNotConvertedToClasses.Location = new System.Drawing.Point(30, 55);
        this.chkUseNullableEnumsForInstancesNotConvertedToClasses.Name = "chkUseNullableEnumsForInstancesNotConvertedToClasses";
        this.chkUseNullableEnumsForInstancesNotConvertedToClasses.Size = new System.Drawing.Size(616, 24);
        this.chkUseNullableEnumsForInstancesNotConvertedToClasses.TabIndex = 1;
        this.chkUseNullableEnumsForInstancesNotConvertedToClasses.Text = "Use nullable enums for instances of enums not converted to classes";
        this.chkUseNullableEnumsForInstancesNotConvertedToClasses.UseMnemonic = false;
        this.chkUseNullableEnumsForInstancesNotConvertedToClasses.UseVisualStyleBackColor = true;
        // 
        // txtIgnoreImports
        // 
        this.txtIgnoreImports.Location = new System.Drawing.Point(634, 516);
        this.txtIgnoreImports.Name = "txtIgnoreImports";
        this.txtIgnoreImports.Size = new System.Drawing.Size(175, 22);
        this.txtIgnoreImports.TabIndex = 43;
        // 
        // lblIgnoreImports
        // 
        this.lblIgnoreImports.Location = new System.Drawing.Point(12, 518);
        this.lblIgnoreImports.Name = "lblIgnoreImports";
        this.lblIgnoreImports.Size = new System.Drawing.Size(616, 20);
        this.lblIgnoreImports.TabIndex = 42;
        this.lblIgnoreImports.Text = "Omit conversion of \'import\' statements starting with (delimit with semi-colons):";
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.optConflictRenamingPrefix);
        this.groupBox1.Controls.Add(this.optConflictRenamingSuffix);
        this.groupBox1.Controls.Add(this.txtConflictRenamingTag);
        this.groupBox1.Location = new System.Drawing.Point(12, 12);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(342, 65);
        this.groupBox1.TabIndex = 0;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Renaming tag for code element conflicts";
        // 
        // optConflictRenamingPrefix
        // 
        this.optConflictRenamingPrefix.Location = new System.Drawing.Point(239, 30);
        this.optConflictRenamingPrefix.Name = "optConflictRenamingPrefix";
        this.optConflictRenamingPrefix.Size = new System.Drawing.Size(97, 24);
        this.optConflictRenamingPrefix.TabIndex = 2;
        this.optConflictRenamingPrefix.Text = "Prefix";
        this.optConflictRenamingPrefix.UseVisualStyleBackColor = true;
        // 
        // optConflictRenamingSuffix
        // 
        this.optConflictRenamingSuffix.Checked = true;
        this.optConflictRenamingSuffix.Location = new System.Drawing.Point(144, 30);
        this.optConflictRenamingSuffix.Name = "optConflictRenamingSuffix";
        this.optConflictRenamingSuffix.Size = new System.Drawing.Size(87, 24);
        this.optConflictRenamingSuffix.TabIndex = 1;
        this.optConflictRenamingSuffix.TabStop = true;
        this.optConflictRenamingSuffix.Text = "Suffix";
        this.optConflictRenamingSuffix.UseVisualStyleBackColor = true;
        // 
        // txtConflictRenamingTag
        // 
        this.txtConflictRenamingTag.Location = new System.Drawing.Point(30, 30);
        this.txtConflictRenamingTag.Name = "txtConflictRenamingTag";
        this.txtConflictRenamingTag.Size = new System.Drawing.Size(86, 22);
        this.txtConflictRenamingTag.TabIndex = 0;
        // 
        // chkPromoteNonPrivateInstanceMethodsToPublic
        // 
        this.chkPromoteNonPrivateInstanceMethodsToPublic.Location = new System.Drawing.Point(12, 247);
        this.chkPromoteNonPrivateInstanceMethodsToPublic.Name = "chkPromoteNonPrivateInstanceMethodsToPublic";
        this.chkPromoteNonPrivateInstanceMethodsToPublic.Size = new System.Drawing.Size(521, 24);
        this.chkPromoteNonPrivateInstanceMethodsToPublic.TabIndex = 30;
        this.chkPromoteNonPrivateInstanceMethodsToPublic.Text = "Promote non-private instance methods to public access";
        this.chkPromoteNonPrivateInstanceMethodsToPublic.UseMnemonic = false;
        this.chkPromoteNonPrivateInstanceMethodsToPublic.UseVisualStyleBackColor = true;
        // 
        // chkPromoteTypesToPublic
        // 
        this.chkPromoteTypesToPublic.Location = new System.Drawing.Point(12, 222);
        this.chkPromoteTypesToPublic.Name = "chkPromoteTypesToPublic";
        this.chkPromoteTypesToPublic.Size = new System.Drawing.Size(375, 24);
        this.chkPromoteTypesToPublic.TabIndex = 29;
        this.chkPromoteTypesToPublic.Text = "Promote types to public access";
        this.chkPromoteTypesToPublic.UseMnemonic = false;
        this.chkPromoteTypesToPublic.UseVisualStyleBackColor = true;
        // 
        // chkAssumeImportJavaUtilForSnippetConversions
        // 
        this.chkAssumeImportJavaUtilForSnippetConversions.Location = new System.Drawing.Point(12, 372);
        this.chkAssumeImportJavaUtilForSnippetConversions.Name = "chkAssumeImportJavaUtilForSnippetConversions";
        this.chkAssumeImportJavaUtilForSnippetConversions.Size = new System.Drawing.Size(493, 24);
        this.chkAssumeImportJavaUtilForSnippetConversions.TabIndex = 35;
        this.chkAssumeImportJavaUtilForSnippetConversions.Text = "Assume \'import java.util.*\' for snippet conversions";
        this.chkAssumeImportJavaUtilForSnippetConversions.UseVisualStyleBackColor = true;
        // 
        // txtDefaultNamespaceIfPackageMissing
        // 
        this.txtDefaultNamespaceIfPackageMissing.Location = new System.Drawing.Point(634, 482);
        this.txtDefaultNamespaceIfPackageMissing.Name = "txtDefaultNamespaceIfPackageMissing";
        this.txtDefaultNamespaceIfPackageMissing.Size = new System.Drawing.Size(175, 22);
        this.txtDefaultNamespaceIfPackageMissing.TabIndex = 41;
        // 
        // label8
        // 
        this.label8.Location = new System.Drawing.Point(12, 484);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(489, 20);
        this.label8.TabIndex = 40;
        this.label8.Text = "Default namespace if package statement is missing:";
        // 
        // chkConvertGenericTypeArgsToPrimitiveTypes
        // 
        this.chkConvertGenericTypeArgsToPrimitiveTypes.Location = new System.Drawing.Point(12, 347);
        this.chkConvertGenericTypeArgsToPrimitiveTypes.Name = "chkConvertGenericTypeArgsToPrimitiveTypes";
        this.chkConvertGenericTypeArgsToPrimitiveTypes.Size = new System.Drawing.Size(685, 24);
        this.chkConvertGenericTypeArgsToPrimitiveTypes.TabIndex = 34;
        this.chkConvertGenericTypeArgsToPrimitiveTypes.Text = "Convert generic type arguments of Java \'wrapper\' types to primitive types";
        this.chkConvertGenericTypeArgsToPrimitiveTypes.UseMnemonic = false;
        this.chkConvertGenericTypeArgsToPrimitiveTypes.UseVisualStyleBackColor = true;
        // 
        // chkFunctionalInterfacesToDelegates
        // 
        this.chkFunctionalInterfacesToDelegates.Location = new System.Drawing.Point(12, 297);
        this.chkFunctionalInterfacesToDelegates.Name = "chkFunctionalInterfacesToDelegates";
        this.chkFunctionalInterfacesToDelegates.Size = new System.Drawing.Size(468, 24);
        this.chkFunctionalInterfacesToDelegates.TabIndex = 32;
        this.chkFunctionalInterfacesToDelegates.Text = "Convert Java functional interfaces to VB delegates";
        this.chkFunctionalInterfacesToDelegates.UseVisualStyleBackColor = true;
        // 
        // frmMiscOptions
        // 
        this.AcceptButton = this.cmdOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this.cmdCancel;
        this.ClientSize = new System.Drawing.Size(852, 626);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.cmdCancel);
        this.Controls.Add(this.cmdOK);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmMiscOptions";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "<set at runtime>";
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.groupBox2.ResumeLayout(false);
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion
}
