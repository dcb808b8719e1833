namespace BriroDor.Measurements.Sem
{
    using BriroDor.InstInterfaces;

    /// <summary>
    /// MsrSemRefChannelRbwDepInfo for BTS.
    /// </summary>
    public class MsrSemRefChannelBtsRbwDepInfo : MsrSemRefChannelRbwDepInfo
    {
        /// <summary>
        /// Device index for BTS.
        /// </summary>
        private const int deviceIndexForBts = 0;

        /// <summary>
        /// Super defined variables.
        /// </summary>
        private static string[] superiors =
        {
            "RbwAutoDepInfo_BtsRefCh",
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
        /// Initializes a new instance of the MsrSemRefChannelBtsRbwDepInfo class. 
        /// This constructor which gets an IDatadictionary to distinguish between MS and BTS
        /// </summary>
        /// <param name="dictionary">IDataDictionary.</param>
        public MsrSemRefChannelBtsRbwDepInfo(IDataDictionary dictionary)
            : base(dictionary, deviceIndexForBts, superiors, "RbwDepInfo_BtsRefCh")
        {
        }
    }
}
