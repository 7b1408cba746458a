/*
 * Holds a selection range and a caret range as pairs of positions, with -1 marking an unset
 * position. The text-based constructor prefers a caret range from the word's own section. Only if
 * that lookup fails does it fall back to a selection on the next word starting with a letter.
 * Flatten collapses one range to a single position, and Clone gives an independent copy.
 */
namespace CS2JNet.JavaLangSupport.DotNetPortTool
{
    /// <summary>
    /// Used to track a text selection range and a caret range.
    /// Positions that are not set hold -1.
    /// </summary>
    internal class Selection
    {
        public int BeginSelection { get; private set; } = -1;

        public int EndSelection { get; private set; } = -1;

        public int BeginCaret { get; private set; } = -1;

        public int EndCaret { get; private set; } = -1;

        public Selection()
        {
        }

        /// <summary>
        /// At most one range is filled: carets when FindWordSection succeeds, otherwise the
        /// selection if the next-word lookup succeeds, and all four stay -1 when both fail.
        /// </summary>
        public Selection(string code, string startWord)
        {
            int startPos;
            int endPos;
            if (CodeText.Words.FindWordSection(code, startWord, out startPos, out endPos))
            {
                BeginCaret = startPos;
                EndCaret = endPos;
                return;
            }
            int nextWordStart;
            int nextWordEnd;
            if (CodeText.Words.FindNextWordBeginningWithLetter(code, startWord, out nextWordStart, out nextWordEnd))
            {
                BeginSelection = nextWordStart;
                EndSelection = nextWordEnd;
            }
        }

        public Selection(int _beginCaret, int _endCaret)
        {
            BeginCaret = _beginCaret;
            EndCaret = _endCaret;
        }

        public Selection(int _beginSelection, int _endSelection, int _beginCaret, int _endCaret)
        {
            BeginSelection = _beginSelection;
            EndSelection = _endSelection;
            BeginCaret = _beginCaret;
            EndCaret = _endCaret;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy; since every field is an int, the copy shares
        /// nothing with the original.
        /// </summary>
        public Selection Clone
        {
            get
            {
                return (Selection)MemberwiseClone();
            }
        }

        public void Clear()
        {
            BeginSelection = -1;
            EndSelection = -1;
            BeginCaret = -1;
            EndCaret = -1;
        }

        /// <summary>
        /// True if either end is set, so a flattened range such as (-1, 5) still counts.
        /// </summary>
        public bool HasRanges
        {
            get
            {
                return BeginSelection > -1 || EndSelection > -1;
            }
        }

        public bool HasCarets
        {
            get
            {
                return BeginCaret > -1 || EndCaret > -1;
            }
        }

        /// <summary>
        /// Carets take priority: carets (3, 8) become (-1, 3), and the selection is touched only
        /// when BeginCaret is unset. Afterwards HasCarets or HasRanges stays true because the end
        /// holds the former begin.
        /// </summary>
        public void Flatten()
        {
            if (BeginCaret > -1)
            {
                EndCaret = BeginCaret;
                BeginCaret = -1;
            }
            else if (BeginSelection > -1)
            {
                EndSelection = BeginSelection;
                BeginSelection = -1;
            }
        }
    }
}
