/*
 * Describes a state definition by its key root, bits per symbol, row count, per-line state counts
 * and a hex-symbol flag, all fixed at construction; Key combines the root with the number of
 * lines.
 */
namespace BriroDor.Measurements.DDemod
{
    public class StateDefDesc
    {
        public StateDefDesc(string sKey, int nBitsPerSym, int nRows, int[] nStatesPerLine, bool bIsHex)
        {
            KeyRoot = sKey;
            BitsPerSym = nBitsPerSym;
            Rows = nRows;
            StatesPerLine = nStatesPerLine;
            IsHexSymbols = bIsHex;
        }

        /// <summary>
        /// Shorthand constructor that sets IsHexSymbols to false.
        /// </summary>
        public StateDefDesc(string sKey, int nBitsPerSym, int nRows, int[] nStatesPerLine)
            : this(sKey, nBitsPerSym, nRows, nStatesPerLine, false)
        { }

        /// <summary>
        /// Root plus the number of lines, e.g. root "K" with StatesPerLine {4,4} gives "K_2"; a
        /// null array counts as one line and gives "K_1".
        /// </summary>
        public string Key
        {
            get { return string.Format("{0}_{1}", KeyRoot,StatesPerLine == null ? 1 : StatesPerLine.Length); }
        }

        // Note: INTERNAL PROPS. Similar to constants. Should not be modified by anyone
        public string KeyRoot
        {
            get;
            private set;
        }
        public int BitsPerSym
        {
            get;
            private set;
        }
        public int Rows
        {
            get;
            private set;
        }
        public bool IsHexSymbols
        {
            get;
            private set;
        }
        public int[] StatesPerLine
        {
            get;
            private set;
        }
    }
}
