/*
 * Runs a ConversionProcessor and opens the dialogs that follow a conversion. Run either calls
 * Process directly and echoes pass and file names to the console when ConverterPanel.UnitTesting
 * is set, or runs it on a shared BackgroundWorker. In that case it maps the processor's events
 * onto ReportProgress codes, pumps Windows messages until the worker stops, and rethrows any
 * worker exception on the caller's thread. The processor and the worker error sit in static
 * fields, and each Run call overwrites them before the worker starts. The remaining methods find
 * original and converted files under folders and show either a message form or an information box
 * for a missing path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

internal static class ConversionRunner
{
    private static readonly BackgroundWorker Worker;
    private static ConversionProcessor _ConverterProcessor;
    /// <summary>
    /// RunWorkerCompleted sets this field and Run clears it before each start. A non-null value
    /// after the wait loop means Process threw on the worker thread.
    /// </summary>
    private static Exception _WorkerError;

    static ConversionRunner()
    {
        Worker = new BackgroundWorker();
        Worker.WorkerReportsProgress = true;
        Worker.WorkerSupportsCancellation = true;
        Worker.DoWork += Worker_DoWork;
        Worker.ProgressChanged += Worker_ProgressChanged;
        Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
    }

    /// <summary>
    /// e.Error holds the exception that escaped Worker_DoWork, or null when Process returned
    /// normally.
    /// </summary>
    private static void Worker_RunWorkerCompleted(object _, RunWorkerCompletedEventArgs e) => _WorkerError = e.Error;

    /// <summary>
    /// Runs on a thread-pool thread, so events raised during Process reach the panel only through
    /// the ReportProgress calls wired up in Run.
    /// </summary>
    private static void Worker_DoWork(object _, DoWorkEventArgs e) => _ConverterProcessor.Process();

    /// <summary>
    /// Decodes the progress channel set up in Run. An int UserState is a new maximum, percentage -1
    /// carries a pass name, -2 carries a file name, and any other value is passed to UpdateProgress
    /// unchanged. NewMax also reports with -1, so the int test has to come first; otherwise an int
    /// UserState would reach the string cast in the -1 branch and fail.
    /// </summary>
    private static void Worker_ProgressChanged(object _, ProgressChangedEventArgs e)
    {
        if (e.UserState is int newMax)
        {
            // A new max value is used.
            ConverterPanel.Current.SetMax(newMax);
            return;
        }

        if (e.ProgressPercentage == -1)
        {
            ConverterPanel.Current.AppendText((string)e.UserState);
            return;
        }

        if (e.ProgressPercentage == -2)
        {
            ConverterPanel.Current.DisplayFile((string)e.UserState);
            return;
        }

        ConverterPanel.Current.UpdateProgress(e.ProgressPercentage);
    }

    /// <summary>
    /// Blocks the caller until conversion ends in both modes. Busy is cleared in finally, so it
    /// drops back even when Process throws.
    /// </summary>
    public static void Run(ConversionProcessor processor)
    {
        ConverterPanel.Busy = true;

        try
        {
            _ConverterProcessor = processor;

            if (ConverterPanel.UnitTesting)
            {
                _ConverterProcessor.ReportPass += (string pass) =>
                {
                    Console.WriteLine(pass + "...");
                };

                _ConverterProcessor.FileProgress += (string fileName) =>
                {
                    Console.WriteLine(fileName);
                };

                _ConverterProcessor.ProgressIncrease += (int fileCount) =>
                {
                    // Do nothing.
                };

                _ConverterProcessor.NewMax += (int newMax) =>
                {
                    // Do nothing.
                };

                _ConverterProcessor.Process();
            }
            else
            {
                _ConverterProcessor.ReportPass += (string pass) =>
                {
                    // Negative progress percentages are used to avoid clashing with valid percentages.
                    Worker.ReportProgress(-1, pass + ":");
                };

                _ConverterProcessor.FileProgress += (string fileName) =>
                {
                    // Negative progress percentages are used to avoid clashing with valid percentages.
                    Worker.ReportProgress(-2, fileName);

                };

                _ConverterProcessor.ProgressIncrease += (int fileCount) =>
                {
                    Worker.ReportProgress(fileCount);
                };

                // Sends the maximum with -1 as an int UserState; Worker_ProgressChanged tells it
                // apart from a pass name only by that type.
                _ConverterProcessor.NewMax += (int newMax) =>
                {
                    // Negative progress percentages are used to avoid clashing with valid percentages.
                    Worker.ReportProgress(-1, newMax);
                };

                // Do the processing.
                ConverterPanel.Current.InitializeProgressBar(_ConverterProcessor.TotalFilesCountForProgress);
                _WorkerError = null;
                Worker.RunWorkerAsync();

                // Wait until all of the conversion is completed.
                while (Worker.IsBusy)
                {
                    // Progress and completion callbacks are posted back to the thread that called
                    // RunWorkerAsync, so this loop has to pump messages; without DoEvents the
                    // panel would not update and the completion callback would not run. The
                    // one-millisecond sleep keeps the loop from spinning at full speed.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1);
                }

                if (_WorkerError != null)
                {
                    // Rethrows the worker's exception with its original stack trace, so the caller
                    // sees a failure in Process as if the call had been synchronous.
                    ExceptionDispatchInfo.Capture(_WorkerError).Throw();
                }
            }
        }
        finally
        {
            ConverterPanel.Busy = false;

            if (!ConverterPanel.UnitTesting)
            {
                ConverterPanel.Current.ToggleCursor();
            }
        }
    }

    /// <summary>
    /// Searches path for converted output: .h and .cpp files, into one list, for a C++ target, and
    /// otherwise files with the converted extension. The results are listed in a modal form, or an
    /// information box says there are none. StopWaiting in finally ends the wait state even if the
    /// search or the form throws.
    /// </summary>
    public static void ShowRemainingMessages(string path)
    {
        if (Directory.Exists(path))
        {
            try
            {
                ConverterPanel.StartWaiting();

                List<string> FilesWithRemainingMessages = new ();

                if (App.TargetIsCpp)
                {
                    Misc.SearchForFilesWithRemainingMessages(path, "*.h", FilesWithRemainingMessages);
                    Misc.SearchForFilesWithRemainingMessages(path, "*.cpp", FilesWithRemainingMessages);
                }
                else
                {
                    Misc.SearchForFilesWithRemainingMessages(path, "*" + App.DotConvertedFileExtension, FilesWithRemainingMessages);
                }

                // The form reports through NoFilesExist whether it got any files. The using
                // statement disposes it in both cases, but it is shown only when files exist.
                using (RemainingConversionMessages RemainingConversionMessagesForm = new (FilesWithRemainingMessages, out bool NoFilesExist))
                {
                    if (!NoFilesExist)
                    {
                        RemainingConversionMessagesForm.ShowDialog(ConverterPanel.Current);
                    }
                    else
                    {
                        GeneralDialogs.InformationOK(ConverterPanel.Current, "There are no remaining conversion messages for this item.");
                    }
                }
            }
            finally
            {
                ConverterPanel.StopWaiting();
            }
        }
        else
        {
            GeneralDialogs.InformationOK("The path " + path + " was not found.");
        }
    }

    /// <summary>
    /// Opens the ignore-messages form only when neither single-file/snippet mode nor file-to-folder
    /// mode is set, and then only if original files were found. In those two modes a file path only
    /// leads to an information box for a missing converted file or folder. A folder path is checked
    /// by GetOriginalAndConvertedFiles, which shows its own messages.
    /// </summary>
    public static void ShowIgnoreMessages(string path, string convertedPath)
    {
        if (App.SingleFile || App.SingleSnippet)
        {
            if (File.Exists(path))
            {
                string TargetFile = path;

                if (File.Exists(TargetFile))
                {
                    string TargetFilePath = Path.GetDirectoryName(TargetFile);
                    string ConvertedFile = convertedPath;

                    if (File.Exists(ConvertedFile))
                    {
                        string ConvertedFilePath = Path.GetDirectoryName(ConvertedFile);
                    }
                    else
                    {
                        GeneralDialogs.InformationOK(ConverterPanel.Current, "The file " + ConvertedFile + " was not found.");
                    }
                }
                else
                {
                    GeneralDialogs.InformationOK(ConverterPanel.Current, "The file " + TargetFile + " was not found.");
                }
            }
            else if (Directory.Exists(path))
            {
                string TargetFolder = path;
                string ConvertedFolder = convertedPath;

                GetOriginalAndConvertedFiles(
                    TargetFolder,
                    ConvertedFolder,
                    out List<string> TargetFiles,
                    out List<string> ConvertedFiles);

                int Count = TargetFiles.Count;
            }
        }
        else if (App.FileToFolder)
        {
            if (File.Exists(path))
            {
                string TargetFile = path;

                if (File.Exists(TargetFile))
                {
                    string TargetFilePath = Path.GetDirectoryName(TargetFile);
                    string ConvertedFolder = convertedPath;

                    if (!Directory.Exists(ConvertedFolder))
                    {
                        GeneralDialogs.InformationOK(ConverterPanel.Current, "The path " + ConvertedFolder + " was not found.");
                    }
                }
                else
                {
                    GeneralDialogs.InformationOK(ConverterPanel.Current, "The file " + TargetFile + " was not found.");
                }
            }
            else if (Directory.Exists(path))
            {
                string TargetFolder = path;
                string ConvertedFolder = convertedPath;

                GetOriginalAndConvertedFiles(
                    TargetFolder,
                    ConvertedFolder,
                    out List<string> TargetFiles,
                    out List<string> ConvertedFiles);

                int Count = TargetFiles.Count;
            }
        }
        else
        {
            GetOriginalAndConvertedFiles(
                path,
                convertedPath,
                out List<string> TargetFiles,
                out List<string> ConvertedFiles);

            // An empty TargetFiles list means GetOriginalAndConvertedFiles has already shown the
            // reason, so nothing more is shown here.
            if (TargetFiles.Count > 0)
            {
                using (IgnoreMessages IgnoreMessagesForm = new (TargetFiles, ConvertedFiles))
                {
                    IgnoreMessagesForm.ShowDialog(ConverterPanel.Current);
                }
            }

            return;
        }
    }

    /// <summary>
    /// Both out lists are always created, and they stay empty after any of its information boxes
    /// for a missing folder or a folder with no original files. In single-file, single-snippet,
    /// revision-control, GitHub, other-app and .NET-target modes, each converted name is derived
    /// from its original, so the two lists line up index by index. Otherwise the converted folder
    /// is searched on its own, and the counts and order need not match.
    /// </summary>
    private static void GetOriginalAndConvertedFiles(string path, string convertedPath, out List<string> originalFiles, out List<string> convertedFiles)
    {
        originalFiles = new ();
        convertedFiles = new ();

        if (Directory.Exists(path))
        {
            if (!Directory.Exists(convertedPath))
            {
                GeneralDialogs.InformationOK(ConverterPanel.Current, "The path " + convertedPath + " was not found.");
                return;
            }
            else
            {
                Misc.SearchForFilesWithRemainingMessages(path, "*" + App.DotOriginalFileExtension, originalFiles);

                if (originalFiles.Count > 0)
                {
                    if (App.SingleFile || App.SingleSnippet || App.RevisionControl || App.GitHub || App.ConversionsForAnotherApp || App.TargetIsDotNet)
                    {
                        for (int i = 0; i < originalFiles.Count; i++)
                        {
                            string ConvertedFile = ConversionUtilities.MapConvertedSourceFile(originalFiles[i], path, convertedPath, false, true, true);
                            // Cuts as many characters as the original extension has from the end
                            // of the mapped path and appends the converted extension. The cut goes
                            // by length, not by matching text, so the mapped path must still end
                            // with the original extension.
                            ConvertedFile = ConvertedFile.Substring(0, ConvertedFile.Length - App.DotOriginalFileExtension.Length) + App.DotConvertedFileExtension;
                            convertedFiles.Add(ConvertedFile);
                        }
                    }
                    else if (App.TargetIsCpp)
                    {
                        string[] FileExtensions = {".h", ".cpp"};

                        // Headers are searched before sources, so all .h files come before all
                        // .cpp files in convertedFiles.
                        for (int CurrentFileExtension = 0; CurrentFileExtension < FileExtensions.Length; CurrentFileExtension++)
                        {
                            Misc.SearchForFilesWithRemainingMessages(convertedPath, "*" + FileExtensions[CurrentFileExtension], convertedFiles);
                        }
                    }
                    else
                    {
                        Misc.SearchForFilesWithRemainingMessages(convertedPath, "*" + App.DotConvertedFileExtension, convertedFiles);
                    }

                    return;
                }
                else
                {
                    GeneralDialogs.InformationOK(ConverterPanel.Current, "The path " + path + " did not contain any original source code files.");
                    return;
                }
            }
        }
        else
        {
            GeneralDialogs.InformationOK(ConverterPanel.Current, "The path " + path + " was not found.");
            return;
        }
    }

    /// <summary>
    /// Uses the same extension rules as the unmapped branches above, for one folder with no
    /// originals. A missing folder gives an empty list and a message.
    /// </summary>
    private static void GetConvertedFiles(string path, out List<string> convertedFiles)
    {
        convertedFiles = new ();

        if (Directory.Exists(path))
        {
            if (App.TargetIsCpp)
            {
                string[] FileExtensions = {".h", ".cpp"};

                for (int CurrentFileExtension = 0; CurrentFileExtension < FileExtensions.Length; CurrentFileExtension++)
                {
                    Misc.SearchForFilesWithRemainingMessages(path, "*" + FileExtensions[CurrentFileExtension], convertedFiles);
                }
            }
            else
            {
                Misc.SearchForFilesWithRemainingMessages(path, "*" + App.DotConvertedFileExtension, convertedFiles);
            }
        }
        else
        {
            GeneralDialogs.InformationOK(ConverterPanel.Current, "The path " + path + " was not found.");
        }
    }
}
