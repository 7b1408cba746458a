using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using JavaToVBConverter;
using Xunit;

// Drives the main window under Xvfb: runs a command of it, and each step acts on the next dialog that opens and
// closes it (a step that opens a dialog of its own waits for the next step to close that one). A dialog left open
// after a failed step or after the deadline is closed.
internal static class MainWindowDriver
{
	public static void Run(Action<Form1> command, params Action<Form>[] steps)
	{
		ExceptionDispatchInfo error = null;
		var handled = new List<Form>();
		int next = 0;
		DateTime deadline = DateTime.Now.AddSeconds(30);
		System.Threading.SynchronizationContext context = System.Threading.SynchronizationContext.Current;
		using (Form1 window = Program.CreateMainWindow())
		using (var timer = new Timer { Interval = 50 })
		{
			System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowThreadContext(window));
			window.Show();
			timer.Tick += (sender, e) =>
			{
				Form top = Application.OpenForms[Application.OpenForms.Count - 1];
				if (top == window)
					return;
				if (error != null || DateTime.Now > deadline)
					top.Close();
				else if (!handled.Contains(top) && next < steps.Length)
				{
					handled.Add(top);
					Action<Form> step = steps[next++];
					top.BeginInvoke((Action)(() =>
					{
						try { step(top); }
						catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
					}));
				}
			};
			timer.Start();
			try { command(window); }
			finally { System.Threading.SynchronizationContext.SetSynchronizationContext(context); }
		}
		error?.Throw();
		Assert.Equal(steps.Length, next);
	}

	// Mono's WindowsFormsSynchronizationContext posts to the thread that made the first one, and xunit runs the tests on changing
	// threads: the program's background workers (folder conversion) report their progress and end to the window's thread instead.
	private sealed class WindowThreadContext : System.Threading.SynchronizationContext
	{
		private readonly Control _window;

		public WindowThreadContext(Control window) => _window = window;

		public override void Post(System.Threading.SendOrPostCallback callback, object state) => _window.BeginInvoke(callback, state);

		public override void Send(System.Threading.SendOrPostCallback callback, object state) => _window.Invoke(callback, state);
	}

	public static void RunFromOptionsMenu(string item, params Action<Form>[] steps) => Run(window =>
	{
		var options = (ToolStripMenuItem)window.MainMenuStrip.Items.Cast<ToolStripItem>().Single(menu => menu.Text == "&Options");
		options.DropDownItems.Cast<ToolStripItem>().Single(menu => menu.Text == item).PerformClick();
	}, steps);

	// Types the source into the main window, runs its Convert command (synchronously) and gives what the converted pane shows.
	public static string ConvertInWindow(string source, params Action<Form>[] steps)
	{
		string converted = null;
		bool synchronously = Form1.ConvertSynchronously;
		Form1.ConvertSynchronously = true;
		try
		{
			Run(window =>
			{
				window.SourceText = source;
				window.MainMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == "&Convert").PerformClick();
				converted = window.ConvertedText;
			}, steps);
		}
		finally
		{
			Form1.ConvertSynchronously = synchronously;
		}
		return converted;
	}

	public static T Find<T>(Form dialog, string name) where T : Control => (T)dialog.Controls.Find(name, true).Single();

	// the text of a message box (Mono draws it, no control holds it)
	public static string MessageText(Form box) => (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
}
