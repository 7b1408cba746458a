/*
 * Edits the options for mapping Java class library calls to .NET. The four nullable-struct
 * checkboxes and the two string and map checkboxes each mirror one flag on Options.Instance. The
 * constructor copies the flags into the checkboxes, OK copies them back and returns
 * DialogResult.OK, and Cancel closes with nothing written.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CS2JNet.JavaLangSupport.DotNetPortTool
{
    internal class frmJavaToDotNetOptions : BaseForm
    {
        private IContainer components;
        private Panel panel1;
        private CheckBox chkUseStringComparisonOrdinalForStringMethods;
        private CheckBox chkConvertHashMapGetToStrictEquivalent;
        private Button cmdCancel;
        private Button cmdOK;
        private GroupBox grpNullableTypes;
        private CheckBox chkNullableBigInteger;
        private CheckBox chkNullableGuid;
        private CheckBox chkNullableDateTime;
        private CheckBox chkNullableDecimal;

        public frmJavaToDotNetOptions()
        {
            InitializeComponent();
            Text = "Java Class Library to .NET Options";

            // For Visual Basic output the group caption says "structures" instead of "structs",
            // e.g. "...the following structures".
            if (App.IsVB)
                grpNullableTypes.Text = grpNullableTypes.Text.Replace("structs", "structures");

            chkNullableDateTime.Checked = Options.Instance.MakeDateTimeNullable;
            chkNullableDecimal.Checked = Options.Instance.MakeDecimalNullable;
            chkNullableGuid.Checked = Options.Instance.MakeGuidNullable;
            chkNullableBigInteger.Checked = Options.Instance.MakeBigIntegerNullable;
            chkUseStringComparisonOrdinalForStringMethods.Checked = Options.Instance.UseStringComparisonOrdinal;
            chkConvertHashMapGetToStrictEquivalent.Checked = Options.Instance.HashMapGetToStrict;
        }

        /// <summary>
        /// Opens this dialog's help topic and cancels the event so WinForms does not switch to its
        /// context-help cursor.
        /// </summary>
        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);
            Globals.OpenHelp("java-to-dot-net-options");
            e.Cancel = true;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            Options.Instance.MakeDateTimeNullable = chkNullableDateTime.Checked;
            Options.Instance.MakeDecimalNullable = chkNullableDecimal.Checked;
            Options.Instance.MakeGuidNullable = chkNullableGuid.Checked;
            Options.Instance.MakeBigIntegerNullable = chkNullableBigInteger.Checked;
            Options.Instance.UseStringComparisonOrdinal = chkUseStringComparisonOrdinalForStringMethods.Checked;
            Options.Instance.HashMapGetToStrict = chkConvertHashMapGetToStrictEquivalent.Checked;

            // Set before Close so the caller sees OK; closing any other way leaves the Cancel
            // result from the Cancel button.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The component container is disposed only on an explicit Dispose, not during
        /// finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panel1 = new Panel();
            grpNullableTypes = new GroupBox();
            chkNullableBigInteger = new CheckBox();
            chkNullableGuid = new CheckBox();
            chkNullableDateTime = new CheckBox();
            chkNullableDecimal = new CheckBox();
            chkUseStringComparisonOrdinalForStringMethods = new CheckBox();
            chkConvertHashMapGetToStrictEquivalent = new CheckBox();
            cmdCancel = new Button();
            cmdOK = new Button();
            panel1.SuspendLayout();
            grpNullableTypes.SuspendLayout();
            SuspendLayout();
            //
            // panel1
            //
            panel1.AutoSize = true;
            panel1.BackColor = SystemColors.Window;
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add(grpNullableTypes);
            panel1.Controls.Add(chkUseStringComparisonOrdinalForStringMethods);
            panel1.Controls.Add(chkConvertHashMapGetToStrictEquivalent);
            panel1.Location = new Point(15, 15);
            panel1.Name = "panel1";
            panel1.Size = new Size(712, 227);
            panel1.TabIndex = 0;
            //
            // grpNullableTypes
            //
            grpNullableTypes.Controls.Add(chkNullableBigInteger);
            grpNullableTypes.Controls.Add(chkNullableGuid);
            grpNullableTypes.Controls.Add(chkNullableDateTime);
            grpNullableTypes.Controls.Add(chkNullableDecimal);
            grpNullableTypes.Location = new Point(12, 12);
            grpNullableTypes.Name = "grpNullableTypes";
            grpNullableTypes.Size = new Size(384, 140);
            grpNullableTypes.TabIndex = 0;
            grpNullableTypes.TabStop = false;
            grpNullableTypes.Text = "Use nullable types for the following structs";
            //
            // chkNullableBigInteger
            //
            chkNullableBigInteger.Location = new Point(30, 105);
            chkNullableBigInteger.Name = "chkNullableBigInteger";
            chkNullableBigInteger.Size = new Size(299, 24);
            chkNullableBigInteger.TabIndex = 3;
            chkNullableBigInteger.Text = "System.Numerics.BigInteger";
            chkNullableBigInteger.UseMnemonic = false;
            chkNullableBigInteger.UseVisualStyleBackColor = true;
            //
            // chkNullableGuid
            //
            chkNullableGuid.Location = new Point(30, 80);
            chkNullableGuid.Name = "chkNullableGuid";
            chkNullableGuid.Size = new Size(180, 24);
            chkNullableGuid.TabIndex = 2;
            chkNullableGuid.Text = "System.Guid";
            chkNullableGuid.UseMnemonic = false;
            chkNullableGuid.UseVisualStyleBackColor = true;
            //
            // chkNullableDateTime
            //
            chkNullableDateTime.Location = new Point(30, 30);
            chkNullableDateTime.Name = "chkNullableDateTime";
            chkNullableDateTime.Size = new Size(228, 24);
            chkNullableDateTime.TabIndex = 0;
            chkNullableDateTime.Text = "System.DateTime";
            chkNullableDateTime.UseMnemonic = false;
            chkNullableDateTime.UseVisualStyleBackColor = true;
            //
            // chkNullableDecimal
            //
            chkNullableDecimal.Location = new Point(30, 55);
            chkNullableDecimal.Name = "chkNullableDecimal";
            chkNullableDecimal.Size = new Size(212, 24);
            chkNullableDecimal.TabIndex = 1;
            chkNullableDecimal.Text = "System.Decimal";
            chkNullableDecimal.UseMnemonic = false;
            chkNullableDecimal.UseVisualStyleBackColor = true;
            //
            // chkUseStringComparisonOrdinalForStringMethods
            //
            chkUseStringComparisonOrdinalForStringMethods.Location = new Point(12, 167);
            chkUseStringComparisonOrdinalForStringMethods.Name = "chkUseStringComparisonOrdinalForStringMethods";
            chkUseStringComparisonOrdinalForStringMethods.Size = new Size(677, 24);
            chkUseStringComparisonOrdinalForStringMethods.TabIndex = 8;
            chkUseStringComparisonOrdinalForStringMethods.Text = "Use StringComparison.Ordinal for EndsWith, StartsWith, IndexOf, and LastIndexOf";
            chkUseStringComparisonOrdinalForStringMethods.UseMnemonic = false;
            chkUseStringComparisonOrdinalForStringMethods.UseVisualStyleBackColor = true;
            //
            // chkConvertHashMapGetToStrictEquivalent
            //
            chkConvertHashMapGetToStrictEquivalent.Location = new Point(12, 192);
            chkConvertHashMapGetToStrictEquivalent.Name = "chkConvertHashMapGetToStrictEquivalent";
            chkConvertHashMapGetToStrictEquivalent.Size = new Size(695, 24);
            chkConvertHashMapGetToStrictEquivalent.TabIndex = 10;
            chkConvertHashMapGetToStrictEquivalent.Text = "Convert HashMap & Hashtable 'get' to the strict equivalent to handle absence of the key";
            chkConvertHashMapGetToStrictEquivalent.UseMnemonic = false;
            chkConvertHashMapGetToStrictEquivalent.UseVisualStyleBackColor = true;
            //
            // cmdCancel
            //
            cmdCancel.BackColor = SystemColors.Control;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(637, 253);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(90, 32);
            cmdCancel.TabIndex = 21;
            cmdCancel.Text = "Cancel";
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += new EventHandler(cmdCancel_Click);
            //
            // cmdOK
            //
            cmdOK.BackColor = SystemColors.Control;
            cmdOK.Location = new Point(542, 253);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new Size(90, 32);
            cmdOK.TabIndex = 20;
            cmdOK.Text = "OK";
            cmdOK.UseVisualStyleBackColor = true;
            cmdOK.Click += new EventHandler(cmdOK_Click);
            //
            // frmJavaToDotNetOptions
            //
            AcceptButton = cmdOK;
            AutoScaleDimensions = new SizeF(120F, 120F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = SystemColors.Control;
            CancelButton = cmdCancel;
            ClientSize = new Size(742, 297);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOK);
            Controls.Add(panel1);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmJavaToDotNetOptions";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "<set at runtime>";
            panel1.ResumeLayout(false);
            grpNullableTypes.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
