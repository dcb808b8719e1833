// Stand-in for the host platform's services: LDemBebopStrings (BriroDor.PlatformDatabaseInterfaces), the names
// of the LTE demodulator's results (keys of its output tables); each names its result by its own name.
namespace BriroDor.PlatformDatabaseInterfaces
{
    public class LDemBebopStrings
    {
        static LDemBebopStrings()
        {
            foreach (var p in typeof(LDemBebopStrings).GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
                p.SetValue(null, p.Name);
        }
        public static string BerBlerResult { get; set; }
        public static string BerBlockErrors { get; set; }
        public static string BerErrorBits { get; set; }
        public static string BerFirstSyncLoc { get; set; }
        public static string BerNumOfResync { get; set; }
        public static string BerResult { get; set; }
        public static string BerTotalBlocks { get; set; }
        public static string BerTotalTestBits { get; set; }
        public static object CarrierErrorStatus { get; set; }
        public static string EVM { get; set; }
        public static string FreqErr { get; set; }
        public static object InBandEmissionCarrierAvg { get; set; }
        public static object InBandEmissionGeneralAvg { get; set; }
        public static object InBandEmissionIqImageAvg { get; set; }
        public static string InBandEmissionMargin { get; set; }
        public static string InBandEmissionPassFail { get; set; }
        public static string InBandEmissionRB { get; set; }
        public static string InBandEmissionSlot { get; set; }
        public static object InBandEmissionsAllocatedRbpowerAvg { get; set; }
        public static object InBandEmissionsMinPwrMarginIndexAvg { get; set; }
        public static object InBandEmissionsPwrMarginPerRbAvg { get; set; }
        public static object InBandEmissionsPwrPerRbAvg { get; set; }
        public static object NumRbPerSlot { get; set; }
        public static string SpectralFlatnessMargin { get; set; }
        public static string SpectralFlatnessPassFail { get; set; }
        public static string SpectralFlatnessSC { get; set; }
        public static string SpectralFlatnessSlot { get; set; }
        public static object SpectrumFlatnessEqFreqPerSlogAvg { get; set; }
        public static object SpectrumFlatnessEqFreqResults { get; set; }
        public static string SpectrumFlatnessRippleResults { get; set; }
        public static string fofdmCPE { get; set; }
        public static string fofdmDataEVM { get; set; }
        public static string fofdmEVM { get; set; }
        public static string fofdmEVMPk { get; set; }
        public static string fofdmEVMPkIdx { get; set; }
        public static string fofdmEVMSubcarPkIdx { get; set; }
        public static string fofdmFreqErr { get; set; }
        public static string fofdmIOffset { get; set; }
        public static string fofdmIQGainImb { get; set; }
        public static string fofdmIQOffset { get; set; }
        public static string fofdmIQQuadErr { get; set; }
        public static string fofdmIQTimingSkew { get; set; }
        public static string fofdmPilotEVM { get; set; }
        public static string fofdmPreDemodStart { get; set; }
        public static string fofdmQOffset { get; set; }
        public static string fofdmSymClkErr { get; set; }
        public static string fofdmSyncCorr { get; set; }
        public static string lte3gppPxschQam16EVM { get; set; }
        public static string lte3gppPxschQam256EVM { get; set; }
        public static string lte3gppPxschQam64EVM { get; set; }
        public static string lte3gppPxschQpskEVM { get; set; }
        public static string lteDetCellId { get; set; }
        public static string lteDetCellIdGroup { get; set; }
        public static string lteDetCpLengthMode { get; set; }
        public static string lteOSTP { get; set; }
        public static string ltePilotPRS { get; set; }
        public static string ltePowerInTimeDomain { get; set; }
        public static object ltePreDemodTimeV { get; set; }
        public static string lteRSRP { get; set; }
        public static string lteRSRQ { get; set; }
        public static string lteRSSI { get; set; }
        public static string lteRSTP { get; set; }
        public static string lteReportedEvmSymTimeAdj { get; set; }
        public static string lteSyncType { get; set; }
        public static string nbiotSingleToneRUIndex { get; set; }
    }
}
