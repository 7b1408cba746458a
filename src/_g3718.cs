/*
 * Runs conversions from the form and saves their output. _g3720 converts a sample's source, _g3723
 * converts the form's current input text, and both send the work through _g3530 to
 * ConversionRunner.Run. While a conversion runs, both set App._g3 true and clear it in a finally
 * block. _g3723 also turns a form property off and back on unless Form1._g3072 is set. _g3719
 * writes result text to disk after renaming any existing file to a .bak name, and ends the
 * application when Form1._g3072 is set.
 */
using System.Windows.Forms;
using System;
using JavaToVBConverter;
static internal class _g3718
{
    /// <summary>
    /// Both conversion methods in this class pass their _g3497 through here rather than calling
    /// ConversionRunner directly.
    /// </summary>
    static public void _g3530(_g3497 conversion)
    {
        ConversionRunner.Run(conversion);
    }
    static public void _g3719(string fileName, string results)
    {
        // Results that are only whitespace count as empty, so a notice string goes to the _g3090
        // helper and no file is touched.
        if (results.Trim().Length == 0)
        {
            _g3090.Copyright_LorriVik_g3091("There are no conversion results to save at this time");
            return;
        }
        // An empty file name opens a save dialog filtered on the App._g104 extension, starting in
        // the folder held by a shared field; an empty answer from the dialog ends the save.
        if (fileName.Length == 0)
        {
            string extension = App._g104;
            fileName = Form1.Copyright_LorriVik_g3086("Save " + App._g102 + " Results", App._g102 + " Code Files (*" + extension + ")|*" + extension + "|All Files (*.*)|*.*", extension, Copyright_LorriVik_g206._g208, "", Form1._g3070);
            if (fileName.Length == 0)
            {
                return;
            }
        }
        // An existing file is renamed, not overwritten: out.vb becomes out.vb.bak, or, if that
        // exists, the first free name in out.vb.bak1, out.vb.bak2 and so on, with the number
        // appended straight after ".bak".
        if (System.IO.File.Exists(fileName))
        {
            if (!System.IO.File.Exists(fileName + ".bak"))
            {
                System.IO.File.Move(fileName, fileName + ".bak");
            }
            else
            {
                int n = 1;
                while (System.IO.File.Exists(fileName + ".bak" + n))
                {
                    n++;
                }
                System.IO.File.Move(fileName, fileName + ".bak" + n);
            }
        }
        // Stores the saved file's folder in the same shared field the dialog above starts in, so
        // the next save opens there.
        Copyright_LorriVik_g206._g208 = System.IO.Path.GetDirectoryName(fileName);
        // Results are trimmed and each "\n" becomes "\r\n". The UTF8Encoding argument decides
        // whether a byte order mark is written.
        _g902._g913(fileName, results.Trim().Replace('\n'.ToString(), "\r\n"), new System.Text.UTF8Encoding(_g902._g910));
        // When Form1._g3072 is set, a ConversionNotes string is written to the console and the
        // application exits after saving.
        if (Form1._g3072)
        {
            Console.WriteLine(ConversionNotes.Copyright_LorriVik_g2221);
            System.Windows.Forms.Application.Exit();
        }
    }
    static public void _g3720(bool showResults, Sample sample)
    {
        // The same Form1 flag check opens _g3723; while it is set, neither conversion method does
        // anything.
        if (Form1.Copyright_LorriVik_g3081)
        {
            return;
        }
        string code;
        string msOnly;
        Samples.GetSourceAndTarget(sample, out code, out msOnly);
        UIState.Copyright_LorriVik_g76();
        // App._g3 stays true for the whole conversion and is reset in the finally block even if
        // conversion throws.
        App._g3 = true;
        try
        {
            // This constructor call passes true as its second argument, where _g3723 passes false
            // for the form's own input.
            _g3497 convert = new _g3497(code, true, "");
            _g3530(convert);
            string converted = convert.Copyright_LorriVik_g3501;
            // Only with showResults does the form receive the sample source and its converted
            // text; otherwise the result is dropped.
            if (showResults)
            {
                Form1._g3070._g1262 = code;
                Form1._g3070._g1215(converted);
            }
        }
        finally
        {
            App._g3 = false;
        }
    }
    static public void _g3723(string sourcePath, string targetPath, bool showMessages)
    {
        if (Form1.Copyright_LorriVik_g3081)
        {
            return;
        }
        // Blank input ends the call. With showMessages, a prompt is shown and the form's _g1245
        // method is called first.
        if (Form1._g3070._g1262.Trim().Length == 0)
        {
            if (showMessages)
            {
                _g3090.Copyright_LorriVik_g3091("Enter some " + App.Copyright_LorriVik_g101 + " code to convert.");
                Form1._g3070._g1245();
            }
            return;
        }
        // With App._g7 or App._g8 set, input that mentions "page language" or "script language" is
        // checked line by line. Blank lines and lines matched against _g124's marker are skipped.
        // Each other line is passed through a _g124 method that also outputs an attribute, and if
        // the line still contains either phrase, the method returns without converting.
        if (App._g7 || App._g8)
        {
            if (_g2493._g2502(Form1._g3070._g1262, "page language") > -1 || _g2493._g2502(Form1._g3070._g1262, "script language") > -1)
            {
                _g124._g125 = _g124.Copyright_LorriVik_g126;
                System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>(_g2525._g2545(Form1._g3070._g1262));
                for (int l = 0; l < lines.Count; l++)
                {
                    string line = lines[l].Trim();
                    if (line.Length == 0 || _g2493._g2497(line, _g124.Copyright_LorriVik_g126))
                    {
                        continue;
                    }
                    else
                    {
                        string attribute;
                        _g124.Copyright_LorriVik_g131(ref line, out attribute);
                        if (_g2525._g2572(line, "page language", 0, false) > -1 || _g2525._g2572(line, "script language", 0, false) > -1)
                        {
                            if (showMessages)
                            {
                                _g3090.Copyright_LorriVik_g3091("ASP.NET script is not converted by " + App.ProductName + ".");
                            }
                            return;
                        }
                    }
                }
            }
        }
        // From here on the flag is set and, unless Form1._g3072, a form property is set to false;
        // the finally block restores both.
        App._g3 = true;
        if (!Form1._g3072)
        {
            Form1._g3070.Copyright_LorriVik_g1186 = false;
        }
        try
        {
            UIState.Copyright_LorriVik_g76();
            // With App._g83 set, or when the input equals one of four ConversionNotes texts, the
            // form shows ConversionNotes._g2224 instead of a conversion. For the first pair of
            // texts, App._g82 and a form method run first.
            if (App._g83)
            {
                Form1._g3070._g1215(ConversionNotes._g2224());
            }
            else if (Form1._g3070._g1262 == ConversionNotes._g2233() || Form1._g3070._g1262 == ConversionNotes._g2232())
            {
                App._g82();
                Form1._g3070.Copyright_LorriVik_g1331();
                Form1._g3070._g1215(ConversionNotes._g2224());
            }
            else if (Form1._g3070._g1262 == ConversionNotes._g2235() || Form1._g3070._g1262 == ConversionNotes._g2234())
            {
                Form1._g3070._g1215(ConversionNotes._g2224());
            }
            else
            {
                _g3497 convert = new _g3497(Form1._g3070._g1262, false, "");
                _g3530(convert);
                string converted = convert.Copyright_LorriVik_g3501;
                // An empty conversion result clears the form's _g1263 rather than displaying an
                // empty result.
                if (converted.Length > 0)
                {
                    Form1._g3070._g1215(converted);
                }
                else
                {
                    Form1._g3070._g1263 = "";
                }
                // With App._g0 set, _g3090._g3097 runs after each real conversion, whether or not
                // it produced output.
                if (App._g0)
                {
                    _g3090._g3097();
                }
            }
        }
        finally
        {
            App._g3 = false;
            if (!Form1._g3072)
            {
                Form1._g3070.Copyright_LorriVik_g1186 = true;
            }
        }
    }
}
