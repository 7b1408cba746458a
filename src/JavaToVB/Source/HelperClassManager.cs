/*
 * Records which helper modules the converted VB code needs and emits their text, either appended
 * to the code or written as separate files. A static dictionary maps each HelperClass value to a
 * HelperClassInfo holding a name, file name, text and required flag. SetRequired raises a flag;
 * IsRequired, AnyRequired and the two emit methods read the flags. AppendRequiredHelperClasses
 * clears each flag it emits, while WriteRequiredHelperClasses leaves flags set, so writing after
 * appending finds nothing to write.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

static class HelperClassManager
{
    /// <summary>
    /// Filled once by the static constructor; later calls only change the required flags of its
    /// values.
    /// </summary>
    private static readonly Dictionary<HelperClass, HelperClassInfo> helperClasses;

    static HelperClassManager()
    {
        helperClasses = new Dictionary<HelperClass, HelperClassInfo>();
        Initialize();
    }

    private static void Initialize()
    {
        helperClasses.Clear();
        helperClasses.Add(HelperClass.StringHelper, new HelperClassInfo(JavaToVBHelperClasses.StringHelperClassName, JavaToVBHelperClasses.StringHelperClassName + App.FileExtension, JavaToVBHelperClasses.StringHelperClassText));
        helperClasses.Add(HelperClass.HashMapHelper, new HelperClassInfo(JavaToVBHelperClasses.HashMapHelperClassName, JavaToVBHelperClasses.HashMapHelperClassName + App.FileExtension, JavaToVBHelperClasses.HashMapHelperClassText));
        helperClasses.Add(HelperClass.CollectionHelper, new HelperClassInfo(JavaToVBHelperClasses.CollectionHelperClassName, JavaToVBHelperClasses.CollectionHelperClassName + App.FileExtension, JavaToVBHelperClasses.CollectionHelperClassText));
        helperClasses.Add(HelperClass.ListHelper, new HelperClassInfo(JavaToVBHelperClasses.ListHelperClassName, JavaToVBHelperClasses.ListHelperClassName + App.FileExtension, JavaToVBHelperClasses.ListHelperClassText));
        helperClasses.Add(HelperClass.DateTimeHelper, new HelperClassInfo(JavaToVBHelperClasses.DateTimeHelperClassName, JavaToVBHelperClasses.DateTimeHelperClassName + App.FileExtension, JavaToVBHelperClasses.DateTimeHelperClassText));
        helperClasses.Add(HelperClass.ArrayHelper, new HelperClassInfo(JavaToVBHelperClasses.ArrayHelperClassName, JavaToVBHelperClasses.ArrayHelperClassName + App.FileExtension, JavaToVBHelperClasses.ArrayHelperClassText));
        helperClasses.Add(HelperClass.MathHelper, new HelperClassInfo(JavaToVBHelperClasses.MathHelperClassName, JavaToVBHelperClasses.MathHelperClassName + App.FileExtension, JavaToVBHelperClasses.MathHelperClassText));
        // OtherHelper stores empty text; both emit methods read ExtraHelperClass.ClassCode at emit
        // time instead.
        helperClasses.Add(HelperClass.OtherHelper, new HelperClassInfo(ExtraHelperClass.ClassName, ExtraHelperClass.FileName, ""));
    }

    /// <summary>
    /// Unknown keys are ignored; repeated calls keep the flag set, but each call can add another
    /// log entry through MarkRequired.
    /// </summary>
    public static void SetRequired(HelperClass helperClass)
    {
        if (helperClasses.ContainsKey(helperClass))
        {
            helperClasses[helperClass].MarkRequired();
        }
    }

    public static bool IsRequired(HelperClass helperClass)
    {
        return helperClasses.ContainsKey(helperClass) && helperClasses[helperClass].IsRequired;
    }

    public static void ResetAll()
    {
        foreach (HelperClass helperClass in helperClasses.Keys)
        {
            helperClasses[helperClass].Reset();
        }
    }

    /// <summary>
    /// For each required module, in the order the dictionary enumerates them, it appends two line
    /// breaks, a comment line that starts with App.CommentPrefix, two more line breaks and the
    /// module text.
    /// </summary>
    public static void AppendRequiredHelperClasses(ref string code)
    {
        foreach (HelperClass helperClass in helperClasses.Keys)
        {
            if (helperClasses[helperClass].IsRequired)
            {
                string addition = "\r\n\r\n" + App.CommentPrefix + "Helper class added by " + App.ProductName + ":";
                if (helperClass == HelperClass.OtherHelper)
                {
                    addition = addition + "\r\n\r\n" + ExtraHelperClass.ClassCode;
                }
                else
                {
                    addition = addition + "\r\n\r\n" + helperClasses[helperClass].Text;
                }
                code = code + addition;
                // The values are objects, so clearing a flag leaves the Keys enumeration valid. A
                // second call appends nothing until SetRequired runs again.
                helperClasses[helperClass].Reset();
            }
        }
    }

    public static void WriteRequiredHelperClasses(string folder)
    {
        // Strips trailing backslashes, or if there are none, trailing slashes, so joining with
        // DirectorySeparatorChar does not double the separator; "out\\" becomes "out".
        if (StringUtilities.EndsWith(folder, '\\'))
        {
            folder = folder.TrimEnd(new char[] { '\\' });
        }
        else if (StringUtilities.EndsWith(folder, '/'))
        {
            folder = folder.TrimEnd(new char[] { '/' });
        }

        foreach (HelperClass helperClass in helperClasses.Keys)
        {
            if (helperClasses[helperClass].IsRequired)
            {
                string text;
                string path = string.Concat(folder, Path.DirectorySeparatorChar.ToString(), helperClasses[helperClass].FileName);
                if (helperClass == HelperClass.OtherHelper)
                {
                    text = ExtraHelperClass.ClassCode;
                }
                else
                {
                    text = helperClasses[helperClass].Text;
                }
                // The UTF-8 byte-order mark follows FileUtilities.WriteByteOrderMark.
                FileUtilities.WriteAllText(path, text, new UTF8Encoding(FileUtilities.WriteByteOrderMark));
            }
        }
    }

    /// <summary>
    /// Returns at the first required entry; false when none is set.
    /// </summary>
    public static bool AnyRequired
    {
        get
        {
            foreach (HelperClass helperClass in helperClasses.Keys)
            {
                if (helperClasses[helperClass].IsRequired)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Per-module record; only IsRequired changes after construction.
    /// </summary>
    private class HelperClassInfo
    {
        private readonly string name;
        public readonly string FileName;
        public readonly string Text;

        public bool IsRequired { get; private set; }

        public HelperClassInfo(string name, string fileName, string text)
        {
            this.name = name;
            FileName = fileName;
            Text = text;
        }

        public void MarkRequired()
        {
            IsRequired = true;
            // Logs only when App.LogHelperUsage is on and the name is non-empty.
            if (App.LogHelperUsage && name.Length > 0)
            {
                HelperUsageLog.Add(name);
            }
        }

        public void Reset()
        {
            IsRequired = false;
        }
    }
}
