/*
 * Holds fixed lookup names for display-line settings as static readonly strings. They cover a
 * master enable, defined, frequency and time line arrays with their state arrays, peak search
 * limits, phase noise horizontal and vertical lines, and main and sub channel vertical line
 * frequencies and states.
 */
using System;
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Application;
using Agilent.TMFramework;
using BriroDor.Instrument;
using Agilent.TMFramework.InstrumentIO;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Names for Display Lines.
    /// </summary>
    [DesignerCategory("")]
    public class DisplayLinesNameStrings
    {
        /// <summary>
        /// All members are static, so an instance carries no state of its own.
        /// </summary>
        public DisplayLinesNameStrings() { }

        /// <summary>
        /// Other code finds entries by exact string, so changing spelling, spacing or case of any
        /// value changes which entry it reaches.
        /// </summary>
        public static readonly string DisplayLinesEnabled = "Display Lines Enabled";

        public static readonly string DefinedLineArray = "Defined Line Array";
        public static readonly string DefinedLineStateArray = "Defined Line State Array";

        public static readonly string FrequencyLineArray = "Frequency Line Array";
        public static readonly string FrequencyLineStateArray = "Frequency Line State Array";

        public static readonly string TimeLineArray = "Time Line Array";
        public static readonly string TimeLineStateArray = "Time Line State Array";

        public static readonly string PeakSearchLimitState = "Peak Search Limit State";
        public static readonly string PeakSearchLimitLeft = "Peak Search Limit Left";
        public static readonly string PeakSearchLimitRight = "Peak Search Limit Right";
        public static readonly string PnoiseHorzLine = "Pnoise Horz Line";
        public static readonly string PnoiseVertLine = "Pnoise Vert Line";
        public static readonly string PnoiseHorzVertStates = "Pnoise Horz Vert States";

        /// <summary>
        /// Unlike the spaced names above, these four values are written without spaces and match
        /// their field names.
        /// </summary>
        public static readonly string MainChVertDLFreqs = "MainChVertDLFreqs";
        public static readonly string MainChVertDLStates = "MainChVertDLStates";
        public static readonly string SubChVertDLFreqs = "SubChVertDLFreqs";
        public static readonly string SubChVertDLStates = "SubChVertDLStates";
    }
} // namespace BriroDor.GPSA
