/*
 * Searches the option dialogs for a term and lets the user open one of the matches. Find is
 * enabled only while the trimmed search text is non-empty. Clicking it refills the list with one
 * item per result, keeping each result's website value in the item's Tag. Selecting exactly one
 * item enables Open. Open or a double-click builds the matching form and shows it modally. Titles
 * of forms closed with OK are collected in SiteFoundAt, which the caller can read after this
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CS2JNet.JavaLangSupport.DotNetPortTool
{
    internal class frmFindInOptionDialogs : BaseForm
    {
        private IContainer components;
        private Panel panel1;
        private Button cmdOpen;
        private ListView lsvOptionDialogs;
        private Label lblOptionDialogs;
        private Button cmdClose;
        private Button cmdFind;
        private TextBox txtFind;
        private Label label1;
        private ColumnHeader columnHeader1;
        /// <summary>
        /// Titles of dialogs the user confirmed with OK; being a set, confirming the same title
        /// twice stores it once.
        /// </summary>
        private readonly HashSet<string> siteFoundAt = new HashSet<string>();

        public frmFindInOptionDialogs()
        {
            InitializeComponent();
            // Stretches the single header-less column to 90% of the list width, e.g. a 449-pixel
            // list gives (int)404.1 = 404.
            lsvOptionDialogs.Columns[0].Width = (int)(lsvOptionDialogs.Width * 0.9);
            cmdFind.Enabled = false;
            cmdOpen.Enabled = false;
        }

        public HashSet<string> SiteFoundAt
        {
            get
            {
                return siteFoundAt;
            }
        }

        private void cmdFind_Click(object sender, EventArgs e)
        {
            // Cleared first so a new search replaces the previous results instead of appending to
            // them.
            lsvOptionDialogs.Items.Clear();
            List<OptionDialogHelp> results = OptionDialogSearch.Find(txtFind.Text);
            foreach (var help in results)
            {
                var lvi = new ListViewItem(help.Title);
                lvi.Tag = help.Website;
                lsvOptionDialogs.Items.Add(lvi);
            }
            // Open stays off after a search until the user selects a single new item.
            cmdOpen.Enabled = false;
            if (results.Count == 0)
                MessageBoxes.ShowInfo(this, "No results were found.");
        }

        private void lsvOptionDialogs_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmdOpen.Enabled = lsvOptionDialogs.SelectedItems.Count == 1;
        }

        private void lsvOptionDialogs_DoubleClick(object sender, EventArgs e)
        {
            openWebsite();
        }

        private void cmdOpen_Click(object sender, EventArgs e)
        {
            openWebsite();
        }

        /// <summary>
        /// Acts only when exactly one item is selected. The Tag set in cmdFind_Click is read back
        /// as an int and passed with the item text. A null form is skipped, and the using block
        /// disposes the form once its modal run ends.
        /// </summary>
        private void openWebsite()
        {
            if (lsvOptionDialogs.SelectedItems.Count == 1)
            {
                var website = (int)lsvOptionDialogs.SelectedItems[0].Tag;
                var title = lsvOptionDialogs.SelectedItems[0].Text;
                using (Form dlg = OptionDialogSearch.GetFormByWebsite(title, website))
                {
                    if (dlg != null && dlg.ShowDialog(Globals.MainForm) == DialogResult.OK)
                        siteFoundAt.Add(title);
                }
            }
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void txtFind_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty, so "   " keeps Find disabled.
            cmdFind.Enabled = txtFind.Text.Trim().Length > 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panel1 = new Panel();
            cmdFind = new Button();
            txtFind = new TextBox();
            label1 = new Label();
            cmdOpen = new Button();
            lsvOptionDialogs = new ListView();
            columnHeader1 = new ColumnHeader();
            lblOptionDialogs = new Label();
            cmdClose = new Button();
            panel1.SuspendLayout();
            SuspendLayout();
            //
            // panel1
            //
            panel1.BackColor = SystemColors.Window;
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add(cmdFind);
            panel1.Controls.Add(txtFind);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(cmdOpen);
            panel1.Controls.Add(lsvOptionDialogs);
            panel1.Controls.Add(lblOptionDialogs);
            panel1.Location = new Point(15, 15);
            panel1.Name = "panel1";
            panel1.Size = new Size(475, 250);
            panel1.TabIndex = 0;
            //
            // cmdFind
            //
            cmdFind.Location = new Point(372, 10);
            cmdFind.Name = "cmdFind";
            cmdFind.Size = new Size(90, 32);
            cmdFind.TabIndex = 2;
            cmdFind.Text = "&Find";
            cmdFind.UseVisualStyleBackColor = true;
            cmdFind.Click += new EventHandler(cmdFind_Click);
            //
            // txtFind
            //
            txtFind.Location = new Point(70, 12);
            txtFind.Name = "txtFind";
            txtFind.Size = new Size(296, 22);
            txtFind.TabIndex = 1;
            txtFind.TextChanged += new EventHandler(txtFind_TextChanged);
            //
            // label1
            //
            label1.Location = new Point(12, 14);
            label1.Name = "label1";
            label1.Size = new Size(52, 20);
            label1.TabIndex = 0;
            label1.Text = "Find:";
            //
            // cmdOpen
            //
            cmdOpen.Location = new Point(12, 206);
            cmdOpen.Name = "cmdOpen";
            cmdOpen.Size = new Size(90, 32);
            cmdOpen.TabIndex = 5;
            cmdOpen.Text = "&Open...";
            cmdOpen.UseVisualStyleBackColor = true;
            cmdOpen.Click += new EventHandler(cmdOpen_Click);
            //
            // lsvOptionDialogs
            //
            lsvOptionDialogs.Activation = ItemActivation.OneClick;
            lsvOptionDialogs.Columns.AddRange(new ColumnHeader[] { columnHeader1 });
            lsvOptionDialogs.FullRowSelect = true;
            lsvOptionDialogs.HeaderStyle = ColumnHeaderStyle.None;
            lsvOptionDialogs.HideSelection = false;
            lsvOptionDialogs.Location = new Point(12, 79);
            lsvOptionDialogs.MultiSelect = false;
            lsvOptionDialogs.Name = "lsvOptionDialogs";
            lsvOptionDialogs.ShowItemToolTips = true;
            lsvOptionDialogs.Size = new Size(449, 121);
            lsvOptionDialogs.Sorting = SortOrder.Ascending;
            lsvOptionDialogs.TabIndex = 4;
            lsvOptionDialogs.UseCompatibleStateImageBehavior = false;
            lsvOptionDialogs.View = View.Details;
            lsvOptionDialogs.SelectedIndexChanged += new EventHandler(lsvOptionDialogs_SelectedIndexChanged);
            lsvOptionDialogs.DoubleClick += new EventHandler(lsvOptionDialogs_DoubleClick);
            //
            // columnHeader1
            //
            columnHeader1.Width = 400;
            //
            // lblOptionDialogs
            //
            lblOptionDialogs.Location = new Point(12, 54);
            lblOptionDialogs.Name = "lblOptionDialogs";
            lblOptionDialogs.Size = new Size(450, 20);
            lblOptionDialogs.TabIndex = 3;
            lblOptionDialogs.Text = "Search term is found on these option dialogs:";
            //
            // cmdClose
            //
            cmdClose.DialogResult = DialogResult.Cancel;
            cmdClose.Location = new Point(400, 276);
            cmdClose.Name = "cmdClose";
            cmdClose.Size = new Size(90, 32);
            cmdClose.TabIndex = 1;
            cmdClose.Text = "Close";
            cmdClose.UseVisualStyleBackColor = true;
            cmdClose.Click += new EventHandler(cmdClose_Click);
            //
            // frmFindInOptionDialogs
            //
            AcceptButton = cmdFind;
            AutoScaleDimensions = new SizeF(120F, 120F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = SystemColors.Control;
            CancelButton = cmdClose;
            ClientSize = new Size(504, 320);
            Controls.Add(cmdClose);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(501, 346);
            Name = "frmFindInOptionDialogs";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Find in Option Dialogs";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
