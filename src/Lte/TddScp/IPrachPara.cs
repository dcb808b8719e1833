namespace BriroDor.Measurements.Lte.TddScp
{
    /// <summary>
    /// this interface is used to define the common properties for UL
    /// </summary>
    public interface IPrachPara : IParam
    {
        /// <summary>
        /// One preamble entry; ResourceIndex and PreambleIndex select which preamble is
        /// transmitted.
        /// </summary>
        string Name { get; set; }
        int ResourceIndex { get; set; }
        int PreambleIndex { get; set; }
        PreambleTimeOffset TimeOffset { get; set; } 
        /// <summary>
        /// The logical root sequence maps to PhyRootSeq; keep the two consistent when one is
        /// changed.
        /// </summary>
        int LogicRootSeq { get; set; }
        int PhyRootSeq { get; set; }
        /// <summary>
        /// The restricted set limits cyclic shifts, so NcsConfig and CyclicShiftV depend on this
        /// choice.
        /// </summary>
        CyclicShiftSet CyclicShiftSet { get; set; }
        int NcsConfig { get; set; }
        int ConfigIndex { get; set; }
        int CyclicShiftV { get; set; }
        int FrequencyOffset { get; set; }

    }
}
