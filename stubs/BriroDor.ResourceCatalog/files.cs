// Stand-in for the host platform's services: files (BriroDor.ResourceCatalog).
// Its resource strings are not here: each reads as its own resource name.
namespace BriroDor.ResourceCatalog
{
    public class files
    {
        public static string GpsaError => nameof(GpsaError);
        public class Common
        {
            public class CommonResources
            {
                public static string AcquisitionInputNotAvailable => nameof(AcquisitionInputNotAvailable);
                public static string AcquisitionSyncError => nameof(AcquisitionSyncError);
                public static string AhmOptionRequired => nameof(AhmOptionRequired);
                public static string AnalysisLengthOutofRangeForDwPTSUpPTSinCDPView => nameof(AnalysisLengthOutofRangeForDwPTSUpPTSinCDPView);
                public static string BadSegFileWarpedLabel => nameof(BadSegFileWarpedLabel);
                public static string COUPLE_TO_BEST => nameof(COUPLE_TO_BEST);
                public static string CallCalibMsgAvailable => nameof(CallCalibMsgAvailable);
                public static string CanNotChangeValue => nameof(CanNotChangeValue);
                public static global::BriroDor.ResourceCatalog.files.Common.CommonResources CannotSaveFileCorrectFormat { get; set; }
                public static string Common_NoPwrOptions_msg => nameof(Common_NoPwrOptions_msg);
                public static string Const_Empty_File => nameof(Const_Empty_File);
                public static string Coupled => nameof(Coupled);
                public static string DISPLAY_METHOD_USER_SELECT_OFF => nameof(DISPLAY_METHOD_USER_SELECT_OFF);
                public static string DependencyIdOnMessage => nameof(DependencyIdOnMessage);
                public static string DetectorConflictClipped => nameof(DetectorConflictClipped);
                public static string DisabledTraceTitleDisplay => nameof(DisabledTraceTitleDisplay);
                public static string EXPER_Auto_Couple_On => nameof(EXPER_Auto_Couple_On);
                public static string EnumDisabled => nameof(EnumDisabled);
                public static string ErrorOnRelativeToMySelf => nameof(ErrorOnRelativeToMySelf);
                public static string FREQ_RANGE_NOT_CONTAINS_OPERATING_BAND => nameof(FREQ_RANGE_NOT_CONTAINS_OPERATING_BAND);
                public static string FileIsEmpty => nameof(FileIsEmpty);
                public static string GateControlDisabledFastGate => nameof(GateControlDisabledFastGate);
                public static string GateControlDisabledOta => nameof(GateControlDisabledOta);
                public static string GateLengthDisabledByGateLevelCtrl => nameof(GateLengthDisabledByGateLevelCtrl);
                public static string GeneratedAutoCoupleComment => nameof(GeneratedAutoCoupleComment);
                public static string HardwareOptNotAvailable => nameof(HardwareOptNotAvailable);
                public static string INFO_COUPLE_OPTIMIZED => nameof(INFO_COUPLE_OPTIMIZED);
                public static string INFO_INTERNAL_PREAMP_NOT_AVAILABLE => nameof(INFO_INTERNAL_PREAMP_NOT_AVAILABLE);
                public static string INFO_UNEXPECTED_ERROR => nameof(INFO_UNEXPECTED_ERROR);
                public static string ImportFailureException => nameof(ImportFailureException);
                public static string IncompleteMetaData => nameof(IncompleteMetaData);
                public static string Info_CoupleAll => nameof(Info_CoupleAll);
                public static string InputEmpty => nameof(InputEmpty);
                public static string InputFileEmpty => nameof(InputFileEmpty);
                public static string InputFileWrongSegmentationLabel => nameof(InputFileWrongSegmentationLabel);
                public static string IntPreampNotAvailableMessage => nameof(IntPreampNotAvailableMessage);
                public static string InternalPreampDisabledError => nameof(InternalPreampDisabledError);
                public static string ItemNotAvailableDisabledByOtherSetting => nameof(ItemNotAvailableDisabledByOtherSetting);
                public static string MEAS_WARNING_BADCAL => nameof(MEAS_WARNING_BADCAL);
                public static string MeasFunctionNotOn => nameof(MeasFunctionNotOn);
                public static string MsgKeyNotAvailableInst => nameof(MsgKeyNotAvailableInst);
                public static string NO_SYNC_USE_NORMAL => nameof(NO_SYNC_USE_NORMAL);
                public static string NO_Slots_Found => nameof(NO_Slots_Found);
                public static string NoValidInputPath => nameof(NoValidInputPath);
                public static string NotAvailable => nameof(NotAvailable);
                public static string NotAvailableWithZeroSpan => nameof(NotAvailableWithZeroSpan);
                public static string NotSupportWhenSourceOff => nameof(NotSupportWhenSourceOff);
                public static string OPTION_NOT_AVAILABLE => nameof(OPTION_NOT_AVAILABLE);
                public static string ParamDisabledWhenTracking => nameof(ParamDisabledWhenTracking);
                public static string ParamsCoupled => nameof(ParamsCoupled);
                public static string PeriodicTimerSyncE1NotAvail => nameof(PeriodicTimerSyncE1NotAvail);
                public static string PreampDisableMessage => nameof(PreampDisableMessage);
                public static string PressRestartToRequantize => nameof(PressRestartToRequantize);
                public static string QUERY_ERROR_MARKER => nameof(QUERY_ERROR_MARKER);
                public static string QUERY_ERROR_MARKER_TABLE => nameof(QUERY_ERROR_MARKER_TABLE);
                public static string QUERY_ERROR_SPECTROGRAMM_RESULT => nameof(QUERY_ERROR_SPECTROGRAMM_RESULT);
                public static string Searching => nameof(Searching);
                public static string StatusText => nameof(StatusText);
                public static string Strings_FileIsEmpty => nameof(Strings_FileIsEmpty);
                public static string Strings_FileRollbackError => nameof(Strings_FileRollbackError);
                public static string TracePointMoreThanSegPoints => nameof(TracePointMoreThanSegPoints);
                public static string UNINSTALLED_FEATURE_DISABLED_ERROR_MESSAGE => nameof(UNINSTALLED_FEATURE_DISABLED_ERROR_MESSAGE);
                public static string Unable_to_auto_tune => nameof(Unable_to_auto_tune);
                public static string ViewNotOn => nameof(ViewNotOn);
                public static string VsaStringTable_MeasurementNotAvailable => nameof(VsaStringTable_MeasurementNotAvailable);
                public static string _9_FORMAT_FORCED_TO_IQ => nameof(_9_FORMAT_FORCED_TO_IQ);
                public static string autoCoupleAvailableMsg => nameof(autoCoupleAvailableMsg);
                public static string ds_127_InputNotAvailable => nameof(ds_127_InputNotAvailable);
                public static string ds_9_Autocoupled => nameof(ds_9_Autocoupled);
                public static string xRelUInotAvailable => nameof(xRelUInotAvailable);
            }
        }
    }
}
