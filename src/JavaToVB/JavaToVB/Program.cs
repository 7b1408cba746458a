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
			Application.Run(CreateMainWindow());
		}

		internal static Form1 CreateMainWindow()
		{
			return new Form1();
		}
	} // Program
} // namespace
