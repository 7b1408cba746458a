/*
 * Shows an original source file beside its converted counterpart in two read-only rich text boxes,
 * picked from a drop-down list. The constructor receives two lists matched by index, and picking
 * an entry reads both files and renders them through CodeDisplay with the matching language
 * settings. Each box has its own context menu for find, find again, scrolling the other box to the
 * same position and choosing a font saved through FontSettings. Menu items stay disabled until a
 * file is loaded, and resizing keeps the original pane at half the panel width once the form is
 * shown.
 */
global using IgnoreMessages = CompareForm;

using System.Collections.Generic;

internal class CompareForm : BaseForm
{
	/// <summary>
	/// Set only in OnShown, so OnResize leaves the designer widths alone for resizes raised while
	/// the form is still being built and scaled.
	/// </summary>
	private bool isShown = false;
	readonly TextFinder originalFinder;
	readonly TextFinder convertedFinder;
	/// <summary>
	/// Entry i of convertedFiles is the counterpart of entry i of originalFiles; the constructor
	/// replaces both initial lists with the caller's lists.
	/// </summary>
	private readonly List<string> originalFiles = new List<string>();
	private readonly List<string> convertedFiles = new List<string>();

	/// <summary>
	/// The combo box lists only the original names, but its selected index is also used on
	/// convertedFileList, so that list needs at least as many entries.
	/// </summary>
	public CompareForm(List<string> originalFileList, System.Collections.Generic.List<string> convertedFileList)
	{
		InitializeComponent();
		originalFinder = new TextFinder(txtOriginal, this);
		convertedFinder = new TextFinder(txtConverted, this);
		originalFiles = originalFileList;
		convertedFiles = convertedFileList;
		foreach (string fileName in originalFileList)
		{
			cboFiles.Items.Add(fileName);
		}

		// Both boxes start empty, so find and scroll commands stay off until
		// cboFiles_SelectedIndexChanged loads a file.
		mnuSourceFind.Enabled = false;
		mnuSourceFindAgain.Enabled = false;
		mnuTargetFind.Enabled = false;
		mnuTargetFindAgain.Enabled = false;
		mnuScrollConvertedCode.Enabled = false;
		mnuScrollOriginalCode.Enabled = false;
	}

	protected override void OnLoad(System.EventArgs e)
	{
		base.OnLoad(e);
		System.Drawing.Font defaultFont;
		// A null saved font keeps the designer default of Consolas 10.2.
		defaultFont = FontSettings.OriginalCodeFont;
		if (defaultFont != null)
			txtOriginal.Font = defaultFont;
		defaultFont = FontSettings.ConvertedCodeFont;
		if (defaultFont != null)
			txtConverted.Font = defaultFont;
	}

	protected override void OnShown(System.EventArgs e)
	{
		base.OnShown(e);
		isShown = true;
	}

	protected override void OnResize(System.EventArgs e)
	{
		base.OnResize(e);
		if (isShown)
		{
			// Example: with panWhite 710 wide the original box becomes 355, and the converted box,
			// docked to fill, takes what remains.
			txtOriginal.Width = panWhite.Width / 2;
			PositionConvertedLabel();
			Invalidate();
		}
	}

	private void mnuOriginalCodeFont_Click(object sender, System.EventArgs e)
	{
		System.Drawing.Font newFont;
		newFont = FontSettings.SelectFont(txtOriginal.Font, this);
		// Existing text is passed back through ShowCode after the font change; an empty box is
		// skipped.
		if (newFont != null && newFont != txtOriginal.Font)
		{
			txtOriginal.Font = newFont;
			FontSettings.SaveOriginalCodeFont(newFont);
			if (txtOriginal.Text.Length > 0)
				CodeDisplay.ShowCode(txtOriginal, txtOriginal.Text, Syntax.SourceLanguage, Syntax.SourceKeywords, CodeSide.Original, App.SourceHighlighting);
		}
	}

	private void mnuConvertedCodeFont_Click(object sender, System.EventArgs e)
	{
		System.Drawing.Font newFont;
		newFont = FontSettings.SelectFont(txtConverted.Font, this);
		if (newFont != null && newFont != txtConverted.Font)
		{
			txtConverted.Font = newFont;
			FontSettings.SaveConvertedCodeFont(newFont);
			if (txtConverted.Text.Length > 0)
				CodeDisplay.ShowCode(txtConverted, txtConverted.Text, Syntax.TargetLanguage, Syntax.TargetKeywords, CodeSide.Converted, App.TargetHighlighting);
		}
	}

	private void cboFiles_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		CodeDisplay.BeginBusy();
		try
		{
			string originalCode;
			// The original file is read without an existence check, while the converted path is
			// tested first and a missing file only produces an error message.
			FileReader.ReadAllText(originalFiles[cboFiles.SelectedIndex], out originalCode);
			CodeDisplay.ShowCode(txtOriginal, originalCode, Syntax.SourceLanguage, Syntax.SourceKeywords, CodeSide.Original, App.SourceHighlighting);
			if (System.IO.File.Exists(convertedFiles[cboFiles.SelectedIndex]))
			{
				string convertedCode;
				FileReader.ReadAllText(convertedFiles[cboFiles.SelectedIndex], out convertedCode);
				CodeDisplay.ShowCode(txtConverted, convertedCode, Syntax.TargetLanguage, Syntax.TargetKeywords, CodeSide.Converted, App.TargetHighlighting);
				mnuTargetFind.Enabled = true;
				// CanFindAgain is static on TextFinder, so one search state decides Find Again for
				// both boxes.
				mnuTargetFindAgain.Enabled = TextFinder.CanFindAgain;
			}
			else
			{
				Messages.ShowError(this, "The file " + convertedFiles[cboFiles.SelectedIndex] + " was not found.");
			}

			mnuSourceFind.Enabled = true;
			mnuSourceFindAgain.Enabled = TextFinder.CanFindAgain;
		}
		finally
		{
			// Runs even if reading or display throws; scrolling is offered only when both boxes
			// hold text.
			mnuScrollOriginalCode.Enabled = txtOriginal.Text.Length > 0 && txtConverted.Text.Length > 0;
			mnuScrollConvertedCode.Enabled = txtOriginal.Text.Length > 0 && txtConverted.Text.Length > 0;
			CodeDisplay.EndBusy();
		}
	}

	private void splVertical_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
	{
		PositionConvertedLabel();
	}

	private void PositionConvertedLabel()
	{
		// Keeps the label 8 pixels right of the splitter, e.g. splitter at 356 puts the label at
		// 364, as in the designer layout.
		lblConverted.Left = splVertical.Left + 8;
	}

	private void mnuScrollOriginalCode_Click(object sender, System.EventArgs e)
	{
		// This item sits on the converted box's menu and passes the boxes in the reverse order of
		// mnuScrollConvertedCode_Click.
		CodeDisplay.ScrollToSamePosition(txtConverted, txtOriginal);
	}

	private void mnuScrollConvertedCode_Click(object sender, System.EventArgs e)
	{
		CodeDisplay.ScrollToSamePosition(txtOriginal, txtConverted);
	}

	private void mnuTargetFind_Click(object sender, System.EventArgs e)
	{
		convertedFinder.ShowFind(FindTarget.ConvertedCode);
		mnuTargetFindAgain.Enabled = TextFinder.CanFindAgain;
	}

	private void mnuTargetFindAgain_Click(object sender, System.EventArgs e)
	{
		// CanFindAgain is checked again here because the menu's enabled state is refreshed only
		// after a file load or Find.
		if (TextFinder.CanFindAgain)
			convertedFinder.FindNext();
	}

	private void mnuSourceFind_Click(object sender, System.EventArgs e)
	{
		originalFinder.ShowFind(FindTarget.OriginalCode);
		mnuSourceFindAgain.Enabled = TextFinder.CanFindAgain;
	}

	private void mnuSourceFindAgain_Click(object sender, System.EventArgs e)
	{
		if (TextFinder.CanFindAgain)
			originalFinder.FindNext();
	}

	private void cmdClose_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	protected override void Dispose(bool disposing)
	{
		// components owns the two context menus created in InitializeComponent.
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel panWhite;
	private System.Windows.Forms.RichTextBox txtOriginal;
	private System.Windows.Forms.RichTextBox txtConverted;
	private System.Windows.Forms.ContextMenuStrip ctxSourceMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceFind;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceFindAgain;
	private System.Windows.Forms.ContextMenuStrip ctxTargetMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetFind;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetFindAgain;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
	private System.Windows.Forms.ToolStripMenuItem mnuOriginalCodeFont;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertedCodeFont;
	private System.Windows.Forms.ToolStripMenuItem mnuScrollConvertedCode;
	private System.Windows.Forms.ComboBox cboFiles;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label lblConverted;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Splitter splVertical;
	private System.Windows.Forms.Button cmdClose;
	private System.Windows.Forms.ToolStripMenuItem mnuScrollOriginalCode;

	/// <summary>
	/// panel1 docks to the top, txtOriginal to the left and txtConverted fills the rest; both
	/// context menus use the same shortcuts, each attached to its own box.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		panWhite = new System.Windows.Forms.Panel();
		txtConverted = new System.Windows.Forms.RichTextBox();
		ctxTargetMenu = new System.Windows.Forms.ContextMenuStrip(components);
		mnuTargetFind = new System.Windows.Forms.ToolStripMenuItem();
		mnuTargetFindAgain = new System.Windows.Forms.ToolStripMenuItem();
		mnuScrollOriginalCode = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		mnuConvertedCodeFont = new System.Windows.Forms.ToolStripMenuItem();
		splVertical = new System.Windows.Forms.Splitter();
		txtOriginal = new System.Windows.Forms.RichTextBox();
		ctxSourceMenu = new System.Windows.Forms.ContextMenuStrip(components);
		mnuSourceFind = new System.Windows.Forms.ToolStripMenuItem();
		mnuSourceFindAgain = new System.Windows.Forms.ToolStripMenuItem();
		mnuScrollConvertedCode = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		mnuOriginalCodeFont = new System.Windows.Forms.ToolStripMenuItem();
		panel1 = new System.Windows.Forms.Panel();
		lblConverted = new System.Windows.Forms.Label();
		label2 = new System.Windows.Forms.Label();
		label1 = new System.Windows.Forms.Label();
		cboFiles = new System.Windows.Forms.ComboBox();
		cmdClose = new System.Windows.Forms.Button();
		panWhite.SuspendLayout();
		ctxTargetMenu.SuspendLayout();
		ctxSourceMenu.SuspendLayout();
		panel1.SuspendLayout();
		SuspendLayout();
		panWhite.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		panWhite.BackColor = System.Drawing.SystemColors.Window;
		panWhite.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		panWhite.Controls.Add(txtConverted);
		panWhite.Controls.Add(splVertical);
		panWhite.Controls.Add(txtOriginal);
		panWhite.Controls.Add(panel1);
		panWhite.Location = new System.Drawing.Point(15, 15);
		panWhite.Name = "panWhite";
		panWhite.Size = new System.Drawing.Size(710, 446);
		panWhite.TabIndex = 0;
		txtConverted.BackColor = System.Drawing.SystemColors.Window;
		txtConverted.ContextMenuStrip = ctxTargetMenu;
		txtConverted.DetectUrls = false;
		txtConverted.Dock = System.Windows.Forms.DockStyle.Fill;
		txtConverted.Font = new System.Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		txtConverted.HideSelection = false;
		txtConverted.Location = new System.Drawing.Point(359, 72);
		txtConverted.MaxLength = 2000000;
		txtConverted.Name = "txtConverted";
		txtConverted.ReadOnly = true;
		txtConverted.Size = new System.Drawing.Size(349, 372);
		txtConverted.TabIndex = 5;
		txtConverted.Text = "";
		txtConverted.WordWrap = false;
		ctxTargetMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		ctxTargetMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuTargetFind, mnuTargetFindAgain, mnuScrollOriginalCode, toolStripSeparator2, mnuConvertedCodeFont });
		ctxTargetMenu.Name = "ctxTargetMenu";
		ctxTargetMenu.Size = new System.Drawing.Size(377, 106);
		mnuTargetFind.Name = "mnuTargetFind";
		mnuTargetFind.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control));
		mnuTargetFind.Size = new System.Drawing.Size(376, 24);
		mnuTargetFind.Text = "&Find...";
		mnuTargetFind.Click += mnuTargetFind_Click;
		mnuTargetFindAgain.Name = "mnuTargetFindAgain";
		mnuTargetFindAgain.ShortcutKeys = System.Windows.Forms.Keys.F3;
		mnuTargetFindAgain.Size = new System.Drawing.Size(376, 24);
		mnuTargetFindAgain.Text = "Find Again";
		mnuTargetFindAgain.Click += mnuTargetFindAgain_Click;
		mnuScrollOriginalCode.Name = "mnuScrollOriginalCode";
		mnuScrollOriginalCode.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control));
		mnuScrollOriginalCode.Size = new System.Drawing.Size(376, 24);
		mnuScrollOriginalCode.Text = "Sc&roll Original Code to Same Position";
		mnuScrollOriginalCode.Click += mnuScrollOriginalCode_Click;
		toolStripSeparator2.Name = "toolStripSeparator2";
		toolStripSeparator2.Size = new System.Drawing.Size(373, 6);
		mnuConvertedCodeFont.Name = "mnuConvertedCodeFont";
		mnuConvertedCodeFont.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control));
		mnuConvertedCodeFont.Size = new System.Drawing.Size(376, 24);
		mnuConvertedCodeFont.Text = "F&ont...";
		mnuConvertedCodeFont.Click += mnuConvertedCodeFont_Click;
		splVertical.Location = new System.Drawing.Point(356, 72);
		splVertical.Name = "splVertical";
		splVertical.Size = new System.Drawing.Size(3, 372);
		splVertical.TabIndex = 46;
		splVertical.TabStop = false;
		splVertical.SplitterMoved += splVertical_SplitterMoved;
		txtOriginal.BackColor = System.Drawing.SystemColors.Window;
		txtOriginal.ContextMenuStrip = ctxSourceMenu;
		txtOriginal.DetectUrls = false;
		txtOriginal.Dock = System.Windows.Forms.DockStyle.Left;
		txtOriginal.Font = new System.Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		txtOriginal.HideSelection = false;
		txtOriginal.Location = new System.Drawing.Point(0, 72);
		txtOriginal.MaxLength = 2000000;
		txtOriginal.Name = "txtOriginal";
		txtOriginal.ReadOnly = true;
		txtOriginal.Size = new System.Drawing.Size(356, 372);
		txtOriginal.TabIndex = 4;
		txtOriginal.Text = "";
		txtOriginal.WordWrap = false;
		ctxSourceMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
		ctxSourceMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuSourceFind, mnuSourceFindAgain, mnuScrollConvertedCode, toolStripSeparator1, mnuOriginalCodeFont });
		ctxSourceMenu.Name = "ctxSourceMenu";
		ctxSourceMenu.Size = new System.Drawing.Size(392, 106);
		mnuSourceFind.Name = "mnuSourceFind";
		mnuSourceFind.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control));
		mnuSourceFind.Size = new System.Drawing.Size(391, 24);
		mnuSourceFind.Text = "&Find...";
		mnuSourceFind.Click += mnuSourceFind_Click;
		mnuSourceFindAgain.Name = "mnuSourceFindAgain";
		mnuSourceFindAgain.ShortcutKeys = System.Windows.Forms.Keys.F3;
		mnuSourceFindAgain.Size = new System.Drawing.Size(391, 24);
		mnuSourceFindAgain.Text = "Find Again";
		mnuSourceFindAgain.Click += mnuSourceFindAgain_Click;
		mnuScrollConvertedCode.Name = "mnuScrollConvertedCode";
		mnuScrollConvertedCode.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control));
		mnuScrollConvertedCode.Size = new System.Drawing.Size(391, 24);
		mnuScrollConvertedCode.Text = "Sc&roll Converted Code to Same Position";
		mnuScrollConvertedCode.Click += mnuScrollConvertedCode_Click;
		toolStripSeparator1.Name = "toolStripSeparator1";
		toolStripSeparator1.Size = new System.Drawing.Size(388, 6);
		mnuOriginalCodeFont.Name = "mnuOriginalCodeFont";
		mnuOriginalCodeFont.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control));
		mnuOriginalCodeFont.Size = new System.Drawing.Size(391, 24);
		mnuOriginalCodeFont.Text = "F&ont...";
		mnuOriginalCodeFont.Click += mnuOriginalCodeFont_Click;
		panel1.Controls.Add(lblConverted);
		panel1.Controls.Add(label2);
		panel1.Controls.Add(label1);
		panel1.Controls.Add(cboFiles);
		panel1.Dock = System.Windows.Forms.DockStyle.Top;
		panel1.Location = new System.Drawing.Point(0, 0);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(708, 72);
		panel1.TabIndex = 0;
		lblConverted.Location = new System.Drawing.Point(364, 47);
		lblConverted.Name = "lblConverted";
		lblConverted.Size = new System.Drawing.Size(165, 20);
		lblConverted.TabIndex = 3;
		lblConverted.Text = "&Converted code:";
		label2.Location = new System.Drawing.Point(8, 47);
		label2.Name = "label2";
		label2.Size = new System.Drawing.Size(130, 20);
		label2.TabIndex = 2;
		label2.Text = "&Original code:";
		label1.Location = new System.Drawing.Point(8, 14);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(155, 20);
		label1.TabIndex = 0;
		label1.Text = "Original &files:";
		cboFiles.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		cboFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		cboFiles.DropDownWidth = 551;
		cboFiles.Location = new System.Drawing.Point(169, 12);
		cboFiles.Name = "cboFiles";
		cboFiles.RightToLeft = System.Windows.Forms.RightToLeft.No;
		cboFiles.Size = new System.Drawing.Size(527, 24);
		cboFiles.TabIndex = 1;
		cboFiles.SelectedIndexChanged += cboFiles_SelectedIndexChanged;
		cmdClose.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdClose.Location = new System.Drawing.Point(635, 472);
		cmdClose.Name = "cmdClose";
		cmdClose.Size = new System.Drawing.Size(90, 32);
		cmdClose.TabIndex = 1;
		cmdClose.Text = "Close";
		cmdClose.UseVisualStyleBackColor = true;
		cmdClose.Click += cmdClose_Click;
		AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		BackColor = System.Drawing.SystemColors.Control;
		ClientSize = new System.Drawing.Size(740, 515);
		Controls.Add(cmdClose);
		Controls.Add(panWhite);
		MinimizeBox = false;
		MinimumSize = new System.Drawing.Size(750, 520);
		Name = "frmCompare";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = "Compare Code Files";
		panWhite.ResumeLayout(false);
		ctxTargetMenu.ResumeLayout(false);
		ctxSourceMenu.ResumeLayout(false);
		panel1.ResumeLayout(false);
		ResumeLayout(false);
	}
}
