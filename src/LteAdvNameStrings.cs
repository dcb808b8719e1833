/*
 * Holds LTE-Advanced name strings: preset mask names, folder names, file extensions and prefixes,
 * settings keys, and the names of five power-measurement parameter sets. The folder paths are
 * verbatim strings, so @"LTEATDD\data" holds a single backslash.
 */
namespace BriroDor.Measurements
{
    public static class LteAdvNameStrings
    {
        public const string PresetMask_DefaultFolderName = "masks";
        public const string PresetMask_Acp_Bs = "ACP_BS";
        public const string PresetMask_Acp_Ms = "ACP_MS";
        public const string PresetMask_Sem_Bs = "SEM_BS";
        public const string PresetMask_Sem_Ms = "SEM_MS";
        public const string PresetMask_Spur_Bs = "SPUR_BS";
        public const string PresetMask_Spur_Ms = "SPUR_MS";

        public const string CcSetupParams_DefaultFolderName = "evmsetup";

        /// <summary>
        /// Extensions include the leading dot, so appending one needs no separator: "ACP_BS" +
        /// ".mask" gives "ACP_BS.mask".
        /// </summary>
        public const string PresetMask_Extension = ".mask";
        public const string PresetMask_DefaultPrefix = "ACP_";
        public const string EvmSetup_Extension = ".evms";
        public const string EvmTrace_Extension = ".sdf";
        public const string EvmSetup_DefaultPrefix = "TDD_BW";
        public const string EvmSetup_DEfaultPrefix_FDD = "TM";

        // Settings keys, as the measurements store and look them up.
        public const string LteAdvRFBW = "LteAdvRFBW";
        public const string LteAdvRFBWCenterFrequency = "LteAdvRFBWCenterFrequency";
        public const string DemodLTELinkType = "DemodLTELinkType";

        public const string LteAdvTddDataFolder = @"LTEATDD\data";
        public const string LteAdvFddDataFolder = @"LTEAFDD\data";
        /// <summary>
        /// The text is "LteAdvCarrierFreqType", distinct from the "MsrCarrierFreqType" held under
        /// the same field name in MsrKeyStrings.
        /// </summary>
        public const string CarrierFreqType = "LteAdvCarrierFreqType";

        public const string ACPMeasurementNoiseBW = "ACP Measurement Noise BW";
        public const string SEMIntegrationBW = "SEM Integration BW";
        public const string CHPIntegrationBW = "CHP Integration BW";

        /// <summary>
        /// Static readonly rather than const, so callers read it at run time. Indices 0 to 4 hold
        /// names ending in the same digit, e.g. [2] is "LteAdvPowerMeasParamSet2", and any other
        /// index throws IndexOutOfRangeException.
        /// </summary>
        public static readonly string[] LteAdvPowerMeasParamSet = { "LteAdvPowerMeasParamSet0", "LteAdvPowerMeasParamSet1", "LteAdvPowerMeasParamSet2", "LteAdvPowerMeasParamSet3", "LteAdvPowerMeasParamSet4" };
    }
}
