global using BaseForm = GradientForm;
global using FormBase = GradientForm;

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

class GradientForm : Form
{
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		foreach (object c in Controls)
			(c as Control).Font = new Font("Segoe UI", 9F);
	}

	readonly Color _topColor = SystemColors.Control,
		_bottomColor = SystemColors.InactiveBorder;

	protected override void OnPaintBackground(PaintEventArgs e)
	{
		if (ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
			using (LinearGradientBrush g = new LinearGradientBrush(ClientRectangle, _topColor, _bottomColor, 90))
				e.Graphics.FillRectangle(g, ClientRectangle);
	}
}
