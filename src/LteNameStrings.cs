namespace BriroDor.Measurements
{
    /// <summary>
    /// LTE folder names and diagnostic setting keys.
    /// </summary>
    public class LteNameStrings
    {
        public const string PresetMask_DefaultFolderName = "masks";

        // Data folder strings for TDD and FDD; use flat files in data folder instead of subfolders like
        // TDD - masks, EVMsetup
        // FDD - mask, EVMsetup
        public const string TddLteDataFolder = @"LTETDD\data";
        public const string EVMSetup_DefaultFolderName = "evmsetup";
        /// <summary>
        /// Same path as TddLteDataFolder, so EVM setup files for TDD are found in the TDD data
        /// folder.
        /// </summary>
        public const string EVMSetup_DefaultFilePathName_Tdd = @"LTETDD\data";
        /// <summary>
        /// The FDD folder has no "TDD" suffix, unlike the TDD one.
        /// </summary>
        public const string FddLteDataFolder = @"LTE\data";

        public const string DiagHardbopHold = @"DiagHardbopHold";
        public const string DiagHardbopOnly = @"DiagHardbopOnly";
        public const string DiagHardbopRegOutputSelect = @"DiagHardbopRegOutputSelect";
        public const string DiagLimitedModeNoSync = @"DiagLimitedModeNoSync";

    }
}
