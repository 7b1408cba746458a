
/*
 * On load, gives the form's direct child controls a 9-point Segoe UI font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

class StyledForm : Form {
    protected override void OnLoad(EventArgs e) {
        base.OnLoad(e);
        foreach (Control s in Controls) s.Font = new Font("Segoe UI", 9);
    }
}
