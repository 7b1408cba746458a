/*
 * Edits how get/set accessor methods become properties. The constructor loads the master checkbox
 * from Options.Instance. Only when that option is on does it also load the "is" option, the
 * automatic-properties option and the naming case from NameCaseSettings. setChkOpts keeps the
 * dependent controls enabled only while the master box is checked. OK writes every control back,
 * and Cancel closes without writing anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CS2JNet.JavaLangSupport.DotNetPortTool
{
    internal class frmJavaToDotNetAccessorsAndMutators : BaseForm
    {
        private IContainer components;
        private Button cmdCancel;
        private Button cmdOK;
        private Panel panel3;
        private CheckBox chkConvertMethodsToAutoProperties;
        private CheckBox chkIncludeMethodsStartingWithIs;
        private CheckBox chkConvertMethodsToProperties;
        private GroupBox grpNamingConvention;
        private RadioButton optSnakeCase;
        private RadioButton optUpperCamelCase;
        private RadioButton optLowerCamelCase;

        public frmJavaToDotNetAccessorsAndMutators()
        {
            InitializeComponent();
            Text = "Accessor and Mutator Method Conversion";
            // Setting this to true raises CheckedChanged, which resets the dependent controls. The
            // stored values are therefore applied afterwards, in the block below, so they
            // overwrite those resets.
            chkConvertMethodsToProperties.Checked = Options.Instance.ConvertAccAndMut;
            // Needed because a value that stays false raises no CheckedChanged, yet the dependent
            // controls must still be disabled.
            setChkOpts();
            if (Options.Instance.ConvertAccAndMut)
            {
                chkIncludeMethodsStartingWithIs.Checked = Options.Instance.ConvertAccAndMutWithIs;
                chkConvertMethodsToAutoProperties.Checked = Options.Instance.ConvertToAutoProps;
                // Any name case other than the three listed falls back to upper camel case.
                switch (NameCaseSettings.DotNetNameCase)
                {
                    case NameCase.UpperCamelCase:
                        optUpperCamelCase.Checked = true;
                        break;

                    case NameCase.LowerCamelCase:
                        optLowerCamelCase.Checked = true;
                        break;

                    case NameCase.SnakeCase:
                        optSnakeCase.Checked = true;
                        break;

                    default:
                        optUpperCamelCase.Checked = true;
                        break;
                }
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Checkbox states are saved even when disabled; unchecking the master box has already
            // cleared the two dependents, so they save as false.
            Options.Instance.ConvertAccAndMut = chkConvertMethodsToProperties.Checked;
            Options.Instance.ConvertAccAndMutWithIs = chkIncludeMethodsStartingWithIs.Checked;
            Options.Instance.ConvertToAutoProps = chkConvertMethodsToAutoProperties.Checked;

            // If no radio button is checked, as when the dialog opened with conversion off and the
            // master box was never ticked, the stored name case is left unchanged.
            if (optUpperCamelCase.Checked)
                NameCaseSettings.DotNetNameCase = NameCase.UpperCamelCase;
            else if (optLowerCamelCase.Checked)
                NameCaseSettings.DotNetNameCase = NameCase.LowerCamelCase;
            else if (optSnakeCase.Checked)
                NameCaseSettings.DotNetNameCase = NameCase.SnakeCase;

            // Set before Close so the caller's ShowDialog returns OK; the Cancel button and the
            // form's CancelButton yield Cancel instead.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void setChkOpts()
        {
            bool enable = chkConvertMethodsToProperties.Checked;
            chkIncludeMethodsStartingWithIs.Enabled = enable;
            chkConvertMethodsToAutoProperties.Enabled = enable;
            grpNamingConvention.Enabled = enable;
        }

        /// <summary>
        /// Opens the help topic for this dialog; setting Cancel stops WinForms from entering its
        /// own context-help mode.
        /// </summary>
        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);
            Globals.OpenHelp("accessors-and-mutators");
            e.Cancel = true;
        }

        /// <summary>
        /// Turning the master option on checks "is" methods, clears automatic properties and
        /// selects upper camel case as defaults. Turning it off clears both dependent checkboxes
        /// and disables them.
        /// </summary>
        private void chkConvertMethodsToProperties_CheckedChanged(object sender, EventArgs e)
        {
            setChkOpts();
            chkIncludeMethodsStartingWithIs.Checked = chkConvertMethodsToProperties.Checked;
            chkConvertMethodsToAutoProperties.Checked = false;
            if (chkConvertMethodsToProperties.Checked)
                optUpperCamelCase.Checked = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            cmdCancel = new Button();
            cmdOK = new Button();
            panel3 = new Panel();
            grpNamingConvention = new GroupBox();
            optSnakeCase = new RadioButton();
            optUpperCamelCase = new RadioButton();
            optLowerCamelCase = new RadioButton();
            chkConvertMethodsToAutoProperties = new CheckBox();
            chkIncludeMethodsStartingWithIs = new CheckBox();
            chkConvertMethodsToProperties = new CheckBox();
            panel3.SuspendLayout();
            grpNamingConvention.SuspendLayout();
            SuspendLayout();
            //
            // cmdCancel
            //
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(562, 256);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(90, 32);
            cmdCancel.TabIndex = 16;
            cmdCancel.Text = "Cancel";
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += new EventHandler(cmdCancel_Click);
            //
            // cmdOK
            //
            cmdOK.Location = new Point(467, 256);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new Size(90, 32);
            cmdOK.TabIndex = 15;
            cmdOK.Text = "OK";
            cmdOK.UseVisualStyleBackColor = true;
            cmdOK.Click += new EventHandler(cmdOK_Click);
            //
            // panel3
            //
            panel3.BackColor = SystemColors.Window;
            panel3.BorderStyle = BorderStyle.FixedSingle;
            panel3.Controls.Add(grpNamingConvention);
            panel3.Controls.Add(chkConvertMethodsToAutoProperties);
            panel3.Controls.Add(chkIncludeMethodsStartingWithIs);
            panel3.Controls.Add(chkConvertMethodsToProperties);
            panel3.Location = new Point(15, 15);
            panel3.Name = "panel3";
            panel3.Size = new Size(637, 230);
            panel3.TabIndex = 0;
            //
            // grpNamingConvention
            //
            grpNamingConvention.Controls.Add(optSnakeCase);
            grpNamingConvention.Controls.Add(optUpperCamelCase);
            grpNamingConvention.Controls.Add(optLowerCamelCase);
            grpNamingConvention.Location = new Point(42, 100);
            grpNamingConvention.Name = "grpNamingConvention";
            grpNamingConvention.Size = new Size(580, 115);
            grpNamingConvention.TabIndex = 14;
            grpNamingConvention.TabStop = false;
            grpNamingConvention.Text = "Naming convention of the new property (after get/set removed)";
            //
            // optSnakeCase
            //
            optSnakeCase.Location = new Point(30, 80);
            optSnakeCase.Name = "optSnakeCase";
            optSnakeCase.Size = new Size(453, 24);
            optSnakeCase.TabIndex = 2;
            optSnakeCase.Text = "Snake case (e.g., getFooBar becomes foo_bar)";
            optSnakeCase.UseVisualStyleBackColor = true;
            //
            // optUpperCamelCase
            //
            optUpperCamelCase.Location = new Point(30, 30);
            optUpperCamelCase.Name = "optUpperCamelCase";
            optUpperCamelCase.Size = new Size(512, 24);
            optUpperCamelCase.TabIndex = 0;
            optUpperCamelCase.Text = "Upper camel case (e.g., getFooBar becomes FooBar)";
            optUpperCamelCase.UseVisualStyleBackColor = true;
            //
            // optLowerCamelCase
            //
            optLowerCamelCase.Location = new Point(30, 55);
            optLowerCamelCase.Name = "optLowerCamelCase";
            optLowerCamelCase.Size = new Size(512, 24);
            optLowerCamelCase.TabIndex = 1;
            optLowerCamelCase.Text = "Lower camel case (e.g., getFooBar becomes fooBar)";
            optLowerCamelCase.UseVisualStyleBackColor = true;
            //
            // chkConvertMethodsToAutoProperties
            //
            chkConvertMethodsToAutoProperties.Location = new Point(42, 67);
            chkConvertMethodsToAutoProperties.Name = "chkConvertMethodsToAutoProperties";
            chkConvertMethodsToAutoProperties.Size = new Size(429, 24);
            chkConvertMethodsToAutoProperties.TabIndex = 9;
            chkConvertMethodsToAutoProperties.Text = "Convert to automatic properties if possible";
            chkConvertMethodsToAutoProperties.UseMnemonic = false;
            chkConvertMethodsToAutoProperties.UseVisualStyleBackColor = true;
            //
            // chkIncludeMethodsStartingWithIs
            //
            chkIncludeMethodsStartingWithIs.Location = new Point(42, 42);
            chkIncludeMethodsStartingWithIs.Name = "chkIncludeMethodsStartingWithIs";
            chkIncludeMethodsStartingWithIs.Size = new Size(322, 24);
            chkIncludeMethodsStartingWithIs.TabIndex = 8;
            chkIncludeMethodsStartingWithIs.Text = "Include methods starting with 'is'";
            chkIncludeMethodsStartingWithIs.UseMnemonic = false;
            chkIncludeMethodsStartingWithIs.UseVisualStyleBackColor = true;
            //
            // chkConvertMethodsToProperties
            //
            chkConvertMethodsToProperties.Location = new Point(12, 12);
            chkConvertMethodsToProperties.Name = "chkConvertMethodsToProperties";
            chkConvertMethodsToProperties.Size = new Size(616, 24);
            chkConvertMethodsToProperties.TabIndex = 7;
            chkConvertMethodsToProperties.Text = "Convert to properties if lower camel case & starting with get/set";
            chkConvertMethodsToProperties.UseMnemonic = false;
            chkConvertMethodsToProperties.UseVisualStyleBackColor = true;
            chkConvertMethodsToProperties.CheckedChanged += new EventHandler(chkConvertMethodsToProperties_CheckedChanged);
            //
            // frmJavaToDotNetAccessorsAndMutators
            //
            AcceptButton = cmdOK;
            AutoScaleDimensions = new SizeF(120F, 120F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = SystemColors.Control;
            CancelButton = cmdCancel;
            ClientSize = new Size(665, 300);
            Controls.Add(panel3);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmJavaToDotNetAccessorsAndMutators";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "<set at runtime>";
            panel3.ResumeLayout(false);
            grpNamingConvention.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
