namespace BriroDor.Measurements.Lte.FddScp
{
    /// <summary>
    /// Starts at 1; the three short formats are for the extended cyclic prefix.
    /// </summary>
    public enum PucchFormat
    {
        /// <summary>
        /// Normal CP Format_1
        /// </summary>
        Format_1 = 1,
        /// <summary>
        /// Normal CP Format_1a
        /// </summary>
        Format_1a,
        /// <summary>
        /// Normal CP Format_1b
        /// </summary>
        Format_1b,
        /// <summary>
        /// Normal CP Format_2
        /// </summary>
        Format_2,
        /// <summary>
        /// Normal CP Format_2a
        /// </summary>
        Format_2a,
        /// <summary>
        /// Normal CP Format_2b
        /// </summary>
        Format_2b,
        /// <summary>
        /// Extened CP Format_1
        /// </summary>
        Format_1_Short,
        /// <summary>
        /// Extened CP Format_1a
        /// </summary>
        Format_1a_Short,
        /// <summary>
        /// Extened CP Format_1b
        /// </summary>
        Format_1b_Short
    }

    /// <summary>
    /// Turns group or sequence hopping on or off for uplink reference signals.
    /// </summary>
    public enum HoppingType
    {
        Off,
        GroupHopping,
        SequenceHopping
    }

    /// <summary>
    /// Whether hopping happens only between subframes or within subframes as well.
    /// </summary>
    public enum PuschFrequencyHoppingMode
    {
        InterSubframe = 0,
        IntraInterSubframe
    }

    /// <summary>
    /// Type 1 hopping has three offsets, plus and minus a quarter and plus a half, plus Type 2.
    /// </summary>
    public enum PuschFrequencyHoppingType
    {
        Type1_P1_4 = 0,
        Type1_M1_4,
        Type1_P1_2,
        Type2
    }
}
