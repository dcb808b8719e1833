// Stand-in for the host platform's command (SCPI) and UI layer: NameString (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public static class NameString
    {
        public const string ElecAtten = "ElecAtten";
        public const string ElecAttenBypass = "ElecAttenBypass";
        public const string IsRangeInDbmTouched = "IsRangeInDbmTouched";
        public const string MaxRbIndex = "MaxRbIndex";
        public const string MechAtten = "MechAtten";
        public const string PlatformDatabase = "PlatformDatabase";
        public const string PlatformDatabase_AnalysisBoundary = "PlatformDatabase_AnalysisBoundary";
        public const string PlatformDatabase_DLTETimeScaleFactor = "PlatformDatabase_DLTETimeScaleFactor";
        public const string PlatformDatabase_LocalTwoFrameAnalysisEnabled = "PlatformDatabase_LocalTwoFrameAnalysisEnabled";
        public const string PlatformDatabase_LOMapping = "PlatformDatabase_LOMapping";
        public const string PlatformDatabase_NonAllocInclude = "PlatformDatabase_NonAllocInclude";
        public const string PlatformDatabase_PhNoiseOpt = "PlatformDatabase_PhNoiseOpt";
        public const string PlatformDatabase_ResultLength = "PlatformDatabase_ResultLength";
        public const string PreAdjustAtten = "PreAdjustAtten";
        public const string SpectrumOrderArray = "SpectrumOrderArray";
    }
}
