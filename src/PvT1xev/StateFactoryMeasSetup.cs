/*
 * Builds the settings of a power-versus-time measurement setup: scalar parameters, two-element
 * mask arrays and five-element per-region limit arrays. Each gets display text, formats, ranges,
 * step sizes, save/recall behaviour and, for many, an instrument command string. The constructor
 * runs Initialize, BindKey and SetMinMaxDefValue in that order, so every field exists before its
 * key or range is set. Region limits live in saved array pairs suffixed _BS and _MS.
 * CopyToScpiArray packs each pair into slots 0 and 1 of an unsaved two-slot list array, and only
 * some of those lists are bound to commands.
 */
using System;
using System.Collections.Generic;
using BriroDor.Application;
using static BriroDor.MAC.PvT1xev;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.Ccl.Api.UI;
using BriroDor.MeasCore;
using BriroDor.Types;
using static BriroDor.MAC.PvT;

namespace BriroDor.Measurements.PvT1xev
{
    /// <summary>
    /// An empty DesignerCategory is the usual .NET way to keep Visual Studio from opening a
    /// component-derived class in a designer; it has no effect on how the class behaves at run
    /// time.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryMeasSetup : StateFactoryBase
    {
        #region private members
            /// <summary>
            /// Typed over RadioDevice. This class adds no enum members to it and binds no command
            /// string to it, and SetMinMaxDefValue sets both its default and its current value to
            /// BTS.
            /// </summary>
            private IEnumParameter m_PvtRadioDevice;
            /// <summary>
            /// Number of frames to capture. SetMinMaxDefValue limits it to 1 through 4 with 1 as
            /// default, and its displayed value is followed by the suffix frames.
            /// </summary>
            private IIntParameter m_CaptureNumFrames;
            private IBooleanParameter m_IdleSlotFiltering;
            /// <summary>
            /// The display margin, extra heading and extra trailing times are hidden from the user
            /// (CustomerVisible is false) and have no command string. Their defaults and ranges
            /// come from SetMinMaxDefValue, for example 200E-6 s for the heading time and 5E-3 s
            /// for the trailing time.
            /// </summary>
            private ITimeParameter m_DisplayMarginTime;
            private ITimeParameter m_ExtraHeadingCaptureTime;
            private ITimeParameter m_ExtraTrailingCaptureTime;
            /// <summary>
            /// Burst synchronisation choice with two members, RfAmptd and None, bound to the
            /// PVTime:SLOT command. Its default, RfAmptd, is set in SetMinMaxDefValue rather than
            /// in Initialize.
            /// </summary>
            private IEnumParameter m_BurstSync;
            /// <summary>
            /// Burst width is counted in symbols, ranges from 1 to 100 and defaults to 10. The
            /// symbol length next to it is a hidden time that SetMinMaxDefValue gives no range or
            /// default.
            /// </summary>
            private IIntParameter m_BurstWidthInSymbol;
            private ITimeParameter m_SymbolLengthTime;
            /// <summary>
            /// Threshold type, level and the two input buffers are configured together. The type
            /// enum has the members Rel and Abs, and the absolute buffer is in dBm. The level and
            /// both buffers default to -10 within -100 to 0.
            /// </summary>
            private IEnumParameter m_ThresholdType;
            private IDoubleParameter m_ThresholdLvl;
            private IAmplitudeParameter m_AbsAmpThresholdInputBuffer;
            private IRelativeAmplitudeParameter m_RelAmpThresholdInputBuffer;
            /// <summary>
            /// Slope threshold (shown with a dB/µs suffix) and detection interval (shown in chips)
            /// are plain doubles. Each is bound to its own BURSt:SLOPe command and is saved with
            /// the instrument state.
            /// </summary>
            private IDoubleParameter m_BurstSlopeThreshold;
            private IDoubleParameter m_BurstSlopeDetectPeriod;
            /// <summary>
            /// Noise floor is an absolute level held internally in dBm and defaults to -200. The
            /// idle slot threshold is a relative level in dB, defaults to -7 and has its own
            /// ISLot:THReshold command.
            /// </summary>
            private IAmplitudeParameter m_NoiseFloor;
            private IRelativeAmplitudeParameter m_IdleSlotThreshold;
            /// <summary>
            /// Two-element arrays bound to MASK&lt;2&gt; commands. They hold a power reference
            /// region (default C), a time reference type (default Preamble) and a time offset
            /// limited to plus or minus 10 ms.
            /// </summary>
            private IEnumParameterArray m_PowerRefArray;
            private IEnumParameterArray m_TimeRefArray;
            private ITimeParameterArray m_TimeRefOffset;
            /// <summary>
            /// Hidden time reference time limited to plus or minus 15 ms. This class binds no
            /// command string to it.
            /// </summary>
            private ITimeParameter m_TimeRefTime;
            /// <summary>
            /// The HW decimation auto flag defaults to off. The decimation value is pinned to 1
            /// because SetMinMaxDefValue sets its minimum, maximum and default all to 1.
            /// </summary>
            private IBooleanParameter m_HWVideoDecimationAuto;
            private IIntParameter m_HWVideoDecimation;
            /// <summary>
            /// Average count, ranging from 0 to 10000, with a default of 1.
            /// </summary>
            private IIntParameter m_PvtAverageCounter;
            /// <summary>
            /// Trace length in points. The default is int.MaxValue and the minimum is 500, so
            /// unless it is changed the value sits at the top of its range.
            /// </summary>
            private IIntParameter m_PointsInResultTrace;
            /// <summary>
            /// Active-slot mask arrays, each sized to arraySize (2) in Initialize. For each mask
            /// there is an on/off test state, upper and lower relative limits defaulting to +2.5 dB
            /// and -2.5 dB, and start, stop and interval times.
            /// </summary>
            private IBooleanParameterArray m_ActiveSlotUpperMaskState;
            private IRelativeAmplitudeParameterArray m_ActiveSlotUpperMask;
            private IBooleanParameterArray m_ActiveSlotLowerMaskState;
            private IRelativeAmplitudeParameterArray m_ActiveSlotLowerMask;
            private ITimeParameterArray m_ActiveSlotStartTime;
            private ITimeParameterArray m_ActiveSlotStopTime;
            private ITimeParameterArray m_ActiveSlotInterval;
            /// <summary>
            /// Number of elements in every _BS, _MS and idle-slot interval array. It matches the
            /// five members A to E that Initialize adds to m_RegionSelection, so adding a region
            /// means changing both places.
            /// </summary>
            private const int m_NumOfRegions = 5;
            /// <summary>
            /// Selected region, A through E, defaulting to A. This class binds no command string to
            /// it.
            /// </summary>
            private IEnumParameter m_RegionSelection;
            /// <summary>
            /// Each region limit is held as a triple: a two-slot list array plus _BS and _MS arrays
            /// of m_NumOfRegions elements. The _BS and _MS arrays are saved with the instrument
            /// state. Initialize copies them into slots 0 and 1 of the list array, which itself is
            /// not saved.
            /// </summary>
            private IListParameterArray m_UpperRegionStateListArray;
            private IBooleanParameterArray m_UpperRegionStateArray_BS;
            private IBooleanParameterArray m_UpperRegionStateArray_MS;
            private IListParameterArray m_LowerRegionStateListArray;
            private IBooleanParameterArray m_LowerRegionStateArray_BS;
            private IBooleanParameterArray m_LowerRegionStateArray_MS;
            private IListParameterArray m_StartTimeListArray;
            private ITimeParameterArray m_StartTimeArray_BS;
            private ITimeParameterArray m_StartTimeArray_MS;
            private IListParameterArray m_StopTimeListArray;
            private ITimeParameterArray m_StopTimeArray_BS;
            private ITimeParameterArray m_StopTimeArray_MS;
            /// <summary>
            /// The idle-slot interval has one five-element array instead of a _BS/_MS pair. As a
            /// result, Initialize fills only slot 0 of its list array. Its elements range from 0 to
            /// 20 ms.
            /// </summary>
            private IListParameterArray m_IdleSlotIntervalListArray;
            private ITimeParameterArray m_IdleSlotIntervalArray;
            /// <summary>
            /// The fail condition arrays are not created with new like the other arrays. They come
            /// from EasyCreateEnumParameterArray over AbsRelAndOrType with Rel as default, and
            /// their list arrays get no command string.
            /// </summary>
            private IListParameterArray m_UpperFailConditionListArray;
            private IEnumParameterArray m_UpperFailConditionArray_BS;
            private IEnumParameterArray m_UpperFailConditionArray_MS;
            private IListParameterArray m_UpperAbsStartListArray;
            private IAmplitudeParameterArray m_UpperAbsStartArray_BS;
            private IAmplitudeParameterArray m_UpperAbsStartArray_MS;
            /// <summary>
            /// Auto flags for the stop limits default to true for every region, in both the _BS and
            /// _MS arrays. Their list arrays, like those of the absolute limits and the stop
            /// values, get no command string.
            /// </summary>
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
        #endregion
        /// <summary>
        /// Passes the factory name to StateFactoryBase, then builds the state in three ordered
        /// steps. The order cannot be changed freely, because both later steps dereference fields
        /// that only Initialize assigns.
        /// </summary>
        public StateFactoryMeasSetup()
            : base("MeasSetupParamsStateFactory")
        {
            // Creates and configures every parameter. It must run first: before it, every field is
            // null, and BindKey would throw a NullReferenceException on its first key assignment.
            Initialize();
            // Runs after Initialize, so the keys land on the final array instances, including
            // those returned by EasyCreateEnumParameterArray.
            BindKey();
            // Runs last, so its defaults, values and ranges for scalar parameters replace anything
            // Initialize gave them. For example, TimeRefTime.Value is assigned in both places and
            // this later one stays.
            SetMinMaxDefValue();
        }
        
        /// <summary>
        /// First creates every parameter object. It then configures display text, format, step
        /// sizes, save/recall type and command strings block by block. Finally it fills the region
        /// list arrays from their _BS and _MS sources. Most scalar ranges and defaults are left to
        /// SetMinMaxDefValue, while array ranges and defaults are set here.
        /// </summary>
        private void Initialize()
        {
            // All scalar parameters and arrays are constructed before any configuration block
            // runs. This lets the blocks below refer to one another's fields in any order.
            m_PvtRadioDevice = new EnumParameter<RadioDevice>(true, null);
            m_CaptureNumFrames = new IntParameter();
            m_IdleSlotFiltering = new BooleanParameter();
            m_DisplayMarginTime = new TimeParameter();
            m_ExtraHeadingCaptureTime = new TimeParameter();
            m_ExtraTrailingCaptureTime = new TimeParameter();
            m_BurstSync = new EnumParameter<BurstSyncType>(false, null);
            m_BurstWidthInSymbol = new IntParameter();
            m_SymbolLengthTime = new TimeParameter();
            m_PowerRefArray = new EnumParameterArray();
            m_TimeRefArray = new EnumParameterArray();
            m_TimeRefOffset = new TimeParameterArray();
            m_TimeRefTime = new TimeParameter();
            m_BurstSlopeThreshold = new DoubleParameter();
            m_BurstSlopeDetectPeriod = new DoubleParameter();
            m_NoiseFloor = new AmplitudeParameter();
            m_IdleSlotThreshold = new RelativeAmplitudeParameter();
            m_HWVideoDecimationAuto = new BooleanParameter();
            m_HWVideoDecimation = new IntParameter();
            m_PvtAverageCounter = new IntParameter();
            m_PointsInResultTrace = new IntParameter();

            // The threshold type, level and input buffers are created together. The members of the
            // threshold type enum are added later, in the Upper/Lower block.
            m_ThresholdType = new EnumParameter<AbsRelType>(false, null);
            m_ThresholdLvl = new DoubleParameter();
            m_AbsAmpThresholdInputBuffer = new AmplitudeParameter();
            m_RelAmpThresholdInputBuffer = new RelativeAmplitudeParameter();

            // The active-slot arrays start without a size. Each block below sets Size to arraySize
            // before its loop indexes elements 0 and 1.
            m_ActiveSlotUpperMaskState = new BooleanParameterArray();
            m_ActiveSlotUpperMask = new RelativeAmplitudeParameterArray();
            m_ActiveSlotLowerMaskState = new BooleanParameterArray();
            m_ActiveSlotLowerMask = new RelativeAmplitudeParameterArray();
            m_ActiveSlotStartTime = new TimeParameterArray();
            m_ActiveSlotStopTime = new TimeParameterArray();
            m_ActiveSlotInterval = new TimeParameterArray();


            m_RegionSelection = new EnumParameter<PvTRegion>(false, null);

            // Each list array is created here and given its two slots later by
            // InitializeListArray. The matching _BS and _MS arrays are sized to m_NumOfRegions in
            // their own blocks.
            m_UpperRegionStateListArray = new ListParameterArray();
            m_UpperRegionStateArray_BS = new BooleanParameterArray();
            m_UpperRegionStateArray_MS = new BooleanParameterArray();

            m_LowerRegionStateListArray = new ListParameterArray();
            m_LowerRegionStateArray_BS = new BooleanParameterArray();
            m_LowerRegionStateArray_MS = new BooleanParameterArray();

            m_StartTimeListArray = new ListParameterArray();
            m_StartTimeArray_BS = new TimeParameterArray();
            m_StartTimeArray_MS = new TimeParameterArray();

            m_StopTimeListArray = new ListParameterArray();
            m_StopTimeArray_BS = new TimeParameterArray();
            m_StopTimeArray_MS = new TimeParameterArray();

            m_IdleSlotIntervalListArray = new ListParameterArray();
            m_IdleSlotIntervalArray = new TimeParameterArray();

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
            
            // Capture Length
            m_CaptureNumFrames.CustomerVisible = true;
            // Capture length is shown as a plain integer (format {0:D}) followed by the suffix
            // frames, with no entry quantizer.
            m_CaptureNumFrames.DisplayName = "Capture Length";
            m_CaptureNumFrames.EntryQuantizer = null;
            m_CaptureNumFrames.FormatString = "{0:D}";
            m_CaptureNumFrames.FormattedValueSuffix = "frames";
            m_CaptureNumFrames.SaveRecallType = SaveRecallType.Instrument;

            // Idle Slot Filtering
            m_IdleSlotFiltering.CustomerVisible = true;
            // Boolean toggle with wrap-around, bound to the idle-slot filtering command.
            // SetMinMaxDefValue sets its default and value to true.
            m_IdleSlotFiltering.DisplayName = "";
            m_IdleSlotFiltering.FormatProvider = null;
            m_IdleSlotFiltering.FormattedValue = "On";
            m_IdleSlotFiltering.SaveRecallType = SaveRecallType.Instrument;
            m_IdleSlotFiltering.WrapAround = true;
            this.SetScpiCommand(m_IdleSlotFiltering, "[:SENSe]:PVTime:ISLot:FILTering");

            // Display Margin Time
            m_DisplayMarginTime.CustomerVisible = false;
            // The display margin, extra heading and extra trailing times share one pattern:
            // hidden, no dynamic limits, NaN rejected, shown with {0:A3}s and saved with the
            // instrument. Their ranges are set later in SetMinMaxDefValue.
            m_DisplayMarginTime.DisplayName = "";
            m_DisplayMarginTime.DynamicMax = null;
            m_DisplayMarginTime.DynamicMin = null;
            m_DisplayMarginTime.EntryQuantizer =  null;
            m_DisplayMarginTime.FormatString = "{0:A3}s";
            m_DisplayMarginTime.FormattedValue = "100 ns";
            m_DisplayMarginTime.NanAllowed = false;
            m_DisplayMarginTime.SaveRecallType = SaveRecallType.Instrument;

            // Extra Heading Time
            m_ExtraHeadingCaptureTime.CustomerVisible = false;
            m_ExtraHeadingCaptureTime.DisplayName = "";
            m_ExtraHeadingCaptureTime.DynamicMax = null;
            m_ExtraHeadingCaptureTime.DynamicMin = null;
            m_ExtraHeadingCaptureTime.EntryQuantizer = null;
            m_ExtraHeadingCaptureTime.FormatString = "{0:A3}s";
            m_ExtraHeadingCaptureTime.FormattedValue = "100 ns";
            m_ExtraHeadingCaptureTime.NanAllowed = false;
            m_ExtraHeadingCaptureTime.SaveRecallType = SaveRecallType.Instrument;

            // Extra Trailing Time
            m_ExtraTrailingCaptureTime.CustomerVisible = false;
            m_ExtraTrailingCaptureTime.DisplayName = "";
            m_ExtraTrailingCaptureTime.DynamicMax = null;
            m_ExtraTrailingCaptureTime.DynamicMin = null;
            m_ExtraTrailingCaptureTime.EntryQuantizer = null;
            m_ExtraTrailingCaptureTime.FormatString = "{0:A3}s";
            m_ExtraTrailingCaptureTime.FormattedValue = "100 ns";
            m_ExtraTrailingCaptureTime.NanAllowed = false;
            m_ExtraTrailingCaptureTime.SaveRecallType = SaveRecallType.Instrument;

            // Burst Sync
            m_BurstSync.Members.Add(new EnumMemberInfo(BurstSyncType.RfAmptd, "RFAmptd", "IDLE", 1, true, true));
            // Burst sync exposes two members in the order RfAmptd then None, each with the strings
            // and ordinal given in its EnumMemberInfo.
            m_BurstSync.Members.Add(new EnumMemberInfo(BurstSyncType.None, "None", "ACTive", 2, true, true));
            this.SetScpiCommand(m_BurstSync, "[:SENSe]:PVTime:SLOT[:TYPE]");

            // Burst Width
            m_BurstWidthInSymbol.CustomerVisible = true;
            m_BurstWidthInSymbol.DisplayName = "Burst Width";
            m_BurstWidthInSymbol.EntryQuantizer = null;
            m_BurstWidthInSymbol.FormatString = "{0:D}";
            m_BurstWidthInSymbol.FormattedValue = "1";
            m_BurstWidthInSymbol.SaveRecallType = SaveRecallType.Instrument;

            // Symbol Length
            m_SymbolLengthTime.CustomerVisible = false;
            m_SymbolLengthTime.DisplayName = "";
            m_SymbolLengthTime.DynamicMax = null;
            m_SymbolLengthTime.DynamicMin = null;
            m_SymbolLengthTime.EntryQuantizer = null;
            m_SymbolLengthTime.FormatString = "{0:A3}s";
            m_SymbolLengthTime.FormattedValue = "100 ns";
            m_SymbolLengthTime.NanAllowed = false;
            m_SymbolLengthTime.SaveRecallType = SaveRecallType.Instrument;

            // Power Ref Array
            m_PowerRefArray = EnumParameterArray<PvTRegion>.EasyCreateEnumParameterArray(PvTRegion.C, true);
            // EasyCreateEnumParameterArray builds this array over PvTRegion with C as default. The
            // Size of 2 set below matches the MASK<2> suffix that appears on every command bound
            // to a two-element array in this class.
            m_PowerRefArray.CustomerVisible = true;
            m_PowerRefArray.DefaultValue = PvTRegion.C;
            m_PowerRefArray.SaveRecallType = SaveRecallType.Instrument;
            m_PowerRefArray.Size = 2;
            this.SetScpiCommand(m_PowerRefArray, "[:SENSe]:PVTime:MASK<2>:PREFerence", false);

            // Burst Slope Threshold
            m_BurstSlopeThreshold.CustomerVisible = true;
            m_BurstSlopeThreshold.DisplayName = "Burst Slope Threshold";
            m_BurstSlopeThreshold.DynamicMax = null;
            m_BurstSlopeThreshold.DynamicMin = null;
            m_BurstSlopeThreshold.EntryQuantizer = null;
            m_BurstSlopeThreshold.FormatString = "{0:F1}";
            m_BurstSlopeThreshold.FormattedValue = "0.0";
            m_BurstSlopeThreshold.FormattedValueSuffix = "dB/µs";
            m_BurstSlopeThreshold.NanAllowed = false;
            // Step and knob increments differ: the step key moves the slope threshold by 1.0 and
            // the knob moves it by 0.1. Both work within the 0.1 to 10 range set in
            // SetMinMaxDefValue; for example, one step up from the default 2 gives 3.
            m_BurstSlopeThreshold.StepProvider = new ConstantStepProvider(1.0);
            m_BurstSlopeThreshold.RpgProvider = new ConstantStepProvider(0.1);
            m_BurstSlopeThreshold.SaveRecallType = SaveRecallType.Instrument;
            this.SetScpiCommand(m_BurstSlopeThreshold, "[:SENSe]:PVTime:BURSt:SLOPe");

            // Burst Slope Detect Interval
            m_BurstSlopeDetectPeriod.CustomerVisible = true;
            m_BurstSlopeDetectPeriod.DisplayName = "Burst Slope Det Intvl";
            m_BurstSlopeDetectPeriod.DynamicMax = null;
            m_BurstSlopeDetectPeriod.DynamicMin = null;
            m_BurstSlopeDetectPeriod.EntryQuantizer = null;
            m_BurstSlopeDetectPeriod.FormatString = "{0:F1}";
            m_BurstSlopeDetectPeriod.FormattedValue = "2.0";
            m_BurstSlopeDetectPeriod.FormattedValueSuffix = "chips";
            m_BurstSlopeDetectPeriod.NanAllowed = false;
            // The detection interval uses 0.1 for both step and knob increments. SetMinMaxDefValue
            // limits it to 0.5 through 3 with a default of 2.
            m_BurstSlopeDetectPeriod.StepProvider = new ConstantStepProvider(0.1);
            m_BurstSlopeDetectPeriod.RpgProvider = new ConstantStepProvider(0.1);
            m_BurstSlopeDetectPeriod.SaveRecallType = SaveRecallType.Instrument;
            this.SetScpiCommand(m_BurstSlopeDetectPeriod, "[:SENSe]:PVTime:BURSt:SLOPe:DETection:TIME");

            // Noise Floor
            m_NoiseFloor.CustomerVisible = true;
            m_NoiseFloor.DisplayName = "Noise Floor";
            m_NoiseFloor.DynamicMax = null;
            m_NoiseFloor.DynamicMin = null;
            m_NoiseFloor.EntryQuantizer = null;
            m_NoiseFloor.FormatString = "{0:A5}dBm";
            m_NoiseFloor.FormattedValue = "-60.0 dBm";
            // The noise floor is stored internally in dBm. Its default of -200 set in
            // SetMinMaxDefValue equals the minimum of its -200 to 0 range.
            m_NoiseFloor.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_NoiseFloor.NanAllowed = false;
            m_NoiseFloor.SaveRecallType = SaveRecallType.Instrument;

            // Idle Slot Threshold
            m_IdleSlotThreshold.CustomerVisible = true;
            // The idle slot threshold is a relative level in dB with a 1.0 step and 0.1 knob
            // increment. Its default of -7 lies within the -100 to 0 range set later.
            m_IdleSlotThreshold.DisplayName = "Idle Slot Threshold";
            m_IdleSlotThreshold.DynamicMax = null;
            m_IdleSlotThreshold.DynamicMin = null;
            m_IdleSlotThreshold.EntryQuantizer = null;
            m_IdleSlotThreshold.FormatString = "{0:A5}dB";
            m_IdleSlotThreshold.FormattedValue = "-7.0 dB";
            m_IdleSlotThreshold.NanAllowed = false;
            m_IdleSlotThreshold.StepProvider = new ConstantStepProvider(1.0);
            m_IdleSlotThreshold.RpgProvider = new ConstantStepProvider(0.1);
            m_IdleSlotThreshold.SaveRecallType = SaveRecallType.Instrument;
            this.SetScpiCommand(m_IdleSlotThreshold, "[:SENSe]:PVTime:ISLot:THReshold");

            // Time Ref Array
            m_TimeRefArray = EnumParameterArray<TimeRefType>.EasyCreateEnumParameterArray(TimeRefType.Preamble, true);
            // The time reference array holds two entries and defaults to Preamble. Besides its
            // main TREFerence command, an alias spelled MASK<2>:REFerence is registered for the
            // same array.
            m_TimeRefArray.CustomerVisible = true;
            m_TimeRefArray.DefaultValue = TimeRefType.Preamble;
            m_TimeRefArray.SaveRecallType = SaveRecallType.Instrument;
            m_TimeRefArray.Size = 2;
            this.SetScpiCommand(m_TimeRefArray, "[:SENSe]:PVTime:MASK<2>:TREFerence", false);
            this.SetScpiCommandAlias(m_TimeRefArray, "[:SENSe]:PVTime:MASK<2>:REFerence", false);

            // HW Video Decimation Auto
            m_HWVideoDecimationAuto.CustomerVisible = true;
            m_HWVideoDecimationAuto.DisplayName = "";
            m_HWVideoDecimationAuto.FormatProvider = null;
            m_HWVideoDecimationAuto.FormattedValue = "Off";
            m_HWVideoDecimationAuto.SaveRecallType = SaveRecallType.Instrument;
            m_HWVideoDecimationAuto.WrapAround = true;

            // HW Video Decimation
            m_HWVideoDecimation.CustomerVisible = true;
            m_HWVideoDecimation.DisplayName = "HW Decimation";
            m_HWVideoDecimation.EntryQuantizer = null;
            m_HWVideoDecimation.FormatString = "{0:D}";
            m_HWVideoDecimation.FormattedValue = "1";
            m_HWVideoDecimation.SaveRecallType = SaveRecallType.Instrument;

            // PVT Average Counter
            m_PvtAverageCounter.CustomerVisible = true;
            m_PvtAverageCounter.DisplayName = "PVT Average Counter";
            m_PvtAverageCounter.EntryQuantizer = null;
            m_PvtAverageCounter.FormatString = "{0:D}";
            m_PvtAverageCounter.FormattedValue = "1";
            m_PvtAverageCounter.SaveRecallType = SaveRecallType.Instrument;

            // Points In Result Trace
            m_PointsInResultTrace.CustomerVisible = true;
            m_PointsInResultTrace.DisplayName = "Points In Trace";
            m_PointsInResultTrace.EntryQuantizer = null;
            m_PointsInResultTrace.FormatString = "{0:D}";
            m_PointsInResultTrace.FormattedValue = "2000";
            m_PointsInResultTrace.SaveRecallType = SaveRecallType.Instrument;

            #region Upper/Lower text area

            // Threshold Type
            m_ThresholdType.Members.Add(new EnumMemberInfo(AbsRelType.Rel, "Relative", "RELative", 0, true, true));
            // The threshold type lists Rel before Abs, with ordinals 0 and 1. SetMinMaxDefValue
            // then makes Rel the default and current value.
            m_ThresholdType.Members.Add(new EnumMemberInfo(AbsRelType.Abs, "Absolute", "ABSolute", 1, true, true));

            // Threshold Level
            m_ThresholdLvl.CustomerVisible = true;
            // The threshold level is a unitless double shown with two decimals. SetMinMaxDefValue
            // sets it to -10 within -100 to 0.
            m_ThresholdLvl.DisplayName = "";
            m_ThresholdLvl.DynamicMax = null;
            m_ThresholdLvl.DynamicMin = null;
            m_ThresholdLvl.EntryQuantizer = null;
            m_ThresholdLvl.FormatString = "{0:F2}";
            m_ThresholdLvl.FormattedValue = "1.00";
            m_ThresholdLvl.NanAllowed = false;
            m_ThresholdLvl.SaveRecallType = SaveRecallType.Instrument;

            // Abs Threshold Level
            m_AbsAmpThresholdInputBuffer.DisplayName = "Abs Threshold Lvl";
            // The absolute threshold buffer is shown in dBm and uses a 10 step with a 0.1 knob
            // increment. It gets no command string, and its visibility and save/recall type are
            // not set here.
            m_AbsAmpThresholdInputBuffer.FormatString = "{0:A4}dBm";
            m_AbsAmpThresholdInputBuffer.FormattedValue = "-10.00 dBm";
            m_AbsAmpThresholdInputBuffer.StepProvider = new LinearSequenceProvider(10);
            m_AbsAmpThresholdInputBuffer.RpgProvider = new LinearSequenceProvider(0.1);

            // Rel Threshold Level
            m_RelAmpThresholdInputBuffer.Accuracy = AccuracyFactory.Fixed(2);
            // The relative threshold buffer keeps two fixed decimals. Of the four threshold
            // parameters it is the only one bound to a command, and BURSt:STHReshold is registered
            // as a second spelling of that command.
            m_RelAmpThresholdInputBuffer.DisplayName = "Burst Search Threshold";
            m_RelAmpThresholdInputBuffer.StepProvider = new LinearSequenceProvider(10);
            m_RelAmpThresholdInputBuffer.RpgProvider = new LinearSequenceProvider(0.1);
            this.SetScpiCommand(m_RelAmpThresholdInputBuffer, "[:SENSe]:PVTime:BURSt:THReshold");
            this.SetScpiCommandAlias(m_RelAmpThresholdInputBuffer, "[:SENSe]:PVTime:BURSt:STHReshold");

            // Time Ref Offset
            int arraySize = 2;
            // arraySize (2) sets the length of the time reference offset and of all seven
            // active-slot arrays below, so changing it resizes every one of them together.
            m_TimeRefOffset.CustomerVisible = true;
            m_TimeRefOffset.DefaultValue = 0.0;
            m_TimeRefOffset.DisabledErrorMessage = "";
            // The array-level limits of plus or minus 10 ms are repeated as MaxValue and MinValue
            // on each element inside the loop.
            m_TimeRefOffset.MaximumValue = 10E-3;
            m_TimeRefOffset.MinimumValue = -10E-3;
            m_TimeRefOffset.SaveRecallType = SaveRecallType.Instrument;
            m_TimeRefOffset.Size = arraySize;
            this.SetScpiCommand(m_TimeRefOffset, "[:SENSe]:PVTime:MASK<2>:REFerence[:OFFSet]:TIME", false);
            // Both elements are configured the same way: a 1 µs step, a 10 ns knob increment, a
            // plus or minus 10 ms range, and a starting value equal to their 0.0 default.
            for (int index = 0; index < arraySize; index++)
            {
                m_TimeRefOffset[index].Accuracy = AccuracyFactory.Complex(10, 9);
                m_TimeRefOffset[index].CustomerVisible = true;
                m_TimeRefOffset[index].DefaultValue = 0.0;
                m_TimeRefOffset[index].DisplayName = "";
                m_TimeRefOffset[index].DynamicMax = null;
                m_TimeRefOffset[index].DynamicMin = null;
                m_TimeRefOffset[index].EntryQuantizer = null;
                m_TimeRefOffset[index].FormatString = "{0:A10}s";
                m_TimeRefOffset[index].FormattedValue = "100 ns";
                // Element keys are the index strings 0 and 1. The array's own key,
                // PvT_TimeRefOffset, is assigned later in BindKey.
                m_TimeRefOffset[index].Key = index.ToString();
                m_TimeRefOffset[index].MaxValue = 10E-3;
                m_TimeRefOffset[index].MinValue = -10E-3;
                m_TimeRefOffset[index].NanAllowed = false;
                m_TimeRefOffset[index].RpgProvider = new LinearSequenceProvider(0.01E-6);
                m_TimeRefOffset[index].StepProvider = new LinearSequenceProvider(1E-6);
                // Value is copied from DefaultValue, which is set earlier in the same loop body,
                // so each offset element starts at 0.0.
                m_TimeRefOffset[index].Value = m_TimeRefOffset[index].DefaultValue;
                // DisplayName is assigned twice in this loop body. This later assignment, Time Ref
                // Offset, is the one that remains.
                m_TimeRefOffset[index].DisplayName = "Time Ref Offset";
            }

            // Time Ref Time
            m_TimeRefTime.CustomerVisible = false;
            // The time reference time is hidden and starts at 0.00041667 s, about 416.67 µs. It
            // steps by 10 µs and turns by 1 µs, and SetMinMaxDefValue later limits it to plus or
            // minus 15 ms.
            m_TimeRefTime.DisplayName = "Time Ref Time";
            m_TimeRefTime.DynamicMax = null;
            m_TimeRefTime.DynamicMin = null;
            m_TimeRefTime.EntryQuantizer = null;
            m_TimeRefTime.FormatString = "{0:A10}s";
            m_TimeRefTime.FormattedValue = "100 ns";
            m_TimeRefTime.NanAllowed = false;
            m_TimeRefTime.Value = 0.00041667;
            m_TimeRefTime.Accuracy = AccuracyFactory.Complex(10, 9);
            m_TimeRefTime.SaveRecallType = SaveRecallType.Instrument;
            m_TimeRefTime.StepProvider = new LinearSequenceProvider(10E-6);
            m_TimeRefTime.RpgProvider = new LinearSequenceProvider(1E-6);

            // Initialize parameter arrays for active slot mask lines.
            m_ActiveSlotUpperMaskState.CustomerVisible = true;
            // The upper and lower test states are two-element boolean arrays, both on by default.
            // Each is bound to its own ASLot TEST command.
            m_ActiveSlotUpperMaskState.SaveRecallType = SaveRecallType.Instrument;
            m_ActiveSlotUpperMaskState.Size = arraySize;
            m_ActiveSlotUpperMaskState.DefaultValue = true;
            this.SetScpiCommand(m_ActiveSlotUpperMaskState, "[:SENSe]:PVTime:MASK<2>:ASLot:UPPer:TEST", false);
            
            m_ActiveSlotUpperMask.CustomerVisible = true;
            // The upper mask defaults to +2.5 dB at both the array and element level. The same
            // -100 to 200 range is set on the array and, inside the loop, on each element.
            m_ActiveSlotUpperMask.DefaultValue = 2.5;
            m_ActiveSlotUpperMask.DisabledErrorMessage = "";
            m_ActiveSlotUpperMask.MaximumValue = 200;
            m_ActiveSlotUpperMask.MinimumValue = -100;
            m_ActiveSlotUpperMask.SaveRecallType = SaveRecallType.Instrument;
            m_ActiveSlotUpperMask.Size = arraySize;
            this.SetScpiCommand(m_ActiveSlotUpperMask, "[:SENSe]:PVTime:MASK<2>:ASLot:UPPer:RELative", false);
            // The loop variable is named region but runs over the two mask entries, 0 and 1, not
            // over the five PvT regions counted by m_NumOfRegions.
            for (int region = 0; region < arraySize; region++)
            {
                m_ActiveSlotUpperMask[region].CustomerVisible = true;
                m_ActiveSlotUpperMask[region].DefaultValue = 2.5;
                m_ActiveSlotUpperMask[region].DisplayName = "";
                m_ActiveSlotUpperMask[region].DynamicMax = null;
                m_ActiveSlotUpperMask[region].DynamicMin = null;
                m_ActiveSlotUpperMask[region].EntryQuantizer = null;
                m_ActiveSlotUpperMask[region].FormatString = "{0:F8}dB";
                m_ActiveSlotUpperMask[region].FormattedValue = "2.5 dB";
                m_ActiveSlotUpperMask[region].Accuracy = AccuracyFactory.Fixed(2);
                m_ActiveSlotUpperMask[region].Key = region.ToString();
                m_ActiveSlotUpperMask[region].MaxValue = 200;
                m_ActiveSlotUpperMask[region].MinValue = -100;
                m_ActiveSlotUpperMask[region].NanAllowed = false;
                m_ActiveSlotUpperMask[region].RpgProvider = new LinearSequenceProvider(0.1);
                m_ActiveSlotUpperMask[region].StepProvider = new LinearSequenceProvider(10);
                // As in the time-offset loop, DisplayName is assigned twice and the later Upper
                // Mask stays. The value is set directly to 2.5 rather than copied from
                // DefaultValue.
                m_ActiveSlotUpperMask[region].DisplayName = "Upper Mask";
                m_ActiveSlotUpperMask[region].Value = 2.5;
            }

            m_ActiveSlotLowerMaskState.CustomerVisible = true;
            m_ActiveSlotLowerMaskState.SaveRecallType = SaveRecallType.Instrument;
            m_ActiveSlotLowerMaskState.Size = arraySize;
            m_ActiveSlotLowerMaskState.DefaultValue = true;
            this.SetScpiCommand(m_ActiveSlotLowerMaskState, "[:SENSe]:PVTime:MASK<2>:ASLot:LOWer:TEST", false);

            m_ActiveSlotLowerMask.CustomerVisible = true;
            // The lower mask mirrors the upper one, with -2.5 dB as default and value, the same
            // -100 to 200 range and the same increments.
            m_ActiveSlotLowerMask.DefaultValue = -2.5;
            m_ActiveSlotLowerMask.DisabledErrorMessage = "";
            m_ActiveSlotLowerMask.MaximumValue = 200;
            m_ActiveSlotLowerMask.MinimumValue = -100;
            m_ActiveSlotLowerMask.SaveRecallType = SaveRecallType.Instrument;
            m_ActiveSlotLowerMask.Size = arraySize;
            this.SetScpiCommand(m_ActiveSlotLowerMask, "[:SENSe]:PVTime:MASK<2>:ASLot:LOWer:RELative", false);
            for (int region = 0; region < arraySize; region++)
            {
                m_ActiveSlotLowerMask[region].CustomerVisible = true;
                m_ActiveSlotLowerMask[region].DefaultValue = -2.5;
                m_ActiveSlotLowerMask[region].DisplayName = "";
                m_ActiveSlotLowerMask[region].DynamicMax = null;
                m_ActiveSlotLowerMask[region].DynamicMin = null;
                m_ActiveSlotLowerMask[region].EntryQuantizer = null;
                m_ActiveSlotLowerMask[region].FormatString = "{0:F8}dB";
                m_ActiveSlotLowerMask[region].FormattedValue = "-2.5 dB";
                m_ActiveSlotLowerMask[region].Accuracy = AccuracyFactory.Fixed(2);
                m_ActiveSlotLowerMask[region].Key = region.ToString();
                m_ActiveSlotLowerMask[region].MaxValue = 200;
                m_ActiveSlotLowerMask[region].MinValue = -100;
                m_ActiveSlotLowerMask[region].NanAllowed = false;
                m_ActiveSlotLowerMask[region].RpgProvider = new LinearSequenceProvider(0.1);
                m_ActiveSlotLowerMask[region].StepProvider = new LinearSequenceProvider(10);
                m_ActiveSlotLowerMask[region].DisplayName = "Lower Mask";
                m_ActiveSlotLowerMask[region].Value = -2.5;
            }

            // The interval default of 0.00083333 s is about 833.33 µs, which is what the element
            // FormattedValue shows. The elements accept 0 to 20 ms and step by 10 µs with a 0.1 µs
            // knob increment.
            m_ActiveSlotInterval.CustomerVisible = true;
            m_ActiveSlotInterval.DefaultValue = 0.00083333;
            m_ActiveSlotInterval.DisabledErrorMessage = "";
            m_ActiveSlotInterval.MaximumValue = 10E-3;
            m_ActiveSlotInterval.MinimumValue = 0;
            m_ActiveSlotInterval.SaveRecallType = SaveRecallType.Instrument;
            m_ActiveSlotInterval.Size = arraySize;
            this.SetScpiCommand(m_ActiveSlotInterval, "[:SENSe]:PVTime:MASK<2>:ASLot:SWEep:TIME", false);
            for (int region = 0; region < arraySize; region++)
            {
                m_ActiveSlotInterval[region].CustomerVisible = true;
                m_ActiveSlotInterval[region].DefaultValue = 0.00083333;
                m_ActiveSlotInterval[region].DisplayName = "Interval";
                m_ActiveSlotInterval[region].DynamicMax = null;
                m_ActiveSlotInterval[region].DynamicMin = null;
                m_ActiveSlotInterval[region].EntryQuantizer = null;
                m_ActiveSlotInterval[region].FormatString = "{0:A10}s";
                m_ActiveSlotInterval[region].FormattedValue = "833.33 us";
                m_ActiveSlotInterval[region].Accuracy = AccuracyFactory.Complex(10, 9);
                m_ActiveSlotInterval[region].Key = region.ToString();
                m_ActiveSlotInterval[region].MaxValue = 20E-3;
                m_ActiveSlotInterval[region].MinValue = 0;
                m_ActiveSlotInterval[region].NanAllowed = false;
                m_ActiveSlotInterval[region].RpgProvider = new LinearSequenceProvider(0.1E-6);
                m_ActiveSlotInterval[region].StepProvider = new LinearSequenceProvider(10E-6);
                m_ActiveSlotInterval[region].Value = 0.00083333;
            }

            // The start offset of each mask defaults to 0 within plus or minus 10 ms. The Value
            // assignment at the end of the loop leaves each element at 0.0.
            m_ActiveSlotStartTime.CustomerVisible = true;
            m_ActiveSlotStartTime.DefaultValue = 0.0;
            m_ActiveSlotStartTime.DisabledErrorMessage = "";
            m_ActiveSlotStartTime.MaximumValue = 10E-3;
            m_ActiveSlotStartTime.MinimumValue = -10E-3;
            m_ActiveSlotStartTime.SaveRecallType = SaveRecallType.Instrument;
            m_ActiveSlotStartTime.Size = arraySize;
            this.SetScpiCommand(m_ActiveSlotStartTime, "[:SENSe]:PVTime:MASK<2>:ASLot:TIME:STARt", false);
            for (int region = 0; region < arraySize; region++)
            {
                m_ActiveSlotStartTime[region].CustomerVisible = true;
                m_ActiveSlotStartTime[region].DefaultValue = 0.0;
                m_ActiveSlotStartTime[region].DisplayName = "Offset Start";
                m_ActiveSlotStartTime[region].DynamicMax = null;
                m_ActiveSlotStartTime[region].DynamicMin = null;
                m_ActiveSlotStartTime[region].EntryQuantizer = null;
                m_ActiveSlotStartTime[region].FormatString = "{0:A10}s";
                m_ActiveSlotStartTime[region].FormattedValue = "833.33 us";
                m_ActiveSlotStartTime[region].Accuracy = AccuracyFactory.Complex(10, 9);
                m_ActiveSlotStartTime[region].Key = region.ToString();
                m_ActiveSlotStartTime[region].MaxValue = 10E-3;
                m_ActiveSlotStartTime[region].MinValue = -10E-3;
                m_ActiveSlotStartTime[region].NanAllowed = false;
                m_ActiveSlotStartTime[region].RpgProvider = new LinearSequenceProvider(0.1E-6);
                m_ActiveSlotStartTime[region].StepProvider = new LinearSequenceProvider(10E-6);                
                m_ActiveSlotStartTime[region].Value = 0.0;
            }

            // The stop offset defaults to 0.00083333 s. With the default start of 0, stop minus
            // start equals the default interval of 0.00083333 s for each mask.
            m_ActiveSlotStopTime.CustomerVisible = true;
            m_ActiveSlotStopTime.DefaultValue = 0.00083333;
            m_ActiveSlotStopTime.DisabledErrorMessage = "";
            m_ActiveSlotStopTime.MaximumValue = 10E-3;
            m_ActiveSlotStopTime.MinimumValue = -10E-3;
            m_ActiveSlotStopTime.SaveRecallType = SaveRecallType.Instrument;
            m_ActiveSlotStopTime.Size = arraySize;
            this.SetScpiCommand(m_ActiveSlotStopTime, "[:SENSe]:PVTime:MASK<2>:ASLot:TIME:STOP", false);
            for (int region = 0; region < arraySize; region++)
            {
                m_ActiveSlotStopTime[region].CustomerVisible = true;
                m_ActiveSlotStopTime[region].DefaultValue = 0.00083333;
                m_ActiveSlotStopTime[region].DisplayName = "Offset Stop";
                m_ActiveSlotStopTime[region].DynamicMax = null;
                m_ActiveSlotStopTime[region].DynamicMin = null;
                m_ActiveSlotStopTime[region].EntryQuantizer = null;
                m_ActiveSlotStopTime[region].FormatString = "{0:A10}s";
                m_ActiveSlotStopTime[region].FormattedValue = "833.33 us";
                m_ActiveSlotStopTime[region].Accuracy = AccuracyFactory.Complex(10, 9);
                m_ActiveSlotStopTime[region].Key = region.ToString();
                m_ActiveSlotStopTime[region].MaxValue = 10E-3;
                m_ActiveSlotStopTime[region].MinValue = -10E-3;
                m_ActiveSlotStopTime[region].NanAllowed = false;
                m_ActiveSlotStopTime[region].RpgProvider = new LinearSequenceProvider(0.1E-6);
                m_ActiveSlotStopTime[region].StepProvider = new LinearSequenceProvider(10E-6);
                m_ActiveSlotStopTime[region].Value = 0.00083333;
            }

            // Region selection
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.A, "A", "A", 0, true, true));
            // Five members A to E with ordinals 0 to 4. m_NumOfRegions must stay equal to this
            // count so that each selectable region has an element in the per-region arrays.
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.B, "B", "B", 1, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.C, "C", "C", 2, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.D, "D", "D", 3, true, true));
            m_RegionSelection.Members.Add(new EnumMemberInfo(PvTRegion.E, "E", "E", 4, true, true));
            m_RegionSelection.DefaultValue = PvTRegion.A;
            // Region selection takes its default A here, since SetMinMaxDefValue does not set it.
            m_RegionSelection.Value = m_RegionSelection.DefaultValue;

            // Region State
            string GenericMaskScpiCommand = "[:SENSe]:PVTime:MASK<2>:LIST";
            // GenericMaskScpiCommand is the common prefix; each list that gets a command appends a
            // suffix such as :UPPer:TEST. The four-argument overload both sizes the list and binds
            // its command. The boolean element type makes both slots BooleanParameter elements.
            this.InitializeListArray(m_UpperRegionStateListArray, typeof(IBooleanParameter), null, GenericMaskScpiCommand + ":UPPer:TEST");
            this.InitializeListArray(m_LowerRegionStateListArray, typeof(IBooleanParameter), null, GenericMaskScpiCommand + ":LOWer:TEST");
            // Region state arrays are hidden, default to false for all five regions in both the
            // _BS and _MS sets, and have no command of their own. Their values reach a command
            // only through the list they are copied into.
            m_UpperRegionStateArray_BS.CustomerVisible = false;
            m_UpperRegionStateArray_BS.DefaultValue = false;
            m_UpperRegionStateArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperRegionStateArray_BS.Size = m_NumOfRegions;
            m_LowerRegionStateArray_BS.CustomerVisible = false;
            m_LowerRegionStateArray_BS.DefaultValue = false;
            m_LowerRegionStateArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerRegionStateArray_BS.Size = m_NumOfRegions;
            m_UpperRegionStateArray_MS.CustomerVisible = false;
            m_UpperRegionStateArray_MS.DefaultValue = false;
            m_UpperRegionStateArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperRegionStateArray_MS.Size = m_NumOfRegions;
            m_LowerRegionStateArray_MS.CustomerVisible = false;
            m_LowerRegionStateArray_MS.DefaultValue = false;
            m_LowerRegionStateArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerRegionStateArray_MS.Size = m_NumOfRegions;

            // Start Time
            this.InitializeListArray(m_StartTimeListArray, typeof(ITimeParameter), null, GenericMaskScpiCommand + ":TIME:STARt");
            // For start times, the list binds :TIME:STARt, and the _BS and _MS arrays each hold
            // five hidden times with default 0, limited to plus or minus 10 ms.
            m_StartTimeArray_BS.CustomerVisible = false;
            m_StartTimeArray_BS.DefaultValue = 0.0;
            m_StartTimeArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_StartTimeArray_BS.Size = m_NumOfRegions;
            m_StartTimeArray_BS.MaximumValue = 10E-3;
            m_StartTimeArray_BS.MinimumValue = -10E-3;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_StartTimeArray_BS[i].StepProvider = new LinearSequenceProvider(10E-6);
                m_StartTimeArray_BS[i].RpgProvider = new LinearSequenceProvider(0.1E-6);
            }
            m_StartTimeArray_MS.CustomerVisible = false;
            m_StartTimeArray_MS.DefaultValue = 0.0;
            m_StartTimeArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_StartTimeArray_MS.Size = m_NumOfRegions;
            m_StartTimeArray_MS.MaximumValue = 10E-3;
            m_StartTimeArray_MS.MinimumValue = -10E-3;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_StartTimeArray_MS[i].StepProvider = new LinearSequenceProvider(10E-6);
                m_StartTimeArray_MS[i].RpgProvider = new LinearSequenceProvider(0.1E-6);
            }

            // Stop Time
            this.InitializeListArray(m_StopTimeListArray, typeof(ITimeParameter), null, GenericMaskScpiCommand + ":TIME:STOP");
            // Stop times repeat the start-time setup with the :TIME:STOP suffix, a default of 0
            // and a plus or minus 10 ms range.
            m_StopTimeArray_BS.CustomerVisible = false;
            m_StopTimeArray_BS.DefaultValue = 0.0;
            m_StopTimeArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_StopTimeArray_BS.Size = m_NumOfRegions;
            m_StopTimeArray_BS.MaximumValue = 10E-3;
            m_StopTimeArray_BS.MinimumValue = -10E-3;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_StopTimeArray_BS[i].StepProvider = new LinearSequenceProvider(10E-6);
                m_StopTimeArray_BS[i].RpgProvider = new LinearSequenceProvider(0.1E-6);
            }
            m_StopTimeArray_MS.CustomerVisible = false;
            m_StopTimeArray_MS.DefaultValue = 0.0;
            m_StopTimeArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_StopTimeArray_MS.Size = m_NumOfRegions;
            m_StopTimeArray_MS.MaximumValue = 10E-3;
            m_StopTimeArray_MS.MinimumValue = -10E-3;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_StopTimeArray_MS[i].StepProvider = new LinearSequenceProvider(10E-6);
                m_StopTimeArray_MS[i].RpgProvider = new LinearSequenceProvider(0.1E-6);
            }

            // Idle Slot Interval
            this.InitializeListArray(m_IdleSlotIntervalListArray, typeof(ITimeParameter), null, GenericMaskScpiCommand + ":SWEep:TIME");
            // The idle slot interval list binds :SWEep:TIME. Its single array allows 0 to 20 ms
            // per region, with a default of 0.
            m_IdleSlotIntervalArray.CustomerVisible = false;
            m_IdleSlotIntervalArray.DefaultValue = 0.0;
            m_IdleSlotIntervalArray.SaveRecallType = SaveRecallType.Instrument;
            m_IdleSlotIntervalArray.Size = m_NumOfRegions;
            m_IdleSlotIntervalArray.MaximumValue = 20E-3;
            m_IdleSlotIntervalArray.MinimumValue = 0;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_IdleSlotIntervalArray[i].StepProvider = new LinearSequenceProvider(10E-6);
                m_IdleSlotIntervalArray[i].RpgProvider = new LinearSequenceProvider(0.1E-6);
            }

            // Upper Fail Condition
            this.InitializeListArray(m_UpperFailConditionListArray, typeof(IEnumParameter), typeof(AbsRelAndOrType));
            // The list uses the three-argument overload, so its slots get an enum element type
            // over AbsRelAndOrType but no command string. EasyCreateEnumParameterArray returns the
            // array with Rel as default, and Size then gives it one entry per region.
            m_UpperFailConditionArray_BS = EnumParameterArray<AbsRelAndOrType>.EasyCreateEnumParameterArray(
                AbsRelAndOrType.Rel, true);
            m_UpperFailConditionArray_BS.CustomerVisible = false;
            m_UpperFailConditionArray_BS.DefaultValue = AbsRelAndOrType.Rel;
            m_UpperFailConditionArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperFailConditionArray_BS.Size = m_NumOfRegions;
            m_UpperFailConditionArray_MS = EnumParameterArray<AbsRelAndOrType>.EasyCreateEnumParameterArray(
                AbsRelAndOrType.Rel, true);
            m_UpperFailConditionArray_MS.CustomerVisible = false;
            m_UpperFailConditionArray_MS.DefaultValue = AbsRelAndOrType.Rel;
            m_UpperFailConditionArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperFailConditionArray_MS.Size = m_NumOfRegions;

            // Upper Abs Start
            this.InitializeListArray(m_UpperAbsStartListArray, typeof(IAmplitudeParameter), null);
            // Absolute start limits have a list without a command and two five-element amplitude
            // arrays defaulting to 0, with no range set here. ConfigureRegionAbsLimitArray later
            // gives each element its dBm units.
            m_UpperAbsStartArray_BS.CustomerVisible = false;
            m_UpperAbsStartArray_BS.DefaultValue = 0.0;
            m_UpperAbsStartArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperAbsStartArray_BS.Size = m_NumOfRegions;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_UpperAbsStartArray_BS[i].StepProvider = new LinearSequenceProvider(10);
                m_UpperAbsStartArray_BS[i].RpgProvider = new LinearSequenceProvider(1);
            }
            m_UpperAbsStartArray_MS.CustomerVisible = false;
            m_UpperAbsStartArray_MS.DefaultValue = 0.0;
            m_UpperAbsStartArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperAbsStartArray_MS.Size = m_NumOfRegions;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_UpperAbsStartArray_MS[i].StepProvider = new LinearSequenceProvider(10);
                m_UpperAbsStartArray_MS[i].RpgProvider = new LinearSequenceProvider(1);
            }

            // Upper Abs Stop
            this.InitializeListArray(m_UpperAbsStopAutoListArray, typeof(IBooleanParameter), null);
            // Each absolute stop limit comes with an auto-flag array defaulting to true. The flag
            // list and the value list both use the three-argument overload, so neither gets a
            // command string.
            m_UpperAbsStopAutoArray_BS.CustomerVisible = false;
            m_UpperAbsStopAutoArray_BS.DefaultValue = true;
            m_UpperAbsStopAutoArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperAbsStopAutoArray_BS.Size = m_NumOfRegions;
            m_UpperAbsStopAutoArray_MS.CustomerVisible = false;
            m_UpperAbsStopAutoArray_MS.DefaultValue = true;
            m_UpperAbsStopAutoArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperAbsStopAutoArray_MS.Size = m_NumOfRegions;
            this.InitializeListArray(m_UpperAbsStopListArray, typeof(IAmplitudeParameter), null);
            m_UpperAbsStopArray_BS.CustomerVisible = false;
            m_UpperAbsStopArray_BS.DefaultValue = 0.0;
            m_UpperAbsStopArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperAbsStopArray_BS.Size = m_NumOfRegions;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_UpperAbsStopArray_BS[i].StepProvider = new LinearSequenceProvider(10);
                m_UpperAbsStopArray_BS[i].RpgProvider = new LinearSequenceProvider(1);
            }
            m_UpperAbsStopArray_MS.CustomerVisible = false;
            m_UpperAbsStopArray_MS.DefaultValue = 0.0;
            m_UpperAbsStopArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperAbsStopArray_MS.Size = m_NumOfRegions;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_UpperAbsStopArray_MS[i].StepProvider = new LinearSequenceProvider(10);
                m_UpperAbsStopArray_MS[i].RpgProvider = new LinearSequenceProvider(1);
            }

            // Upper Rel Start
            this.InitializeListArray(m_UpperRelStartListArray, typeof(IRelativeAmplitudeParameter), null, GenericMaskScpiCommand + ":UPPer:RELative");
            // Among the amplitude limit lists, only the two relative start lists get a command.
            // This one binds :UPPer:RELative, and both of its arrays are limited to -100 to 200
            // with a default of 0.
            m_UpperRelStartArray_BS.CustomerVisible = false;
            m_UpperRelStartArray_BS.DefaultValue = 0.0;
            m_UpperRelStartArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperRelStartArray_BS.Size = m_NumOfRegions;
            m_UpperRelStartArray_BS.MaximumValue = 200;
            m_UpperRelStartArray_BS.MinimumValue = -100;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_UpperRelStartArray_BS[i].StepProvider = new LinearSequenceProvider(10);
                m_UpperRelStartArray_BS[i].RpgProvider = new LinearSequenceProvider(0.1);
            }
            m_UpperRelStartArray_MS.CustomerVisible = false;
            m_UpperRelStartArray_MS.DefaultValue = 0.0;
            m_UpperRelStartArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperRelStartArray_MS.Size = m_NumOfRegions;
            m_UpperRelStartArray_MS.MaximumValue = 200;
            m_UpperRelStartArray_MS.MinimumValue = -100;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_UpperRelStartArray_MS[i].StepProvider = new LinearSequenceProvider(10);
                m_UpperRelStartArray_MS[i].RpgProvider = new LinearSequenceProvider(0.1);
            }

            // Upper Rel Stop
            this.InitializeListArray(m_UpperRelStopAutoListArray, typeof(IBooleanParameter), null);
            // Upper relative stop follows the same layout as absolute stop: auto flags default to
            // true, values default to 0 within -100 to 200, and neither list gets a command.
            m_UpperRelStopAutoArray_BS.CustomerVisible = false;
            m_UpperRelStopAutoArray_BS.DefaultValue = true;
            m_UpperRelStopAutoArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperRelStopAutoArray_BS.Size = m_NumOfRegions;
            m_UpperRelStopAutoArray_MS.CustomerVisible = false;
            m_UpperRelStopAutoArray_MS.DefaultValue = true;
            m_UpperRelStopAutoArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperRelStopAutoArray_MS.Size = m_NumOfRegions;
            this.InitializeListArray(m_UpperRelStopListArray, typeof(IRelativeAmplitudeParameter), null);
            m_UpperRelStopArray_BS.CustomerVisible = false;
            m_UpperRelStopArray_BS.DefaultValue = 0.0;
            m_UpperRelStopArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperRelStopArray_BS.Size = m_NumOfRegions;
            m_UpperRelStopArray_BS.MaximumValue = 200;
            m_UpperRelStopArray_BS.MinimumValue = -100;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_UpperRelStopArray_BS[i].StepProvider = new LinearSequenceProvider(10);
                m_UpperRelStopArray_BS[i].RpgProvider = new LinearSequenceProvider(1);
            }
            m_UpperRelStopArray_MS.CustomerVisible = false;
            m_UpperRelStopArray_MS.DefaultValue = 0.0;
            m_UpperRelStopArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_UpperRelStopArray_MS.Size = m_NumOfRegions;
            m_UpperRelStopArray_MS.MaximumValue = 200;
            m_UpperRelStopArray_MS.MinimumValue = -100;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_UpperRelStopArray_MS[i].StepProvider = new LinearSequenceProvider(10);
                m_UpperRelStopArray_MS[i].RpgProvider = new LinearSequenceProvider(1);
            }

            // Lower Fail Condition
            this.InitializeListArray(m_LowerFailConditionListArray, typeof(IEnumParameter), typeof(AbsRelAndOrType));
            // Lower fail condition repeats the upper one: an enum over AbsRelAndOrType, default
            // Rel, five entries in each of the _BS and _MS arrays, and a list without a command.
            m_LowerFailConditionArray_BS = EnumParameterArray<AbsRelAndOrType>.EasyCreateEnumParameterArray(
                AbsRelAndOrType.Rel, true);
            m_LowerFailConditionArray_BS.CustomerVisible = false;
            m_LowerFailConditionArray_BS.DefaultValue = AbsRelAndOrType.Rel;
            m_LowerFailConditionArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerFailConditionArray_BS.Size = m_NumOfRegions;
            m_LowerFailConditionArray_MS = EnumParameterArray<AbsRelAndOrType>.EasyCreateEnumParameterArray(
                AbsRelAndOrType.Rel, true);
            m_LowerFailConditionArray_MS.CustomerVisible = false;
            m_LowerFailConditionArray_MS.DefaultValue = AbsRelAndOrType.Rel;
            m_LowerFailConditionArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerFailConditionArray_MS.Size = m_NumOfRegions;

            // Lower Abs Start
            this.InitializeListArray(m_LowerAbsStartListArray, typeof(IAmplitudeParameter), null);
            // The lower absolute start, stop and stop-auto blocks repeat the upper ones, including
            // a step of 10, a knob increment of 1 per element, and defaults of 0 for values and
            // true for auto flags.
            m_LowerAbsStartArray_BS.CustomerVisible = false;
            m_LowerAbsStartArray_BS.DefaultValue = 0.0;
            m_LowerAbsStartArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerAbsStartArray_BS.Size = m_NumOfRegions;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_LowerAbsStartArray_BS[i].StepProvider = new LinearSequenceProvider(10);
                m_LowerAbsStartArray_BS[i].RpgProvider = new LinearSequenceProvider(1);
            }
            m_LowerAbsStartArray_MS.CustomerVisible = false;
            m_LowerAbsStartArray_MS.DefaultValue = 0.0;
            m_LowerAbsStartArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerAbsStartArray_MS.Size = m_NumOfRegions;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_LowerAbsStartArray_MS[i].StepProvider = new LinearSequenceProvider(10);
                m_LowerAbsStartArray_MS[i].RpgProvider = new LinearSequenceProvider(1);
            }

            // Lower Abs Stop
            this.InitializeListArray(m_LowerAbsStopAutoListArray, typeof(IBooleanParameter), null);
            m_LowerAbsStopAutoArray_BS.CustomerVisible = false;
            m_LowerAbsStopAutoArray_BS.DefaultValue = true;
            m_LowerAbsStopAutoArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerAbsStopAutoArray_BS.Size = m_NumOfRegions;
            m_LowerAbsStopAutoArray_MS.CustomerVisible = false;
            m_LowerAbsStopAutoArray_MS.DefaultValue = true;
            m_LowerAbsStopAutoArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerAbsStopAutoArray_MS.Size = m_NumOfRegions;
            this.InitializeListArray(m_LowerAbsStopListArray, typeof(IAmplitudeParameter), null);
            m_LowerAbsStopArray_BS.CustomerVisible = false;
            m_LowerAbsStopArray_BS.DefaultValue = 0.0;
            m_LowerAbsStopArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerAbsStopArray_BS.Size = m_NumOfRegions;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_LowerAbsStopArray_BS[i].StepProvider = new LinearSequenceProvider(10);
                m_LowerAbsStopArray_BS[i].RpgProvider = new LinearSequenceProvider(1);
            }
            m_LowerAbsStopArray_MS.CustomerVisible = false;
            m_LowerAbsStopArray_MS.DefaultValue = 0.0;
            m_LowerAbsStopArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerAbsStopArray_MS.Size = m_NumOfRegions;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_LowerAbsStopArray_MS[i].StepProvider = new LinearSequenceProvider(10);
                m_LowerAbsStopArray_MS[i].RpgProvider = new LinearSequenceProvider(1);
            }

            // Lower Rel Start
            this.InitializeListArray(m_LowerRelStartListArray, typeof(IRelativeAmplitudeParameter), null, GenericMaskScpiCommand + ":LOWer:RELative");
            // Lower relative start binds :LOWer:RELative and limits both of its arrays to -100 to
            // 200 with a default of 0.
            m_LowerRelStartArray_BS.CustomerVisible = false;
            m_LowerRelStartArray_BS.DefaultValue = 0.0;
            m_LowerRelStartArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerRelStartArray_BS.Size = m_NumOfRegions;
            m_LowerRelStartArray_BS.MaximumValue = 200;
            m_LowerRelStartArray_BS.MinimumValue = -100;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_LowerRelStartArray_BS[i].StepProvider = new LinearSequenceProvider(10);
                m_LowerRelStartArray_BS[i].RpgProvider = new LinearSequenceProvider(1);
            }
            m_LowerRelStartArray_MS.CustomerVisible = false;
            m_LowerRelStartArray_MS.DefaultValue = 0.0;
            m_LowerRelStartArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerRelStartArray_MS.Size = m_NumOfRegions;
            m_LowerRelStartArray_MS.MaximumValue = 200;
            m_LowerRelStartArray_MS.MinimumValue = -100;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_LowerRelStartArray_MS[i].StepProvider = new LinearSequenceProvider(10);
                m_LowerRelStartArray_MS[i].RpgProvider = new LinearSequenceProvider(1);
            }

            // Lower Rel Stop
            this.InitializeListArray(m_LowerRelStopAutoListArray, typeof(IBooleanParameter), null);
            m_LowerRelStopAutoArray_BS.CustomerVisible = false;
            m_LowerRelStopAutoArray_BS.DefaultValue = true;
            m_LowerRelStopAutoArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerRelStopAutoArray_BS.Size = m_NumOfRegions;
            m_LowerRelStopAutoArray_MS.CustomerVisible = false;
            m_LowerRelStopAutoArray_MS.DefaultValue = true;
            m_LowerRelStopAutoArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerRelStopAutoArray_MS.Size = m_NumOfRegions;
            this.InitializeListArray(m_LowerRelStopListArray, typeof(IRelativeAmplitudeParameter), null);
            m_LowerRelStopArray_BS.CustomerVisible = false;
            m_LowerRelStopArray_BS.DefaultValue = 0.0;
            m_LowerRelStopArray_BS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerRelStopArray_BS.Size = m_NumOfRegions;
            m_LowerRelStopArray_BS.MaximumValue = 200;
            m_LowerRelStopArray_BS.MinimumValue = -100;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_LowerRelStopArray_BS[i].StepProvider = new LinearSequenceProvider(10);
                m_LowerRelStopArray_BS[i].RpgProvider = new LinearSequenceProvider(1);
            }
            m_LowerRelStopArray_MS.CustomerVisible = false;
            m_LowerRelStopArray_MS.DefaultValue = 0.0;
            m_LowerRelStopArray_MS.SaveRecallType = SaveRecallType.Instrument;
            m_LowerRelStopArray_MS.Size = m_NumOfRegions;
            m_LowerRelStopArray_MS.MaximumValue = 200;
            m_LowerRelStopArray_MS.MinimumValue = -100;
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                m_LowerRelStopArray_MS[i].StepProvider = new LinearSequenceProvider(10);
                m_LowerRelStopArray_MS[i].RpgProvider = new LinearSequenceProvider(1);
            }

            // Configure UI and SCPI setting
            for (int i = 0; i < m_NumOfRegions; i++)
            {
                // Runs after all per-array blocks, so the display names, units and increments set
                // by the three ConfigureRegion helpers are the ones left on each of the five
                // elements. For example, every region time element ends with a constant 10 µs step
                // and a 0.1 µs knob increment.
                this.ConfigureRegionTimeArray(ref m_StartTimeArray_BS, i, "Offset Start");
                this.ConfigureRegionTimeArray(ref m_StartTimeArray_MS, i, "Offset Start");
                this.ConfigureRegionTimeArray(ref m_StopTimeArray_BS, i, "Offset Stop");
                this.ConfigureRegionTimeArray(ref m_StopTimeArray_MS, i, "Offset Stop");
                this.ConfigureRegionTimeArray(ref m_IdleSlotIntervalArray, i, "Interval");
                this.ConfigureRegionAbsLimitArray(ref m_UpperAbsStartArray_BS, i, "Upper Abs Limit Start");
                this.ConfigureRegionAbsLimitArray(ref m_UpperAbsStartArray_MS, i, "Upper Abs Limit Start");
                this.ConfigureRegionAbsLimitArray(ref m_UpperAbsStopArray_BS, i, "Upper Abs Limit Stop");
                this.ConfigureRegionAbsLimitArray(ref m_UpperAbsStopArray_MS, i, "Upper Abs Limit Stop");
                this.ConfigureRegionRelLimitArray(ref m_UpperRelStartArray_BS, i, "Upper Mask");
                this.ConfigureRegionRelLimitArray(ref m_UpperRelStartArray_MS, i, "Upper Mask");
                this.ConfigureRegionRelLimitArray(ref m_UpperRelStopArray_BS, i, "Lower Mask");
                this.ConfigureRegionRelLimitArray(ref m_UpperRelStopArray_MS, i, "Lower Mask");
                this.ConfigureRegionAbsLimitArray(ref m_LowerAbsStartArray_BS, i, "Lower Abs Limit Start");
                this.ConfigureRegionAbsLimitArray(ref m_LowerAbsStartArray_MS, i, "Lower Abs Limit Start");
                this.ConfigureRegionAbsLimitArray(ref m_LowerAbsStopArray_BS, i, "Lower Abs Limit Stop");
                this.ConfigureRegionAbsLimitArray(ref m_LowerAbsStopArray_MS, i, "Lower Abs Limit Stop");
                this.ConfigureRegionRelLimitArray(ref m_LowerRelStartArray_BS, i, "Lower Mask");
                this.ConfigureRegionRelLimitArray(ref m_LowerRelStartArray_MS, i, "Lower Mask");
                this.ConfigureRegionRelLimitArray(ref m_LowerRelStopArray_BS, i, "Lower Rel Limit Stop");
                this.ConfigureRegionRelLimitArray(ref m_LowerRelStopArray_MS, i, "Lower Rel Limit Stop");
            }
            // Packs each five-element source into its list: _BS arrays go to slot 0 and _MS arrays
            // to slot 1. The element type passed matches the source values: bool, double or
            // AbsRelAndOrType. In this class the lists are filled only here, during construction.
            CopyToScpiArray(m_UpperRegionStateArray_BS, m_UpperRegionStateListArray, typeof(bool), 0);
            CopyToScpiArray(m_UpperRegionStateArray_MS, m_UpperRegionStateListArray, typeof(bool), 1);
            CopyToScpiArray(m_LowerRegionStateArray_BS, m_LowerRegionStateListArray, typeof(bool), 0);
            CopyToScpiArray(m_LowerRegionStateArray_MS, m_LowerRegionStateListArray, typeof(bool), 1);
            CopyToScpiArray(m_StartTimeArray_BS, m_StartTimeListArray, typeof(double), 0);
            CopyToScpiArray(m_StartTimeArray_MS, m_StartTimeListArray, typeof(double), 1);
            CopyToScpiArray(m_StopTimeArray_BS, m_StopTimeListArray, typeof(double), 0);
            CopyToScpiArray(m_StopTimeArray_MS, m_StopTimeListArray, typeof(double), 1);
            // The idle-slot interval has no _MS counterpart, so only slot 0 of its list is filled.
            CopyToScpiArray(m_IdleSlotIntervalArray, m_IdleSlotIntervalListArray, typeof(double), 0);
            // Enum arrays pass typeof(AbsRelAndOrType), so CopyArray becomes a typed enum array
            // and is stored through the general ListValue branch of CopyToScpiArray.
            CopyToScpiArray(m_UpperFailConditionArray_BS, m_UpperFailConditionListArray, typeof(AbsRelAndOrType), 0);
            CopyToScpiArray(m_UpperFailConditionArray_MS, m_UpperFailConditionListArray, typeof(AbsRelAndOrType), 1);
            CopyToScpiArray(m_UpperAbsStartArray_BS, m_UpperAbsStartListArray, typeof(double), 0);
            CopyToScpiArray(m_UpperAbsStartArray_MS, m_UpperAbsStartListArray, typeof(double), 1);
            CopyToScpiArray(m_UpperAbsStopAutoArray_BS, m_UpperAbsStopAutoListArray, typeof(bool), 0);
            CopyToScpiArray(m_UpperAbsStopAutoArray_MS, m_UpperAbsStopAutoListArray, typeof(bool), 1);
            CopyToScpiArray(m_UpperAbsStopArray_BS, m_UpperAbsStopListArray, typeof(double), 0);
            CopyToScpiArray(m_UpperAbsStopArray_MS, m_UpperAbsStopListArray, typeof(double), 1);
            CopyToScpiArray(m_UpperRelStartArray_BS, m_UpperRelStartListArray, typeof(double), 0);
            CopyToScpiArray(m_UpperRelStartArray_MS, m_UpperRelStartListArray, typeof(double), 1);
            CopyToScpiArray(m_UpperRelStopAutoArray_BS, m_UpperRelStopAutoListArray, typeof(bool), 0);
            CopyToScpiArray(m_UpperRelStopAutoArray_MS, m_UpperRelStopAutoListArray, typeof(bool), 1);
            CopyToScpiArray(m_UpperRelStopArray_BS, m_UpperRelStopListArray, typeof(double), 0);
            CopyToScpiArray(m_UpperRelStopArray_MS, m_UpperRelStopListArray, typeof(double), 1);
            CopyToScpiArray(m_LowerFailConditionArray_BS, m_LowerFailConditionListArray, typeof(AbsRelAndOrType), 0);
            CopyToScpiArray(m_LowerFailConditionArray_MS, m_LowerFailConditionListArray, typeof(AbsRelAndOrType), 1);
            CopyToScpiArray(m_LowerAbsStartArray_BS, m_LowerAbsStartListArray, typeof(double), 0);
            CopyToScpiArray(m_LowerAbsStartArray_MS, m_LowerAbsStartListArray, typeof(double), 1);
            CopyToScpiArray(m_LowerAbsStopAutoArray_BS, m_LowerAbsStopAutoListArray, typeof(bool), 0);
            CopyToScpiArray(m_LowerAbsStopAutoArray_MS, m_LowerAbsStopAutoListArray, typeof(bool), 1);
            CopyToScpiArray(m_LowerAbsStopArray_BS, m_LowerAbsStopListArray, typeof(double), 0);
            CopyToScpiArray(m_LowerAbsStopArray_MS, m_LowerAbsStopListArray, typeof(double), 1);
            CopyToScpiArray(m_LowerRelStartArray_BS, m_LowerRelStartListArray, typeof(double), 0);
            CopyToScpiArray(m_LowerRelStartArray_MS, m_LowerRelStartListArray, typeof(double), 1);
            CopyToScpiArray(m_LowerRelStopAutoArray_BS, m_LowerRelStopAutoListArray, typeof(bool), 0);
            CopyToScpiArray(m_LowerRelStopAutoArray_MS, m_LowerRelStopAutoListArray, typeof(bool), 1);
            CopyToScpiArray(m_LowerRelStopArray_BS, m_LowerRelStopListArray, typeof(double), 0);
            CopyToScpiArray(m_LowerRelStopArray_MS, m_LowerRelStopListArray, typeof(double), 1);
            #endregion
        }
        #region Initialization
        /// <summary>
        /// Initialize Single List Array
        /// </summary>
        /// <param name="target"></param>
        /// <param name="elementType">
        /// The type of the parameter.
        /// If boolean:  typeof(IBooleanParameter)
        /// If decimal: typeof(IRelativeAmplitudeParameter)
        /// If enum: typeof(IEnumParameter)
        /// If amplitude: typeof(IAmplitudeParameter)
        /// If time: typeof(ITimeParameter)
        /// </param>
        /// <param name="enumType">
        /// Type of the enumeration value.
        /// </param>
        /// <param name="scpiMnemonic">
        /// SCPI commands.
        /// </param>
        private void InitializeListArray(IListParameterArray target, Type elementType, Type enumType, String scpiMnemonic)
        {
            // Shares all sizing and typing with the three-argument overload and adds only the
            // command binding. The false argument matches every other array command in this class.
            InitializeListArray(target, elementType, enumType);
            // Binding happens after sizing, so the command is attached to a list that already has
            // its two typed slots.
            this.SetScpiCommand(target, scpiMnemonic, false);
        }

        /// <summary>
        /// Initialize Single List Array
        /// </summary>
        /// <param name="target"></param>
        /// <param name="elementType">
        /// The type of the parameter.
        /// If boolean:  typeof(IBooleanParameter)
        /// If decimal: typeof(IRelativeAmplitudeParameter)
        /// If amplitude: typeof(IAmplitudeParameter)
        /// If time: typeof(ITimeParameter)
        /// </param>
        private void InitializeListArray(IListParameterArray target, Type elementType, Type enumType)
        {
            // Only forwards to InitParameterArray. Lists that need no command, such as the
            // fail-condition and absolute-limit lists, are set up through this overload.
            InitParameterArray(target, elementType, enumType);
        }
        
        /// <summary>
        /// Makes a list array visible, gives it two slots, a null default and no save/recall, then
        /// sets the element type of both slots from elementType. enumType is read only by the enum
        /// branch, and the other callers pass null for it.
        /// </summary>
        private void InitParameterArray(IListParameterArray target, Type elementType, Type enumType)
        {
            target.CustomerVisible = true;
            target.DefaultValue = null;
            // Two slots match the only indices CopyToScpiArray is called with: 0 for _BS sources
            // and 1 for _MS sources.
            target.Size = 2;
            // SaveRecallType None keeps the lists out of saved states. The saved values are held
            // instead by the _BS and _MS arrays, which use SaveRecallType Instrument.
            target.SaveRecallType = SaveRecallType.None;

            // Types are tested in the order boolean, enum, amplitude, relative amplitude, time, so
            // the first interface elementType is assignable to decides the slot type. A type
            // matching none of them leaves ElementType unset.
            if(typeof(IBooleanParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new BooleanParameter();
                target[1].ElementType = new BooleanParameter();
            }
            else if(typeof(IEnumParameter).IsAssignableFrom(elementType))
            {
                // The enum element is built from enumType. Both fail-condition lists reach this
                // branch and supply AbsRelAndOrType.
                target[0].ElementType = new EnumParameter(enumType, true, null);
                target[1].ElementType = new EnumParameter(enumType, true, null);
            }
            else if(typeof(IAmplitudeParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new AmplitudeParameter();
                target[1].ElementType = new AmplitudeParameter();
            }
            else if(typeof(IRelativeAmplitudeParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new RelativeAmplitudeParameter();
                target[1].ElementType = new RelativeAmplitudeParameter();
            }
            else if(typeof(ITimeParameter).IsAssignableFrom(elementType))
            {
                target[0].ElementType = new TimeParameter();
                target[1].ElementType = new TimeParameter();
            }
        }
        #endregion
        
        /// <summary>
        /// Bind parameters to settings. Necessary for the InitOnRecall to work.
        /// </summary>
        private void BindKey()
        {
            // Each key is a distinct string. Some start with PvT_ and others with PVT_, so search
            // for a key using its exact spelling.
            m_CaptureNumFrames.Key = "PvT_CaptureNumFrames";
            m_IdleSlotFiltering.Key = "PvT_IdleSlotFiltering";
            m_DisplayMarginTime.Key = "PvT_DisplayMarginTime";
            m_ExtraHeadingCaptureTime.Key = "PvT_ExtraHeadingCaptureTime";
            m_ExtraTrailingCaptureTime.Key = "PvT_ExtraTrailingCaptureTime";
            m_PvtRadioDevice.Key = "PvT_RadioDevice";
            m_BurstSync.Key = "PvT_BurstSync";
            m_BurstWidthInSymbol.Key = "PvT_BurstWidthInSymbol";
            m_SymbolLengthTime.Key = "PvT_SymbolLengthTime";
            m_ThresholdType.Key = "PvT_ThresholdType";
            m_ThresholdLvl.Key = "PvT_ThresholdLvl";
            m_AbsAmpThresholdInputBuffer.Key = "PvT_AbsAmpThresholdInputBuffer";
            m_RelAmpThresholdInputBuffer.Key = "PvT_RelAmpThresholdInputBuffer";
            m_BurstSlopeThreshold.Key = "PvT_BurstSlopeThreshold";
            m_BurstSlopeDetectPeriod.Key = "PvT_BurstSlopeDetectPeriod";
            m_NoiseFloor.Key = "PvT_NoiseFloor";
            m_IdleSlotThreshold.Key = "PvT_IdleSlotThreshold";
            m_PowerRefArray.Key = "PvT_PowerRefArray";
            m_TimeRefArray.Key = "PvT_TimeRefArray";
            m_TimeRefOffset.Key = "PvT_TimeRefOffset";
            m_TimeRefTime.Key = "PvT_TimeRefTime";
            m_HWVideoDecimationAuto.Key = "PVT_HWVideoDecimationAuto";
            m_HWVideoDecimation.Key = "PVT_HWVideoDecimation";
            m_PvtAverageCounter.Key = "PVT_AverageCounter";
            m_PointsInResultTrace.Key = "PVT_PointsInResultTrace";

            // The active-slot array keys use the PVT_ prefix. The mask, interval, start and stop
            // elements inside these arrays also carry their own index-string keys, set in
            // Initialize.
            m_ActiveSlotUpperMaskState.Key = "PVT_ActiveSlotUpperMaskState";
            m_ActiveSlotUpperMask.Key = "PVT_ActiveSlotUpperMask";
            m_ActiveSlotLowerMaskState.Key = "PVT_ActiveSlotLowerMaskState";
            m_ActiveSlotLowerMask.Key = "PVT_ActiveSlotLowerMask";
            m_ActiveSlotInterval.Key = "PVT_ActiveSlotInterval";
            m_ActiveSlotStartTime.Key = "PVT_ActiveSlotStartTime";
            m_ActiveSlotStopTime.Key = "PVT_ActiveSlotStopTime";

            // For region data, each list array and both of its _BS and _MS sources have separate
            // keys, so each of the three objects in a triple is named on its own.
            m_RegionSelection.Key = "PvT_RegionSelection";
            m_UpperRegionStateListArray.Key = "PvT_UpperRegionStateListArray";
            m_UpperRegionStateArray_BS.Key = "PvT_UpperRegionStateArray_BS";
            m_UpperRegionStateArray_MS.Key = "PvT_UpperRegionStateArray_MS";
            m_LowerRegionStateListArray.Key = "PvT_LowerRegionStateListArray";
            m_LowerRegionStateArray_BS.Key = "PvT_LowerRegionStateArray_BS";
            m_LowerRegionStateArray_MS.Key = "PvT_LowerRegionStateArray_MS";

            m_StartTimeListArray.Key = "PvT_StartTimeListArray";
            m_StartTimeArray_BS.Key = "PvT_StartTimeArray_BS";
            m_StartTimeArray_MS.Key = "PvT_StartTimeArray_MS";
            m_StopTimeListArray.Key = "PvT_StopTimeListArray";
            m_StopTimeArray_BS.Key = "PvT_StopTimeArray_BS";
            m_StopTimeArray_MS.Key = "PvT_StopTimeArray_MS";
            m_IdleSlotIntervalListArray.Key = "PVT_IdleSlotIntervalListArray";
            m_IdleSlotIntervalArray.Key = "PVT_IdleSlotIntervalArray";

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

        /// <summary>
        /// For each scalar, the default is set first, the current value is copied from it, and then
        /// the maximum and minimum are set where a range applies. The enum and boolean parameters
        /// get only a default and a value.
        /// </summary>
        private void SetMinMaxDefValue()
        {
            // Traced for capture length: default 1, value 1, then maximum 4 and minimum 1, so the
            // starting value already lies inside the range.
            m_CaptureNumFrames.DefaultValue = 1;
            m_CaptureNumFrames.Value = m_CaptureNumFrames.DefaultValue;
            m_CaptureNumFrames.MaxValue = 4;
            m_CaptureNumFrames.MinValue = 1;

            m_IdleSlotFiltering.DefaultValue = true;
            m_IdleSlotFiltering.Value = m_IdleSlotFiltering.DefaultValue;

            // 0.00032552083333333337 s is about 325.52 µs, inside the 0 to 10 ms range set next.
            m_DisplayMarginTime.DefaultValue = 0.00032552083333333337;
            m_DisplayMarginTime.Value = m_DisplayMarginTime.DefaultValue;
            m_DisplayMarginTime.MaxValue = 0.01;
            m_DisplayMarginTime.MinValue = 0;

            // The extra heading time defaults to 200 µs within 0 to 10 ms.
            m_ExtraHeadingCaptureTime.DefaultValue = 200E-6;
            m_ExtraHeadingCaptureTime.Value = m_ExtraHeadingCaptureTime.DefaultValue;
            m_ExtraHeadingCaptureTime.MaxValue = 0.01;
            m_ExtraHeadingCaptureTime.MinValue = 0;

            // The extra trailing time defaults to 5 ms within 0 to 100 ms, ten times the upper
            // limit of the heading time.
            m_ExtraTrailingCaptureTime.DefaultValue = 5E-3;
            m_ExtraTrailingCaptureTime.Value = m_ExtraTrailingCaptureTime.DefaultValue;
            m_ExtraTrailingCaptureTime.MaxValue = 0.1;
            m_ExtraTrailingCaptureTime.MinValue = 0;

            // The radio device gets only a default and a value, both BTS, and no range.
            m_PvtRadioDevice.DefaultValue = RadioDevice.BTS;
            m_PvtRadioDevice.Value = RadioDevice.BTS;

            m_BurstSync.DefaultValue = BurstSyncType.RfAmptd;
            m_BurstSync.Value = m_BurstSync.DefaultValue;

            // Burst width defaults to 10 symbols within 1 to 100.
            m_BurstWidthInSymbol.DefaultValue = 10;
            m_BurstWidthInSymbol.Value = m_BurstWidthInSymbol.DefaultValue;
            m_BurstWidthInSymbol.MaxValue = 100;
            m_BurstWidthInSymbol.MinValue = 1;

            // Threshold Type
            m_ThresholdType.DefaultValue = AbsRelType.Rel;
            m_ThresholdType.Value = m_ThresholdType.DefaultValue;

            // Threshold Level
            m_ThresholdLvl.DefaultValue = -10;
            // The threshold level and both threshold buffers share a default of -10 and a range of
            // -100 to 0.
            m_ThresholdLvl.Value = m_ThresholdLvl.DefaultValue;
            m_ThresholdLvl.MaxValue = 0;
            m_ThresholdLvl.MinValue = -100;

            // Abs Threshold Level
            m_AbsAmpThresholdInputBuffer.DefaultValue = -10;
            m_AbsAmpThresholdInputBuffer.Value = m_AbsAmpThresholdInputBuffer.DefaultValue;
            m_AbsAmpThresholdInputBuffer.MaxValue = 0;
            m_AbsAmpThresholdInputBuffer.MinValue = -100;

            // Rel Threshold Level
            m_RelAmpThresholdInputBuffer.DefaultValue = -10;
            m_RelAmpThresholdInputBuffer.Value = m_RelAmpThresholdInputBuffer.DefaultValue;
            m_RelAmpThresholdInputBuffer.MaxValue = 0;
            m_RelAmpThresholdInputBuffer.MinValue = -100;

            // PvT Burst Slope Threshold
            m_BurstSlopeThreshold.DefaultValue = 2;
            // The slope threshold defaults to 2 within 0.1 to 10, shown with the dB/µs suffix set
            // in Initialize.
            m_BurstSlopeThreshold.Value = m_BurstSlopeThreshold.DefaultValue;
            m_BurstSlopeThreshold.MaxValue = 10;
            m_BurstSlopeThreshold.MinValue = 0.1;

            // PvT Burst Slope Detect Period
            m_BurstSlopeDetectPeriod.DefaultValue = 2;
            m_BurstSlopeDetectPeriod.Value = m_BurstSlopeDetectPeriod.DefaultValue;
            m_BurstSlopeDetectPeriod.MaxValue = 3;
            m_BurstSlopeDetectPeriod.MinValue = 0.5;

            // PvT Noise Floor
            m_NoiseFloor.DefaultValue = -200.0;
            // The noise floor default of -200 equals its minimum. The maximum is 0.
            m_NoiseFloor.Value = m_NoiseFloor.DefaultValue;
            m_NoiseFloor.MaxValue = 0;
            m_NoiseFloor.MinValue = -200;

            // PvT Idle Slot Threshold
            m_IdleSlotThreshold.DefaultValue = -7.0;
            m_IdleSlotThreshold.Value = m_IdleSlotThreshold.DefaultValue;
            m_IdleSlotThreshold.MaxValue = 0;
            m_IdleSlotThreshold.MinValue = -100;

            // Reassigns the same 0.00041667 s that Initialize already set as the value. The range
            // of plus or minus 15 ms is wider than the plus or minus 10 ms of the time offsets.
            m_TimeRefTime.DefaultValue = 0.00041667;
            m_TimeRefTime.Value = m_TimeRefTime.DefaultValue;
            m_TimeRefTime.MaxValue = 15E-3;
            m_TimeRefTime.MinValue = -15E-3;

            m_HWVideoDecimationAuto.DefaultValue = false;
            m_HWVideoDecimationAuto.Value = m_HWVideoDecimationAuto.DefaultValue;

            // Minimum, maximum and default are all 1, so 1 is the only value inside the HW
            // decimation range.
            m_HWVideoDecimation.DefaultValue = 1;
            m_HWVideoDecimation.Value = m_HWVideoDecimation.DefaultValue;
            m_HWVideoDecimation.MaxValue = 1;
            m_HWVideoDecimation.MinValue = 1;

            // The average counter defaults to 1 with a range of 0 to 10000, so 0 is an accepted
            // value.
            m_PvtAverageCounter.DefaultValue = 1;
            m_PvtAverageCounter.Value = m_PvtAverageCounter.DefaultValue;
            m_PvtAverageCounter.MaxValue = 10000;
            m_PvtAverageCounter.MinValue = 0;

            // Default and maximum are both int.MaxValue (2147483647) and the minimum is 500, so
            // the trace length starts at the top of its range.
            m_PointsInResultTrace.DefaultValue = int.MaxValue;
            m_PointsInResultTrace.Value = m_PointsInResultTrace.DefaultValue;
            m_PointsInResultTrace.MaxValue = int.MaxValue;
            m_PointsInResultTrace.MinValue = 500;
        }
        /// <summary>
        /// Gives one element of a region time array the shared display settings: {0:A10}s format,
        /// complex accuracy, and a constant 10 µs step with a 0.1 µs knob increment. Initialize
        /// calls it for each of the five indices after the per-array loops, so these increments are
        /// the ones that stay.
        /// </summary>
        private void ConfigureRegionTimeArray(ref ITimeParameterArray timeArray, int index, string displayName)
        {
            timeArray[index].DisplayName = displayName;
            timeArray[index].FormatString = "{0:A10}s";
            timeArray[index].FormattedValue = "100 ns";
            timeArray[index].Accuracy = AccuracyFactory.Complex(10, 9);
            timeArray[index].StepProvider = new ConstantStepProvider(10E-6);
            timeArray[index].RpgProvider = new ConstantStepProvider(0.1E-6);
        }
        /// <summary>
        /// Configures one absolute limit element: two fixed decimals, visibility, display name, no
        /// dynamic limits, NaN rejected, dBm as internal unit, and a 10 step with a 0.1 knob
        /// increment.
        /// </summary>
        private void ConfigureRegionAbsLimitArray(ref IAmplitudeParameterArray absAmpArray, int index, string displayName)
        {
            absAmpArray[index].Accuracy = AccuracyFactory.Fixed(2);
            // Each call creates a new AmplitudeUnitParameter, so elements do not share a unit
            // object; its default and value are both set to dBm.
            absAmpArray[index].AmplitudeUnit = new AmplitudeUnitParameter(null);
            absAmpArray[index].AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
            absAmpArray[index].AmplitudeUnit.Value = absAmpArray[index].AmplitudeUnit.DefaultValue;
            absAmpArray[index].CustomerVisible = true;
            absAmpArray[index].DisabledErrorMessage = "";
            absAmpArray[index].DisplayName = displayName;
            absAmpArray[index].DynamicMax = null;
            absAmpArray[index].DynamicMin = null;
            absAmpArray[index].EntryQuantizer = null;
            absAmpArray[index].FormattedValue = "1.00 dBm";
            absAmpArray[index].InternalUnit = AntennaAmplitudeUnit.dBm;
            absAmpArray[index].NanAllowed = false;
            absAmpArray[index].RpgProvider = new LinearSequenceProvider(0.1);
            absAmpArray[index].StepProvider = new LinearSequenceProvider(10);
        }
        /// <summary>
        /// Relative limit elements get only accuracy, display name and increments here. Their -100
        /// to 200 range is set at array level in Initialize.
        /// </summary>
        private void ConfigureRegionRelLimitArray(ref IRelativeAmplitudeParameterArray relAmpArray, int index, string displayName)
        {
            relAmpArray[index].Accuracy = AccuracyFactory.Fixed(2);
            relAmpArray[index].DisabledErrorMessage = "";
            relAmpArray[index].DisplayName = displayName;
            relAmpArray[index].RpgProvider = new LinearSequenceProvider(0.1);
            relAmpArray[index].StepProvider = new LinearSequenceProvider(10);
        }

        /// <summary>
        /// Copy Application Parameter to SCPI Parameter
        /// </summary>
        /// <param name="array"></param>
        /// <param name="scpiListArray"></param>
        /// <param name="indexOfScpiArray"></param>
        private void CopyToScpiArray(IParameterArray array, IListParameterArray scpiListArray, Type elementType, int indexOfScpiArray)
        {
            // Builds a typed array of length array.Value.Count from elementType, for example a
            // double[5] for a five-region time array. A count of zero gives an empty array, and
            // the loop below then does nothing.
            Array CopyArray = Array.CreateInstance(elementType, array.Value.Count);
            for (int i = 0; i < array.Value.Count; i++)
            {
                // Array.SetValue stores each element's Value and throws InvalidCastException if it
                // cannot be converted to elementType, so elementType must match what the source
                // elements hold.
                CopyArray.SetValue(array[i].Value, i);
            }

            // The exact runtime type of the list, compared with GetType equality, decides the
            // branch, so subclasses go to the general case. The double and float branches cast
            // CopyArray to double[] or float[], which throws InvalidCastException unless
            // elementType was exactly that type.
            if (scpiListArray.GetType() == typeof(SAListParameterArray<double>))
            {
                ((SAListParameterArray<double>)scpiListArray)[indexOfScpiArray].Value = new SAListValue<double>((double[])CopyArray);
            }
            else if (scpiListArray.GetType() == typeof(SAListParameterArray<float>))
            {
                ((SAListParameterArray<float>)scpiListArray)[indexOfScpiArray].Value = new SAListValue<float>((float[])CopyArray);
            }
            else
            {
                // Any other list type receives a ListValue wrapping the typed array. Bool and enum
                // copies, such as the region states and fail conditions, are stored here unless
                // their list is one of the two generic types tested above.
                scpiListArray[indexOfScpiArray].Value = new ListValue(CopyArray);
            }
        }
    }
}
