/*
 * Converts a list of source files through a fixed series of whole-set passes and writes the
 * results under a target folder. LoadFiles reads every source and keys a FileData by its target
 * path. Process then runs an extraction sweep, a parse pass that totals LineCount, five more
 * extraction passes and two rewriting passes, each over every file before the next begins. When
 * App._g69 becomes true, Process returns at once, skipping later passes, the writes and the
 * closing _g3617._g3629 call.
 */
using System;
using System.Collections.Generic;

internal class _g3488 : ConversionProcessor
{
    public event Action<int> UpdateProgressBarMinValue;

    private readonly List<string> _files;
    private readonly string _sourceFolder;
    private readonly string _targetFolder;

    public int LineCount { get; private set; }

    public _g3488(List<string> files, string sourceFolder, string targetFolder)
    {
        this._sourceFolder = sourceFolder;
        this._targetFolder = targetFolder;
        this._files = files;
    }

    public override int TotalFilesCountForProgress => _files.Count;

    /// <summary>
    /// Reads each source's text and encoding through _g902._g912 and derives its target path from
    /// the source and target folders. A later source that maps to the same target path replaces the
    /// earlier entry, so only one of them is converted.
    /// </summary>
    private void LoadFiles(Dictionary<string, FileData> files)
    {
        for (var i = 0; i < _files.Count; i++)
        {
            _g902._g912(_files[i], out var text, out var encoding);
            var targetPath = _g2525._g2567(_files[i], _sourceFolder, _targetFolder, false, true, true);
            // When _g2550 accepts the path with App._g103, the last App._g103.Length characters
            // are cut off and App._g104 is appended in their place.
            if (_g2525._g2550(targetPath, -1, App._g103, false, false, false))
                targetPath = targetPath.Substring(0, targetPath.Length - App._g103.Length) + App._g104;
            files[targetPath] = new FileData(text, encoding, _files[i], targetPath);
        }
    }

    public override void Process()
    {
        var files = new Dictionary<string, FileData>();
        LoadFiles(files);

        StartingPass("First pass");
        // every file's types are known to each file's stage 1 (an enum's values() in another file)
        foreach (var key in files.Keys)
            extraPartExtraction.Copyright_LorriVik_g1726(files[key]._g502, ConversionPass.TypesAndStaticMembers, false, files[key]._g500, "");
        // Starting at -1 and incrementing first makes the reported value one-based: with three
        // files the bar shows 1, 2 and 3.
        var index = -1;
        foreach (var key in files.Keys)
        {
            index++;
            UpdateProgress(files[key]._g499);
            UpdateProgressBarValue(index + 1);
            // _g124._g125 holds _g126 only while the parser runs and is set to _g127 afterwards;
            // if the parser throws, it stays at _g126.
            _g124._g125 = _g124.Copyright_LorriVik_g126;
            files[key]._g503(JavaParser.Copyright_LorriVik_g1676(files[key]._g502, out var lineCount, false, false, files[key]._g500, false));
            _g124._g125 = _g124._g127;
            LineCount += lineCount;
            // Checked after each file, so a stop request takes effect at a file boundary and
            // nothing is written.
            if (App._g69)
                return;
        }

        // Passes two to six pass no result to _g503. They call extraction with BaseClasses,
        // Members, BaseInterfaceMembers and BaseClassMembers in that order, after a second
        // TypesAndStaticMembers round.
        StartingPass("Second pass");
        index = -1;
        foreach (var key in files.Keys)
        {
            index++;
            UpdateProgress(files[key]._g499);
            UpdateProgressBarValue(index + 1);
            extraPartExtraction.Copyright_LorriVik_g1726(files[key]._g502, ConversionPass.TypesAndStaticMembers, false, files[key]._g500, "");
            if (App._g69)
                return;
        }

        StartingPass("Third pass");
        index = -1;
        foreach (var key in files.Keys)
        {
            index++;
            UpdateProgress(files[key]._g499);
            UpdateProgressBarValue(index + 1);
            extraPartExtraction.Copyright_LorriVik_g1726(files[key]._g502, ConversionPass.BaseClasses, false, files[key]._g500, "");
            if (App._g69)
                return;
        }

        StartingPass("Fourth pass");
        index = -1;
        foreach (var key in files.Keys)
        {
            index++;
            UpdateProgress(files[key]._g499);
            UpdateProgressBarValue(index + 1);
            extraPartExtraction.Copyright_LorriVik_g1726(files[key]._g502, ConversionPass.Members, false, files[key]._g500, "");
            if (App._g69)
                return;
        }

        StartingPass("Fifth pass");
        index = -1;
        foreach (var key in files.Keys)
        {
            index++;
            UpdateProgress(files[key]._g499);
            UpdateProgressBarValue(index + 1);
            extraPartExtraction.Copyright_LorriVik_g1726(files[key]._g502, ConversionPass.BaseInterfaceMembers, false, files[key]._g500, "");
            if (App._g69)
                return;
        }

        StartingPass("Sixth pass");
        index = -1;
        foreach (var key in files.Keys)
        {
            index++;
            UpdateProgress(files[key]._g499);
            UpdateProgressBarValue(index + 1);
            extraPartExtraction.Copyright_LorriVik_g1726(files[key]._g502, ConversionPass.BaseClassMembers, false, files[key]._g500, "");
            if (App._g69)
                return;
        }

        StartingPass("Seventh pass");
        index = -1;
        foreach (var key in files.Keys)
        {
            index++;
            UpdateProgress(files[key]._g499);
            UpdateProgressBarValue(index + 1);
            // From here on, each pass feeds the stage's result to _g503.
            files[key]._g503(Copyright_LorriVik_g3651._g3669(files[key]._g502, false, false, false, files[key]._g500));
            if (App._g69)
                return;
        }

        StartingPass("Eighth pass");
        index = -1;
        foreach (var key in files.Keys)
        {
            index++;
            UpdateProgress(files[key]._g499);
            UpdateProgressBarValue(index + 1);
            files[key]._g503(Copyright_LorriVik_g3651._g3670(files[key]._g502, files[key]._g500, false).TrimStart('\n', '\r'));
            if (App._g69)
                return;
        }

        // Writing starts only after all eight passes finish, and the text is trimmed of leading
        // line breaks once more first.
        foreach (var key in files.Keys)
            _g902._g913(files[key].Copyright_LorriVik_g501, files[key]._g502.TrimStart('\n', '\r'), files[key]._g498);

        _g3617._g3629(_targetFolder);
    }
}
