/*
 * Holds fixed string names for analog CATV settings, plus an empty message class. No member has
 * behaviour, so callers only read these values. Because they are const, callers compile the text
 * in and must be rebuilt if a value changes.
 */
namespace BriroDor.Measurements
{
    /// <summary>
    /// analog catv name strings
    /// </summary>
    public class AnalogCATVNameStrings
    {
        /// <summary>
        /// AnalogCATV string
        /// </summary>
        public const string AnalogCATV = "Analog CATV";

        /// <summary>
        /// measurement setting items
        /// </summary>
        public const string TvStd = "TV Standard";
        public const string FieldFreq = "field frequency";
        public const string LineNum = "line number";
        public const string LineFreq = "line frequency";
        /// <summary>
        /// The value ends with a space, so a text match must use this constant rather than retyped
        /// text.
        /// </summary>
        public const string LuminanceFreq = "luminance frequency ";
        public const string LuminanceFreqAutoState = "luminance frequency auto state";
        public const string LuminanceSearchRange = "luminance frequency search range";
        public const string LuminanceSearchLimit = "luminance frequency search limit";
        public const string ChromaFreq = "chroma frequency";
        public const string ChromaFreqAutoState = "chroma frequency auto state";
        public const string ChromaSearchRange = "chroma frequency search range";
        public const string ChromaSearchLimit = "chroma frequency search limit";
        /// <summary>
        /// Audio1Freq's value says "offset" although its name does not. Audio2 has only an offset
        /// name, with none of the auto-state or search names that audio1 has.
        /// </summary>
        public const string Audio1Freq = "audio1 frequency offset";
        public const string Audio1FreqAutoState = "audio1 frequency auto state";
        public const string Audio1SearchRange = "audio1 frequency search range";
        public const string Audio1SearchLimit = "audio1 frequency search limit";
        public const string Audio2FreqOffset = "audio2 frequency offset";
    }

    /// <summary>
    /// Messages for AnalogCATV measurement
    /// </summary>
    public class AnalogCATVNameStringsMessage
    {
    }
}
