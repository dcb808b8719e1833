// Stand-in for the host platform's services: the message keys of the resource catalog as code in the BriroDor
// namespaces reaches them (BriroDor.ResourceCatalog.files). ApplicationResourceHelper gives the message of a key.
namespace BriroDor.ResourceCatalog.files
{
    public class Common
    {
        public const CommonResources Available = CommonResources.Available;
        public enum CommonResources
        {
            PmCalibrating,
            PmZeroing,
            PmZeroingAndCalibrating,
            measureOutOfDate,
            CannotSaveFileCorrectFormat,
            AcquisitionInputNotAvailable,
            AcquisitionSyncError,
            AhmOptionRequired,
            AnalysisLengthOutofRangeForDwPTSUpPTSinCDPView,
            BadSegFileWarpedLabel,
            COUPLE_TO_BEST,
            CallCalibMsgAvailable,
            CanNotChangeValue,
            Common_NoPwrOptions_msg,
            Const_Empty_File,
            Coupled,
            DISPLAY_METHOD_USER_SELECT_OFF,
            DependencyIdOnMessage,
            DetectorConflictClipped,
            DisabledTraceTitleDisplay,
            EXPER_Auto_Couple_On,
            EnumDisabled,
            ErrorOnRelativeToMySelf,
            FREQ_RANGE_NOT_CONTAINS_OPERATING_BAND,
            FileIsEmpty,
            GateControlDisabledFastGate,
            GateControlDisabledOta,
            GateLengthDisabledByGateLevelCtrl,
            GeneratedAutoCoupleComment,
            HardwareOptNotAvailable,
            INFO_COUPLE_OPTIMIZED,
            INFO_INTERNAL_PREAMP_NOT_AVAILABLE,
            INFO_UNEXPECTED_ERROR,
            ImportFailureException,
            IncompleteMetaData,
            Info_CoupleAll,
            InputEmpty,
            InputFileEmpty,
            InputFileWrongSegmentationLabel,
            IntPreampNotAvailableMessage,
            InternalPreampDisabledError,
            ItemNotAvailableDisabledByOtherSetting,
            MEAS_WARNING_BADCAL,
            MeasFunctionNotOn,
            MsgKeyNotAvailableInst,
            NO_SYNC_USE_NORMAL,
            NO_Slots_Found,
            NoValidInputPath,
            NotAvailable,
            NotAvailableWithZeroSpan,
            NotSupportWhenSourceOff,
            OPTION_NOT_AVAILABLE,
            ParamDisabledWhenTracking,
            ParamsCoupled,
            PeriodicTimerSyncE1NotAvail,
            PreampDisableMessage,
            PressRestartToRequantize,
            QUERY_ERROR_MARKER,
            QUERY_ERROR_MARKER_TABLE,
            QUERY_ERROR_SPECTROGRAMM_RESULT,
            Searching,
            Strings_FileIsEmpty,
            Strings_FileRollbackError,
            TracePointMoreThanSegPoints,
            UNINSTALLED_FEATURE_DISABLED_ERROR_MESSAGE,
            Unable_to_auto_tune,
            ViewNotOn,
            VsaStringTable_MeasurementNotAvailable,
            _9_FORMAT_FORCED_TO_IQ,
            autoCoupleAvailableMsg,
            ds_127_InputNotAvailable,
            ds_9_Autocoupled,
            xRelUInotAvailable,
            _9,
            Available,
        }
    }
}

namespace BriroDor.ResourceCatalog.files.GpsaError
{
    public class GpsaError : global::BriroDor.Application.ResourceCatalog.files.GpsaError.GpsaError
    {
    }
}
