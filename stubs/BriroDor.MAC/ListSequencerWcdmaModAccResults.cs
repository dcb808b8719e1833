// Stand-in for the host platform's measurement engines and signal processing: ListSequencerWcdmaModAccResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerWcdmaModAccResults
    {
        public static object MAC_OVERALL_PASS_FAIL { get; set; }
        public static object MAC_TESTMETRIC_ACTIVECHANNELS { get; set; }
        public static object MAC_TESTMETRIC_CODEDOMAINERROR { get; set; }
        public static object MAC_TESTMETRIC_CODEDOMAINERROR_CODENUM { get; set; }
        public static object MAC_TESTMETRIC_CODEDOMAINERROR_PASSFAIL { get; set; }
        public static object MAC_TESTMETRIC_DPCCHSLOTFORMAT { get; set; }
        public static object MAC_TESTMETRIC_FIRSTSLOTNUMBER { get; set; }
        public static object MAC_TESTMETRIC_FREQERROR { get; set; }
        public static object MAC_TESTMETRIC_FREQERROR_PASSFAIL { get; set; }
        public static object MAC_TESTMETRIC_IQOFFSET { get; set; }
        public static object MAC_TESTMETRIC_MAGERROR { get; set; }
        public static object MAC_TESTMETRIC_PEAKEVM { get; set; }
        public static object MAC_TESTMETRIC_PEAKEVM_PASSFAIL { get; set; }
        public static object MAC_TESTMETRIC_PHASEERROR { get; set; }
        public static object MAC_TESTMETRIC_PREAMBLESIGNATURE { get; set; }
        public static object MAC_TESTMETRIC_RHO { get; set; }
        public static object MAC_TESTMETRIC_RHO_PASSFAIL { get; set; }
        public static object MAC_TESTMETRIC_RMSEVM { get; set; }
        public static object MAC_TESTMETRIC_RMSEVM_PASSFAIL { get; set; }
        public static object MAC_TESTMETRIC_SLOTNUMBER { get; set; }
        public static object MAC_TESTMETRIC_TIMEOFFSET { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_FreqError { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_IqOriginOffset { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_MaxPhaseDiff { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_ModulationType { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_PeakCodeChannel { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_PeakCodeDomainErrorDb { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_PeakCodeDomainErrorPn { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Rho { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type1Ber { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type1BestSync { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type1TotalBitErrors { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type1TotalBits { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type1TotalBlockErrors { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type2Ber { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type2BestSync { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type2TotalBitErrors { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type2TotalBits { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type2TotalBlockErrors { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type3Ber { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type3BestSync { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type3TotalBitErrors { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type3TotalBits { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_Type3TotalBlockErrors { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_WcdmaPeak { get; set; }
        public static BriroDor.MAC.ListSequencerWcdmaModAccResults SequencerResult_WcdmaRms { get; set; }
    }
}
