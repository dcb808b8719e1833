// Stand-in for the host platform's data model: LteDefinitions (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteDefinitions
    {
        public static string GateDelay { get; set; }
        public static string ModeDemodLTEBW { get; set; }
        public static string ModeDwGPUpLenConfig { get; set; }
        public static string ModeLTEPresetToStandardState { get; set; }
        public static string ModeUlDlAlloc { get; set; }
        public static string NumComponentCarriers { get; set; }
        public static string PredefCpLengthMode { get; set; }
        public static string PresetToDwGPUpLenConfig { get; set; }
        public static string PresetToUlDlConfig { get; set; }
    }
}
