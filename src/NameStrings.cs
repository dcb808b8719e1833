/*
 * Groups string constants used as parameter and result names. The first two classes give each
 * constant its own name as its value, while the TDD LTE class maps short names to longer prefixed
 * keys. Because these are const, their values are copied into each assembly that uses them, so a
 * changed value reaches another assembly only when that assembly is rebuilt.
 */
namespace BriroDor.Measurements
{
    /// <summary>
    /// Names of the diagnostic parameters
    /// </summary>
    internal static class NameStringDiag
    {
        /// <summary>
        /// This class is internal, so only this assembly can reference these names.
        /// </summary>
        public const string SequenceOptimization = "SequenceOptimization";
        public const string DiagTraceEnabled = "DiagTraceEnabled";
        public const string DiagTrace = "DiagTrace";
    }

    /// <summary>
    /// Names of the measurement results
    /// </summary>
    public static class NameStringResult
    {
        public const string ScalarResults = "ScalarResults";
        public const string ScalarCrossCCResults = "ScalarCrossCCResults";
        public const string ScalarIQOffsetResults = "ScalarIQOffsetResults";
        public const string ErrorStatus = "ErrorStatus";
        public const string TraceIQFloat = "TraceIQFloat";
        public const string TraceMagSqr = "TraceMagSqr";
        public const string ActualSampleInterval = "ActualSampleInterval";
        public const string ActualIFBW = "ActualIFBW";
        public const string ActualNumOfSamples = "ActualNumOfSamples";
        public const string MaxRfEnvPower = "MaxRfEnvPower";
        public const string TriggerDelayResult = "TriggerDelayResult";
    }

    /// <summary>
    /// Names of the TDD LTE demodulation parameters
    /// </summary>
    public static class TddLteCevmNameStrings
    {
        /// <summary>
        /// Names ending in Array pair with an Auto name for the same setting where one exists, such
        /// as UlAutoSRSNraS1 with UlUserSRSNraS1Array. The downlink frame index names have no Auto
        /// form.
        /// </summary>
        public const string DlAllocFrameIndex = "DemodLTE_DL_U_Alloc_FrameIndex_Array";
        public const string DlUserFrameIndexArray = "DemodLTE_DL_U_FrameIndex_Array";
        public const string DlUserFrameIndexCoupleArray = "DemodLTE_DL_U_FrameIndexCpl_Array";
        public const string UlAutoPrachSyncResource = "DemodLTE_Auto_UL_U1_PRACH_SyncResource";
        public const string UlUserPrachSyncResourceArray = "DemodLTE_UL_U_PRACH_SyncResource_Array";
        public const string UlAutoSRSMaxUpPTS = "DemodLTE_Auto_UL_U1_SRS_MaxUpPTS";
        public const string UlUserSRSMaxUpPTSArray = "DemodLTE_UL_U_SRS_MaxUpPTS_Array";
        public const string UlAutoSRSNraS1 = "DemodLTE_Auto_UL_U1_SRS_NraS1";
        public const string UlUserSRSNraS1Array = "DemodLTE_UL_U_SRS_NraS1_Array";
        public const string UlAutoSRSNraS6 = "DemodLTE_Auto_UL_U1_SRS_NraS6";
        public const string UlUserSRSNraS6Array = "DemodLTE_UL_U_SRS_NraS6_Array";
    }
}
