using System;

/// <summary>
/// A conversion job run by ConversionRunner, which shows its progress.
/// </summary>
internal abstract class ConversionProcessor
{
    public event Action<string> ReportPass;
    public event Action<string> FileProgress;
    public event Action<int> ProgressIncrease;
    public event Action<int> NewMax;

    public abstract int TotalFilesCountForProgress { get; }

    public abstract void Process();

    // The names the folder job raises the events by.
    protected void StartingPass(string pass) => ReportPass?.Invoke(pass);
    protected void UpdateProgress(string fileName) => FileProgress?.Invoke(fileName);
    protected void UpdateProgressBarValue(int value) => ProgressIncrease?.Invoke(value);
}
