/*
 * Builds the measurement-setup parameters of the PvT measurement for one of three modes (WiMAX
 * OFDMA, GSM or EDGE) and connects them to remote control. The constructor runs a fixed sequence
 * of four steps. Initialize creates only the parameter objects the current mode uses and sets
 * their display, format and persistence properties. BindKey assigns the string keys under which
 * values are saved and recalled, SetMinMaxDefValue writes defaults, limits and current values, and
 * ConnectScpi binds each parameter to its SCPI command paths, once for the measurement's own node
 * and again for an optional alias node. Fields used only by another mode stay null, and the code
 * touches them only inside the matching mode checks.
 */
using System;
using System.Collections;

using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Types;
using static BriroDor.MAC.PvT;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Data;
using EnumParameter = Keysight.SA.Data.EnumParameter;
using ListParameter = Keysight.SA.Data.ListParameter;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// One instance serves one measurement object in one mode. The mode is read once in the
    /// constructor and never changes afterwards, and it decides which parameters exist, their
    /// defaults and their SCPI paths. A different mode therefore needs a new factory, not a
    /// reconfigured one.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryMeasSetup : StateFactoryBase
    {
        // Reference to Measurement
        private PvTMeasurement m_Meas;
        /// <summary>
        /// Copied from the measurement at construction and read by every later step. The class
        /// checks only WiMAXOFDMA, GSM and EDGE. EDGE takes every GSM branch and adds the
        /// custom-mask selector on top, so EDGE extends the GSM set rather than replacing it.
        /// </summary>
        private MeasMode m_MeasMode;

        // PvT setting
        private IIntParameter m_CaptureNumFrames;
        /// <summary>
        /// The display margin, extra heading and extra trailing capture times are hidden from the
        /// user and get no SCPI command in this class. They are still keyed and saved with the
        /// application state, and SetMinMaxDefValue gives them mode-specific defaults and ranges.
        /// </summary>
        private ITimeParameter m_DisplayMarginTime;
        private ITimeParameter m_ExtraHeadingCaptureTime;
        private ITimeParameter m_ExtraTrailingCaptureTime;
        /// <summary>
        /// Created, shown and bound to a command only in GSM and EDGE; in WiMAX OFDMA it stays
        /// null. ConnectScpi leaves it unbound there on purpose.
        /// </summary>
        private ITimeParameter m_SlotMarginTime;

        private IEnumParameter m_BurstSync;
        /// <summary>
        /// The temporary burst-sync copy and its flag exist only in GSM and EDGE. Both are saved
        /// with the application state, but no SCPI command is bound to them here. They start at
        /// RFAmptd and false.
        /// </summary>
        private IEnumParameter m_BurstSyncTemp;
        private IBooleanParameter m_BurstSyncTempFlag;
        private IEnumParameter m_TimeSlotLength;
        private IBooleanParameter m_MaskRefPowerAuto;
        private IEnumParameter m_MaskRefPowerType;
        private IEnumParameter m_ApplyCustomMask;

        /// <summary>
        /// GSM/EDGE mask reference power and its offset. Both are bound under MASK:RPOWer,
        /// alongside the auto switch and the power type that sit next to them in ConnectScpi.
        /// </summary>
        private IAmplitudeParameter m_MaskRefPower;
        private IRelativeAmplitudeParameter m_MaskRefOffset;
        private IRelativeAmplitudeParameter m_BurstSearchAmplDelta;
        private IIntParameter m_BurstWidthInSymbol;
        private ITimeParameter m_SymbolLengthTime;
        private IEnumParameter m_ThresholdType;
        private IDoubleParameter m_ThresholdLvl;
        /// <summary>
        /// The two threshold input buffers get keys and a -100..100 range but no SCPI command in
        /// this class. Of the threshold settings, only m_ThresholdType and m_ThresholdLvl are
        /// reachable remotely, and only in WiMAX OFDMA.
        /// </summary>
        private IAmplitudeParameter m_AbsAmpThresholdInputBuffer;
        private IRelativeAmplitudeParameter m_RelAmpThresholdInputBuffer;
        private IDoubleParameter m_BurstSlopeThreshold;
        private ITimeParameter m_BurstSlopeDetectPeriod;
        private IAmplitudeParameter m_NoiseFloor;

        /// <summary>
        /// Both reference arrays have two enum entries, one per side of the limit display. They are
        /// bound under CALCulate MASK&lt;2&gt; with the flag false, and only in WiMAX OFDMA.
        /// </summary>
        private IEnumParameterArray m_PowerRefArray;
        private IEnumParameterArray m_TimeRefArray;
        private ITimeParameter m_TimeRefOffset;
        private IBooleanParameter m_HWVideoDecimationAuto;
        private IIntParameter m_HWVideoDecimation;
        /// <summary>
        /// The trace-reduction parameters are created for every mode but bound to no command here.
        /// Their limits differ sharply per mode, as set in SetMinMaxDefValue.
        /// </summary>
        private IIntParameter m_PointsInResultTrace;

        // Limit mask setting for GD
        private readonly int m_NumOfRegions;
        /// <summary>
        /// Created for all modes with twelve members, A through L, at ordinals 0 to 11, defaulting
        /// to A. It is keyed but bound to no SCPI command in this class.
        /// </summary>
        private IEnumParameter m_RegionSelection;
        private IBooleanParameter m_LimitTest;
        private IEnumParameter m_LimitMaskType;
        /// <summary>
        /// The four QAM-specific useful-part limits exist only in GSM and EDGE. Each defaults to
        /// -200, the bottom of its ±200 range, and has a key but no SCPI command here.
        /// </summary>
        private IRelativeAmplitudeParameter m_UsefulPartRelLowerLimitForNbQam16;
        private IRelativeAmplitudeParameter m_UsefulPartRelLowerLimitForNbQam32;
        private IRelativeAmplitudeParameter m_UsefulPartRelLowerLimitForHbQam16;
        private IRelativeAmplitudeParameter m_UsefulPartRelLowerLimitForHbQam32;

        /// <summary>
        /// Each WiMAX OFDMA limit setting is a triple: a two-entry list array that carries the SCPI
        /// command, plus BS and MS arrays with one element per region. Entry 0 of the list array is
        /// filled from the BS array and entry 1 from the MS array by CopyToScpiArray, once at
        /// initialization.
        /// </summary>
        private IListParameterArray m_RegionStateListArray;
        private IBooleanParameterArray m_RegionStateArray_BS;
        private IBooleanParameterArray m_RegionStateArray_MS;
        private IListParameterArray m_StartTimeListArray;
        private ITimeParameterArray m_StartTimeArray_BS;
        private ITimeParameterArray m_StartTimeArray_MS;
        private IListParameterArray m_StopTimeListArray;
        private ITimeParameterArray m_StopTimeArray_BS;
        private ITimeParameterArray m_StopTimeArray_MS;
        private IListParameterArray m_UpperFailConditionListArray;
        private IEnumParameterArray m_UpperFailConditionArray_BS;
        private IEnumParameterArray m_UpperFailConditionArray_MS;
        private IListParameterArray m_UpperAbsStartListArray;
        private IAmplitudeParameterArray m_UpperAbsStartArray_BS;
        private IAmplitudeParameterArray m_UpperAbsStartArray_MS;
        private IListParameterArray m_UpperAbsStopAutoListArray;
        private IBooleanParameterArray m_UpperAbsStopAutoArray_BS;
        private IBooleanParameterArray m_UpperAbsStopAutoArray_MS;
        private IListParameterArray m_UpperAbsStopListArray;
        private IAmplitudeParameterArray m_UpperAbsStopArray_BS;
        private IAmplitudeParameterArray m_UpperAbsStopArray_MS;
        private IListParameterArray m_UpperRelStartListArray;
        private IRelativeAmplitudeParameterArray m_UpperRelStartArray_BS;
        private IRelativeAmplitudeParameterArray m_UpperRelStartArray_MS;
        private IListParameterArray m_UpperRelStopAutoListArray;
        private IBooleanParameterArray m_UpperRelStopAutoArray_BS;
        private IBooleanParameterArray m_UpperRelStopAutoArray_MS;
        private IListParameterArray m_UpperRelStopListArray;
        private IRelativeAmplitudeParameterArray m_UpperRelStopArray_BS;
        private IRelativeAmplitudeParameterArray m_UpperRelStopArray_MS;
        private IListParameterArray m_LowerFailConditionListArray;
        private IEnumParameterArray m_LowerFailConditionArray_BS;
        private IEnumParameterArray m_LowerFailConditionArray_MS;
        private IListParameterArray m_LowerAbsStartListArray;
        private IAmplitudeParameterArray m_LowerAbsStartArray_BS;
        private IAmplitudeParameterArray m_LowerAbsStartArray_MS;
        private IListParameterArray m_LowerAbsStopAutoListArray;
        private IBooleanParameterArray m_LowerAbsStopAutoArray_BS;
        private IBooleanParameterArray m_LowerAbsStopAutoArray_MS;
        private IListParameterArray m_LowerAbsStopListArray;
        private IAmplitudeParameterArray m_LowerAbsStopArray_BS;
        private IAmplitudeParameterArray m_LowerAbsStopArray_MS;
        private IListParameterArray m_LowerRelStartListArray;
        private IRelativeAmplitudeParameterArray m_LowerRelStartArray_BS;
        private IRelativeAmplitudeParameterArray m_LowerRelStartArray_MS;
        private IListParameterArray m_LowerRelStopAutoListArray;
        private IBooleanParameterArray m_LowerRelStopAutoArray_BS;
        private IBooleanParameterArray m_LowerRelStopAutoArray_MS;
        private IListParameterArray m_LowerRelStopListArray;
        private IRelativeAmplitudeParameterArray m_LowerRelStopArray_BS;
        private IRelativeAmplitudeParameterArray m_LowerRelStopArray_MS;

        // Limit mask setting for GSM & EDGE
        private IAmplitudeParameterArray m_LowerMaskAbsAmpArray;
        /// <summary>
        /// GSM and EDGE masks pair each typed array with a ListParameter. The arrays hold two
        /// points with per-element limits and formats, and the lists carry the SCPI commands and
        /// take their defaults from those arrays. The two Points counters start at the array
        /// length.
        /// </summary>
        private IListParameter m_LowerMaskAbsAmpList;
        private IRelativeAmplitudeParameterArray m_LowerMaskRelAmpArray;
        private IListParameter m_LowerMaskRelAmpList;
        private ITimeParameterArray m_LowerMaskTimePointsArray;
        private IListParameter m_LowerMaskTimePointsList;
        private IIntParameter m_LowerMaskPoints;
        private IAmplitudeParameterArray m_UpperMaskAbsAmpArray;
        private IListParameter m_UpperMaskAbsAmpList;
        private IRelativeAmplitudeParameterArray m_UpperMaskRelAmpArray;
        private IListParameter m_UpperMaskRelAmpList;
        private ITimeParameterArray m_UpperMaskTimePointsArray;
        private IListParameter m_UpperMaskTimePointsList;
        private IIntParameter m_UpperMaskPoints;

        // Constructor
        public StateFactoryMeasSetup(IDataDictionary data, PvTMeasurement meas, string aliasNode = null)
            : base("MeasSetupParamsStateFactory")
        {
            // The measurement must not be null. Its mode and MaxNumOfRegions are captured before
            // Initialize because the mode decides which objects get created and the region count
            // sizes every WiMAX OFDMA BS and MS array.
            m_Meas = meas;
            m_MeasMode = meas.m_MeasMode;
            m_NumOfRegions = meas.MaxNumOfRegions;
            // Initialize has to run first: BindKey and SetMinMaxDefValue dereference the objects
            // it creates. The WiMAX OFDMA list arrays are also bound to their SCPI commands inside
            // it, before ConnectScpi runs.
            this.Initialize(data);
            // New(old) key should be bound here, otherwise, Cannot restore new(old) setting items
            this.BindKey();
            // Set default value, min, and max after binding key, otherwise, value could be wrong.
            this.SetMinMaxDefValue();

            // Connect SCPI to all parameters and arrays in this state factory
            this.ConnectScpi(m_Meas.ScpiName);

            // If we are building an alias, map the window and sweep node too
            if (aliasNode != null)
            {
                // ConnectScpi runs a second time with the alias node, so every parameter it binds
                // answers to both command trees. The WiMAX OFDMA list arrays were bound earlier
                // from m_Meas.ScpiName inside Initialize, so they are not part of this second
                // pass.
                this.ConnectScpi(aliasNode);
            }
        }

        // Parameter objects initialization
        private void Initialize(IDataDictionary data)
        {
            // Common
            m_CaptureNumFrames = new IntParameter();
            // Runs in three phases. First it constructs the mode's parameter objects, then sets
            // their visibility, names, formats, step sizes and save type, and finally hands the
            // custom limit masks to the mode-specific helpers. Defaults for the common numeric
            // parameters are written later in SetMinMaxDefValue. The defaults written here belong
            // to GSM/EDGE settings, region selection, limit test and the two reference arrays.
            m_DisplayMarginTime = new TimeParameter();
            m_ExtraHeadingCaptureTime = new TimeParameter();
            m_ExtraTrailingCaptureTime = new TimeParameter();

            // BS & WiMAX OFDMA
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                // WiMAX OFDMA uses BurstSyncType, with its two members added by hand further down;
                // GSM and EDGE use GsmBurstSyncType in the next branch. No other mode creates a
                // burst-sync object, yet ConnectScpi and SetMinMaxDefValue use m_BurstSync without
                // a mode check. The factory therefore expects one of these three modes.
                m_BurstSync = new EnumParameter<BurstSyncType>(false);
            }

            // GSM & EDGE
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // Every object in this branch exists only for GSM and EDGE and stays null in WiMAX
                // OFDMA. BindKey, SetMinMaxDefValue and ConnectScpi guard their use of these
                // objects with the same condition.
                m_BurstSync = new EnumParameter<GsmBurstSyncType>();
                m_BurstSyncTemp = new EnumParameter<GsmBurstSyncType>();
                m_BurstSyncTempFlag = new BooleanParameter();
                m_TimeSlotLength = new EnumParameter<GsmTimeSlotLength>();
                m_MaskRefPowerAuto = new BooleanParameter();
                m_MaskRefPowerType = new EnumParameter<GsmMaskRefPowerType>();
                m_MaskRefPower = new AmplitudeParameter();
                m_MaskRefOffset = new RelativeAmplitudeParameter();

                m_SlotMarginTime = new TimeParameter();
                m_BurstSearchAmplDelta = new RelativeAmplitudeParameter();

                m_UsefulPartRelLowerLimitForNbQam16 = new RelativeAmplitudeParameter();
                m_UsefulPartRelLowerLimitForNbQam32 = new RelativeAmplitudeParameter();
                m_UsefulPartRelLowerLimitForHbQam16 = new RelativeAmplitudeParameter();
                m_UsefulPartRelLowerLimitForHbQam32 = new RelativeAmplitudeParameter();

                if (m_MeasMode == MeasMode.EDGE)
                {
                    // EDGE is the only mode with a custom-mask selector. GSM leaves
                    // m_ApplyCustomMask null, and each later use checks for EDGE first.
                    m_ApplyCustomMask = new EnumParameter<GsmPvtCustomMaskType>();
                }
            }

            
            // For GSM/EDGE & WiMAX OFDMA
            m_BurstWidthInSymbol = new IntParameter();
            // Created for every mode, although ConnectScpi binds some of them only for WiMAX OFDMA
            // and some not at all. In GSM and EDGE they still receive keys, defaults and saved
            // values.
            m_SymbolLengthTime = new TimeParameter();
            m_TimeRefOffset = new TimeParameter();
            m_BurstSlopeThreshold = new DoubleParameter();
            m_BurstSlopeDetectPeriod = new TimeParameter();
            m_NoiseFloor = new AmplitudeParameter();
            m_HWVideoDecimationAuto = new BooleanParameter();
            m_HWVideoDecimation = new IntParameter();
            m_PointsInResultTrace = new IntParameter();
            // Its members are added explicitly below: Rel at ordinal 0 and Abs at ordinal 1.
            // SetMinMaxDefValue makes Rel the default.
            m_ThresholdType = new EnumParameter<AbsRelType>(false);
            m_ThresholdLvl = new DoubleParameter();
            m_AbsAmpThresholdInputBuffer = new AmplitudeParameter();
            m_RelAmpThresholdInputBuffer = new RelativeAmplitudeParameter();

            // Region Selection
            m_RegionSelection = new EnumParameter<PvTRegion>(false);

            // Create object to set custom limit mask (for Wimax-Ofdma)
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
                this.CreateInstanceCustomLimitMaskForWimaxOfdma();

            // Create object to set custom limit mask (for GSM & EDGE)
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // The GSM mask objects must exist before BindKey and SetMinMaxDefValue run. Their
                // properties are filled only at the end of Initialize by
                // InitializeCustomLimitMaskForGsm, after the common parameters are configured.
                this.CreateInstanceCustomLimitMaskForGsm();
                m_LimitTest = new BooleanParameter();
                m_LimitMaskType = new EnumParameter<LimitMaskType>();
            }

            // Capture Length (frames)
            m_CaptureNumFrames.CustomerVisible = true;
            m_CaptureNumFrames.EntryQuantizer = null;
            // The same integer parameter is labelled per mode: WiMAX OFDMA counts frames under
            // "Capture Length", and GSM and EDGE count slots under "Meas Time". SetMinMaxDefValue
            // sets its range to 1..4 or 1..8, and in GSM/EDGE the MTIMe alias reaches it too.
            m_CaptureNumFrames.FormatString = Strings.Formats.D;            
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                m_CaptureNumFrames.DisplayName = "Capture Length";
                m_CaptureNumFrames.FormattedValueSuffix = "frames";
            }
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                m_CaptureNumFrames.DisplayName = "Meas Time";
                m_CaptureNumFrames.FormattedValueSuffix = "slot";
            }
            m_CaptureNumFrames.SaveRecallType = Data.SaveRecallTypes.AppState;

            // Display margin time
            m_DisplayMarginTime.CustomerVisible = false;
            // Hidden and unnamed. Its default (65 us for GSM/EDGE, 200 us for WiMAX OFDMA) and its
            // 0..10 ms range come from SetMinMaxDefValue.
            m_DisplayMarginTime.DisplayName = "";
            m_DisplayMarginTime.DynamicMax = null;
            m_DisplayMarginTime.DynamicMin = null;
            m_DisplayMarginTime.EntryQuantizer = null;
            m_DisplayMarginTime.FormatString = Strings.Formats.A3s;
            m_DisplayMarginTime.FormattedValue = Strings.DefaultFormattedValues.TIME;
            m_DisplayMarginTime.NanAllowed = false;
            m_DisplayMarginTime.SaveRecallType = Data.SaveRecallTypes.AppState;

            // Extra heading capture time
            m_ExtraHeadingCaptureTime.CustomerVisible = false;
            // Hidden. SetMinMaxDefValue gives it 94 us for GSM/EDGE and 300 us for WiMAX OFDMA,
            // capped at 10 ms.
            m_ExtraHeadingCaptureTime.DisplayName = "";
            m_ExtraHeadingCaptureTime.DynamicMax = null;
            m_ExtraHeadingCaptureTime.DynamicMin = null;
            m_ExtraHeadingCaptureTime.EntryQuantizer = null;
            m_ExtraHeadingCaptureTime.FormatString = Strings.Formats.A3s;
            m_ExtraHeadingCaptureTime.FormattedValue = Strings.DefaultFormattedValues.TIME;
            m_ExtraHeadingCaptureTime.NanAllowed = false;
            m_ExtraHeadingCaptureTime.SaveRecallType = Data.SaveRecallTypes.AppState;

            // Extra trailing capture time
            m_ExtraTrailingCaptureTime.CustomerVisible = false;
            // Hidden. SetMinMaxDefValue gives it 0 for GSM/EDGE and 5 ms for WiMAX OFDMA, with a
            // 100 ms cap, ten times that of the heading time.
            m_ExtraTrailingCaptureTime.DisplayName = "";
            m_ExtraTrailingCaptureTime.DynamicMax = null;
            m_ExtraTrailingCaptureTime.DynamicMin = null;
            m_ExtraTrailingCaptureTime.EntryQuantizer = null;
            m_ExtraTrailingCaptureTime.FormatString = Strings.Formats.A3s;
            m_ExtraTrailingCaptureTime.FormattedValue = Strings.DefaultFormattedValues.TIME;
            m_ExtraTrailingCaptureTime.NanAllowed = false;
            m_ExtraTrailingCaptureTime.SaveRecallType = Data.SaveRecallTypes.AppState;

            // Slot margin time
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // Steps by 1 us, with a finer RpgProvider increment of 0.1 us and seven fixed
                // digits of accuracy. SetMinMaxDefValue later sets the default equal to the
                // maximum, 65 us, with a minimum of 0, so the value can only be lowered from its
                // default.
                m_SlotMarginTime.CustomerVisible = true;
                m_SlotMarginTime.DisplayName = "Slot Margin Time";
                m_SlotMarginTime.DynamicMax = null;
                m_SlotMarginTime.DynamicMin = null;
                m_SlotMarginTime.EntryQuantizer = null;
                m_SlotMarginTime.FormatString = Strings.Formats.A3s;
                m_SlotMarginTime.FormattedValue = Strings.DefaultFormattedValues.TIME;
                m_SlotMarginTime.NanAllowed = false;
                m_SlotMarginTime.StepProvider = new ConstantStepProvider(1e-6);
                m_SlotMarginTime.RpgProvider = new ConstantStepProvider(0.1e-6);
                m_SlotMarginTime.Accuracy = AccuracyFactory.Fixed(7);
                m_SlotMarginTime.SaveRecallType = Data.SaveRecallTypes.AppState;
            }

            // Burst Sync
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                // WiMAX OFDMA offers only two members, RFAmptd at ordinal 1 and None at ordinal 2.
                // SetMinMaxDefValue selects RFAmptd as the default.
                m_BurstSync.Members.Add(new EnumMemberInfo(BurstSyncType.RFAmptd, "RFAmptd", "RFBurst", 1, true, true));
                m_BurstSync.Members.Add(new EnumMemberInfo(BurstSyncType.None, "None", "NONE", 2, true, true));
            }

            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // Builds a disable group named by the COUPLED resource and adds the ExtBBsignal
                // member of the GSM burst-sync enum to it. Setting Disabled then disables that
                // member while the other members stay selectable.
                DisableGroup disEnhGroup = new DisableGroup(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.COUPLED);
                disEnhGroup.Add(m_BurstSync.DataElement.GetDisableGroupMember(GsmBurstSyncType.ExtBBsignal));
                disEnhGroup.Disabled = true;

                m_BurstSync.SaveRecallType = Data.SaveRecallTypes.AppState;
            }

            // Temporary burst sync & flag for burst sync off set-up
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // Each parameter in this block is set up the same way: save type AppState, then
                // DefaultValue, then Value copied from the default. The temporary burst sync
                // therefore starts at RFAmptd and its flag at false.
                m_BurstSyncTemp.SaveRecallType = Data.SaveRecallTypes.AppState;
                m_BurstSyncTemp.DefaultValue = GsmBurstSyncType.RFAmptd;
                m_BurstSyncTemp.Value = m_BurstSyncTemp.DefaultValue;
                m_BurstSyncTempFlag.SaveRecallType = Data.SaveRecallTypes.AppState;
                m_BurstSyncTempFlag.DefaultValue = false;
                m_BurstSyncTempFlag.Value = m_BurstSyncTempFlag.DefaultValue;

                // Timeslot length
                m_TimeSlotLength.SaveRecallType = Data.SaveRecallTypes.AppState;
                // The GSM/EDGE time-slot length starts at NORMal and is bound to BSYNc:SLENgth in
                // ConnectScpi.
                m_TimeSlotLength.DefaultValue = GsmTimeSlotLength.NORMal;
                m_TimeSlotLength.Value = m_TimeSlotLength.DefaultValue;

                // Mask reference power auto mode & Power type
                m_MaskRefPowerAuto.SaveRecallType = Data.SaveRecallTypes.AppState;
                // The mask reference power starts in auto mode with the power type OFF.
                m_MaskRefPowerAuto.DefaultValue = true;
                m_MaskRefPowerAuto.Value = m_MaskRefPowerAuto.DefaultValue;
                m_MaskRefPowerType.SaveRecallType = Data.SaveRecallTypes.AppState;
                m_MaskRefPowerType.DefaultValue = GsmMaskRefPowerType.OFF;
                m_MaskRefPowerType.Value = m_MaskRefPowerType.DefaultValue;

                // Reference power & offset
                m_MaskRefPower.SaveRecallType = Data.SaveRecallTypes.AppState;
                // Defaults to -10 within -200..200. The parameter gets its own
                // AmplitudeUnitParameter defaulting to dBm and stores values internally in dBm.
                // The step is 1, with a fine increment of 0.01.
                m_MaskRefPower.DefaultValue = -10;
                m_MaskRefPower.DisplayName = "Ref Power";
                m_MaskRefPower.Value = m_MaskRefPower.DefaultValue;
                m_MaskRefPower.AmplitudeUnit = new AmplitudeUnitParameter();
                m_MaskRefPower.AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
                m_MaskRefPower.FormatString = Strings.Formats.DBM;
                m_MaskRefPower.FormattedValue = Strings.DefaultFormattedValues.POWER;
                m_MaskRefPower.InternalUnit = AntennaAmplitudeUnit.dBm;
                m_MaskRefPower.NanAllowed = false;
                m_MaskRefPower.RpgProvider = new LinearSequenceProvider(0.01d);
                m_MaskRefPower.StepProvider = new LinearSequenceProvider(1);
                m_MaskRefPower.MaxValue = 200;
                m_MaskRefPower.MinValue = -200;

                // The offset starts at 0 with the same ±200 range, step 1 and 0.01 increment as
                // the reference power.
                m_MaskRefOffset.SaveRecallType = Data.SaveRecallTypes.AppState;
                m_MaskRefOffset.DefaultValue = 0;
                m_MaskRefOffset.DisplayName = "Ref Pwr Offset";
                m_MaskRefOffset.Value = m_MaskRefOffset.DefaultValue;
                m_MaskRefOffset.FormatString = Strings.Formats.DB;
                m_MaskRefOffset.FormattedValue = Strings.DefaultFormattedValues.POWER2;
                m_MaskRefOffset.NanAllowed = false;
                m_MaskRefOffset.RpgProvider = new LinearSequenceProvider(0.01d);
                m_MaskRefOffset.StepProvider = new LinearSequenceProvider(1);
                m_MaskRefOffset.MaxValue = 200;
                m_MaskRefOffset.MinValue = -200;

                // Burst search amplitude delta
                m_BurstSearchAmplDelta.SaveRecallType = Data.SaveRecallTypes.AppState;
                // Defaults to 22 within 0..100, so it cannot go negative. It is bound under the
                // DIAGnostic root rather than the optional SENSe root.
                m_BurstSearchAmplDelta.DefaultValue = 22.0;
                m_BurstSearchAmplDelta.DisplayName = "Burst Search Amplitude Delta";
                m_BurstSearchAmplDelta.Value = m_BurstSearchAmplDelta.DefaultValue;
                m_BurstSearchAmplDelta.FormatString = Strings.Formats.DB;
                m_BurstSearchAmplDelta.FormattedValue = Strings.DefaultFormattedValues.POWER2;
                m_BurstSearchAmplDelta.NanAllowed = false;
                m_BurstSearchAmplDelta.RpgProvider = new LinearSequenceProvider(0.01);
                m_BurstSearchAmplDelta.StepProvider = new LinearSequenceProvider(1);
                m_BurstSearchAmplDelta.MaxValue = 100;
                m_BurstSearchAmplDelta.MinValue = 0;

                // Useful part relative mask for NB QAM
                m_UsefulPartRelLowerLimitForNbQam16.SaveRecallType = Data.SaveRecallTypes.AppState;
                // All four QAM limits share the same setup: default -200, range -200..200, saved
                // as application state.
                m_UsefulPartRelLowerLimitForNbQam16.DefaultValue = -200.0;
                m_UsefulPartRelLowerLimitForNbQam16.Value = m_UsefulPartRelLowerLimitForNbQam16.DefaultValue;
                m_UsefulPartRelLowerLimitForNbQam16.MaxValue = 200.0;
                m_UsefulPartRelLowerLimitForNbQam16.MinValue = -200.0;

                m_UsefulPartRelLowerLimitForNbQam32.SaveRecallType = Data.SaveRecallTypes.AppState;
                m_UsefulPartRelLowerLimitForNbQam32.DefaultValue = -200.0;
                m_UsefulPartRelLowerLimitForNbQam32.Value = m_UsefulPartRelLowerLimitForNbQam32.DefaultValue;
                m_UsefulPartRelLowerLimitForNbQam32.MaxValue = 200.0;
                m_UsefulPartRelLowerLimitForNbQam32.MinValue = -200.0;

                // Useful part relative mask for HB QAM
                m_UsefulPartRelLowerLimitForHbQam16.SaveRecallType = Data.SaveRecallTypes.AppState;
                m_UsefulPartRelLowerLimitForHbQam16.DefaultValue = -200.0;
                m_UsefulPartRelLowerLimitForHbQam16.Value = m_UsefulPartRelLowerLimitForHbQam16.DefaultValue;
                m_UsefulPartRelLowerLimitForHbQam16.MaxValue = 200.0;
                m_UsefulPartRelLowerLimitForHbQam16.MinValue = -200.0;

                m_UsefulPartRelLowerLimitForHbQam32.SaveRecallType = Data.SaveRecallTypes.AppState;
                m_UsefulPartRelLowerLimitForHbQam32.DefaultValue = -200.0;
                m_UsefulPartRelLowerLimitForHbQam32.Value = m_UsefulPartRelLowerLimitForHbQam32.DefaultValue;
                m_UsefulPartRelLowerLimitForHbQam32.MaxValue = 200.0;
                m_UsefulPartRelLowerLimitForHbQam32.MinValue = -200.0;

                // Custom mask type (only for EDGE measurement)
                if (m_MeasMode == MeasMode.EDGE)
                {
                    // EDGE starts with the Normal custom-mask type. It is bound to
                    // MASK:CUSTom[:TYPE] only in EDGE.
                    m_ApplyCustomMask.SaveRecallType = Data.SaveRecallTypes.AppState;
                    m_ApplyCustomMask.DefaultValue = GsmPvtCustomMaskType.Normal;
                    m_ApplyCustomMask.Value = m_ApplyCustomMask.DefaultValue;
                }
            }            

            // Burst width in symbol
            m_BurstWidthInSymbol.CustomerVisible = true;
            // Visible integer. SetMinMaxDefValue gives it a default of 10 within 1..100, and WiMAX
            // OFDMA exposes it through BURSt:WIDTh:SYMBol.
            m_BurstWidthInSymbol.DisplayName = "Burst Width";
            m_BurstWidthInSymbol.EntryQuantizer = null;
            m_BurstWidthInSymbol.FormatString = Strings.Formats.D;
            m_BurstWidthInSymbol.FormattedValue = "1";
            m_BurstWidthInSymbol.SaveRecallType = Data.SaveRecallTypes.AppState;

            // Symbol length in time
            m_SymbolLengthTime.CustomerVisible = false;
            // Hidden. It gets no default, range or SCPI command in this class; only the key and
            // the save type are assigned.
            m_SymbolLengthTime.DisplayName = "";
            m_SymbolLengthTime.DynamicMax = null;
            m_SymbolLengthTime.DynamicMin = null;
            m_SymbolLengthTime.EntryQuantizer = null;
            m_SymbolLengthTime.FormatString = Strings.Formats.A3s;
            m_SymbolLengthTime.FormattedValue = Strings.DefaultFormattedValues.TIME;
            m_SymbolLengthTime.NanAllowed = false;
            m_SymbolLengthTime.SaveRecallType = Data.SaveRecallTypes.AppState;

            // Threshold type & level
            m_ThresholdType.Members.Add(new EnumMemberInfo(AbsRelType.Rel, "Relative", "RELative", 0, true, true));
            m_ThresholdType.Members.Add(new EnumMemberInfo(AbsRelType.Abs, "Absolute", "ABSolute", 1, true, true));

            // A single double holds the level for both threshold types. Its default of -20 and
            // range of -100..100 come from SetMinMaxDefValue. In WiMAX OFDMA it answers to
            // BURSt:THReshold and to the alias BURSt:STHReshold.
            m_ThresholdLvl.CustomerVisible = true;
            m_ThresholdLvl.DisplayName = "";
            m_ThresholdLvl.DynamicMax = null;
            m_ThresholdLvl.DynamicMin = null;
            m_ThresholdLvl.EntryQuantizer = null;
            m_ThresholdLvl.FormatString = Strings.Formats.F2;
            m_ThresholdLvl.FormattedValue = "1.00";
            m_ThresholdLvl.NanAllowed = false;
            m_ThresholdLvl.SaveRecallType = Data.SaveRecallTypes.AppState;

            // The absolute buffer steps by 10 with a 0.1 fine increment. SetMinMaxDefValue gives
            // it -20 within -100..100.
            m_AbsAmpThresholdInputBuffer.DisplayName = "Abs Threshold Lvl";
            m_AbsAmpThresholdInputBuffer.FormatString = Strings.Formats.A4dBm;
            m_AbsAmpThresholdInputBuffer.FormattedValue = "-10.00 dBm";
            m_AbsAmpThresholdInputBuffer.StepProvider = new LinearSequenceProvider(10);
            m_AbsAmpThresholdInputBuffer.RpgProvider = new LinearSequenceProvider(0.1);

            // The relative buffer uses two fixed digits and the same 10 and 0.1 steps. Its -20
            // default and ±100 range also come from SetMinMaxDefValue.
            m_RelAmpThresholdInputBuffer.Accuracy = AccuracyFactory.Fixed(2);
            m_RelAmpThresholdInputBuffer.DisplayName = "Rel Threshold Lvl";
            m_RelAmpThresholdInputBuffer.StepProvider = new LinearSequenceProvider(10);
            m_RelAmpThresholdInputBuffer.RpgProvider = new LinearSequenceProvider(0.1);

            // Power reference array
            m_PowerRefArray = EnumParameterArray<PvTRegion>.EasyCreateEnumParameterArray(PvTRegion.D, true);
            // Two entries, each defaulting to region D. The Size assignment follows the creation
            // call, so the array has two elements from here on.
            m_PowerRefArray.CustomerVisible = true;
            m_PowerRefArray.DefaultValue = PvTRegion.D;
            m_PowerRefArray.SaveRecallType = Data.SaveRecallTypes.AppState;
            m_PowerRefArray.Size = 2;

            // Shown with a dB/us suffix, stepping by 1 with a 0.1 fine increment.
            // SetMinMaxDefValue gives it 2 within 0.1..10, so zero is excluded.
            m_BurstSlopeThreshold.CustomerVisible = true;
            m_BurstSlopeThreshold.DisplayName = "Burst Slope Th";
            m_BurstSlopeThreshold.DynamicMax = null;
            m_BurstSlopeThreshold.DynamicMin = null;
            m_BurstSlopeThreshold.EntryQuantizer = null;
            m_BurstSlopeThreshold.FormatString = Strings.Formats.F1;
            m_BurstSlopeThreshold.FormattedValue = "0.0";
            m_BurstSlopeThreshold.FormattedValueSuffix = Strings.Suffixes.DB_DIVIDE_US;
            m_BurstSlopeThreshold.NanAllowed = false;
            m_BurstSlopeThreshold.StepProvider = new ConstantStepProvider(1d);
            m_BurstSlopeThreshold.RpgProvider = new ConstantStepProvider(0.1d);
            m_BurstSlopeThreshold.SaveRecallType = Data.SaveRecallTypes.AppState;

            // Steps by 1 us with a 0.1 us fine increment and seven fixed digits. In WiMAX OFDMA it
            // is bound to SLOPe:DETection:TIME and also to the INTegration:TIME alias.
            m_BurstSlopeDetectPeriod.CustomerVisible = true;
            m_BurstSlopeDetectPeriod.DisplayName = "Burst Slope Det Intvl";
            m_BurstSlopeDetectPeriod.DynamicMax = null;
            m_BurstSlopeDetectPeriod.DynamicMin = null;
            m_BurstSlopeDetectPeriod.EntryQuantizer = null;
            m_BurstSlopeDetectPeriod.FormatString = Strings.Formats.A3s;
            m_BurstSlopeDetectPeriod.FormattedValue = Strings.DefaultFormattedValues.TIME;
            m_BurstSlopeDetectPeriod.NanAllowed = false;
            m_BurstSlopeDetectPeriod.StepProvider = new ConstantStepProvider(1e-6);
            m_BurstSlopeDetectPeriod.RpgProvider = new ConstantStepProvider(0.1e-6);
            m_BurstSlopeDetectPeriod.Accuracy = AccuracyFactory.Fixed(7);
            m_BurstSlopeDetectPeriod.SaveRecallType = Data.SaveRecallTypes.AppState;

            // Stored in dBm. SetMinMaxDefValue sets -60 within -200..0. No SCPI command reaches it
            // in this class.
            m_NoiseFloor.CustomerVisible = true;
            m_NoiseFloor.DisplayName = "Noise Floor";
            m_NoiseFloor.DynamicMax = null;
            m_NoiseFloor.DynamicMin = null;
            m_NoiseFloor.EntryQuantizer = null;
            m_NoiseFloor.FormatString = Strings.Formats.A5dBm;
            m_NoiseFloor.FormattedValue = "-60.0 dBm";
            m_NoiseFloor.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_NoiseFloor.NanAllowed = false;
            m_NoiseFloor.SaveRecallType = Data.SaveRecallTypes.AppState;

            // Time reference
            m_TimeRefArray = EnumParameterArray<TimeRefType>.EasyCreateEnumParameterArray(TimeRefType.StartOfSymbol, true);

            // Created with StartOfSymbol and sized to two entries. The default then becomes
            // StartOfSymbol for WiMAX OFDMA and MidOfBurst for GSM and EDGE. Only WiMAX OFDMA
            // binds it to a command.
            m_TimeRefArray.CustomerVisible = true;
            m_TimeRefArray.SaveRecallType = Data.SaveRecallTypes.AppState;
            m_TimeRefArray.Size = 2;
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
                m_TimeRefArray.DefaultValue = TimeRefType.StartOfSymbol;
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
                m_TimeRefArray.DefaultValue = TimeRefType.MidOfBurst;

            // Trace Data Reduction parameters
            m_HWVideoDecimationAuto.CustomerVisible = true;
            // The auto switch wraps around between its two states. SetMinMaxDefValue turns it off
            // by default.
            m_HWVideoDecimationAuto.DisplayName = "";
            m_HWVideoDecimationAuto.FormatProvider = null;
            m_HWVideoDecimationAuto.FormattedValue = "Off";
            m_HWVideoDecimationAuto.SaveRecallType = SaveRecallTypes.AppState;
            m_HWVideoDecimationAuto.WrapAround = true;

            // The decimation factor's limits depend on the mode. WiMAX OFDMA allows 1..4 with a
            // default of 4, while GSM and EDGE get 1..1, which fixes the value at 1.
            m_HWVideoDecimation.CustomerVisible = true;
            m_HWVideoDecimation.DisplayName = "HW Decimation";
            m_HWVideoDecimation.EntryQuantizer = null;
            m_HWVideoDecimation.FormatString = Strings.Formats.D;
            m_HWVideoDecimation.FormattedValue = "1";
            m_HWVideoDecimation.SaveRecallType = SaveRecallTypes.AppState;

            // Points per result trace. GSM and EDGE default to int.MaxValue with a minimum of 500;
            // WiMAX OFDMA defaults to 2000 within 500..4000.
            m_PointsInResultTrace.CustomerVisible = true;
            m_PointsInResultTrace.DisplayName = "Points In Trace";
            m_PointsInResultTrace.EntryQuantizer = null;
            m_PointsInResultTrace.FormatString = Strings.Formats.D;
            m_PointsInResultTrace.FormattedValue = "2000";
            m_PointsInResultTrace.SaveRecallType = SaveRecallTypes.AppState;

            // Time reference offset
            m_TimeRefOffset.CustomerVisible = true;
            // Value is set to 0 here and again, with the default, in SetMinMaxDefValue, which also
            // limits it to ±10 ms. Steps are 10 us with a 1 us fine increment.
            m_TimeRefOffset.DisplayName = "Time Ref Offset";
            m_TimeRefOffset.DynamicMax = null;
            m_TimeRefOffset.DynamicMin = null;
            m_TimeRefOffset.EntryQuantizer = null;
            m_TimeRefOffset.FormatString = Strings.Formats.A10s;
            m_TimeRefOffset.FormattedValue = Strings.DefaultFormattedValues.TIME;
            m_TimeRefOffset.NanAllowed = false;
            m_TimeRefOffset.Value = 0;
            m_TimeRefOffset.Accuracy = AccuracyFactory.Complex(10, 9);
            m_TimeRefOffset.SaveRecallType = Data.SaveRecallTypes.AppState;
            m_TimeRefOffset.StepProvider = new LinearSequenceProvider(10e-6);
            m_TimeRefOffset.RpgProvider = new LinearSequenceProvider(1e-6);

            // Region Selection
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.A, "A", "A", 0, true, true));
            // Members are listed in enum order with matching ordinals 0 to 11, and A is the
            // default.
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.B, "B", "B", 1, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.C, "C", "C", 2, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.D, "D", "D", 3, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.E, "E", "E", 4, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.F, "F", "F", 5, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.G, "G", "G", 6, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.H, "H", "H", 7, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.I, "I", "I", 8, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.J, "J", "J", 9, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.K, "K", "K", 10, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.L, "L", "L", 11, true, true));
            m_RegionSelection.DefaultValue = PvTRegion.A;
            m_RegionSelection.Value = m_RegionSelection.DefaultValue;

            // Limit Test On/Off (for GSM & EDGE)
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // Limit testing starts on, and the switch wraps between its two states. It is
                // bound under CALCulate and, as an alias, under the optional SENSe root.
                m_LimitTest.CustomerVisible = true;
                m_LimitTest.DisplayName = "";
                m_LimitTest.FormatProvider = null;
                m_LimitTest.FormattedValue = "On";
                m_LimitTest.SaveRecallType = SaveRecallTypes.AppState;
                m_LimitTest.WrapAround = true;
                m_LimitTest.DefaultValue = true;
                m_LimitTest.Value = m_LimitTest.DefaultValue;
            }

            // Limit Mask Type (for GSM & EDGE)
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // The GSM/EDGE mask type starts at Auto and is reached through MASK:SELect.
                m_LimitMaskType.SaveRecallType = Data.SaveRecallTypes.AppState;
                m_LimitMaskType.DefaultValue = LimitMaskType.Auto;
                m_LimitMaskType.Value = m_LimitMaskType.DefaultValue;
            }

            // Initialize arrays to set custom limit mask (for Wimax-Ofdma)
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
                this.InitializeCustomLimitMaskForWimaxOfdma();

            // Initialize arrays to set custom limit mask (for GSM & EDGE)
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
                this.InitializeCustomLimitMaskForGsm();
        }

        // Create object to set custom limit mask (for Wimax-Ofdma)
        private void CreateInstanceCustomLimitMaskForWimaxOfdma()
        {
            // Only allocates objects; sizes, defaults and SCPI bindings come from
            // InitializeCustomLimitMaskForWimaxOfdma, and keys from
            // BindKeyCustomLimitMaskForWimaxOfdma. The four BS and MS fail-condition arrays are
            // not allocated here; the initializer creates them with EasyCreateEnumParameterArray.
            m_RegionStateListArray = new ListParameterArray();
            m_RegionStateArray_BS = new BooleanParameterArray();
            m_RegionStateArray_MS = new BooleanParameterArray();
            m_StartTimeListArray = new ListParameterArray();
            m_StartTimeArray_BS = new TimeParameterArray();
            m_StartTimeArray_MS = new TimeParameterArray();
            m_StopTimeListArray = new ListParameterArray();
            m_StopTimeArray_BS = new TimeParameterArray();
            m_StopTimeArray_MS = new TimeParameterArray();
            m_UpperFailConditionListArray = new ListParameterArray();
            m_UpperAbsStartListArray = new ListParameterArray();
            m_UpperAbsStartArray_BS = new AmplitudeParameterArray();
            m_UpperAbsStartArray_MS = new AmplitudeParameterArray();
            m_UpperAbsStopAutoListArray = new ListParameterArray();
            m_UpperAbsStopAutoArray_BS = new BooleanParameterArray();
            m_UpperAbsStopAutoArray_MS = new BooleanParameterArray();
            m_UpperAbsStopListArray = new ListParameterArray();
            m_UpperAbsStopArray_BS = new AmplitudeParameterArray();
            m_UpperAbsStopArray_MS = new AmplitudeParameterArray();
            m_UpperRelStartListArray = new ListParameterArray();
            m_UpperRelStartArray_BS = new RelativeAmplitudeParameterArray();
            m_UpperRelStartArray_MS = new RelativeAmplitudeParameterArray();
            m_UpperRelStopAutoListArray = new ListParameterArray();
            m_UpperRelStopAutoArray_BS = new BooleanParameterArray();
            m_UpperRelStopAutoArray_MS = new BooleanParameterArray();
            m_UpperRelStopListArray = new ListParameterArray();
            m_UpperRelStopArray_BS = new RelativeAmplitudeParameterArray();
            m_UpperRelStopArray_MS = new RelativeAmplitudeParameterArray();
            m_LowerFailConditionListArray = new ListParameterArray();
            m_LowerAbsStartListArray = new ListParameterArray();
            m_LowerAbsStartArray_BS = new AmplitudeParameterArray();
            m_LowerAbsStartArray_MS = new AmplitudeParameterArray();
            m_LowerAbsStopAutoListArray = new ListParameterArray();
            m_LowerAbsStopAutoArray_BS = new BooleanParameterArray();
            m_LowerAbsStopAutoArray_MS = new BooleanParameterArray();
            m_LowerAbsStopListArray = new ListParameterArray();
            m_LowerAbsStopArray_BS = new AmplitudeParameterArray();
            m_LowerAbsStopArray_MS = new AmplitudeParameterArray();
            m_LowerRelStartListArray = new ListParameterArray();
            m_LowerRelStartArray_BS = new RelativeAmplitudeParameterArray();
            m_LowerRelStartArray_MS = new RelativeAmplitudeParameterArray();
            m_LowerRelStopAutoListArray = new ListParameterArray();
            m_LowerRelStopAutoArray_BS = new BooleanParameterArray();
            m_LowerRelStopAutoArray_MS = new BooleanParameterArray();
            m_LowerRelStopListArray = new ListParameterArray();
            m_LowerRelStopArray_BS = new RelativeAmplitudeParameterArray();
            m_LowerRelStopArray_MS = new RelativeAmplitudeParameterArray();
        }

        // Create object to set custom limit mask (for GSM & EDGE)
        private void CreateInstanceCustomLimitMaskForGsm()
        {
            // Only allocates the fourteen GSM/EDGE mask objects. InitializeCustomLimitMaskForGsm
            // later gives them sizes, per-element limits and list defaults, and
            // BindKeyCustomLimitMaskForGsm gives them keys.
            m_LowerMaskTimePointsArray = new TimeParameterArray();
            m_LowerMaskTimePointsList = new ListParameter();
            m_LowerMaskPoints = new IntParameter();
            m_LowerMaskAbsAmpArray = new AmplitudeParameterArray();
            m_LowerMaskAbsAmpList = new ListParameter();
            m_LowerMaskRelAmpArray = new RelativeAmplitudeParameterArray();
            m_LowerMaskRelAmpList = new ListParameter();
            m_UpperMaskTimePointsArray = new TimeParameterArray();
            m_UpperMaskTimePointsList = new ListParameter();
            m_UpperMaskPoints = new IntParameter();
            m_UpperMaskAbsAmpArray = new AmplitudeParameterArray();
            m_UpperMaskAbsAmpList = new ListParameter();
            m_UpperMaskRelAmpArray = new RelativeAmplitudeParameterArray();
            m_UpperMaskRelAmpList = new ListParameter();
        }

        // Initialize arrays to set custom limit mask (for WiMAX OFDMA)
        private void InitializeCustomLimitMaskForWimaxOfdma()
        {
            // Built from m_Meas.ScpiName, never from the alias node. Each block below follows one
            // pattern: bind the two-entry list array to a command under this base, then size the
            // BS and MS arrays to m_NumOfRegions with the same default and range. After the loop
            // labels each region element, every BS array is copied into entry 0 of its list array
            // and every MS array into entry 1.
            string scpiMnemonic = (":CALCulate:" + m_Meas.ScpiName + ":MASK<2>:LIST");

            // List State
            InitializeListArray(ref this.m_RegionStateListArray, typeof(IBooleanParameter), null, scpiMnemonic + ":STATe");
            // Every region starts switched off in both the BS and the MS array.
            m_RegionStateArray_BS.CustomerVisible = false;
            m_RegionStateArray_BS.DefaultValue = false;
            m_RegionStateArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_RegionStateArray_BS.Size = m_NumOfRegions;
            m_RegionStateArray_MS.CustomerVisible = false;
            m_RegionStateArray_MS.DefaultValue = false;
            m_RegionStateArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_RegionStateArray_MS.Size = m_NumOfRegions;

            // List Start Time
            InitializeListArray(ref this.m_StartTimeListArray, typeof(ITimeParameter), null, scpiMnemonic + ":TIME:STARt");
            // Start and stop times default to 0 within -1..1 for both arrays, so a region's window
            // can sit before or after the time reference.
            m_StartTimeArray_BS.CustomerVisible = false;
            m_StartTimeArray_BS.DefaultValue = 0.0;
            m_StartTimeArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_StartTimeArray_BS.Size = m_NumOfRegions;
            m_StartTimeArray_BS.MaximumValue = 1.0;
            m_StartTimeArray_BS.MinimumValue = -1.0;

            m_StartTimeArray_MS.CustomerVisible = false;
            m_StartTimeArray_MS.DefaultValue = 0.0;
            m_StartTimeArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_StartTimeArray_MS.Size = m_NumOfRegions;
            m_StartTimeArray_MS.MaximumValue = 1.0;
            m_StartTimeArray_MS.MinimumValue = -1.0;

            // List Stop Time
            InitializeListArray(ref this.m_StopTimeListArray, typeof(ITimeParameter), null, scpiMnemonic + ":TIME:STOP");
            m_StopTimeArray_BS.CustomerVisible = false;
            m_StopTimeArray_BS.DefaultValue = 0.0;
            m_StopTimeArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_StopTimeArray_BS.Size = m_NumOfRegions;
            m_StopTimeArray_BS.MaximumValue = 1.0;
            m_StopTimeArray_BS.MinimumValue = -1.0;

            m_StopTimeArray_MS.CustomerVisible = false;
            m_StopTimeArray_MS.DefaultValue = 0.0;
            m_StopTimeArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_StopTimeArray_MS.Size = m_NumOfRegions;
            m_StopTimeArray_MS.MaximumValue = 1.0;
            m_StopTimeArray_MS.MinimumValue = -1.0;

            // List Upper Fail Condition
            InitializeListArray(ref this.m_UpperFailConditionListArray, typeof(IEnumParameter), typeof(AbsRelAndOrType), scpiMnemonic + ":UPPer:TEST");
            // Passing AbsRelAndOrType makes both list entries enum parameters of that type. The BS
            // and MS arrays each default to Or in every region.
            m_UpperFailConditionArray_BS = EnumParameterArray<AbsRelAndOrType>.EasyCreateEnumParameterArray(AbsRelAndOrType.Or, true);
            m_UpperFailConditionArray_BS.CustomerVisible = false;
            m_UpperFailConditionArray_BS.DefaultValue = AbsRelAndOrType.Or;
            m_UpperFailConditionArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperFailConditionArray_BS.Size = m_NumOfRegions;

            m_UpperFailConditionArray_MS = EnumParameterArray<AbsRelAndOrType>.EasyCreateEnumParameterArray(AbsRelAndOrType.Or, true);
            m_UpperFailConditionArray_MS.CustomerVisible = false;
            m_UpperFailConditionArray_MS.DefaultValue = AbsRelAndOrType.Or;
            m_UpperFailConditionArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperFailConditionArray_MS.Size = m_NumOfRegions;

            // List Upper Abs Start
            InitializeListArray(ref this.m_UpperAbsStartListArray, typeof(IAmplitudeParameter), null, scpiMnemonic + ":UPPer:STARt:ABSolute");
            // The absolute and relative start and stop limits all default to 0 within -200..200.
            // The Upper and Lower, BS and MS copies are set up identically.
            m_UpperAbsStartArray_BS.CustomerVisible = false;
            m_UpperAbsStartArray_BS.DefaultValue = 0.0;
            m_UpperAbsStartArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperAbsStartArray_BS.Size = m_NumOfRegions;
            m_UpperAbsStartArray_BS.MaximumValue = 200;
            m_UpperAbsStartArray_BS.MinimumValue = -200;

            m_UpperAbsStartArray_MS.CustomerVisible = false;
            m_UpperAbsStartArray_MS.DefaultValue = 0.0;
            m_UpperAbsStartArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperAbsStartArray_MS.Size = m_NumOfRegions;
            m_UpperAbsStartArray_MS.MaximumValue = 200;
            m_UpperAbsStartArray_MS.MinimumValue = -200;

            // List Upper Abs Stop Auto
            InitializeListArray(ref this.m_UpperAbsStopAutoListArray, typeof(IBooleanParameter), null, scpiMnemonic + ":UPPer:STOP:ABSolute:AUTO");
            // Every stop-auto array defaults to true in every region, for both the absolute and
            // the relative limits.
            m_UpperAbsStopAutoArray_BS.CustomerVisible = false;
            m_UpperAbsStopAutoArray_BS.DefaultValue = true;
            m_UpperAbsStopAutoArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperAbsStopAutoArray_BS.Size = m_NumOfRegions;

            m_UpperAbsStopAutoArray_MS.CustomerVisible = false;
            m_UpperAbsStopAutoArray_MS.DefaultValue = true;
            m_UpperAbsStopAutoArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperAbsStopAutoArray_MS.Size = m_NumOfRegions;

            // List UpperAbs Stop
            InitializeListArray(ref this.m_UpperAbsStopListArray, typeof(IAmplitudeParameter), null, scpiMnemonic + ":UPPer:STOP:ABSolute");
            m_UpperAbsStopArray_BS.CustomerVisible = false;
            m_UpperAbsStopArray_BS.DefaultValue = 0.0;
            m_UpperAbsStopArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperAbsStopArray_BS.Size = m_NumOfRegions;
            m_UpperAbsStopArray_BS.MaximumValue = 200;
            m_UpperAbsStopArray_BS.MinimumValue = -200;

            m_UpperAbsStopArray_MS.CustomerVisible = false;
            m_UpperAbsStopArray_MS.DefaultValue = 0.0;
            m_UpperAbsStopArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperAbsStopArray_MS.Size = m_NumOfRegions;
            m_UpperAbsStopArray_MS.MaximumValue = 200;
            m_UpperAbsStopArray_MS.MinimumValue = -200;

            // List Upper Rel Start
            InitializeListArray(ref this.m_UpperRelStartListArray, typeof(IRelativeAmplitudeParameter), null, scpiMnemonic + ":UPPer:STARt:RELative");
            m_UpperRelStartArray_BS.CustomerVisible = false;
            m_UpperRelStartArray_BS.DefaultValue = 0.0;
            m_UpperRelStartArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperRelStartArray_BS.Size = m_NumOfRegions;
            m_UpperRelStartArray_BS.MaximumValue = 200;
            m_UpperRelStartArray_BS.MinimumValue = -200;

            m_UpperRelStartArray_MS.CustomerVisible = false;
            m_UpperRelStartArray_MS.DefaultValue = 0.0;
            m_UpperRelStartArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperRelStartArray_MS.Size = m_NumOfRegions;
            m_UpperRelStartArray_MS.MaximumValue = 200;
            m_UpperRelStartArray_MS.MinimumValue = -200;

            // List Upper Rel Stop Auto
            InitializeListArray(ref this.m_UpperRelStopAutoListArray, typeof(IBooleanParameter), null, scpiMnemonic + ":UPPer:STOP:RELative:AUTO");
            m_UpperRelStopAutoArray_BS.CustomerVisible = false;
            m_UpperRelStopAutoArray_BS.DefaultValue = true;
            m_UpperRelStopAutoArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperRelStopAutoArray_BS.Size = m_NumOfRegions;

            m_UpperRelStopAutoArray_MS.CustomerVisible = false;
            m_UpperRelStopAutoArray_MS.DefaultValue = true;
            m_UpperRelStopAutoArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperRelStopAutoArray_MS.Size = m_NumOfRegions;

            // List Upper Rel Stop
            InitializeListArray(ref this.m_UpperRelStopListArray, typeof(IRelativeAmplitudeParameter), null, scpiMnemonic + ":UPPer:STOP:RELative");
            m_UpperRelStopArray_BS.CustomerVisible = false;
            m_UpperRelStopArray_BS.DefaultValue = 0.0;
            m_UpperRelStopArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperRelStopArray_BS.Size = m_NumOfRegions;
            m_UpperRelStopArray_BS.MaximumValue = 200;
            m_UpperRelStopArray_BS.MinimumValue = -200;

            m_UpperRelStopArray_MS.CustomerVisible = false;
            m_UpperRelStopArray_MS.DefaultValue = 0.0;
            m_UpperRelStopArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperRelStopArray_MS.Size = m_NumOfRegions;
            m_UpperRelStopArray_MS.MaximumValue = 200;
            m_UpperRelStopArray_MS.MinimumValue = -200;

            // List Lower Fail Condition
            InitializeListArray(ref this.m_LowerFailConditionListArray, typeof(IEnumParameter), typeof(AbsRelAndOrType), scpiMnemonic + ":LOWer:TEST");
            m_LowerFailConditionArray_BS = EnumParameterArray<AbsRelAndOrType>.EasyCreateEnumParameterArray(AbsRelAndOrType.Or, true);
            m_LowerFailConditionArray_BS.CustomerVisible = false;
            m_LowerFailConditionArray_BS.DefaultValue = AbsRelAndOrType.Or;
            m_LowerFailConditionArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerFailConditionArray_BS.Size = m_NumOfRegions;

            m_LowerFailConditionArray_MS = EnumParameterArray<AbsRelAndOrType>.EasyCreateEnumParameterArray(AbsRelAndOrType.Or, true);
            m_LowerFailConditionArray_MS.CustomerVisible = false;
            m_LowerFailConditionArray_MS.DefaultValue = AbsRelAndOrType.Or;
            m_LowerFailConditionArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerFailConditionArray_MS.Size = m_NumOfRegions;

            // List Lower Abs Start
            InitializeListArray(ref this.m_LowerAbsStartListArray, typeof(IAmplitudeParameter), null, scpiMnemonic + ":LOWer:STARt:ABSolute");
            m_LowerAbsStartArray_BS.CustomerVisible = false;
            m_LowerAbsStartArray_BS.DefaultValue = 0.0;
            m_LowerAbsStartArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerAbsStartArray_BS.Size = m_NumOfRegions;
            m_LowerAbsStartArray_BS.MaximumValue = 200;
            m_LowerAbsStartArray_BS.MinimumValue = -200;

            m_LowerAbsStartArray_MS.CustomerVisible = false;
            m_LowerAbsStartArray_MS.DefaultValue = 0.0;
            m_LowerAbsStartArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerAbsStartArray_MS.Size = m_NumOfRegions;
            m_LowerAbsStartArray_MS.MaximumValue = 200;
            m_LowerAbsStartArray_MS.MinimumValue = -200;

            // List Lower Abs Stop Auto
            InitializeListArray(ref this.m_LowerAbsStopAutoListArray, typeof(IBooleanParameter), null, scpiMnemonic + ":LOWer:STOP:ABSolute:AUTO");
            m_LowerAbsStopAutoArray_BS.CustomerVisible = false;
            m_LowerAbsStopAutoArray_BS.DefaultValue = true;
            m_LowerAbsStopAutoArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerAbsStopAutoArray_BS.Size = m_NumOfRegions;

            m_LowerAbsStopAutoArray_MS.CustomerVisible = false;
            m_LowerAbsStopAutoArray_MS.DefaultValue = true;
            m_LowerAbsStopAutoArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerAbsStopAutoArray_MS.Size = m_NumOfRegions;

            // List Lower Abs Stop
            InitializeListArray(ref this.m_LowerAbsStopListArray, typeof(IAmplitudeParameter), null, scpiMnemonic + ":LOWer:STOP:ABSolute");
            m_LowerAbsStopArray_BS.CustomerVisible = false;
            m_LowerAbsStopArray_BS.DefaultValue = 0.0;
            m_LowerAbsStopArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerAbsStopArray_BS.Size = m_NumOfRegions;
            m_LowerAbsStopArray_BS.MaximumValue = 200;
            m_LowerAbsStopArray_BS.MinimumValue = -200;

            m_LowerAbsStopArray_MS.CustomerVisible = false;
            m_LowerAbsStopArray_MS.DefaultValue = 0.0;
            m_LowerAbsStopArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerAbsStopArray_MS.Size = m_NumOfRegions;
            m_LowerAbsStopArray_MS.MaximumValue = 200;
            m_LowerAbsStopArray_MS.MinimumValue = -200;

            // List Lower Rel Start
            InitializeListArray(ref this.m_LowerRelStartListArray, typeof(IRelativeAmplitudeParameter), null, scpiMnemonic + ":LOWer:STARt:RELative");
            m_LowerRelStartArray_BS.CustomerVisible = false;
            m_LowerRelStartArray_BS.DefaultValue = 0.0;
            m_LowerRelStartArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerRelStartArray_BS.Size = m_NumOfRegions;
            m_LowerRelStartArray_BS.MaximumValue = 200;
            m_LowerRelStartArray_BS.MinimumValue = -200;

            m_LowerRelStartArray_MS.CustomerVisible = false;
            m_LowerRelStartArray_MS.DefaultValue = 0.0;
            m_LowerRelStartArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerRelStartArray_MS.Size = m_NumOfRegions;
            m_LowerRelStartArray_MS.MaximumValue = 200;
            m_LowerRelStartArray_MS.MinimumValue = -200;

            // List Lower Rel Stop Auto
            InitializeListArray(ref this.m_LowerRelStopAutoListArray, typeof(IBooleanParameter), null, scpiMnemonic + ":LOWer:STOP:RELative:AUTO");
            m_LowerRelStopAutoArray_BS.CustomerVisible = false;
            m_LowerRelStopAutoArray_BS.DefaultValue = true;
            m_LowerRelStopAutoArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerRelStopAutoArray_BS.Size = m_NumOfRegions;

            m_LowerRelStopAutoArray_MS.CustomerVisible = false;
            m_LowerRelStopAutoArray_MS.DefaultValue = true;
            m_LowerRelStopAutoArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerRelStopAutoArray_MS.Size = m_NumOfRegions;

            // List Lower Rel Stop
            InitializeListArray(ref this.m_LowerRelStopListArray, typeof(IRelativeAmplitudeParameter), null, scpiMnemonic + ":LOWer:STOP:RELative");
            m_LowerRelStopArray_BS.CustomerVisible = false;
            m_LowerRelStopArray_BS.DefaultValue = 0.0;
            m_LowerRelStopArray_BS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerRelStopArray_BS.Size = m_NumOfRegions;
            m_LowerRelStopArray_BS.MaximumValue = 200;
            m_LowerRelStopArray_BS.MinimumValue = -200;

            m_LowerRelStopArray_MS.CustomerVisible = false;
            m_LowerRelStopArray_MS.DefaultValue = 0.0;
            m_LowerRelStopArray_MS.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerRelStopArray_MS.Size = m_NumOfRegions;
            m_LowerRelStopArray_MS.MaximumValue = 200;
            m_LowerRelStopArray_MS.MinimumValue = -200;

            // Runs after every Size assignment above, because the indexers address elements 0 to
            // m_NumOfRegions-1. Region state, fail condition and stop-auto arrays keep only their
            // array-level settings and get no per-element setup. The BS and MS elements at the
            // same index get the same display name.
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                // Configure Time Arrays
                ConfigureRegionTimeArray(ref this.m_StartTimeArray_BS, i, "Start Time");
                ConfigureRegionTimeArray(ref this.m_StartTimeArray_MS, i, "Start Time");
                ConfigureRegionTimeArray(ref this.m_StopTimeArray_BS, i, "Stop Time");
                ConfigureRegionTimeArray(ref this.m_StopTimeArray_MS, i, "Stop Time");

                // Configure Abs Limit Arrays
                ConfigureRegionAbsLimitArray(ref this.m_UpperAbsStartArray_BS, i, "Upper Abs Limit Start");
                ConfigureRegionAbsLimitArray(ref this.m_UpperAbsStartArray_MS, i, "Upper Abs Limit Start");
                ConfigureRegionAbsLimitArray(ref this.m_UpperAbsStopArray_BS, i, "Upper Abs Limit Stop");
                ConfigureRegionAbsLimitArray(ref this.m_UpperAbsStopArray_MS, i, "Upper Abs Limit Stop");

                // Configure Rel Limit Arrays
                ConfigureRegionRelLimitArray(ref this.m_UpperRelStartArray_BS, i, "Upper Rel Limit Start");
                ConfigureRegionRelLimitArray(ref this.m_UpperRelStartArray_MS, i, "Upper Rel Limit Start");
                ConfigureRegionRelLimitArray(ref this.m_UpperRelStopArray_BS, i, "Upper Rel Limit Stop");
                ConfigureRegionRelLimitArray(ref this.m_UpperRelStopArray_MS, i, "Upper Rel Limit Stop");

                // Configure Abs Limit Arrays
                ConfigureRegionAbsLimitArray(ref this.m_LowerAbsStartArray_BS, i, "Lower Abs Limit Start");
                ConfigureRegionAbsLimitArray(ref this.m_LowerAbsStartArray_MS, i, "Lower Abs Limit Start");
                ConfigureRegionAbsLimitArray(ref this.m_LowerAbsStopArray_BS, i, "Lower Abs Limit Stop");
                ConfigureRegionAbsLimitArray(ref this.m_LowerAbsStopArray_MS, i, "Lower Abs Limit Stop");

                // Configure Rel Limit Arrays
                ConfigureRegionRelLimitArray(ref this.m_LowerRelStartArray_BS, i, "Lower Rel Limit Start");
                ConfigureRegionRelLimitArray(ref this.m_LowerRelStartArray_MS, i, "Lower Rel Limit Start");
                ConfigureRegionRelLimitArray(ref this.m_LowerRelStopArray_BS, i, "Lower Rel Limit Stop");
                ConfigureRegionRelLimitArray(ref this.m_LowerRelStopArray_MS, i, "Lower Rel Limit Stop");
            }

            // Set default list data
            CopyToScpiArray(this.m_RegionStateArray_BS, this.m_RegionStateListArray, typeof(bool), 0);
            // The element type must match what each element's Value holds: bool for state and auto
            // arrays, double for times and amplitudes, and the enum type for fail conditions. For
            // example, with three regions the BS region-state array becomes a bool[3] of false
            // values in entry 0, and the MS array fills entry 1 the same way.
            CopyToScpiArray(this.m_RegionStateArray_MS, this.m_RegionStateListArray, typeof(bool), 1);
            CopyToScpiArray(this.m_StartTimeArray_BS, this.m_StartTimeListArray, typeof(double), 0);
            CopyToScpiArray(this.m_StartTimeArray_MS, this.m_StartTimeListArray, typeof(double), 1);
            CopyToScpiArray(this.m_StopTimeArray_BS, this.m_StopTimeListArray, typeof(double), 0);
            CopyToScpiArray(this.m_StopTimeArray_MS, this.m_StopTimeListArray, typeof(double), 1);
            CopyToScpiArray(this.m_UpperFailConditionArray_BS, this.m_UpperFailConditionListArray, typeof(AbsRelAndOrType), 0);
            CopyToScpiArray(this.m_UpperFailConditionArray_MS, this.m_UpperFailConditionListArray, typeof(AbsRelAndOrType), 1);
            CopyToScpiArray(this.m_UpperAbsStartArray_BS, this.m_UpperAbsStartListArray, typeof(double), 0);
            CopyToScpiArray(this.m_UpperAbsStartArray_MS, this.m_UpperAbsStartListArray, typeof(double), 1);
            CopyToScpiArray(this.m_UpperAbsStopAutoArray_BS, this.m_UpperAbsStopAutoListArray, typeof(bool), 0);
            CopyToScpiArray(this.m_UpperAbsStopAutoArray_MS, this.m_UpperAbsStopAutoListArray, typeof(bool), 1);
            CopyToScpiArray(this.m_UpperAbsStopArray_BS, this.m_UpperAbsStopListArray, typeof(double), 0);
            CopyToScpiArray(this.m_UpperAbsStopArray_MS, this.m_UpperAbsStopListArray, typeof(double), 1);
            CopyToScpiArray(this.m_UpperRelStartArray_BS, this.m_UpperRelStartListArray, typeof(double), 0);
            CopyToScpiArray(this.m_UpperRelStartArray_MS, this.m_UpperRelStartListArray, typeof(double), 1);
            CopyToScpiArray(this.m_UpperRelStopAutoArray_BS, this.m_UpperRelStopAutoListArray, typeof(bool), 0);
            CopyToScpiArray(this.m_UpperRelStopAutoArray_MS, this.m_UpperRelStopAutoListArray, typeof(bool), 1);
            CopyToScpiArray(this.m_UpperRelStopArray_BS, this.m_UpperRelStopListArray, typeof(double), 0);
            CopyToScpiArray(this.m_UpperRelStopArray_MS, this.m_UpperRelStopListArray, typeof(double), 1);
            CopyToScpiArray(this.m_LowerFailConditionArray_BS, this.m_LowerFailConditionListArray, typeof(AbsRelAndOrType), 0);
            CopyToScpiArray(this.m_LowerFailConditionArray_MS, this.m_LowerFailConditionListArray, typeof(AbsRelAndOrType), 1);
            CopyToScpiArray(this.m_LowerAbsStartArray_BS, this.m_LowerAbsStartListArray, typeof(double), 0);
            CopyToScpiArray(this.m_LowerAbsStartArray_MS, this.m_LowerAbsStartListArray, typeof(double), 1);
            CopyToScpiArray(this.m_LowerAbsStopAutoArray_BS, this.m_LowerAbsStopAutoListArray, typeof(bool), 0);
            CopyToScpiArray(this.m_LowerAbsStopAutoArray_MS, this.m_LowerAbsStopAutoListArray, typeof(bool), 1);
            CopyToScpiArray(this.m_LowerAbsStopArray_BS, this.m_LowerAbsStopListArray, typeof(double), 0);
            CopyToScpiArray(this.m_LowerAbsStopArray_MS, this.m_LowerAbsStopListArray, typeof(double), 1);
            CopyToScpiArray(this.m_LowerRelStartArray_BS, this.m_LowerRelStartListArray, typeof(double), 0);
            CopyToScpiArray(this.m_LowerRelStartArray_MS, this.m_LowerRelStartListArray, typeof(double), 1);
            CopyToScpiArray(this.m_LowerRelStopAutoArray_BS, this.m_LowerRelStopAutoListArray, typeof(bool), 0);
            CopyToScpiArray(this.m_LowerRelStopAutoArray_MS, this.m_LowerRelStopAutoListArray, typeof(bool), 1);
            CopyToScpiArray(this.m_LowerRelStopArray_BS, this.m_LowerRelStopListArray, typeof(double), 0);
            CopyToScpiArray(this.m_LowerRelStopArray_MS, this.m_LowerRelStopListArray, typeof(double), 1);
        }

        // Initialize arrays to set custom limit mask (for GSM & EDGE)
        private void InitializeCustomLimitMaskForGsm()
        {
            // The GSM/EDGE custom mask always starts with two points per line.
            // maxLenOfArrayElement becomes the MaxLength of every list parameter below.
            int numLimitLines = 2;
            int maxLenOfArrayElement = 25;

            // Lower Mask Time Points Array
            m_LowerMaskTimePointsArray.CustomerVisible = true;
            // The array-level default is 1.0, but the loop overrides it per element: element 0
            // defaults to 1.0 and element 1 to -1.0. The two default points therefore span the
            // whole -1..1 range.
            m_LowerMaskTimePointsArray.DefaultValue = 1.0;
            m_LowerMaskTimePointsArray.DisabledErrorMessage = "";
            m_LowerMaskTimePointsArray.MaximumValue = 1.0;
            m_LowerMaskTimePointsArray.MinimumValue = -1.0;
            m_LowerMaskTimePointsArray.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerMaskTimePointsArray.Size = numLimitLines;
            for (int i = 0; i < numLimitLines; i++)
            {
                // Each element is keyed by its index ("0", "1"), shown with eight decimals and a
                // seconds suffix, and reset so that its Value equals its own default.
                m_LowerMaskTimePointsArray[i].Accuracy = AccuracyFactory.Fixed(8);
                m_LowerMaskTimePointsArray[i].CustomerVisible = true;
                if (i == 0)
                {
                    m_LowerMaskTimePointsArray[i].DefaultValue = 1.0;
                }
                else
                {
                    m_LowerMaskTimePointsArray[i].DefaultValue = -1.0;
                }
                m_LowerMaskTimePointsArray[i].DisplayName = "";
                m_LowerMaskTimePointsArray[i].DynamicMax = null;
                m_LowerMaskTimePointsArray[i].DynamicMin = null;
                m_LowerMaskTimePointsArray[i].EntryQuantizer = null;
                m_LowerMaskTimePointsArray[i].FormatString = "{0:F8}" + BriroDor.InstInterfaces.Strings.Suffixes.S;
                m_LowerMaskTimePointsArray[i].FormattedValue = "-1.0 s";
                m_LowerMaskTimePointsArray[i].Key = i.ToString();
                m_LowerMaskTimePointsArray[i].MaxValue = 1.0;
                m_LowerMaskTimePointsArray[i].MinValue = -1.0;
                m_LowerMaskTimePointsArray[i].NanAllowed = false;
                m_LowerMaskTimePointsArray[i].RpgProvider = new LinearSequenceProvider(0.1);
                m_LowerMaskTimePointsArray[i].StepProvider = new LinearSequenceProvider(1);
                m_LowerMaskTimePointsArray[i].Value = m_LowerMaskTimePointsArray[i].DefaultValue;
            }

            // Lower Mask Time Points List
            m_LowerMaskTimePointsList.CustomerVisible = true;
            m_LowerMaskTimePointsList.DisabledErrorMessage = "";
            m_LowerMaskTimePointsList.DisplayName = "";
            m_LowerMaskTimePointsList.FormatProvider = null;
            m_LowerMaskTimePointsList.FormatString = "{0:F8}" + BriroDor.InstInterfaces.Strings.Suffixes.S;
            m_LowerMaskTimePointsList.FormattedValue = "ListValue";
            m_LowerMaskTimePointsList.MaxLength = maxLenOfArrayElement;
            m_LowerMaskTimePointsList.MaxLengthErrorMessage = "";
            m_LowerMaskTimePointsList.SaveRecallType = SaveRecallTypes.AppState;
            // The list's ElementType is the array's first element object itself, not a new
            // parameter. The list default then comes out as {1.0, -1.0}.
            m_LowerMaskTimePointsList.ElementType = m_LowerMaskTimePointsArray[0];
            SetListDefaultValueFromArray(m_LowerMaskTimePointsArray, m_LowerMaskTimePointsList, numLimitLines);

            // Lower Mask Points
            m_LowerMaskPoints.CustomerVisible = true;
            m_LowerMaskPoints.DisplayName = "";
            m_LowerMaskPoints.EntryQuantizer = null;
            m_LowerMaskPoints.FormatString = BriroDor.InstInterfaces.Strings.Formats.D;
            m_LowerMaskPoints.FormattedValue = "1";
            // The array's Value is an ArrayList with one entry per element, so the point count
            // starts at 2. Unlike the arrays and lists, this count is saved with the Setup type
            // instead of AppState.
            ArrayList DefaultList = m_LowerMaskTimePointsArray.Value;
            m_LowerMaskPoints.Value = DefaultList.Count;
            m_LowerMaskPoints.SaveRecallType = SaveRecallTypes.Setup;

            // Lower Mask Absolute Amplitude Array
            m_LowerMaskAbsAmpArray.CustomerVisible = true;
            // Both lower absolute points default to -200 within -200..100, so the list default is
            // {-200, -200}.
            m_LowerMaskAbsAmpArray.DefaultValue = -200.0;
            m_LowerMaskAbsAmpArray.DisabledErrorMessage = "";
            m_LowerMaskAbsAmpArray.MaximumValue = 100.0;
            m_LowerMaskAbsAmpArray.MinimumValue = -200.0;
            m_LowerMaskAbsAmpArray.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerMaskAbsAmpArray.Size = numLimitLines;
            for (int i = 0; i < numLimitLines; i++)
            {
                m_LowerMaskAbsAmpArray[i].Accuracy = AccuracyFactory.Fixed(8);
                m_LowerMaskAbsAmpArray[i].CustomerVisible = true;
                m_LowerMaskAbsAmpArray[i].DefaultValue = -200.0;
                m_LowerMaskAbsAmpArray[i].DisplayName = "";
                m_LowerMaskAbsAmpArray[i].DynamicMax = null;
                m_LowerMaskAbsAmpArray[i].DynamicMin = null;
                m_LowerMaskAbsAmpArray[i].EntryQuantizer = null;
                m_LowerMaskAbsAmpArray[i].FormatString = "{0:F8}" + BriroDor.InstInterfaces.Strings.Suffixes.DBM;
                m_LowerMaskAbsAmpArray[i].FormattedValue = "-200.0 dBm";
                m_LowerMaskAbsAmpArray[i].Key = i.ToString();
                m_LowerMaskAbsAmpArray[i].MaxValue = 100.0;
                m_LowerMaskAbsAmpArray[i].MinValue = -200.0;
                m_LowerMaskAbsAmpArray[i].NanAllowed = false;
                m_LowerMaskAbsAmpArray[i].RpgProvider = new LinearSequenceProvider(0.1);
                m_LowerMaskAbsAmpArray[i].StepProvider = new LinearSequenceProvider(1);
                m_LowerMaskAbsAmpArray[i].Value = -200.0;
            }

            // Lower Mask Absolute Amplitude List
            m_LowerMaskAbsAmpList.CustomerVisible = true;
            m_LowerMaskAbsAmpList.DisabledErrorMessage = "";
            m_LowerMaskAbsAmpList.DisplayName = "";
            m_LowerMaskAbsAmpList.FormatProvider = null;
            m_LowerMaskAbsAmpList.FormatString = "{0:F8}" + BriroDor.InstInterfaces.Strings.Suffixes.DBM;
            m_LowerMaskAbsAmpList.FormattedValue = "ListValue";
            m_LowerMaskAbsAmpList.MaxLength = maxLenOfArrayElement;
            m_LowerMaskAbsAmpList.MaxLengthErrorMessage = "";
            m_LowerMaskAbsAmpList.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerMaskAbsAmpList.ElementType = m_LowerMaskAbsAmpArray[0];
            SetListDefaultValueFromArray(m_LowerMaskAbsAmpArray, m_LowerMaskAbsAmpList, numLimitLines);

            // Lower Mask Relative Amplitude Array
            m_LowerMaskRelAmpArray.CustomerVisible = true;
            // Both lower relative points default to -200 within ±200.
            m_LowerMaskRelAmpArray.DefaultValue = -200.0;
            m_LowerMaskRelAmpArray.DisabledErrorMessage = "";
            m_LowerMaskRelAmpArray.MaximumValue = 200.0;
            m_LowerMaskRelAmpArray.MinimumValue = -200.0;
            m_LowerMaskRelAmpArray.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerMaskRelAmpArray.Size = numLimitLines;
            for (int i = 0; i < numLimitLines; i++)
            {
                m_LowerMaskRelAmpArray[i].Accuracy = AccuracyFactory.Fixed(8);
                m_LowerMaskRelAmpArray[i].CustomerVisible = true;
                m_LowerMaskRelAmpArray[i].DefaultValue = -200.0;
                m_LowerMaskRelAmpArray[i].DisplayName = "";
                m_LowerMaskRelAmpArray[i].DynamicMax = null;
                m_LowerMaskRelAmpArray[i].DynamicMin = null;
                m_LowerMaskRelAmpArray[i].EntryQuantizer = null;
                m_LowerMaskRelAmpArray[i].FormatString = "{0:F8}" + BriroDor.InstInterfaces.Strings.Suffixes.DB;
                m_LowerMaskRelAmpArray[i].FormattedValue = "-200.0 dB";
                m_LowerMaskRelAmpArray[i].Key = i.ToString();
                m_LowerMaskRelAmpArray[i].MaxValue = 200.0;
                m_LowerMaskRelAmpArray[i].MinValue = -200.0;
                m_LowerMaskRelAmpArray[i].NanAllowed = false;
                m_LowerMaskRelAmpArray[i].RpgProvider = new LinearSequenceProvider(0.1);
                m_LowerMaskRelAmpArray[i].StepProvider = new LinearSequenceProvider(1);
                m_LowerMaskRelAmpArray[i].Value = -200.0;
            }

            // Lower Mask Relative Amplitude List
            m_LowerMaskRelAmpList.CustomerVisible = true;
            m_LowerMaskRelAmpList.DisabledErrorMessage = "";
            m_LowerMaskRelAmpList.DisplayName = "";
            m_LowerMaskRelAmpList.FormatProvider = null;
            m_LowerMaskRelAmpList.FormatString = "{0:F8}" + BriroDor.InstInterfaces.Strings.Suffixes.DBM;
            m_LowerMaskRelAmpList.FormattedValue = "ListValue";
            m_LowerMaskRelAmpList.MaxLength = maxLenOfArrayElement;
            m_LowerMaskRelAmpList.MaxLengthErrorMessage = "";
            m_LowerMaskRelAmpList.SaveRecallType = SaveRecallTypes.AppState;
            m_LowerMaskRelAmpList.ElementType = m_LowerMaskRelAmpArray[0];
            SetListDefaultValueFromArray(m_LowerMaskRelAmpArray, m_LowerMaskRelAmpList, numLimitLines);

            // Upper Mask Time Points Array
            m_UpperMaskTimePointsArray.CustomerVisible = true;
            // The upper time points repeat the lower setup exactly: default points {1.0, -1.0}
            // within -1..1.
            m_UpperMaskTimePointsArray.DefaultValue = 1.0;
            m_UpperMaskTimePointsArray.DisabledErrorMessage = "";
            m_UpperMaskTimePointsArray.MaximumValue = 1.0;
            m_UpperMaskTimePointsArray.MinimumValue = -1.0;
            m_UpperMaskTimePointsArray.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperMaskTimePointsArray.Size = numLimitLines;
            for (int i = 0; i < numLimitLines; i++)
            {
                m_UpperMaskTimePointsArray[i].Accuracy = AccuracyFactory.Fixed(8);
                m_UpperMaskTimePointsArray[i].CustomerVisible = true;
                if (i == 0)
                {
                    m_UpperMaskTimePointsArray[i].DefaultValue = 1.0;
                }
                else
                {
                    m_UpperMaskTimePointsArray[i].DefaultValue = -1.0;
                }
                m_UpperMaskTimePointsArray[i].DisplayName = "";
                m_UpperMaskTimePointsArray[i].DynamicMax = null;
                m_UpperMaskTimePointsArray[i].DynamicMin = null;
                m_UpperMaskTimePointsArray[i].EntryQuantizer = null;
                m_UpperMaskTimePointsArray[i].FormatString = "{0:F8}" + BriroDor.InstInterfaces.Strings.Suffixes.S;
                m_UpperMaskTimePointsArray[i].FormattedValue = "-1.0 s";
                m_UpperMaskTimePointsArray[i].Key = i.ToString();
                m_UpperMaskTimePointsArray[i].MaxValue = 1.0;
                m_UpperMaskTimePointsArray[i].MinValue = -1.0;
                m_UpperMaskTimePointsArray[i].NanAllowed = false;
                m_UpperMaskTimePointsArray[i].RpgProvider = new LinearSequenceProvider(0.1);
                m_UpperMaskTimePointsArray[i].StepProvider = new LinearSequenceProvider(1);
                m_UpperMaskTimePointsArray[i].Value = m_UpperMaskTimePointsArray[i].DefaultValue;
            }

            // Upper Mask Time Points List
            m_UpperMaskTimePointsList.CustomerVisible = true;
            m_UpperMaskTimePointsList.DisabledErrorMessage = "";
            m_UpperMaskTimePointsList.DisplayName = "";
            m_UpperMaskTimePointsList.FormatProvider = null;
            m_UpperMaskTimePointsList.FormatString = "{0:F8}" + BriroDor.InstInterfaces.Strings.Suffixes.S;
            m_UpperMaskTimePointsList.FormattedValue = "ListValue";
            m_UpperMaskTimePointsList.MaxLength = maxLenOfArrayElement;
            m_UpperMaskTimePointsList.MaxLengthErrorMessage = "";
            m_UpperMaskTimePointsList.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperMaskTimePointsList.ElementType = m_UpperMaskTimePointsArray[0];
            SetListDefaultValueFromArray(m_UpperMaskTimePointsArray, m_UpperMaskTimePointsList, numLimitLines);

            // Upper Mask Points
            m_UpperMaskPoints.CustomerVisible = true;
            m_UpperMaskPoints.DisplayName = "";
            m_UpperMaskPoints.EntryQuantizer = null;
            m_UpperMaskPoints.FormatString = BriroDor.InstInterfaces.Strings.Formats.D;
            m_UpperMaskPoints.FormattedValue = "1";
            // Like the lower count, the upper count starts at the array length, 2, and is saved
            // with the Setup type.
            ArrayList Def = m_UpperMaskTimePointsArray.Value;
            m_UpperMaskPoints.Value = Def.Count;
            m_UpperMaskPoints.SaveRecallType = SaveRecallTypes.Setup;

            // Upper Mask Absolute Amplitude Array
            m_UpperMaskAbsAmpArray.CustomerVisible = true;
            // The upper absolute points default to -200, the same as the lower ones, within
            // -200..100.
            m_UpperMaskAbsAmpArray.DefaultValue = -200.0;
            m_UpperMaskAbsAmpArray.DisabledErrorMessage = "";
            m_UpperMaskAbsAmpArray.MaximumValue = 100.0;
            m_UpperMaskAbsAmpArray.MinimumValue = -200.0;
            m_UpperMaskAbsAmpArray.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperMaskAbsAmpArray.Size = numLimitLines;
            for (int i = 0; i < numLimitLines; i++)
            {
                m_UpperMaskAbsAmpArray[i].Accuracy = AccuracyFactory.Fixed(8);
                m_UpperMaskAbsAmpArray[i].CustomerVisible = true;
                m_UpperMaskAbsAmpArray[i].DefaultValue = -200.0;
                m_UpperMaskAbsAmpArray[i].DisplayName = "";
                m_UpperMaskAbsAmpArray[i].DynamicMax = null;
                m_UpperMaskAbsAmpArray[i].DynamicMin = null;
                m_UpperMaskAbsAmpArray[i].EntryQuantizer = null;
                m_UpperMaskAbsAmpArray[i].FormatString = "{0:F8}" + BriroDor.InstInterfaces.Strings.Suffixes.DBM;
                m_UpperMaskAbsAmpArray[i].FormattedValue = "-200.0 dBm";
                m_UpperMaskAbsAmpArray[i].Key = i.ToString();
                m_UpperMaskAbsAmpArray[i].MaxValue = 100.0;
                m_UpperMaskAbsAmpArray[i].MinValue = -200.0;
                m_UpperMaskAbsAmpArray[i].NanAllowed = false;
                m_UpperMaskAbsAmpArray[i].RpgProvider = new LinearSequenceProvider(0.1);
                m_UpperMaskAbsAmpArray[i].StepProvider = new LinearSequenceProvider(1);
                m_UpperMaskAbsAmpArray[i].Value = -200.0;
            }

            // Upper Mask Absolute Amplitude List
            m_UpperMaskAbsAmpList.CustomerVisible = true;
            m_UpperMaskAbsAmpList.DisabledErrorMessage = "";
            m_UpperMaskAbsAmpList.DisplayName = "";
            m_UpperMaskAbsAmpList.FormatProvider = null;
            m_UpperMaskAbsAmpList.FormatString = "{0:F8}" + BriroDor.InstInterfaces.Strings.Suffixes.S;
            m_UpperMaskAbsAmpList.FormattedValue = "ListValue";
            m_UpperMaskAbsAmpList.MaxLength = maxLenOfArrayElement;
            m_UpperMaskAbsAmpList.MaxLengthErrorMessage = "";
            m_UpperMaskAbsAmpList.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperMaskAbsAmpList.ElementType = m_UpperMaskAbsAmpArray[0];
            SetListDefaultValueFromArray(m_UpperMaskAbsAmpArray, m_UpperMaskAbsAmpList, numLimitLines);

            // Upper Mask Relative Amplitude Array
            m_UpperMaskRelAmpArray.CustomerVisible = true;
            // The upper relative points default to 100 instead of -200, giving a list default of
            // {100, 100}. By default the relative upper line therefore sits well above the lower
            // one.
            m_UpperMaskRelAmpArray.DefaultValue = 100.0;
            m_UpperMaskRelAmpArray.DisabledErrorMessage = "";
            m_UpperMaskRelAmpArray.MaximumValue = 200.0;
            m_UpperMaskRelAmpArray.MinimumValue = -200.0;
            m_UpperMaskRelAmpArray.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperMaskRelAmpArray.Size = numLimitLines;
            for (int i = 0; i < numLimitLines; i++)
            {
                m_UpperMaskRelAmpArray[i].Accuracy = AccuracyFactory.Fixed(8);
                m_UpperMaskRelAmpArray[i].CustomerVisible = true;
                m_UpperMaskRelAmpArray[i].DefaultValue = 100.0;
                m_UpperMaskRelAmpArray[i].DisplayName = "";
                m_UpperMaskRelAmpArray[i].DynamicMax = null;
                m_UpperMaskRelAmpArray[i].DynamicMin = null;
                m_UpperMaskRelAmpArray[i].EntryQuantizer = null;
                m_UpperMaskRelAmpArray[i].FormatString = "{0:F8}" + BriroDor.InstInterfaces.Strings.Suffixes.DB;
                m_UpperMaskRelAmpArray[i].FormattedValue = "100.0 dB";
                m_UpperMaskRelAmpArray[i].Key = i.ToString();
                m_UpperMaskRelAmpArray[i].MaxValue = 200.0;
                m_UpperMaskRelAmpArray[i].MinValue = -200.0;
                m_UpperMaskRelAmpArray[i].NanAllowed = false;
                m_UpperMaskRelAmpArray[i].RpgProvider = new LinearSequenceProvider(0.1);
                m_UpperMaskRelAmpArray[i].StepProvider = new LinearSequenceProvider(1);
                m_UpperMaskRelAmpArray[i].Value = 100.0;
            }

            // Upper Mask Relative Amplitude List
            m_UpperMaskRelAmpList.CustomerVisible = true;
            m_UpperMaskRelAmpList.DisabledErrorMessage = "";
            m_UpperMaskRelAmpList.DisplayName = "";
            m_UpperMaskRelAmpList.FormatProvider = null;
            m_UpperMaskRelAmpList.FormatString = "{0:F8}" + BriroDor.InstInterfaces.Strings.Suffixes.S;
            m_UpperMaskRelAmpList.FormattedValue = "ListValue";
            m_UpperMaskRelAmpList.MaxLength = maxLenOfArrayElement;
            m_UpperMaskRelAmpList.MaxLengthErrorMessage = "";
            m_UpperMaskRelAmpList.SaveRecallType = SaveRecallTypes.AppState;
            m_UpperMaskRelAmpList.ElementType = m_UpperMaskRelAmpArray[0];
            SetListDefaultValueFromArray(m_UpperMaskRelAmpArray, m_UpperMaskRelAmpList, numLimitLines);
        }

        // Function to set default list data from arrays.
        private void SetListDefaultValueFromArray(IDoubleParameterArray array, IListParameter list, int length)
        {
            // Reads each element's DefaultValue, not its current Value, for indices 0 to length-1;
            // length is expected to equal the array's Size, and both are numLimitLines here. Only
            // the list's DefaultValue is replaced. For example, the lower time-point array yields
            // {1.0, -1.0}.
            double[] DefaultList = new double[length];
            
            for (int i = 0; i < length; i++)
            {
                DefaultList[i] = array[i].DefaultValue;
            }
            list.DefaultValue = new ListValue(DefaultList);
        }

        // Make connction between object and remote commands.
        private void ConnectScpi(string scpiNode)
        {
            // The SENSe root is optional in SCPI syntax, so these commands also answer without it.
            // CALCulate and DIAGnostic commands are built from scpiNode directly. The constructor
            // calls this method once per node, after keys and defaults exist.
            string scpiMnemonic = "[:SENSe]:" + scpiNode;

            // Common
            this.SetScpiCommand(m_CaptureNumFrames, scpiMnemonic + ":SWEep:TIME"); // Capture Length (frames)
            // Bound in every mode. GSM and EDGE later add the MTIMe alias to the capture
            // parameter.
            this.SetScpiCommand(m_BurstSync, scpiMnemonic + ":BSYNc:SOURce"); // Burst Sync

            // For WiMAX OFDMA
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                // Did not connect "Slot Margin Time" setting. Because "Slot Margin Time" setting is enabled only on GSM and EDGE parameter panel. 

                // Burst width
                this.SetScpiCommand(m_BurstWidthInSymbol, scpiMnemonic + ":BURSt:WIDTh:SYMBol");

                // Burst threshold type & level
                this.SetScpiCommand(m_ThresholdType, scpiMnemonic + ":BURSt:THReshold:TYPE");
                // Type and level are separate commands, so a level sent alone is read under
                // whatever type is currently selected.
                this.SetScpiCommand(m_ThresholdLvl, scpiMnemonic + ":BURSt:THReshold");
                // STHReshold sets the same level object as THReshold.
                this.SetScpiCommandAlias(m_ThresholdLvl, scpiMnemonic + ":BURSt:STHReshold");

                // Power reference line
                this.SetScpiCommand(m_PowerRefArray, ":CALCulate:" + scpiNode + ":MASK<2>:PREFerence", false);

                // Burst Slope threshold & detect time
                this.SetScpiCommand(m_BurstSlopeThreshold, scpiMnemonic + ":BURSt:SLOPe");
                // DETection:TIME is the primary path; INTegration:TIME below is an alias for the
                // same object.
                this.SetScpiCommand(m_BurstSlopeDetectPeriod, scpiMnemonic + ":BURSt:SLOPe:DETection:TIME");

                // These commands are hidden in GUI, but keep for compatibility with sweep mode
                this.SetScpiCommandAlias(m_BurstSlopeDetectPeriod, scpiMnemonic + ":BURSt:SLOPe:INTegration:TIME");

                // Time Reference on GD Left
                this.SetScpiCommand(m_TimeRefArray, ":CALCulate:" + scpiNode + ":MASK<2>:TREFerence", false);

                // These commands are hidden in GUI, but keep for compatibility with sweep mode
                this.SetScpiCommandAlias(m_TimeRefArray, ":CALCulate:" + scpiNode + ":MASK<2>:REFerence", false);

                // Time Reference Off
                this.SetScpiCommand(m_TimeRefOffset, ":CALCulate:" + scpiNode + ":TREFerence[:OFFSet]:TIME");

                // These commands are hidden in GUI, but keep for compatibility with sweep mode
                this.SetScpiCommandAlias(m_TimeRefOffset, ":CALCulate:" + scpiNode + ":REFerence[:OFFSet]:TIME");
            }

            // For GSM and EDGE
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // In GSM and EDGE the capture parameter answers to both SWEep:TIME and MTIMe.
                this.SetScpiCommandAlias(m_CaptureNumFrames, scpiMnemonic + ":MTIMe");
                // Built from scpiNode like the other commands, so the alias pass binds this
                // parameter under the alias node.
                this.SetScpiCommand(m_SlotMarginTime, scpiMnemonic + ":SLOT:MARGin");
                // The time slot length and the four mask reference power settings exist only in
                // GSM and EDGE, matching their creation in Initialize.
                this.SetScpiCommand(m_TimeSlotLength, scpiMnemonic + ":BSYNc:SLENgth"); // Time slot length
                this.SetScpiCommand(m_MaskRefPowerAuto, scpiMnemonic + ":MASK:RPOWer:AUTO[:STATe]"); // Mask Reference Power Auto & Type
                this.SetScpiCommand(m_MaskRefPowerType, scpiMnemonic + ":MASK:RPOWer:TYPE");
                this.SetScpiCommand(m_MaskRefPower, scpiMnemonic + ":MASK:RPOWer"); // Mask Reference Level & Offset
                this.SetScpiCommand(m_MaskRefOffset, scpiMnemonic + ":MASK:RPOWer:OFFSet");
                // This command is hidden in GUI, so connection with GUI is not required, and direct connection with GP is also not required
                // because DPQ and normal command are connected with individual object.
                this.SetScpiCommand(m_BurstSearchAmplDelta, ":DIAGnostic:" + scpiNode + ":BURSt:ADELta"); // Burst Search Amplitude Delta
                if (m_MeasMode == MeasMode.EDGE)
                {
                    this.SetScpiCommand(m_ApplyCustomMask, scpiMnemonic + ":MASK:CUSTom[:TYPE]"); // Apply Custom Mask
                }

                // Add alias to keep compatibility with Sweep mode
                this.SetScpiCommand(m_LimitTest, ":CALCulate:" + scpiNode + ":LIMit:TEST[:STATe]"); // Limit Test ON/OFF Set-up
                this.SetScpiCommandAlias(m_LimitTest, scpiMnemonic + ":LIMit:TEST");

                // These commands are hidden in GUI, but keep for compatibility with sweep mode
                this.SetScpiCommand(m_LimitMaskType, scpiMnemonic + ":MASK:SELect"); // GSM & EDGE Limit Mask Type

                // These commands are hidden in GUI, but keep for compatibility with sweep mode
                this.SetScpiCommand(m_LowerMaskTimePointsList, scpiMnemonic + ":MASK:LIST:LOWer:TIME"); // GSM & EDGE Custom Mask
                // The two Points counters are bound with two extra flags that the list commands do
                // not use.
                this.SetScpiCommand(m_LowerMaskPoints, scpiMnemonic + ":MASK:LIST:LOWer:POINts", false, true);
                this.SetScpiCommand(m_LowerMaskAbsAmpList, scpiMnemonic + ":MASK:LIST:LOWer:ABSolute");
                this.SetScpiCommand(m_LowerMaskRelAmpList, scpiMnemonic + ":MASK:LIST:LOWer:RELative");
                this.SetScpiCommand(m_UpperMaskTimePointsList, scpiMnemonic + ":MASK:LIST:UPPer:TIME");
                this.SetScpiCommand(m_UpperMaskPoints, scpiMnemonic + ":MASK:LIST:UPPer:POINts", false, true);
                this.SetScpiCommand(m_UpperMaskAbsAmpList, scpiMnemonic + ":MASK:LIST:UPPer:ABSolute");
                this.SetScpiCommand(m_UpperMaskRelAmpList, scpiMnemonic + ":MASK:LIST:UPPer:RELative");
            }
        }

        // Function to initialize list array
        private void InitializeListArray(ref IListParameterArray target, System.Type elementType, System.Type enumType, string scpiMnemonic)
        {
            // Gives every list array two entries regardless of m_NumOfRegions, because entry 0
            // carries BS values and entry 1 MS values. Each entry's ElementType is a fresh
            // parameter of the kind named by elementType, and enumType matters only for enum
            // entries. The list arrays are saved with the Setup type, while the BS and MS arrays
            // use AppState.
            target.CustomerVisible = true;
            target.DefaultValue = null;
            target.Size = 2;
            target.SaveRecallType = SaveRecallTypes.Setup;

            // The checks run in order and the first interface that accepts elementType wins;
            // callers pass the interface type itself. If none match, the entries get no
            // ElementType, but the SCPI command below is still bound.
            if (typeof(IBooleanParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new BooleanParameter();
                target[1].ElementType = new BooleanParameter();
            }
            else if (typeof(IEnumParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new EnumParameter(enumType);
                target[1].ElementType = new EnumParameter(enumType);
            }
            else if (typeof(IAmplitudeParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new AmplitudeParameter();
                target[1].ElementType = new AmplitudeParameter();
            }
            else if (typeof(IRelativeAmplitudeParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new RelativeAmplitudeParameter();
                target[1].ElementType = new RelativeAmplitudeParameter();
            }
            else if (typeof(ITimeParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new TimeParameter();
                target[1].ElementType = new TimeParameter();
            }
            this.SetScpiCommand(target, scpiMnemonic, false);
        }

        // Bind key
        private void BindKey()
        {
            // Keys are the names under which values are stored and matched on recall, so each
            // string must stay exactly as written for saved state to be found. The HW decimation
            // and trace-point keys use the prefix PVT_, and all other keys use PvT_.
            m_CaptureNumFrames.Key = "PvT_CaptureNumFrames";
            m_DisplayMarginTime.Key = "PvT_DisplayMarginTime";
            m_ExtraHeadingCaptureTime.Key = "PvT_ExtraHeadingCaptureTime";
            m_ExtraTrailingCaptureTime.Key = "PvT_ExtraTrailingCaptureTime";
            // For WiMAX OFDMA
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                // The same field gets a different key in each mode family, so a WiMAX OFDMA
                // burst-sync value and a GSM/EDGE value are stored apart.
                m_BurstSync.Key = "PvT_BurstSync";
            }
            // For GSM/EDGE
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                m_BurstSync.Key = "Burst Sync";  // For backward compatibility, the old key is kept in GSM/EDGE mode
                m_BurstSyncTemp.Key = "PvT_BurstSyncTemp";
                m_BurstSyncTempFlag.Key = "PvT_BurstSyncTempFlag";
                m_TimeSlotLength.Key = "PvT_TimeSlotLength";
                m_MaskRefPowerAuto.Key = "PvT_MaskRefPowerAuto";
                m_MaskRefPowerType.Key = "PvT_MaskRefPowerType";
                m_MaskRefPower.Key = "PvT_MaskRefPower";
                m_MaskRefOffset.Key = "PvT_MaskRefOffset";
                m_BurstSearchAmplDelta.Key = "PvT_BurstSearchAmplitudeDelta";
                m_SlotMarginTime.Key = "PvT_SlotMarginTime";
                m_UsefulPartRelLowerLimitForNbQam16.Key = "PvT_UsefulPartRelLimitMaskForNbQam16";
                m_UsefulPartRelLowerLimitForNbQam32.Key = "PvT_UsefulPartRelLimitMaskForNbQam32";
                m_UsefulPartRelLowerLimitForHbQam16.Key = "PvT_UsefulPartRelLimitMaskForHbQam16";
                m_UsefulPartRelLowerLimitForHbQam32.Key = "PvT_UsefulPartRelLimitMaskForHbQam32";
                // For EDGE
                if (m_MeasMode == MeasMode.EDGE)
                {
                    m_ApplyCustomMask.Key = "PvT_ApplyCustomMask";
                }
            }
            // For GSM/EDGE & WiMAX OFDMA
            m_BurstWidthInSymbol.Key = "PvT_BurstWidthInSymbol";
            m_SymbolLengthTime.Key = "PvT_SymbolLengthTime";
            m_ThresholdType.Key = "PvT_ThresholdType";
            m_ThresholdLvl.Key = "PvT_ThresholdLvl";
            m_AbsAmpThresholdInputBuffer.Key = "PvT_AbsAmpThresholdInputBuffer";
            m_RelAmpThresholdInputBuffer.Key = "PvT_RelAmpThresholdInputBuffer";
            m_BurstSlopeThreshold.Key = "PvT_BurstSlopeThreshold";
            m_BurstSlopeDetectPeriod.Key = "PvT_BurstSlopeDetectPeriod";
            m_NoiseFloor.Key = "PvT_NoiseFloor";
            m_PowerRefArray.Key = "PvT_PowerRefArray";
            m_TimeRefArray.Key = "PvT_TimeRefArray";
            m_TimeRefOffset.Key = "PvT_TimeRefOffset";
            m_HWVideoDecimationAuto.Key = "PVT_HWVideoDecimationAuto";
            m_HWVideoDecimation.Key = "PVT_HWVideoDecimation";
            m_PointsInResultTrace.Key = "PVT_PointsInResultTrace";
            m_RegionSelection.Key = "PvT_RegionSelection";

            // Bind key to object to set custom limit mask (for Wimax-Ofdma)
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
                this.BindKeyCustomLimitMaskForWimaxOfdma();

            // Bind key to object to set custom limit mask (for GSM & EDGE)
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                this.BindKeyCustomLimitMaskForGsm();
                // Limit test and mask type are keyed only in GSM and EDGE, where they exist.
                m_LimitTest.Key = "PvT_LimitTest";
                m_LimitMaskType.Key = "PvT_LimitMaskType";
            }
        }

        // Bind key to object to set custom limit mask (for Wimax-Ofdma)
        private void BindKeyCustomLimitMaskForWimaxOfdma()
        {
            // Every list array, BS array and MS array gets its own key, so all three copies of
            // each limit setting are stored independently. The lists use the Setup save type and
            // the region arrays AppState.
            m_RegionStateListArray.Key = "PvT_RegionStateListArray";
            m_RegionStateArray_BS.Key = "PvT_RegionStateArray_BS";
            m_RegionStateArray_MS.Key = "PvT_RegionStateArray_MS";
            m_StartTimeListArray.Key = "PvT_StartTimeListArray";
            m_StartTimeArray_BS.Key = "PvT_StartTimeArray_BS";
            m_StartTimeArray_MS.Key = "PvT_StartTimeArray_MS";
            m_StopTimeListArray.Key = "PvT_StopTimeListArray";
            m_StopTimeArray_BS.Key = "PvT_StopTimeArray_BS";
            m_StopTimeArray_MS.Key = "PvT_StopTimeArray_MS";
            m_UpperFailConditionListArray.Key = "PvT_UpperFailConditionListArray";
            m_UpperFailConditionArray_BS.Key = "PvT_UpperFailConditionArray_BS";
            m_UpperFailConditionArray_MS.Key = "PvT_UpperFailConditionArray_MS";
            m_UpperAbsStartListArray.Key = "PvT_UpperAbsStartListArray";
            m_UpperAbsStartArray_BS.Key = "PvT_UpperAbsStartArray_BS";
            m_UpperAbsStartArray_MS.Key = "PvT_UpperAbsStartArray_MS";
            m_UpperAbsStopAutoListArray.Key = "PvT_UpperAbsStopAutoListArray";
            m_UpperAbsStopAutoArray_BS.Key = "PvT_UpperAbsStopAutoArray_BS";
            m_UpperAbsStopAutoArray_MS.Key = "PvT_UpperAbsStopAutoArray_MS";
            m_UpperAbsStopListArray.Key = "PvT_UpperAbsStopListArray";
            m_UpperAbsStopArray_BS.Key = "PvT_UpperAbsStopArray_BS";
            m_UpperAbsStopArray_MS.Key = "PvT_UpperAbsStopArray_MS";
            m_UpperRelStartListArray.Key = "PvT_UpperRelStartListArray";
            m_UpperRelStartArray_BS.Key = "PvT_UpperRelStartArray_BS";
            m_UpperRelStartArray_MS.Key = "PvT_UpperRelStartArray_MS";
            m_UpperRelStopAutoListArray.Key = "PvT_UpperRelStopAutoListArray";
            m_UpperRelStopAutoArray_BS.Key = "PvT_UpperRelStopAutoArray_BS";
            m_UpperRelStopAutoArray_MS.Key = "PvT_UpperRelStopAutoArray_MS";
            m_UpperRelStopListArray.Key = "PvT_UpperRelStopListArray";
            m_UpperRelStopArray_BS.Key = "PvT_UpperRelStopArray_BS";
            m_UpperRelStopArray_MS.Key = "PvT_UpperRelStopArray_MS";
            m_LowerFailConditionListArray.Key = "PvT_LowerFailConditionListArray";
            m_LowerFailConditionArray_BS.Key = "PvT_LowerFailConditionArray_BS";
            m_LowerFailConditionArray_MS.Key = "PvT_LowerFailConditionArray_MS";
            m_LowerAbsStartListArray.Key = "PvT_LowerAbsStartListArray";
            m_LowerAbsStartArray_BS.Key = "PvT_LowerAbsStartArray_BS";
            m_LowerAbsStartArray_MS.Key = "PvT_LowerAbsStartArray_MS";
            m_LowerAbsStopAutoListArray.Key = "PvT_LowerAbsStopAutoListArray";
            m_LowerAbsStopAutoArray_BS.Key = "PvT_LowerAbsStopAutoArray_BS";
            m_LowerAbsStopAutoArray_MS.Key = "PvT_LowerAbsStopAutoArray_MS";
            m_LowerAbsStopListArray.Key = "PvT_LowerAbsStopListArray";
            m_LowerAbsStopArray_BS.Key = "PvT_LowerAbsStopArray_BS";
            m_LowerAbsStopArray_MS.Key = "PvT_LowerAbsStopArray_MS";
            m_LowerRelStartListArray.Key = "PvT_LowerRelStartListArray";
            m_LowerRelStartArray_BS.Key = "PvT_LowerRelStartArray_BS";
            m_LowerRelStartArray_MS.Key = "PvT_LowerRelStartArray_MS";
            m_LowerRelStopAutoListArray.Key = "PvT_LowerRelStopAutoListArray";
            m_LowerRelStopAutoArray_BS.Key = "PvT_LowerRelStopAutoArray_BS";
            m_LowerRelStopAutoArray_MS.Key = "PvT_LowerRelStopAutoArray_MS";
            m_LowerRelStopListArray.Key = "PvT_LowerRelStopListArray";
            m_LowerRelStopArray_BS.Key = "PvT_LowerRelStopArray_BS";
            m_LowerRelStopArray_MS.Key = "PvT_LowerRelStopArray_MS";
        }

        // Bind key to object to set custom limit mask (for GSM & EDGE)
        private void BindKeyCustomLimitMaskForGsm()
        {
            // Each GSM/EDGE array, its list and both point counters get separate keys, so the
            // typed arrays and the SCPI lists are saved as distinct items.
            m_LowerMaskTimePointsArray.Key = "PvT_LowerMaskTimePointsArray";
            m_LowerMaskTimePointsList.Key = "PvT_LowerMaskTimePointsList";
            m_LowerMaskPoints.Key = "PvT_LowerMaskPoints";
            m_LowerMaskAbsAmpArray.Key = "PvT_LowerMaskAbsAmpArray";
            m_LowerMaskAbsAmpList.Key = "PvT_LowerMaskAbsAmpList";
            m_LowerMaskRelAmpArray.Key = "PvT_LowerMaskRelAmpArray";
            m_LowerMaskRelAmpList.Key = "PvT_LowerMaskRelAmpList";
            m_UpperMaskTimePointsArray.Key = "PvT_UpperMaskTimePointsArray";
            m_UpperMaskTimePointsList.Key = "PvT_UpperMaskTimePointsList";
            m_UpperMaskPoints.Key = "PvT_UpperMaskPoints";
            m_UpperMaskAbsAmpArray.Key = "PvT_UpperMaskAbsAmpArray";
            m_UpperMaskAbsAmpList.Key = "PvT_UpperMaskAbsAmpList";
            m_UpperMaskRelAmpArray.Key = "PvT_UpperMaskRelAmpArray";
            m_UpperMaskRelAmpList.Key = "PvT_UpperMaskRelAmpList";
        }

        // Set default value, max value, min value
        // If not set min, max, default value here, previous app state values are recalled by key at AMD.
        // Because SetMinMaxDefValue() function is called everytime, and the key is bound above.
        private void SetMinMaxDefValue()
        {
            // Common
            m_CaptureNumFrames.DefaultValue = 1;
            // Most parameters follow the order DefaultValue, then Value copied from it, then
            // MaxValue and MinValue, with Value written before the limits. A changed default must
            // therefore already lie inside its range.
            m_CaptureNumFrames.Value = m_CaptureNumFrames.DefaultValue;
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // GSM and EDGE allow up to 8 slots, WiMAX OFDMA up to 4 frames; both start at 1
                // with a minimum of 1.
                m_CaptureNumFrames.MaxValue = 8;
            }
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                m_CaptureNumFrames.MaxValue = 4;
            }
            m_CaptureNumFrames.MinValue = 1;
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // For example, in GSM the display margin starts at 65 us and the heading capture
                // at 94 us; in WiMAX OFDMA they start at 200 us and 300 us.
                m_DisplayMarginTime.DefaultValue = 65e-6;
            }
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                m_DisplayMarginTime.DefaultValue = 200e-6;
            }
            m_DisplayMarginTime.Value = m_DisplayMarginTime.DefaultValue;
            m_DisplayMarginTime.MaxValue = 10e-3;
            m_DisplayMarginTime.MinValue = 0;
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                m_ExtraHeadingCaptureTime.DefaultValue = 94e-6;
            }
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                m_ExtraHeadingCaptureTime.DefaultValue = 300e-6;
            }
            m_ExtraHeadingCaptureTime.Value = m_ExtraHeadingCaptureTime.DefaultValue;
            m_ExtraHeadingCaptureTime.MaxValue = 10e-3;
            m_ExtraHeadingCaptureTime.MinValue = 0;
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                m_ExtraTrailingCaptureTime.DefaultValue = 0;
            }
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                m_ExtraTrailingCaptureTime.DefaultValue = 5e-3;
            }
            m_ExtraTrailingCaptureTime.Value = m_ExtraTrailingCaptureTime.DefaultValue;
            m_ExtraTrailingCaptureTime.MaxValue = 100e-3;
            m_ExtraTrailingCaptureTime.MinValue = 0;
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // The default equals the maximum, 65 us, so the slot margin starts at its upper
                // bound.
                m_SlotMarginTime.DefaultValue = 65e-6;
                m_SlotMarginTime.Value = m_SlotMarginTime.DefaultValue;
                m_SlotMarginTime.MaxValue = 65e-6;
                m_SlotMarginTime.MinValue = 0;
            }
            // For WiMAX OFDMA & GSM/EDGE mode
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                // Both enum types default to RFAmptd. The shared assignment after these branches
                // copies whichever default applies into Value.
                m_BurstSync.DefaultValue = BurstSyncType.RFAmptd;
            }
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                m_BurstSync.DefaultValue = GsmBurstSyncType.RFAmptd;
            }
            m_BurstSync.Value = m_BurstSync.DefaultValue;
            
            // For GSM/EDGE & WiMAX OFDMA
            m_BurstWidthInSymbol.DefaultValue = 10;
            // The same burst-width limits, 1..100 symbols with a default of 10, apply in every
            // mode.
            m_BurstWidthInSymbol.Value = m_BurstWidthInSymbol.DefaultValue;
            m_BurstWidthInSymbol.MaxValue = 100;
            m_BurstWidthInSymbol.MinValue = 1;
            m_ThresholdType.DefaultValue = AbsRelType.Rel;
            m_ThresholdType.Value = m_ThresholdType.DefaultValue;
            // The threshold level and both input buffers start at -20 within -100..100, whichever
            // threshold type is active.
            m_ThresholdLvl.DefaultValue = -20;
            m_ThresholdLvl.Value = m_ThresholdLvl.DefaultValue;
            m_ThresholdLvl.MaxValue = 100;
            m_ThresholdLvl.MinValue = -100;
            m_AbsAmpThresholdInputBuffer.DefaultValue = -20;
            m_AbsAmpThresholdInputBuffer.Value = m_AbsAmpThresholdInputBuffer.DefaultValue;
            m_AbsAmpThresholdInputBuffer.MaxValue = 100;
            m_AbsAmpThresholdInputBuffer.MinValue = -100;
            m_RelAmpThresholdInputBuffer.DefaultValue = -20;
            m_RelAmpThresholdInputBuffer.Value = m_RelAmpThresholdInputBuffer.DefaultValue;
            m_RelAmpThresholdInputBuffer.MaxValue = 100;
            m_RelAmpThresholdInputBuffer.MinValue = -100;
            // Slope threshold 2 within 0.1..10. Detect period 10 us within 0.1..100 us.
            m_BurstSlopeThreshold.DefaultValue = 2;
            m_BurstSlopeThreshold.Value = m_BurstSlopeThreshold.DefaultValue;
            m_BurstSlopeThreshold.MaxValue = 10;
            m_BurstSlopeThreshold.MinValue = 0.1;
            m_BurstSlopeDetectPeriod.DefaultValue = 10e-6;
            m_BurstSlopeDetectPeriod.Value = m_BurstSlopeDetectPeriod.DefaultValue;
            m_BurstSlopeDetectPeriod.MaxValue = 100e-6;
            m_BurstSlopeDetectPeriod.MinValue = 0.1e-6;
            m_NoiseFloor.DefaultValue = -60;
            m_NoiseFloor.Value = m_NoiseFloor.DefaultValue;
            m_NoiseFloor.MaxValue = 0;
            m_NoiseFloor.MinValue = -200;
            // The offset starts at 0 and may move up to 10 ms either way.
            m_TimeRefOffset.DefaultValue = 0;
            m_TimeRefOffset.Value = m_TimeRefOffset.DefaultValue;
            m_TimeRefOffset.MaxValue = 10e-3;
            m_TimeRefOffset.MinValue = -10e-3;
            m_HWVideoDecimationAuto.DefaultValue = false;
            m_HWVideoDecimationAuto.Value = m_HWVideoDecimationAuto.DefaultValue;
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                // In WiMAX OFDMA the decimation default equals its maximum, 4. In GSM and EDGE
                // both are 1, which, with the shared minimum of 1, leaves one allowed value.
                m_HWVideoDecimation.DefaultValue = 4;
                m_HWVideoDecimation.MaxValue = 4;
            }

            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                m_HWVideoDecimation.DefaultValue = 1;
                m_HWVideoDecimation.MaxValue = 1;
            }
            // The minimum and the Value are written after both mode branches, so they use the
            // mode-specific default just set.
            m_HWVideoDecimation.MinValue = 1;
            m_HWVideoDecimation.Value = m_HWVideoDecimation.DefaultValue;
            if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // GSM and EDGE start at int.MaxValue, which is also their maximum; the minimum is
                // 500.
                m_PointsInResultTrace.DefaultValue = int.MaxValue;
                m_PointsInResultTrace.Value = m_PointsInResultTrace.DefaultValue;
                m_PointsInResultTrace.MaxValue = int.MaxValue;
                m_PointsInResultTrace.MinValue = 500;
            }
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                // WiMAX OFDMA starts at 2000 points within 500..4000.
                m_PointsInResultTrace.DefaultValue = 2000;
                m_PointsInResultTrace.Value = m_PointsInResultTrace.DefaultValue;
                m_PointsInResultTrace.MaxValue = 4000;
                m_PointsInResultTrace.MinValue = 500;
            }
        }

        // Configure parameter array.
        private void ConfigureRegionTimeArray(ref ITimeParameterArray timeArray, int index, string displayName)
        {
            // Configures one element: name, A10 format with a seconds suffix, Complex(10, 9)
            // accuracy, 10 us step and 0.1 us fine increment. The caller passes the BS and MS
            // arrays at the same index with the same name.
            timeArray[index].DisplayName = displayName;
            timeArray[index].FormatString = "{0:A10}" + BriroDor.InstInterfaces.Strings.Suffixes.S;
            timeArray[index].FormattedValue = "100 " + BriroDor.InstInterfaces.Strings.Suffixes.NANO_S;
            timeArray[index].Accuracy = AccuracyFactory.Complex(10, 9);
            timeArray[index].StepProvider = new ConstantStepProvider(10e-6);
            timeArray[index].RpgProvider = new ConstantStepProvider(0.1e-6);
        }

        // Configure parameter array.
        private void ConfigureRegionAbsLimitArray(ref IAmplitudeParameterArray absAmpArray, int index, string displayName)
        {
            // Each element gets its own AmplitudeUnitParameter set to dBm and stores values
            // internally in dBm. Steps are 10 with a 0.1 fine increment and two fixed digits.
            absAmpArray[index].Accuracy = AccuracyFactory.Fixed(2);
            absAmpArray[index].AmplitudeUnit = new AmplitudeUnitParameter();
            absAmpArray[index].AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
            absAmpArray[index].AmplitudeUnit.Value = absAmpArray[index].AmplitudeUnit.DefaultValue;
            absAmpArray[index].CustomerVisible = true;
            absAmpArray[index].DisabledErrorMessage = "";
            absAmpArray[index].DisplayName = displayName;
            absAmpArray[index].DynamicMax = null;
            absAmpArray[index].DynamicMin = null;
            absAmpArray[index].EntryQuantizer = null;
            absAmpArray[index].FormattedValue = BriroDor.InstInterfaces.Strings.DefaultFormattedValues.POWER;
            absAmpArray[index].InternalUnit = AntennaAmplitudeUnit.dBm;
            absAmpArray[index].NanAllowed = false;
            absAmpArray[index].RpgProvider = new LinearSequenceProvider(0.1);
            absAmpArray[index].StepProvider = new LinearSequenceProvider(10);
        }

        // Configure parameter array.
        private void ConfigureRegionRelLimitArray(ref IRelativeAmplitudeParameterArray relAmpArray, int index, string displayName)
        {
            // Relative elements get only accuracy, name and step sizes; they have no unit
            // parameter, unlike the absolute limits.
            relAmpArray[index].Accuracy = AccuracyFactory.Fixed(2);
            relAmpArray[index].DisabledErrorMessage = "";
            relAmpArray[index].DisplayName = displayName;
            relAmpArray[index].RpgProvider = new LinearSequenceProvider(0.1);
            relAmpArray[index].StepProvider = new LinearSequenceProvider(10);
        }

        // Function to copy array to list
        private void CopyToScpiArray(IParameterArray array, IListParameterArray scpiListArray, System.Type elementType, int indexOfScpiArray)
        {
            // Creates a typed array whose length is the array's current count and copies each
            // element's current Value into it. Array.SetValue throws InvalidCastException when a
            // value does not fit elementType, so the caller's type must match. This class calls it
            // only during initialization, and each call replaces the list entry's whole value with
            // a new ListValue.
            System.Array values = System.Array.CreateInstance(elementType, array.Value.Count);
            for (int i = 0; i < array.Value.Count; i++)
            {
                // Copy the value of region state into region state list
                values.SetValue(array[i].Value, i);
            }
            scpiListArray[indexOfScpiArray].Value = new ListValue(values);
        }
    }
}
