// Stand-in for the host platform's services: the message keys of the resource catalog as code in the BriroDor
// namespaces reaches them (BriroDor.ResourceCatalog.files). ApplicationResourceHelper gives the message of a key;
// the status texts are keys of their own group.
namespace BriroDor.ResourceCatalog.files
{
    public class Common
    {
        public enum Keys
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
        public const Keys Available = Keys.Available;
        public class CommonResources
        {
            public const Keys CannotSaveFileCorrectFormat = Keys.CannotSaveFileCorrectFormat;
            public const Keys AcquisitionInputNotAvailable = Keys.AcquisitionInputNotAvailable;
            public const Keys AcquisitionSyncError = Keys.AcquisitionSyncError;
            public const Keys AhmOptionRequired = Keys.AhmOptionRequired;
            public const Keys AnalysisLengthOutofRangeForDwPTSUpPTSinCDPView = Keys.AnalysisLengthOutofRangeForDwPTSUpPTSinCDPView;
            public const Keys BadSegFileWarpedLabel = Keys.BadSegFileWarpedLabel;
            public const Keys COUPLE_TO_BEST = Keys.COUPLE_TO_BEST;
            public const Keys CallCalibMsgAvailable = Keys.CallCalibMsgAvailable;
            public const Keys CanNotChangeValue = Keys.CanNotChangeValue;
            public const Keys Common_NoPwrOptions_msg = Keys.Common_NoPwrOptions_msg;
            public const Keys Const_Empty_File = Keys.Const_Empty_File;
            public const Keys Coupled = Keys.Coupled;
            public const Keys DISPLAY_METHOD_USER_SELECT_OFF = Keys.DISPLAY_METHOD_USER_SELECT_OFF;
            public const Keys DependencyIdOnMessage = Keys.DependencyIdOnMessage;
            public const Keys DetectorConflictClipped = Keys.DetectorConflictClipped;
            public const Keys DisabledTraceTitleDisplay = Keys.DisabledTraceTitleDisplay;
            public const Keys EXPER_Auto_Couple_On = Keys.EXPER_Auto_Couple_On;
            public const Keys EnumDisabled = Keys.EnumDisabled;
            public const Keys ErrorOnRelativeToMySelf = Keys.ErrorOnRelativeToMySelf;
            public const Keys FREQ_RANGE_NOT_CONTAINS_OPERATING_BAND = Keys.FREQ_RANGE_NOT_CONTAINS_OPERATING_BAND;
            public const Keys FileIsEmpty = Keys.FileIsEmpty;
            public const Keys GateControlDisabledFastGate = Keys.GateControlDisabledFastGate;
            public const Keys GateControlDisabledOta = Keys.GateControlDisabledOta;
            public const Keys GateLengthDisabledByGateLevelCtrl = Keys.GateLengthDisabledByGateLevelCtrl;
            public const Keys GeneratedAutoCoupleComment = Keys.GeneratedAutoCoupleComment;
            public const Keys HardwareOptNotAvailable = Keys.HardwareOptNotAvailable;
            public const Keys INFO_COUPLE_OPTIMIZED = Keys.INFO_COUPLE_OPTIMIZED;
            public const Keys INFO_INTERNAL_PREAMP_NOT_AVAILABLE = Keys.INFO_INTERNAL_PREAMP_NOT_AVAILABLE;
            public const Keys INFO_UNEXPECTED_ERROR = Keys.INFO_UNEXPECTED_ERROR;
            public const Keys ImportFailureException = Keys.ImportFailureException;
            public const Keys IncompleteMetaData = Keys.IncompleteMetaData;
            public const Keys Info_CoupleAll = Keys.Info_CoupleAll;
            public const Keys InputEmpty = Keys.InputEmpty;
            public const Keys InputFileEmpty = Keys.InputFileEmpty;
            public const Keys InputFileWrongSegmentationLabel = Keys.InputFileWrongSegmentationLabel;
            public const Keys IntPreampNotAvailableMessage = Keys.IntPreampNotAvailableMessage;
            public const Keys InternalPreampDisabledError = Keys.InternalPreampDisabledError;
            public const Keys ItemNotAvailableDisabledByOtherSetting = Keys.ItemNotAvailableDisabledByOtherSetting;
            public const Keys MEAS_WARNING_BADCAL = Keys.MEAS_WARNING_BADCAL;
            public const Keys MeasFunctionNotOn = Keys.MeasFunctionNotOn;
            public const Keys MsgKeyNotAvailableInst = Keys.MsgKeyNotAvailableInst;
            public const Keys NO_SYNC_USE_NORMAL = Keys.NO_SYNC_USE_NORMAL;
            public const Keys NO_Slots_Found = Keys.NO_Slots_Found;
            public const Keys NoValidInputPath = Keys.NoValidInputPath;
            public const Keys NotAvailable = Keys.NotAvailable;
            public const Keys NotAvailableWithZeroSpan = Keys.NotAvailableWithZeroSpan;
            public const Keys NotSupportWhenSourceOff = Keys.NotSupportWhenSourceOff;
            public const Keys OPTION_NOT_AVAILABLE = Keys.OPTION_NOT_AVAILABLE;
            public const Keys ParamDisabledWhenTracking = Keys.ParamDisabledWhenTracking;
            public const Keys ParamsCoupled = Keys.ParamsCoupled;
            public const Keys PeriodicTimerSyncE1NotAvail = Keys.PeriodicTimerSyncE1NotAvail;
            public const Keys PreampDisableMessage = Keys.PreampDisableMessage;
            public const Keys PressRestartToRequantize = Keys.PressRestartToRequantize;
            public const Keys QUERY_ERROR_MARKER = Keys.QUERY_ERROR_MARKER;
            public const Keys QUERY_ERROR_MARKER_TABLE = Keys.QUERY_ERROR_MARKER_TABLE;
            public const Keys QUERY_ERROR_SPECTROGRAMM_RESULT = Keys.QUERY_ERROR_SPECTROGRAMM_RESULT;
            public const Keys Searching = Keys.Searching;
            public const Keys Strings_FileIsEmpty = Keys.Strings_FileIsEmpty;
            public const Keys Strings_FileRollbackError = Keys.Strings_FileRollbackError;
            public const Keys TracePointMoreThanSegPoints = Keys.TracePointMoreThanSegPoints;
            public const Keys UNINSTALLED_FEATURE_DISABLED_ERROR_MESSAGE = Keys.UNINSTALLED_FEATURE_DISABLED_ERROR_MESSAGE;
            public const Keys Unable_to_auto_tune = Keys.Unable_to_auto_tune;
            public const Keys ViewNotOn = Keys.ViewNotOn;
            public const Keys VsaStringTable_MeasurementNotAvailable = Keys.VsaStringTable_MeasurementNotAvailable;
            public const Keys _9_FORMAT_FORCED_TO_IQ = Keys._9_FORMAT_FORCED_TO_IQ;
            public const Keys autoCoupleAvailableMsg = Keys.autoCoupleAvailableMsg;
            public const Keys ds_127_InputNotAvailable = Keys.ds_127_InputNotAvailable;
            public const Keys ds_9_Autocoupled = Keys.ds_9_Autocoupled;
            public const Keys xRelUInotAvailable = Keys.xRelUInotAvailable;
            public const Keys _9 = Keys._9;
            public class StatusText
            {
                public const Keys PmCalibrating = Keys.PmCalibrating;
                public const Keys PmZeroing = Keys.PmZeroing;
                public const Keys PmZeroingAndCalibrating = Keys.PmZeroingAndCalibrating;
                public const Keys measureOutOfDate = Keys.measureOutOfDate;
            }
        }
    }
}

namespace BriroDor.ResourceCatalog.files.GpsaError
{
    public class GpsaError : global::BriroDor.Application.ResourceCatalog.files.GpsaError.GpsaError
    {
    }
}
