/*
 * Runs a multi-stage source conversion either inline or on a shared BackgroundWorker, and blocks
 * the caller until it ends. Convert wraps the input in a ConversionArgs, sets an application flag
 * for the length of the call, and returns whatever text the worker stored. DoConversion passes the
 * text through a first stage and then a fixed series of passes. It checks App._g84 between steps
 * and stops early when it is set. Calls must not overlap: the single Worker throws from
 * RunWorkerAsync if it is started while still busy.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CSharp
{
    static internal class BackgroundConversion
    {
        /// <summary>
        /// Carries the inputs to the worker and the output back. Result starts as "", so any early
        /// return in DoConversion makes Convert return an empty string.
        /// </summary>
        private class ConversionArgs
        {
            public ConversionArgs(string sourceCode, bool setting, string context)
            {
                SourceCode = sourceCode;
                Setting = setting;
                Context = context;
            }
            public readonly string SourceCode;
            public readonly bool Setting;
            public readonly string Context;
            public string Result { get; private set; } = "";
            public void SetResult(string result)
            {
                Result = result;
            }
        }
        /// <summary>
        /// One worker is shared by every call for the life of the process.
        /// </summary>
        private static readonly BackgroundWorker Worker;
        static BackgroundConversion()
        {
            Worker = new BackgroundWorker();
            Worker.WorkerReportsProgress = true;
            Worker.WorkerSupportsCancellation = true;
            Worker.DoWork += DoConversion;
        }
        /// <summary>
        /// On the worker path, BackgroundWorker captures an exception thrown here instead of
        /// passing it to Convert. On the inline path, the exception reaches the caller.
        /// </summary>
        private static void DoConversion(object sender, DoWorkEventArgs e)
        {
            ConversionArgs args = e.Argument as ConversionArgs;
            App.Copyright_LorriVik_g1 = App.Copyright_LorriVik_g7;

            int numLinesConverted;
            string sourceText = _g1680._g1687(args.SourceCode, out numLinesConverted, true, args.Setting, args.Context);

            App.Copyright_LorriVik_g1 = App.Copyright_LorriVik_g8;

            if (App._g84)
                return;

            // Empty output from the first stage skips every later pass and leaves Result as "".
            if (sourceText.Length > 0)
            {
                // Computed once and passed unchanged to each later pass.
                bool prepareIdentifiers = Copyright_LorriVik_g1731._g1738(sourceText);

                // These five calls do not assign sourceText, so each pass receives the same
                // string. The order of the five _g1728 values is kept as written.
                Copyright_LorriVik_g1731._g1787(sourceText, _g1728.TypesAndStaticMembers, prepareIdentifiers, args.Context);

                if (App._g84)
                    return;

                Copyright_LorriVik_g1731._g1787(sourceText, _g1728.BaseClasses, prepareIdentifiers, args.Context);

                if (App._g84)
                    return;

                Copyright_LorriVik_g1731._g1787(sourceText, _g1728.Members, prepareIdentifiers, args.Context);

                if (App._g84)
                    return;

                Copyright_LorriVik_g1731._g1787(sourceText, _g1728.BaseInterfaceMembers, prepareIdentifiers, args.Context);

                if (App._g84)
                    return;

                Copyright_LorriVik_g1731._g1787(sourceText, _g1728.BaseClassMembers, prepareIdentifiers, args.Context);

                if (App._g84)
                    return;

                sourceText = _g3675._g3692(sourceText, false, false, null, prepareIdentifiers, args.Context);

                if (App._g84)
                    return;

                // Leading CR/LF and trailing whitespace are stripped, so "\r\n\r\nint x;  \n"
                // becomes "int x;".
                sourceText = _g3675._g3693(sourceText, args.Context, args.Setting).TrimStart('\n', '\r').TrimEnd();

                if (App._g84)
                    return;

                // sourceText is passed by ref and may be replaced before it is stored as the
                // result.
                _g3640._g3652(ref sourceText);

                args.SetResult(sourceText);
            }
        }
        public static string Convert(string sourceCode, bool setting, string context)
        {
            // Reset in the finally block, so the flag is cleared even when a stage throws.
            App.Copyright_LorriVik_g79 = true;

            try
            {
                var args = new ConversionArgs(sourceCode, setting, context);

                // This path runs every stage on the caller's thread with no worker.
                if (_g3088._g3107)
                {
                    DoConversion(null, new DoWorkEventArgs(args));
                }
                else
                {
                    Worker.RunWorkerAsync(args);

                    // Pumps window messages so the UI stays responsive, and Convert does not
                    // return until the worker has finished.
                    while (Worker.IsBusy)
                        Application.DoEvents();
                }

                return args.Result;
            }
            finally
            {
                App.Copyright_LorriVik_g79 = false;
            }
        }
    }
}
