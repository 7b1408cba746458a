#region using

using System;
using System.Windows.Forms;

#endregion

namespace JavaToVBConverter
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.ThreadException += (sender, e) => Messages.ShowError(null, e.Exception.Message);
			Application.Run(CreateMainWindow());
		}

		internal static Form1 CreateMainWindow()
		{
			return new Form1();
		}
	} // Program
} // namespace
