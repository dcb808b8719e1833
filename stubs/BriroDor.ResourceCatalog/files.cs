// Stand-in for the host platform's services: files (BriroDor.ResourceCatalog).
namespace BriroDor.ResourceCatalog
{
    public class files
    {
        public static object GpsaError { get; set; }
        public class Common
        {
            public class CommonResources
            {
                public static object AcquisitionInputNotAvailable { get; set; }
                public static object AcquisitionSyncError { get; set; }
                public static object AhmOptionRequired { get; set; }
                public static object AnalysisLengthOutofRangeForDwPTSUpPTSinCDPView { get; set; }
                public static object BadSegFileWarpedLabel { get; set; }
                public static object COUPLE_TO_BEST { get; set; }
                public static object CallCalibMsgAvailable { get; set; }
                public static object CanNotChangeValue { get; set; }
                public static global::BriroDor.ResourceCatalog.files.Common.CommonResources CannotSaveFileCorrectFormat { get; set; }
                public static object Common_NoPwrOptions_msg { get; set; }
                public static object Const_Empty_File { get; set; }
                public static object Coupled { get; set; }
                public static object DISPLAY_METHOD_USER_SELECT_OFF { get; set; }
                public static object DependencyIdOnMessage { get; set; }
                public static object DetectorConflictClipped { get; set; }
                public static object DisabledTraceTitleDisplay { get; set; }
                public static object EXPER_Auto_Couple_On { get; set; }
                public static object EnumDisabled { get; set; }
                public static object ErrorOnRelativeToMySelf { get; set; }
                public static object FREQ_RANGE_NOT_CONTAINS_OPERATING_BAND { get; set; }
                public static object FileIsEmpty { get; set; }
                public static object GateControlDisabledFastGate { get; set; }
                public static object GateControlDisabledOta { get; set; }
                public static object GateLengthDisabledByGateLevelCtrl { get; set; }
                public static object GeneratedAutoCoupleComment { get; set; }
                public static object HardwareOptNotAvailable { get; set; }
                public static object INFO_COUPLE_OPTIMIZED { get; set; }
                public static object INFO_INTERNAL_PREAMP_NOT_AVAILABLE { get; set; }
                public static object INFO_UNEXPECTED_ERROR { get; set; }
                public static object ImportFailureException { get; set; }
                public static object IncompleteMetaData { get; set; }
                public static object Info_CoupleAll { get; set; }
                public static object InputEmpty { get; set; }
                public static object InputFileEmpty { get; set; }
                public static object InputFileWrongSegmentationLabel { get; set; }
                public static object IntPreampNotAvailableMessage { get; set; }
                public static object InternalPreampDisabledError { get; set; }
                public static object ItemNotAvailableDisabledByOtherSetting { get; set; }
                public static object MEAS_WARNING_BADCAL { get; set; }
                public static object MeasFunctionNotOn { get; set; }
                public static object MsgKeyNotAvailableInst { get; set; }
                public static object NO_SYNC_USE_NORMAL { get; set; }
                public static object NO_Slots_Found { get; set; }
                public static object NoValidInputPath { get; set; }
                public static object NotAvailable { get; set; }
                public static object NotAvailableWithZeroSpan { get; set; }
                public static object NotSupportWhenSourceOff { get; set; }
                public static object OPTION_NOT_AVAILABLE { get; set; }
                public static object ParamDisabledWhenTracking { get; set; }
                public static object ParamsCoupled { get; set; }
                public static object PeriodicTimerSyncE1NotAvail { get; set; }
                public static object PreampDisableMessage { get; set; }
                public static object PressRestartToRequantize { get; set; }
                public static object QUERY_ERROR_MARKER { get; set; }
                public static object QUERY_ERROR_MARKER_TABLE { get; set; }
                public static object QUERY_ERROR_SPECTROGRAMM_RESULT { get; set; }
                public static object Searching { get; set; }
                public static object StatusText { get; set; }
                public static object Strings_FileIsEmpty { get; set; }
                public static object Strings_FileRollbackError { get; set; }
                public static object TracePointMoreThanSegPoints { get; set; }
                public static object UNINSTALLED_FEATURE_DISABLED_ERROR_MESSAGE { get; set; }
                public static object Unable_to_auto_tune { get; set; }
                public static object ViewNotOn { get; set; }
                public static object VsaStringTable_MeasurementNotAvailable { get; set; }
                public static object _9_FORMAT_FORCED_TO_IQ { get; set; }
                public static object autoCoupleAvailableMsg { get; set; }
                public static object ds_127_InputNotAvailable { get; set; }
                public static object ds_9_Autocoupled { get; set; }
                public static object xRelUInotAvailable { get; set; }
            }
        }
    }
}
