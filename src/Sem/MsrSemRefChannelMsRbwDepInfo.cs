namespace BriroDor.Measurements.Sem
{
    using BriroDor.InstInterfaces;

    /// <summary>
    /// MsrSemRefChannelRbwDepInfo for MS.
    /// </summary>
    public class MsrSemRefChannelMsRbwDepInfo : MsrSemRefChannelRbwDepInfo
    {
        /// <summary>
        /// Device index for MS.
        /// </summary>
        private const int deviceIndexForMs = 1;

        /// <summary>
        /// Super defined variables.
        /// </summary>
        private static string[] superiors =
        {
            "RbwAutoDepInfo_MsRefCh",
            "NonContiguousMeasRegionDepInfo",
            "PowerReferenceType",
            "CarrierRefFreq",
            "CarrierFreqOffset",
            "NumOfCarriers",
            "CarrierAllocation",
            "AllocationBreakPoint",
            "CarrierIndex",
            "MeasureCarrier",
            "CarrierRadioFormatAndSet",
            "DemodLTEBW[0]",
            "DemodLTEBW[1]",
            "DemodLTEBW[2]",
        };

       /// <summary>
        /// Initializes a new instance of the MsrSemRefChannelMsRbwDepInfo class. 
        /// This constructor which gets an IDatadictionary to distinguish between MS and BTS.
        /// </summary>
        /// <param name="dictionary">IDataDictionary.</param>
        public MsrSemRefChannelMsRbwDepInfo(IDataDictionary dictionary)
            : base(dictionary, deviceIndexForMs, superiors, "RbwDepInfo_MsRefCh")
        {
        }
    }
}
