/*
 * Holds the fixed names the NR5G measurement code uses for folders, file extensions, file-name
 * prefixes and parameter keys. All are compile-time constants except one sixteen-entry array: the
 * element at index N is the parameter-set name ending in N, so 0 to 15 are the only valid indexes.
 */
using System;

namespace BriroDor.Measurements
{
    // <summary>
    // String Name for DLL, Folder, Platform...
    // </summary>
    public static class NR5GNameStrings
    {
        // Folder
        public const string PresetMask_DefaultFolderName = "masks";

        // File Name, Prefix, Postfix
        public const string PresetMask_Acp_Bs = "ACP_BS";
        public const string PresetMask_Acp_Ms = "ACP_MS";
        public const string PresetMask_Sem_Bs = "SEM_BS";
        public const string PresetMask_Sem_Ms = "SEM_MS";
        public const string PresetMask_Spur_Bs = "SPUR_BS";
        public const string PresetMask_Spur_Ms = "SPUR_MS";

        public const string CcSetupParams_DefaultFolderName = "evmsetup";

        /// <summary>
        /// The extension carries its leading dot, so it is appended straight to a base name:
        /// PresetMask_Acp_Bs plus this gives "ACP_BS.mask".
        /// </summary>
        public const string PresetMask_Extension = ".mask";
        public const string PresetMask_DefaultPrefix = "ACP_";
        
        public const string EvmSetup_Extension = ".evms";
        /// <summary>
        /// Setup files and trace files use different extensions, so a setup and a trace saved under
        /// the same base name do not collide.
        /// </summary>
        public const string EvmTrace_Extension = ".sdf";

        public const string EvmSetup_DefaultPrefix = "TDD_BW";
        public const string EvmSetup_DEfaultPrefix_FDD = "TM";

        // DLL
        public const string NR5GDataFolder = @"NR5G\data";

        public const string CarrierFreqType = "NR5GAdvCarrierFreqType";

        public const string ACPMeasurementNoiseBW = "ACP Measurement Noise BW";
        public const string SEMIntegrationBW = "SEM Integration BW";
        public const string CHPIntegrationBW = "CHP Integration BW";

        // public power
        public static readonly string[] NR5GPowerMeasParamSet = {
            "NR5GPowerMeasParamSet0", "NR5GPowerMeasParamSet1", "NR5GPowerMeasParamSet2", "NR5GPowerMeasParamSet3",  "NR5GPowerMeasParamSet4",
            "NR5GPowerMeasParamSet5", "NR5GPowerMeasParamSet6", "NR5GPowerMeasParamSet7", "NR5GPowerMeasParamSet8",  "NR5GPowerMeasParamSet9",
            "NR5GPowerMeasParamSet10", "NR5GPowerMeasParamSet11", "NR5GPowerMeasParamSet12", "NR5GPowerMeasParamSet13", "NR5GPowerMeasParamSet14",
            "NR5GPowerMeasParamSet15"
        };
    }
}
