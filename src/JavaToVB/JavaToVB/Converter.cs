/*
 * Turns Java source into VB text in two stages: JavaParser first produces C# while
 * App.CurrentConversion is set to the Java-to-C# conversion, then the setting is switched to
 * Java-to-VB and the C# text goes through a fixed series of passes. Convert runs this work either
 * on the calling thread or on one shared BackgroundWorker, pumping the message loop until the
 * worker finishes and rethrowing any exception it caught. App._modifying is raised for the whole
 * call. App._canceled is checked between passes and, once set, leaves the result empty.
 */
#region using

using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

#endregion

namespace JavaToVBConverter
{
	internal class Converter
	{
		#region BackgroundWorker

		/// <summary>
		/// One worker is shared by every call. Convert waits until IsBusy clears before returning,
		/// and App._modifying lets UI handlers refuse to start a second conversion while the
		/// DoEvents loop is running.
		/// </summary>
		private static readonly BackgroundWorker _worker;

		static Converter()
		{
			_worker = new BackgroundWorker();
			_worker.WorkerReportsProgress = true;
			_worker.WorkerSupportsCancellation = true;

			// Set up the background actions.
			_worker.DoWork += (sender, e) =>
			{
				// Catching here moves a worker-thread exception into the argument object, because
				// this class has no RunWorkerCompleted handler to receive it otherwise.
				try
				{
					worker_DoWork(sender, e);
				}
				catch (Exception ex)
				{
					((ConvertEventArgs)e.Argument).error = ex;
				}
			};
		}

		private static void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			var args = e.Argument as ConvertEventArgs;

			App.CurrentConversion = App.JavaToCSharpConversion;

			string cSharpCode = JavaParser.ProcessCode(args.sourceText, out _, true, args.convertToExtendedLibrary, args.origFileName, false);

			App.CurrentConversion = App.JavaToVBConversion;

			// Returning early leaves args.result at its default "", so a cancelled conversion
			// makes Convert return an empty string.
			if (App._canceled)
			{
				return;
			}

			// Empty C# output skips every VB pass, and the result stays "".
			if (cSharpCode.Length > 0)
			{
				bool isClassFile = extraPartExtraction.IsClassFile(cSharpCode);

				// Five unsupported-comment passes run in this fixed order: types and static
				// members, base classes, members, base interface members, then base class members.
				// Their return values are ignored, and cancellation is checked after each one.
				extraPartExtraction.HandleUnsupportedComments(cSharpCode, UnsupportedCommentsPass.TypesAndStaticMembers, isClassFile, args.origFileName, "");
				if (App._canceled)
				{
					return;
				}

				extraPartExtraction.HandleUnsupportedComments(cSharpCode, UnsupportedCommentsPass.BaseClasses, isClassFile, args.origFileName, "");
				if (App._canceled)
				{
					return;
				}

				extraPartExtraction.HandleUnsupportedComments(cSharpCode, UnsupportedCommentsPass.Members, isClassFile, args.origFileName, "");
				if (App._canceled)
				{
					return;
				}

				extraPartExtraction.HandleUnsupportedComments(cSharpCode, UnsupportedCommentsPass.BaseInterfaceMembers, isClassFile, args.origFileName, "");
				if (App._canceled)
				{
					return;
				}

				extraPartExtraction.HandleUnsupportedComments(cSharpCode, UnsupportedCommentsPass.BaseClassMembers, isClassFile, args.origFileName, "");
				if (App._canceled)
				{
					return;
				}

				cSharpCode = CSharpCodeProcessor.PreliminaryPass(cSharpCode, false, false, null, isClassFile, args.origFileName);
				if (App._canceled)
				{
					return;
				}

				// Leading CR/LF characters and all trailing whitespace are stripped before the
				// direct conversions run.
				cSharpCode = CSharpCodeProcessor.CompleteConversionCode(cSharpCode, args.origFileName, args.convertToExtendedLibrary).TrimStart('\n', '\r').TrimEnd();
				if (App._canceled)
				{
					return;
				}

				// The string is replaced through ref, so SetResult stores the text after these
				// final conversions.
				DirectConversionPass.PerformDirectConversions(ref cSharpCode);
				args.SetResult(cSharpCode);
			}
		}

		public static string Convert(string sourceCode, bool convertToExtendedLibrary, string origFileName)
		{
			App._modifying = true;

			try
			{
				var args = new ConvertEventArgs(sourceCode, convertToExtendedLibrary, origFileName);

				// On the synchronous path, exceptions propagate straight to the caller, and
				// args.error is never consulted.
				if (Form1.ConvertSynchronously)
				{
					worker_DoWork(null, new DoWorkEventArgs(args));
				}
				else
				{
					_worker.RunWorkerAsync(args);

					// Loop until the background task is completed.
					while (_worker.IsBusy)
					{
						// DoEvents keeps the form responsive while this loop polls, but it can
						// also dispatch other UI events in the middle of a conversion.
						Application.DoEvents();
					}

					if (args.error != null)
					{
						// ExceptionDispatchInfo rethrows the worker's exception with its original
						// stack trace intact.
						ExceptionDispatchInfo.Capture(args.error).Throw();
					}
				}

				return args.result;
			}
			finally
			{
				// The flag is cleared even when a conversion throws, so later clicks are not
				// blocked.
				App._modifying = false;
			}
		}

		/// <summary>
		/// Carries the inputs into the work method and carries back either the result text (default
		/// "") or the caught exception.
		/// </summary>
		private class ConvertEventArgs
		{
			public string sourceText { get; private set; }
			public bool convertToExtendedLibrary { get; private set; }
			public string origFileName { get; private set; }

			public string result { get; private set; } = "";

			public Exception error { get; set; }

			public ConvertEventArgs(string sourceText, bool convertToExtendedLibrary, string origFileName)
			{
				this.sourceText = sourceText;
				this.convertToExtendedLibrary = convertToExtendedLibrary;
				this.origFileName = origFileName;
			}

			public void SetResult(string result)
			{
				this.result = result;
			}
		} // ConvertEventArgs

		#endregion
	} // Converter
} // namespace
