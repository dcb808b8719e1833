// Stand-in for the host platform's data model: LteDefinitions (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteDefinitions
    {
        public const string GateDelay = "GateDelay";
        public const string ModeDemodLTEBW = "ModeDemodLTEBW";
        public const string ModeDwGPUpLenConfig = "ModeDwGPUpLenConfig";
        public const string ModeLTEPresetToStandardState = "ModeLTEPresetToStandardState";
        public const string ModeUlDlAlloc = "ModeUlDlAlloc";
        public const string NumComponentCarriers = "NumComponentCarriers";
        public const string PredefCpLengthMode = "PredefCpLengthMode";
        public const string PresetToDwGPUpLenConfig = "PresetToDwGPUpLenConfig";
        public const string PresetToUlDlConfig = "PresetToUlDlConfig";
    }
}
