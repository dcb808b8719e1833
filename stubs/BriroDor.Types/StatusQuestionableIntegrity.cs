// Stand-in for the host platform's data model: StatusQuestionableIntegrity (BriroDor.Types).
namespace BriroDor.Types
{
    public class StatusQuestionableIntegrity
    {
        public const string ADCOverRange = "ADCOverRange";
        public const string RFPreselectorOverRange = "RFPreselectorOverRange";
        public const string UsbPreampOverload = "UsbPreampOverload";
        public const string InvalidData = "InvalidData";
        public const string NoResultAvailable = "NoResultAvailable";
        public const string SpanRBWRatioTooBig = "SpanRBWRatioTooBig";
        public const string SweepRateUnavailable = "SweepRateUnavailable";
        public const string MeasurementError = "MeasurementError";
        public const string SettingsAlert = "SettingsAlert";
        public const string MechanicalSwitch = "MechanicalSwitch";
        public const string SourceMechAttenWear = "SourceMechAttenWear";
        public const string IOError = "IOError";
        public const string PreselMeasBWConflict = "PreselMeasBWConflict";
        public const string LOMayOverloadIF = "LOMayOverloadIF";
        public const string RbwExceedsMaximumAvailable = "RbwExceedsMaximumAvailable";
        public static readonly global::BriroDor.Application.StatusBit SettingModified = new global::BriroDor.Application.StatusBit("SettingModified");
        public static readonly global::BriroDor.Application.StatusBit InsufficientData = new global::BriroDor.Application.StatusBit("InsufficientData");
        public const string MemoryProblem = "MemoryProblem";
    }
}
