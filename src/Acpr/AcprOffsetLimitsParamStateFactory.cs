/*
 * Builds the parameter objects behind the ACPR offset table, where each of six offsets carries
 * frequency, on/off state, bandwidth, filter, method, side and limit settings in a BS and an MS
 * variant. InitializeFactory first runs InitializeComponent, which creates the numeric and boolean
 * arrays with their ranges and defaults. It then runs ConfigureComponent, which creates the enum
 * and two-slot list arrays, registers their SCPI paths and sets display and stepping per offset.
 * Next it applies the presets chosen by the measurement mode given to the constructor. Last, it
 * copies the BS and MS values into the list arrays. The platform database hashtable, taken from
 * the data dictionary, supplies the span limit and the RBW and VBW value sequences.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;

using FilterType = BriroDor.Measurements.FilterType;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// An empty DesignerCategory keeps the IDE from opening this component class in a designer
    /// view.
    /// </summary>
    [DesignerCategory("")]
    public class AcprOffsetLimitsParamStateFactory : StateFactoryBase
    {
        #region Constant.

        /// <summary>
        /// Element count of every per-offset BS and MS array. The element loop in
        /// ConfigureComponent runs over indices 0 to 5, which matches this value.
        /// _offsetFreqDefineArray and the list arrays do not use it.
        /// </summary>
        public const int c_NumberOfOffsets = 6; 
        #endregion

        #region Private Data
        /// <summary>
        /// Handed to the base constructor as this factory's name.
        /// </summary>
        private const string CONFIG_FACTORY_NAME = "AcprOffsetLimitsParamStateFactory"; 
        #endregion

        #region Protected Data
        /// <summary>
        /// Enum parameter for the selected offset. It starts at Offset.A, wraps around at either
        /// end, and is saved with the Preset type rather than DeviceState.
        /// </summary>
        private IEnumParameter _selectedOffset;

        /// <summary>
        /// Offset frequencies, one element per offset, limited to 0 through the platform's SpanMax.
        /// The mode presets fill them and the matching state arrays decide which ones are on.
        /// </summary>
        private IFrequencyParameterArray _offsetFrequencyArrayBS;

        private IFrequencyParameterArray _offsetFrequencyArrayMS;

        /// <summary>
        /// Two-slot list array: slot 0 carries the BS on/off states and slot 1 the MS states,
        /// exposed through the LIST:STATe SCPI path. It is not saved itself, while the per-side
        /// arrays behind it are.
        /// </summary>
        private IListParameterArray _offsetFrequencyStateListArray;
 
        /// <summary>
        /// Per-offset on/off flags. They default to false, so every offset is off until a mode
        /// preset switches some on.
        /// </summary>
        private IBooleanParameterArray _offsetFrequencyStateArrayBS;

        private IBooleanParameterArray _offsetFrequencyStateArrayMS;

        /// <summary>
        /// Integration bandwidth per offset, ranging from 10 to SpanMax. Its knob step comes from
        /// the shared Span value (see ConfigIntegrationBandwidthArray).
        /// </summary>
        private IFrequencyParameterArray _offsetIntegrationBandWidthArrayBS;
 
        private IFrequencyParameterArray _offsetIntegrationBandWidthArrayMS;

        /// <summary>
        /// RBW per offset as entered by the user, limited to 1 through 8e6 and saved with device
        /// state. Its knob and step providers depend on the same offset's filter type and filter
        /// bandwidth.
        /// </summary>
        private IFrequencyParameterArray _offsetResBwArrayBS_UI;
 
        private IFrequencyParameterArray _offsetResBwArrayMS_UI;

        /// <summary>
        /// Second RBW value per offset, with the same range as the UI array but
        /// SaveRecallType.None, so it is not saved. The UI RBW step provider of the same offset
        /// receives its element.
        /// </summary>
        private IFrequencyParameterArray _offsetResBwArrayBS_HW;

        private IFrequencyParameterArray _offsetResBwArrayMS_HW;

        /// <summary>
        /// Two-slot list for the RBW mode flags, BS in slot 0 and MS in slot 1, reachable under
        /// both the BANDwidth and BWIDth SCPI spellings.
        /// </summary>
        private IListParameterArray _offsetResBwModeListArray;

        /// <summary>
        /// RBW mode flags per offset, default true. FddLte is the only mode that presets them, and
        /// it presets them to true as well.
        /// </summary>
        private IBooleanParameterArray _offsetResBwModeArrayBS;

        private IBooleanParameterArray _offsetResBwModeArrayMS;

        /// <summary>
        /// Video bandwidth per offset, limited to 1 through 5e7. Entries snap to the
        /// VbwSetRpgTenPercent sequence from the platform database.
        /// </summary>
        private IFrequencyParameterArray _offsetVideoBwArrayBS;
 
        private IFrequencyParameterArray _offsetVideoBwArrayMS;

        /// <summary>
        /// Two-slot list for the video bandwidth state flags, BS then MS.
        /// </summary>
        private IListParameterArray _offsetVideoBwStateListArray;

        /// <summary>
        /// Video bandwidth state flags per offset, default true. No mode preset in this class
        /// changes them.
        /// </summary>
        private IBooleanParameterArray _offsetVideoBwStateArrayBS;

        private IBooleanParameterArray _offsetVideoBwStateArrayMS;

        /// <summary>
        /// Two-slot list exposing the filter type arrays over SCPI BANDwidth:SHAPe and its BWIDth
        /// alias.
        /// </summary>
        private IListParameterArray _offsetFilterTypeListArray;

        /// <summary>
        /// Filter type per offset, default Gaussian. Unlike the numeric arrays, it is created in
        /// ConfigureComponent, ahead of the loop that passes its elements to the RBW providers.
        /// </summary>
        private IEnumParameterArray<FilterType> _offsetFilterTypeArrayBS;

        private IEnumParameterArray<FilterType> _offsetFilterTypeArrayMS;

        /// <summary>
        /// Two-slot list exposing the filter bandwidth arrays over SCPI BANDwidth:TYPE and
        /// BWIDth:TYPE.
        /// </summary>
        private IListParameterArray _offsetFilterBwListArray;
 
        /// <summary>
        /// Filter bandwidth choice per offset, default Minus3dB. Together with the filter type, it
        /// feeds the UI RBW knob and step providers.
        /// </summary>
        private IEnumParameterArray<FilterBW> _offsetFilterBwArrayBS;
 
        private IEnumParameterArray<FilterBW> _offsetFilterBwArrayMS;
 
        /// <summary>
        /// Two-slot list exposing the boolean method arrays over the SCPI FILTer RRC state path.
        /// </summary>
        private IListParameterArray _offsetMethodListArray;

        /// <summary>
        /// Boolean method flag per offset. In the defaults and in every mode preset here, true is
        /// paired with OffsetMethod.RRC in the UI arrays and false with OffsetMethod.IBW, so the
        /// two arrays are preset together.
        /// </summary>
        private IBooleanParameterArray _offsetMethodArrayBS;

        private IBooleanParameterArray _offsetMethodArrayMS;

        /// <summary>
        /// Enum view of the method per offset, default IBW. It is preset alongside the boolean
        /// method array of the same side.
        /// </summary>
        private IEnumParameterArray<OffsetMethod> _offsetMethodArrayBS_UI;

        private IEnumParameterArray<OffsetMethod> _offsetMethodArrayMS_UI;

        /// <summary>
        /// Two-slot list exposing the filter alpha arrays over SCPI FILTer:ALPHa.
        /// </summary>
        private IListParameterArray _offsetFilterAlphaListArray;

        /// <summary>
        /// Filter alpha per offset, limited to 0.01 through 1 with default 0.22. DTMB presets 0.05
        /// and DigitalCATV presets 0.15.
        /// </summary>
        private IDoubleParameterArray _offsetFilterAlphaArrayBS;
 
        private IDoubleParameterArray _offsetFilterAlphaArrayMS;

        /// <summary>
        /// Two-slot list exposing the side selection arrays over SCPI LIST:SIDE.
        /// </summary>
        private IListParameterArray _offsetSideListArray;

        /// <summary>
        /// Side selection per offset, default Both. No mode preset in this class changes it.
        /// </summary>
        private IEnumParameterArray<OffsetSideSelection> _offsetSideArrayBS;

        private IEnumParameterArray<OffsetSideSelection> _offsetSideArrayMS;

        /// <summary>
        /// Absolute limit per offset, limited to -200 through 50. ConfigOffsetAbsLimit fixes its
        /// unit to dBm.
        /// </summary>
        private IAmplitudeParameterArray _offsetAbsLimitArrayBS;

        private IAmplitudeParameterArray _offsetAbsLimitArrayMS;

        /// <summary>
        /// Two-slot list exposing the fail condition arrays over SCPI ACPower LIST:TEST, with an
        /// alias under MCPower.
        /// </summary>
        private IListParameterArray _offsetFailConditionListArray;

        /// <summary>
        /// Fail condition per offset, default Relative. DTMB, CMMB, FddLte and Cdma1xEVDO preset
        /// other values.
        /// </summary>
        private IEnumParameterArray<FailCondition> _offsetFailConditionArrayBS;

        private IEnumParameterArray<FailCondition> _offsetFailConditionArrayMS;

        /// <summary>
        /// Limit relative to the carrier per offset, limited to -150 through 50, shown as "Rel Lim
        /// (Car)".
        /// </summary>
        private IRelativeAmplitudeParameterArray _offsetCarRelLimArrayBS;
 
        private IRelativeAmplitudeParameterArray _offsetCarRelLimArrayMS;

        /// <summary>
        /// PSD-relative limit per offset, with the same range as the carrier-relative limit, shown
        /// as "Rel Lim (PSD)".
        /// </summary>
        private IRelativeAmplitudeParameterArray _offsetPsdRelLimArrayBS;
 
        private IRelativeAmplitudeParameterArray _offsetPsdRelLimArrayMS;

        /// <summary>
        /// Frequency definition type, sized 2 rather than per offset to match the OFFSet&lt;2&gt;
        /// suffix of its SCPI path. The default is OffsetLimitCenter, and Cdma2k and Cdma1xEVDO
        /// preset OffsetLimitEdge.
        /// </summary>
        private IEnumParameterArray<OffsetFreqDefineType> _offsetFreqDefineArray;

        /// <summary>
        /// Positive-side relative limit per offset. ConfigOffsetRelativeLimit is called for it with
        /// an empty display name, so no DisplayName is assigned here.
        /// </summary>
        private IRelativeAmplitudeParameterArray _positiveOffsetLimArrayBS;

        private IRelativeAmplitudeParameterArray _positiveOffsetLimArrayMS;

        /// <summary>
        /// Negative-side relative limit per offset, configured exactly like the positive-side
        /// arrays.
        /// </summary>
        private IRelativeAmplitudeParameterArray _negativeOffsetLimArrayBS;
 
        private IRelativeAmplitudeParameterArray _negativeOffsetLimArrayMS;

        /// <summary>
        /// Shared data dictionary. It supplies the platform database and is also handed to the VBW
        /// knob provider and the integration bandwidth step provider.
        /// </summary>
        private readonly IDataDictionary _data;
        /// <summary>
        /// Holds the "PlatformDatabase" entry. The as cast leaves it null when the entry is not a
        /// Hashtable, and then the first lookup in InitializeComponent throws a
        /// NullReferenceException.
        /// </summary>
        private readonly Hashtable _platformDatabase;
        /// <summary>
        /// Decides which ConfigureDataObjects* preset method ConfigureModeSpecific runs.
        /// </summary>
        private readonly MeasMode _measurementMode; 
        #endregion

        #region Constructors and Destructors

        #region Special Member Functions.

        /// <summary>
        /// Creates the factory and sets the factory name.
        /// </summary>
        public AcprOffsetLimitsParamStateFactory(IDataDictionary data, MeasMode measMode)
            : base(CONFIG_FACTORY_NAME)
        {
            _data = data;
            _measurementMode = measMode;
            // Only stores references here; nothing is read from the platform database until
            // InitializeFactory runs.
            _platformDatabase = data["PlatformDatabase"] as Hashtable;
        } 
        #endregion

        #endregion

        #region Protected Methods
        /// <summary>
        /// Runs the two stages in a fixed order. ConfigureComponent indexes arrays that
        /// InitializeComponent creates, such as the state and RBW arrays, so swapping the calls
        /// would make those lookups fail.
        /// </summary>
        protected override void InitializeFactory()
        {
            // Creates the numeric and boolean arrays with key, save type, range, default and size.
            InitializeComponent();

            // Builds the enum and list arrays, then configures elements, mode presets and list
            // contents, in that order.
            ConfigureComponent();
        } 
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates the frequency, state, bandwidth, method, alpha and limit arrays, each with six
        /// elements. Fixed ranges include RBW 1 to 8e6, VBW 1 to 5e7, alpha 0.01 to 1, absolute
        /// limit -200 to 50 and relative limits -150 to 50. The frequency and integration bandwidth
        /// maxima come from the "SpanMax" entry, and the (double) unboxing throws if that entry is
        /// missing or is not a double. The HW RBW arrays are the only ones here not saved with
        /// device state.
        /// </summary>
        private void InitializeComponent()
        {
            double maxFrequency = (double)_platformDatabase["SpanMax"];
            _offsetFrequencyArrayBS = new FrequencyParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetFrequencyArray_BS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = maxFrequency, 
            MinimumValue = 0, 
            Size = c_NumberOfOffsets
            };
            _offsetFrequencyArrayMS = new FrequencyParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetFrequencyArray_MS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = maxFrequency, 
            MinimumValue = 0, 
            Size = c_NumberOfOffsets
            };

            _offsetFrequencyStateArrayBS = new BooleanParameterArray
            {
            DefaultValue = false, 
            Key = "AcpOffsetFrequencyStateArrayBS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            Size = c_NumberOfOffsets
            };
            _offsetFrequencyStateArrayMS = new BooleanParameterArray
            {
            DefaultValue = false, 
            Key = "AcpOffsetFrequencyStateArrayMS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            Size = c_NumberOfOffsets
            };

            maxFrequency = (double)_platformDatabase["SpanMax"];
            _offsetIntegrationBandWidthArrayBS = new FrequencyParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetIntegrationBandwidthArray_BS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = maxFrequency, 
            MinimumValue = 10, 
            Size = c_NumberOfOffsets
            };
            _offsetIntegrationBandWidthArrayMS = new FrequencyParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetIntegrationBandwidthArray_MS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = maxFrequency,
            MinimumValue = 10,  
            Size = c_NumberOfOffsets
            };

            _offsetResBwArrayBS_UI = new FrequencyParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetResolutionBandwidthArrayUI_BS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = 8e6, 
            MinimumValue = 1, 
            Size = c_NumberOfOffsets
            };
            _offsetResBwArrayMS_UI = new FrequencyParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetResolutionBandwidthArrayUI_MS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = 8e6, 
            MinimumValue = 1, 
            Size = c_NumberOfOffsets
            };

            _offsetResBwArrayBS_HW = new FrequencyParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetResolutionBandwidthArrayHW_BS", 
            SaveRecallType = SaveRecallType.None, 
            MaximumValue = 8e6, 
            MinimumValue = 1, 
            Size = c_NumberOfOffsets
            };
            _offsetResBwArrayMS_HW = new FrequencyParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetResolutionBandwidthArrayHW_MS", 
            SaveRecallType = SaveRecallType.None, 
            MaximumValue = 8e6,
            MinimumValue = 1,  
            Size = c_NumberOfOffsets
            };

            _offsetResBwModeArrayBS = new BooleanParameterArray
            {
            DefaultValue = true, 
            Key = "AcpOffsetResolutionBandwidthModeArrayBS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            Size = c_NumberOfOffsets
            };
            _offsetResBwModeArrayMS = new BooleanParameterArray
            {
            DefaultValue = true, 
            Key = "AcpOffsetResolutionBandwidthModeArrayMS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            Size = c_NumberOfOffsets
            };

            _offsetVideoBwArrayBS = new FrequencyParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetVideoBandwidthArray_BS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = 5e7, 
            MinimumValue = 1,
            Size = c_NumberOfOffsets
            };
            _offsetVideoBwArrayMS = new FrequencyParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetVideoBandwidthArray_MS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = 5e7, 
            MinimumValue = 1,
            Size = c_NumberOfOffsets
            };

            _offsetVideoBwStateArrayBS = new BooleanParameterArray
            {
            DefaultValue = true, 
            Key = "AcpOffsetVideoBandwidthStateArrayBS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            Size = c_NumberOfOffsets
            };
            _offsetVideoBwStateArrayMS = new BooleanParameterArray
            {
            DefaultValue = true,
            Key = "AcpOffsetVideoBandwidthStateArrayMS",
            SaveRecallType = SaveRecallType.DeviceState,
            Size = c_NumberOfOffsets
            };

            _offsetMethodArrayBS = new BooleanParameterArray
            {
            DefaultValue = false, 
            Key = "AcpOffsetMethodArrayBS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            Size = c_NumberOfOffsets
            };
            _offsetMethodArrayMS = new BooleanParameterArray
            {
            DefaultValue = false, 
            Key = "AcpOffsetMethodArrayMS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            Size = c_NumberOfOffsets
            };

            _offsetFilterAlphaArrayBS = new DoubleParameterArray
            {
            DefaultValue = 0.22, 
            Key = "AcpOffsetFilterAlphaArrayBS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = 1, 
            MinimumValue = 0.01, 
            Size = c_NumberOfOffsets
            };
            _offsetFilterAlphaArrayMS = new DoubleParameterArray
            {
            DefaultValue = 0.22, 
            Key = "AcpOffsetFilterAlphaArrayMS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = 1, 
            MinimumValue = 0.01, 
            Size = c_NumberOfOffsets
            };

            _offsetAbsLimitArrayBS = new AmplitudeParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetAbsoluteLimitArrayBS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = 50, 
            MinimumValue = -200, 
            Size = c_NumberOfOffsets
            };
            _offsetAbsLimitArrayMS = new AmplitudeParameterArray
            {
            DefaultValue = 0,
            Key = "AcpOffsetAbsoluteLimitArrayMS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = 50, 
            MinimumValue = -200, 
            Size = c_NumberOfOffsets
            };

            _offsetCarRelLimArrayBS = new RelativeAmplitudeParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetCarrierRelativeLimitArrayBS", 
            SaveRecallType = SaveRecallType.DeviceState, 
            MaximumValue = 50, 
            MinimumValue = -150, 
            Size = c_NumberOfOffsets
            };
            _offsetCarRelLimArrayMS = new RelativeAmplitudeParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetCarrierRelativeLimitArrayMS", 
            MaximumValue = 50, 
            MinimumValue = -150, 
            SaveRecallType = SaveRecallType.DeviceState, 
            Size = c_NumberOfOffsets
            };

            _offsetPsdRelLimArrayBS = new RelativeAmplitudeParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpOffsetPsdRelativeLimitArrayBS", 
            MaximumValue = 50, 
            MinimumValue = -150, 
            SaveRecallType = SaveRecallType.DeviceState, 
            Size = c_NumberOfOffsets
            };
            _offsetPsdRelLimArrayMS = new RelativeAmplitudeParameterArray
            {
            DefaultValue = 0,
            Key = "AcpOffsetPsdRelativeLimitArrayMS",
            MaximumValue = 50,
            MinimumValue = -150,
            SaveRecallType = SaveRecallType.DeviceState,
            Size = c_NumberOfOffsets
            };
            _positiveOffsetLimArrayBS = new RelativeAmplitudeParameterArray
            {
            DefaultValue = 0, 
            Key = "AcpPositiveOffsetLimitArrayBS", 
            MaximumValue = 50, 
            MinimumValue = -150, 
            SaveRecallType = SaveRecallType.DeviceState, 
            Size = c_NumberOfOffsets
            };
            _positiveOffsetLimArrayMS = new RelativeAmplitudeParameterArray
            {
            DefaultValue = 0,
            Key = "AcpPositiveOffsetLimitArrayMS",
            MaximumValue = 50,
            MinimumValue = -150,
            SaveRecallType = SaveRecallType.DeviceState,
            Size = c_NumberOfOffsets
            };

            _negativeOffsetLimArrayBS = new RelativeAmplitudeParameterArray
            {
            DefaultValue = 0,
            Key = "AcpNegativeOffsetLimitArrayBS", 
            MaximumValue = 50, 
            MinimumValue = -150, 
            SaveRecallType = SaveRecallType.DeviceState, 
            Size = c_NumberOfOffsets
            };
            _negativeOffsetLimArrayMS = new RelativeAmplitudeParameterArray
            {
            DefaultValue = 0,
            Key = "AcpNegativeOffsetLimitArrayMS",
            MaximumValue = 50,
            MinimumValue = -150,
            SaveRecallType = SaveRecallType.DeviceState,
            Size = c_NumberOfOffsets
            };

        }

        /// <summary>
        /// Creates the remaining parameters and links everything together. The order matters: the
        /// enum arrays must exist before ElementType is wired and before the per-offset loop builds
        /// RBW providers from them. Mode presets must run before the lists are filled, so the lists
        /// carry the preset values.
        /// </summary>
        private void ConfigureComponent()
        {
            // WrapAround lets stepping past the last Offset value return to the first, and the
            // reverse.
            _selectedOffset = new EnumParameter<Offset>(true, null)
            {
                DefaultValue = Offset.A,
                Key = "AcpSelectedOffset",
                SaveRecallType = SaveRecallType.Preset,
                Value = Offset.A,
                WrapAround = true,
            };

            // Each list array has exactly two elements, index 0 for BS and index 1 for MS. Its
            // value is not saved, because the BS and MS arrays behind it already carry
            // DeviceState.
            _offsetFrequencyStateListArray = new ListParameterArray
            {
                DefaultValue = null,
                Key = "AcpOffsetFrequencyStateListArray",
                SaveRecallType = SaveRecallType.None,
                Size = 2,
            };
            // The <2> suffix on OFFSet stands for the two-way choice between the two list slots.
            SetScpiCommand(_offsetFrequencyStateListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:STATe", false);
            
            _offsetResBwModeListArray = new ListParameterArray
            {
                DefaultValue = null,
                Key = "AcpOffsetResolutionBandwidthModeListArray",
                SaveRecallType = SaveRecallType.None,
                Size = 2,
            };
            SetScpiCommand(_offsetResBwModeListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:BANDwidth:RESolution:AUTO", false);
            // Registers the BWIDth spelling of the same path as an alias, so both spellings reach
            // this list.
            SetScpiCommandAlias(_offsetResBwModeListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:BWIDth:RESolution:AUTO", false);
            
            _offsetVideoBwStateListArray = new ListParameterArray
            {
                DefaultValue = null,
                Key = "AcpOffsetVideoBandwidthStateListArray",
                SaveRecallType = SaveRecallType.None,
                Size = 2,
            };
            SetScpiCommand(_offsetVideoBwStateListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:BANDwidth:VIDeo:AUTO", false);
            SetScpiCommandAlias(_offsetVideoBwStateListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:BWIDth:VIDeo:AUTO", false);

            _offsetFilterTypeListArray = new ListParameterArray
            {
                DefaultValue = null,
                Key = "AcpOffsetFilterTypeListArray",
                SaveRecallType = SaveRecallType.None,
                Size = 2,
            };
            SetScpiCommand(_offsetFilterTypeListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:BANDwidth:SHAPe", false);
            SetScpiCommandAlias(_offsetFilterTypeListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:BWIDth:SHAPe", false);

            // The factory method is given Gaussian and true. Key, save type, default and size are
            // then set, and DefaultValue repeats Gaussian.
            _offsetFilterTypeArrayBS = EnumParameterArray<FilterType>.EasyCreateEnumParameterArray(FilterType.Gaussian, true);
            _offsetFilterTypeArrayBS.Key = "AcpOffsetFilterTypeArrayBS";
            _offsetFilterTypeArrayBS.SaveRecallType = SaveRecallType.DeviceState;
            _offsetFilterTypeArrayBS.DefaultValue = FilterType.Gaussian;
            _offsetFilterTypeArrayBS.Size = c_NumberOfOffsets;
            
            _offsetFilterTypeArrayMS = EnumParameterArray<FilterType>.EasyCreateEnumParameterArray(FilterType.Gaussian, true);
            _offsetFilterTypeArrayMS.Key = "AcpOffsetFilterTypeArrayMS";
            _offsetFilterTypeArrayMS.SaveRecallType = SaveRecallType.DeviceState;
            _offsetFilterTypeArrayMS.DefaultValue = FilterType.Gaussian;
            _offsetFilterTypeArrayMS.Size = c_NumberOfOffsets;

            _offsetFilterBwListArray = new ListParameterArray
            {
                DefaultValue = null,
                Key = "AcpOffsetFilterBandwidthListArray",
                SaveRecallType = SaveRecallType.None,
                Size = 2,
            };
            SetScpiCommand(_offsetFilterBwListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:BANDwidth:TYPE", false);
            SetScpiCommandAlias(_offsetFilterBwListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:BWIDth:TYPE", false);

            // Unlike the filter type arrays above, the filter bandwidth arrays call Preset once
            // Key, DefaultValue and Size have been assigned.
            _offsetFilterBwArrayBS = EnumParameterArray<FilterBW>.EasyCreateEnumParameterArray(FilterBW.Minus3dB, true);
            _offsetFilterBwArrayBS.Key = "AcpOffsetFilterBandwidthArrayBS";
            _offsetFilterBwArrayBS.DefaultValue = FilterBW.Minus3dB;
            _offsetFilterBwArrayBS.SaveRecallType = SaveRecallType.DeviceState;
            _offsetFilterBwArrayBS.Size = c_NumberOfOffsets;
            _offsetFilterBwArrayBS.Preset();

            _offsetFilterBwArrayMS = EnumParameterArray<FilterBW>.EasyCreateEnumParameterArray(FilterBW.Minus3dB, true);
            _offsetFilterBwArrayMS.Key = "AcpOffsetFilterBandwidthArrayMS";
            _offsetFilterBwArrayMS.DefaultValue = FilterBW.Minus3dB;
            _offsetFilterBwArrayMS.SaveRecallType = SaveRecallType.DeviceState;
            _offsetFilterBwArrayMS.Size = c_NumberOfOffsets;
            _offsetFilterBwArrayMS.Preset();

            _offsetMethodListArray = new ListParameterArray
            {
                DefaultValue = null,
                Key = "AcpOffsetMethodListArray",
                SaveRecallType = SaveRecallType.None,
                Size = 2,
            };
            SetScpiCommand(_offsetMethodListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:FILTer[:RRC][:STATe]", false);
            
            // The UI method arrays start at IBW. The mode presets overwrite them to RRC whenever
            // they set the boolean method arrays to true.
            _offsetMethodArrayBS_UI = EnumParameterArray<OffsetMethod>.EasyCreateEnumParameterArray(OffsetMethod.IBW, true);
            _offsetMethodArrayBS_UI.Key = "AcpOffsetMethodArrayBS_UI";
            _offsetMethodArrayBS_UI.DefaultValue = OffsetMethod.IBW;
            _offsetMethodArrayBS_UI.SaveRecallType = SaveRecallType.DeviceState;
            _offsetMethodArrayBS_UI.Size = c_NumberOfOffsets;
            _offsetMethodArrayBS_UI.Preset();
            
            _offsetMethodArrayMS_UI = EnumParameterArray<OffsetMethod>.EasyCreateEnumParameterArray(OffsetMethod.IBW, true);
            _offsetMethodArrayMS_UI.Key = "AcpOffsetMethodArrayMS_UI";
            _offsetMethodArrayMS_UI.DefaultValue = OffsetMethod.IBW;
            _offsetMethodArrayMS_UI.SaveRecallType = SaveRecallType.DeviceState;
            _offsetMethodArrayMS_UI.Size = c_NumberOfOffsets;
            _offsetMethodArrayMS_UI.Preset();

            _offsetFilterAlphaListArray = new ListParameterArray
            {
                DefaultValue = null,
                Key = "AcpOffsetFilterAlphaListArray",
                SaveRecallType = SaveRecallType.None,
                Size = 2,
            };
            SetScpiCommand(_offsetFilterAlphaListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:FILTer:ALPHa", false);

            _offsetSideListArray = new ListParameterArray
            {
                DefaultValue = null,
                Key = "AcpOffsetSideListArray",
                SaveRecallType = SaveRecallType.None,
                Size = 2,
            };
            SetScpiCommand(_offsetSideListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:SIDE", false);

            _offsetSideArrayBS = EnumParameterArray<OffsetSideSelection>.EasyCreateEnumParameterArray(OffsetSideSelection.Both, true);
            _offsetSideArrayBS.Key = "AcpOffsetSideArrayBS";
            _offsetSideArrayBS.DefaultValue = OffsetSideSelection.Both;
            _offsetSideArrayBS.SaveRecallType = SaveRecallType.DeviceState;
            _offsetSideArrayBS.Size = c_NumberOfOffsets;
            _offsetSideArrayBS.Preset();
            
            _offsetSideArrayMS = EnumParameterArray<OffsetSideSelection>.EasyCreateEnumParameterArray(OffsetSideSelection.Both, true);
            _offsetSideArrayMS.Key = "AcpOffsetSideArrayMS";
            _offsetSideArrayMS.DefaultValue = OffsetSideSelection.Both;
            _offsetSideArrayMS.SaveRecallType = SaveRecallType.DeviceState;
            _offsetSideArrayMS.Size = c_NumberOfOffsets;
            _offsetSideArrayMS.Preset();

            _offsetFailConditionListArray = new ListParameterArray
            {
                DefaultValue = null,
                Key = "AcpOffsetFailConditionListArray",
                SaveRecallType = SaveRecallType.None,
                Size = 2,
            };
            SetScpiCommand(_offsetFailConditionListArray, @"[:SENSe]:ACPower:OFFSet<2>[:OUTer]:LIST:TEST", false);
            // The alias lives under the MCPower subsystem and has no [:OUTer] node, so the same
            // fail condition list also answers there.
            SetScpiCommandAlias(_offsetFailConditionListArray, @"[:SENSe]:MCPower:OFFSet<2>:LIST:TEST", false);
			
            _offsetFailConditionArrayBS = EnumParameterArray<FailCondition>.EasyCreateEnumParameterArray(FailCondition.Relative, true);
            _offsetFailConditionArrayBS.Key = "AcpOffsetFailConditionArrayBS";
            _offsetFailConditionArrayBS.DefaultValue = FailCondition.Relative;
            _offsetFailConditionArrayBS.SaveRecallType = SaveRecallType.DeviceState;
            _offsetFailConditionArrayBS.Size = c_NumberOfOffsets;
            _offsetFailConditionArrayBS.Preset();
            
            _offsetFailConditionArrayMS = EnumParameterArray<FailCondition>.EasyCreateEnumParameterArray(FailCondition.Relative, true);
            _offsetFailConditionArrayMS.Key = "AcpOffsetFailConditionArrayMS";
            _offsetFailConditionArrayMS.DefaultValue = FailCondition.Relative;
            _offsetFailConditionArrayMS.SaveRecallType = SaveRecallType.DeviceState;
            _offsetFailConditionArrayMS.Size = c_NumberOfOffsets;
            _offsetFailConditionArrayMS.Preset();
            // Created with OffsetLimitCenter, which is also its default. Its size of 2 follows the
            // two-slot SCPI suffix, not c_NumberOfOffsets.
            _offsetFreqDefineArray = EnumParameterArray<OffsetFreqDefineType>.EasyCreateEnumParameterArray(OffsetFreqDefineType.OffsetLimitCenter, true);
            _offsetFreqDefineArray.DefaultValue = OffsetFreqDefineType.OffsetLimitCenter;
            _offsetFreqDefineArray.Key = "AcpOffsetFreqDefineArray";
            _offsetFreqDefineArray.SaveRecallType = SaveRecallType.DeviceState;
            _offsetFreqDefineArray.Size = 2;

            // The SCPI path is registered before Preset, and this enum array is bound to it
            // directly rather than through a list array.
            SetScpiCommand(_offsetFreqDefineArray, @"[:SENSe]:ACPower:OFFSet<2>:TYPE", false);
            _offsetFreqDefineArray.Preset();

            // Each list slot takes element 0 of its side's array as the element type template: BS
            // for slot 0, MS for slot 1. The boolean arrays come from InitializeComponent and the
            // enum arrays were created above, so all of them exist at this point.
            _offsetFrequencyStateListArray[0].ElementType = _offsetFrequencyStateArrayBS[0];
            _offsetFrequencyStateListArray[1].ElementType = _offsetFrequencyStateArrayMS[0];

            _offsetResBwModeListArray[0].ElementType = _offsetResBwModeArrayBS[0];
            _offsetResBwModeListArray[1].ElementType = _offsetResBwModeArrayMS[0];

            _offsetVideoBwStateListArray[0].ElementType = _offsetVideoBwStateArrayBS[0];
            _offsetVideoBwStateListArray[1].ElementType = _offsetVideoBwStateArrayMS[0];

            _offsetFilterTypeListArray[0].ElementType = _offsetFilterTypeArrayBS[0];
            _offsetFilterTypeListArray[1].ElementType = _offsetFilterTypeArrayMS[0];

            _offsetFilterBwListArray[0].ElementType = _offsetFilterBwArrayBS[0];
            _offsetFilterBwListArray[1].ElementType = _offsetFilterBwArrayMS[0];

            _offsetMethodListArray[0].ElementType = _offsetMethodArrayBS[0];
            _offsetMethodListArray[1].ElementType = _offsetMethodArrayMS[0];

            _offsetFilterAlphaListArray[0].ElementType = _offsetFilterAlphaArrayBS[0];
            _offsetFilterAlphaListArray[1].ElementType = _offsetFilterAlphaArrayMS[0];

            _offsetSideListArray[0].ElementType = _offsetSideArrayBS[0];
            _offsetSideListArray[1].ElementType = _offsetSideArrayMS[0];

            _offsetFailConditionListArray[0].ElementType = _offsetFailConditionArrayBS[0];
            _offsetFailConditionListArray[1].ElementType = _offsetFailConditionArrayMS[0];

            // Visits indices 0 to 5, which is every element of the six-element arrays, and sets up
            // display, quantizing and stepping for both sides at each index.
            for (int i = 0; i <= 5; i++)
            {
                ConfigureOffsetElement(i);
            }
            // Applies the mode-specific presets. If the mode has no entry, the arrays keep the
            // defaults from InitializeComponent and from the enum setup above.
            ConfigureModeSpecific();
            // Fills each list from the BS and MS arrays now holding the mode presets. Running
            // these before ConfigureModeSpecific would load the lists with the plain defaults.
            SetOffsetFrequencyStateList();
            SetOffsetInfoBwModeList();
            SetOffsetVideoBwStateList();
            SetOffsetFilterTypeList();
            SetOffsetFilterBwList();
            SetOffsetMethodList();
            SetOffsetSideList();
            SetOffsetFilterAlphaList();
            SetOffsetFailConditionList();
        }

        /// <summary>
        /// Builds a fresh dictionary, with bound delegates, on every get, so ConfigureModeSpecific
        /// reads it once into a local. MSR, TDDLTEADV, FDDLTEADV and NR5G all share
        /// ConfigureDataObjectsFddLte.
        /// </summary>
        private Dictionary<MeasMode, Action> ModeConfigActionDictionary
        {
            get
            {
                return new Dictionary<MeasMode, Action>
                {
                    {MeasMode.SAMS, ConfigureDataObjectsSAMS},
                    {MeasMode.WCDMA,ConfigureDataObjectsWCDMA},
                    {MeasMode.WiMAXOFDMA,ConfigureDataObjectsWiMAXOFDMA},
                    {MeasMode.TDSCDMA,ConfigureDataObjectsTDSCDMA},
                    {MeasMode.CDMA2K,ConfigureDataObjectsCdma2k},
                    {MeasMode.CDMA1XEVDO,ConfigureDataObjectsCdma1xEVDO},
                    {MeasMode.DigitalVideo,ConfigureDataObjectsDigitalVideo},
                    {MeasMode.DTMB,ConfigureDataObjectsDTMB},
                    {MeasMode.ISDBT,ConfigureDataObjectsISDBT},
                    {MeasMode.CMMB,ConfigureDataObjectsCMMB},
                    {MeasMode.DigitalCATV,ConfigureDataObjectsDigitalCATV},
                    {MeasMode.MSR,ConfigureDataObjectsFddLte},
                    {MeasMode.TDDLTEADV,ConfigureDataObjectsFddLte},
                    {MeasMode.FDDLTEADV,ConfigureDataObjectsFddLte},
                    {MeasMode.ZigBee,ConfigureDataObjectsZigBee},
                    {MeasMode.Vma,ConfigureDataObjectsVma},
                    {MeasMode.NR5G,ConfigureDataObjectsFddLte},
                };                
            }
        }

        #region Configure Data Objects

        /// <summary>
        /// Looks up the preset action for _measurementMode and runs it.
        /// </summary>
        private void ConfigureModeSpecific()
        {
            var d = ModeConfigActionDictionary;
            // Reports an unknown mode through a debug assertion only. Execution continues either
            // way.
            AssertUtil.DebugAssert(this.ToString(), d.ContainsKey(_measurementMode), " Unknow measurement mode: " + _measurementMode, "", null);
            // The explicit check stops the indexer from throwing KeyNotFoundException for a mode
            // without presets; such a mode keeps the default values.
            if (d.ContainsKey(_measurementMode))
            {
                d[_measurementMode]();
            }
            return;            
        }

        /// <summary>
        /// Configures the BS and MS elements at one offset index. Each helper receives both sides
        /// so they end up with identical display and stepping, apart from the RBW providers, which
        /// are built per side.
        /// </summary>
        private void ConfigureOffsetElement(int channel)
        {
            // The RBW value set is read from the platform database on each call and wrapped as the
            // entry quantizer shared by the UI and HW RBW elements of this index. The (double[])
            // cast throws if the entry has another type.
            double[] defaultRbwSeq = (double[])_platformDatabase["RbwSetTenPercent"];
            var _defaultRbwSeq = new ExplicitSequenceProvider(new ExplicitSequence(defaultRbwSeq));

            // The VBW value set, wrapped the same way, is used as the entry quantizer of the video
            // bandwidth elements.
            double[] defaultVbwSeq = (double[])_platformDatabase["VbwSetRpgTenPercent"];
            var _defaultVbwSeq = new ExplicitSequenceProvider(new ExplicitSequence(defaultVbwSeq));

            ConfigOffsetFrequencyArray(new IFrequencyParameter[] { _offsetFrequencyArrayBS[channel], _offsetFrequencyArrayMS[channel] });
            ConfigIntegrationBandwidthArray(new IFrequencyParameter[] { _offsetIntegrationBandWidthArrayBS[channel], _offsetIntegrationBandWidthArrayMS[channel] });
            // Each side's UI RBW gets its own providers, bound to that side's filter type and
            // filter bandwidth at this index. The step provider also receives the HW RBW element
            // of the same side and index.
            ConfigOffsetResBwUi(_offsetResBwArrayBS_UI[channel], _defaultRbwSeq, new OffsetRbwRpgProvider(_offsetFilterTypeArrayBS[channel], _offsetFilterBwArrayBS[channel], _platformDatabase), new OffsetRbwStepProvider(_offsetFilterTypeArrayBS[channel], _offsetFilterBwArrayBS[channel],_offsetResBwArrayBS_HW[channel]));
            ConfigOffsetResBwUi(_offsetResBwArrayMS_UI[channel], _defaultRbwSeq, new OffsetRbwRpgProvider(_offsetFilterTypeArrayMS[channel], _offsetFilterBwArrayMS[channel], _platformDatabase), new OffsetRbwStepProvider(_offsetFilterTypeArrayMS[channel], _offsetFilterBwArrayMS[channel], _offsetResBwArrayMS_HW[channel]));
            // HW RBW elements only get the entry quantizer and a format. They receive no accuracy,
            // display name or step providers here.
            ConfigOffsetResBwHw(new IFrequencyParameter[] { _offsetResBwArrayBS_HW[channel], _offsetResBwArrayMS_HW[channel] }, _defaultRbwSeq);
            ConfigOffsetVideoBw(new IFrequencyParameter[] { _offsetVideoBwArrayBS[channel], _offsetVideoBwArrayMS[channel] }, _defaultVbwSeq);
            ConfigOffsetFilterAlpha(new IDoubleParameter[] { _offsetFilterAlphaArrayBS[channel], _offsetFilterAlphaArrayMS[channel] });
            ConfigOffsetAbsLimit(new IAmplitudeParameter[] { _offsetAbsLimitArrayBS[channel], _offsetAbsLimitArrayMS[channel] });

            // Same limit setup for three groups. Only the positive and negative group passes an
            // empty display name, which leaves its DisplayName untouched.
            ConfigOffsetRelativeLimit(new IRelativeAmplitudeParameter[] { _offsetCarRelLimArrayBS[channel], _offsetCarRelLimArrayMS[channel] }, "Rel Lim (Car)");
            ConfigOffsetRelativeLimit(new IRelativeAmplitudeParameter[] { _offsetPsdRelLimArrayBS[channel], _offsetPsdRelLimArrayMS[channel] }, "Rel Lim (PSD)");
            ConfigOffsetRelativeLimit(new IRelativeAmplitudeParameter[] { _positiveOffsetLimArrayBS[channel], _positiveOffsetLimArrayMS[channel], _negativeOffsetLimArrayBS[channel], _negativeOffsetLimArrayMS[channel] }, "");
        }
        
        /// <summary>
        /// Assigns the shared quantizer and display format to each RBW element passed in.
        /// </summary>
        private void ConfigOffsetResBwHw(IFrequencyParameter[] parameters, INumericQuantizationProvider entryProvider)
        {
            foreach (IFrequencyParameter parameter in parameters)
            {
                parameter.EntryQuantizer = entryProvider;
                parameter.FormatString = "{0:A2}Hz";
            }
        }

        /// <summary>
        /// Sets a fixed 2 as the accuracy, 1 as the knob step and 5 as the step-key step for every
        /// relative limit element passed in. The display name is set only when one is given.
        /// </summary>
        private void ConfigOffsetRelativeLimit(IRelativeAmplitudeParameter[] parameters, string display = "")
        {
            foreach (IRelativeAmplitudeParameter parameter in parameters)
            {
                parameter.Accuracy = AccuracyFactory.Fixed(2);
                // Guards the name so an empty argument does not overwrite whatever DisplayName the
                // element already has.
                if (!string.IsNullOrEmpty(display))
                {
                    parameter.DisplayName = display;
                }
                parameter.RpgProvider = StepFactory.Fixed(1);
                parameter.StepProvider = StepFactory.Fixed(5);
            }
        }

        /// <summary>
        /// Gives every absolute limit element the same accuracy, knob and key steps as the relative
        /// limits, plus the "Abs Limit" name.
        /// </summary>
        private void ConfigOffsetAbsLimit(IAmplitudeParameter[] parameters)
        {
            foreach (IAmplitudeParameter parameter in parameters)
            {
                parameter.Accuracy = AccuracyFactory.Fixed(2);
                // Each element gets its own unit parameter, fixed at dBm, and InternalUnit is also
                // dBm.
                parameter.AmplitudeUnit = new AmplitudeUnitParameter(null)
                {
                    DefaultValue = AntennaAmplitudeUnit.dBm,
                    Value = AntennaAmplitudeUnit.dBm
                };
                parameter.DisplayName = "Abs Limit";
                parameter.InternalUnit = AntennaAmplitudeUnit.dBm;
                parameter.RpgProvider = StepFactory.Fixed(1);
                parameter.StepProvider = StepFactory.Fixed(5);
            }
        }

        /// <summary>
        /// Alpha elements step by 0.01 on the knob and use two decimals, matching the 0.01 minimum
        /// set in InitializeComponent.
        /// </summary>
        private void ConfigOffsetFilterAlpha(IDoubleParameter[] parameters)
        {
            foreach (IDoubleParameter parameter in parameters)
            {
                parameter.Accuracy = AccuracyFactory.Fixed(2);
                parameter.DisplayName = "Offset Filter Alpha";
                parameter.FormatString = "{0:F2}";
                parameter.RpgProvider = new LinearSequenceProvider(0.01);
                // The step provider receives the very parameter it serves.
                parameter.StepProvider = new AcpFilterAlphaStepProvider(parameter);
            }
        }

        /// <summary>
        /// VBW elements snap entries to the shared VBW sequence. The knob provider reads from the
        /// data dictionary, and the step keys use the TwoPPD sequence.
        /// </summary>
        private void ConfigOffsetVideoBw(IFrequencyParameter[] parameters, INumericQuantizationProvider entryProvider)
        {
            foreach (IFrequencyParameter parameter in parameters)
            {
                // The display name is fetched through a delegate from the soft-panel resources,
                // not stored as a fixed string.
                parameter.DisplayNameGetMethod = () => SoftpanelResources.VideoBw;
                parameter.EntryQuantizer = entryProvider;
                parameter.FormatString = "{0:A5}Hz";
                parameter.RpgProvider = new OffsetVbwRpgProvider(_data);
                parameter.StepProvider = StepFactory.PPD(SequenceTypeEnum.TwoPPD);
            }
        }

        /// <summary>
        /// Configures a single UI RBW element with the providers built for its side by
        /// ConfigureOffsetElement.
        /// </summary>
        private void ConfigOffsetResBwUi(IFrequencyParameter parameeter, INumericQuantizationProvider entryProvider, INumericStepProvider rpgProvider, INumericStepProvider stepProvider)
        {
            parameeter.Accuracy = AccuracyFactory.Fixed(2);
            parameeter.DisplayName = "RBW";
            parameeter.EntryQuantizer = entryProvider;
            parameeter.FormatString = "{0:A2}Hz";
            parameeter.RpgProvider = rpgProvider;
            parameeter.StepProvider = stepProvider;
        }

        /// <summary>
        /// Integration bandwidths show whole hertz. The step keys follow the SixPPD sequence.
        /// </summary>
        private void ConfigIntegrationBandwidthArray(IFrequencyParameter[] parameters)
        {
            foreach (IFrequencyParameter parameter in parameters)
            {
                parameter.Accuracy = AccuracyFactory.Fixed(0);
                parameter.DisplayName = "Integ BW";
                parameter.FormatString = "{0:A8}Hz";
                // The knob step is taken from the "Span" entry of the shared data dictionary, with
                // 0.005 passed along.
                parameter.RpgProvider = StepFactory.Param(_data, "Span",0.005);
                parameter.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
            }
        }

        /// <summary>
        /// Offset frequencies use whole-hertz accuracy and one logarithmic sequence provider type
        /// for both knob and step keys.
        /// </summary>
        private void ConfigOffsetFrequencyArray(IFrequencyParameter[] parameters)
        {
            foreach (IFrequencyParameter parameter in parameters)
            {
                parameter.Accuracy = AccuracyFactory.Fixed(0);
                // Turns off reentrant calls for each offset frequency element.
                parameter.AllowReentrantCalls = false;
                parameter.DisplayName = "Offset Freq";
                parameter.FormatString = "{0:A8}Hz";
                // A separate provider instance is created for knob and step, each with the same
                // arguments.
                parameter.RpgProvider = new LogarithmicSequenceProvider(24, AccuracyFactory.Relative(2));
                parameter.StepProvider = new LogarithmicSequenceProvider(24, AccuracyFactory.Relative(2));
            }
        }

        #region Measurement Mode Specific members
        /// <summary>
        /// SAMS turns on only offset 0, at 3e6. Unlike the other presets, it uses the overload
        /// taking several arrays at once. Method, alpha, frequency definition and fail condition
        /// stay at their defaults.
        /// </summary>
        private void ConfigureDataObjectsSAMS()
        {
            PresetParameterArray(new[] { _offsetFrequencyArrayBS, _offsetFrequencyArrayMS }, new[] { 3e6, 0, 0, 0, 0, 0 });
            PresetParameterArray(new[] { _offsetFrequencyStateArrayBS, _offsetFrequencyStateArrayMS }, new[] { true, false, false, false, false, false });
            PresetParameterArray(new[] { _offsetIntegrationBandWidthArrayBS, _offsetIntegrationBandWidthArrayMS }, 2e6);
            // One scalar sets all six elements of the UI and HW RBW arrays on both sides to
            // 220000.
            PresetParameterArray(new[] { _offsetResBwArrayBS_UI, _offsetResBwArrayMS_UI, _offsetResBwArrayBS_HW, _offsetResBwArrayMS_HW }, 220000d);
            PresetParameterArray(new[] { _offsetVideoBwArrayBS, _offsetVideoBwArrayMS }, 22000d);
            // The same six values go to the carrier-relative limits and later to the positive and
            // negative limits: -45 at offset 0, -60 at offset 1, 0 at the rest.
            double[] s20Value = new[]
            {
                -45.0, -60,
                0, 0, 0, 0
            };
            PresetParameterArray(new[] { _offsetCarRelLimArrayBS, _offsetCarRelLimArrayMS }, s20Value);
            PresetParameterArray(new[] { _offsetPsdRelLimArrayBS, _offsetPsdRelLimArrayMS }, new[] { -28.87, -43.87, 0, 0, 0, 0 });
            PresetParameterArray(new[] { _positiveOffsetLimArrayBS, _positiveOffsetLimArrayMS, _negativeOffsetLimArrayBS, _negativeOffsetLimArrayMS }, s20Value);
        }

        /// <summary>
        /// WCDMA turns on offsets 0 and 1 at 5e6 and 1e7 on both sides, with integration bandwidth
        /// 3.84e6 and the RRC method.
        /// </summary>
        private void ConfigureDataObjectsWCDMA()
        {
            double[] s21Value = new[] { 5e6, 1e7, 0, 0, 0, 0 };

            PresetParameterArray(_offsetFrequencyArrayBS, s21Value);
            PresetParameterArray(_offsetFrequencyArrayMS, s21Value);
            bool[] s22OnStates = new[] { true, true, false, false, false, false };
            PresetParameterArray(_offsetFrequencyStateArrayBS, s22OnStates);
            PresetParameterArray(_offsetFrequencyStateArrayMS, s22OnStates);

            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, 3.84e6);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, 3.84e6);
            PresetParameterArray(_offsetResBwArrayBS_UI, 100000d);
            PresetParameterArray(_offsetResBwArrayMS_UI, 100000d);
            PresetParameterArray(_offsetResBwArrayBS_HW, 100000d);
            // Only the MS HW RBW differs here: it is 30000 while the MS UI RBW is 100000. All BS
            // RBW values are 100000.
            PresetParameterArray(_offsetResBwArrayMS_HW, 30000d);
            PresetParameterArray(_offsetVideoBwArrayBS, 1e6);
            PresetParameterArray(_offsetVideoBwArrayMS, 1e6);

            PresetParameterArray(_offsetMethodArrayBS, true);
            PresetParameterArray(_offsetMethodArrayMS, true);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.RRC);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.RRC);

            PresetParameterArray(_offsetAbsLimitArrayBS, 50);
            PresetParameterArray(_offsetAbsLimitArrayMS, 50);
            // The MS limits are looser than BS at every index; for example offset 0 has -32.2 for
            // MS and -44.2 for BS. Each of the four relative limit kinds reuses these two arrays.
            double[] s36CarMsValue = new[] { -32.2, -42.2, -42.2, -42.2, -42.2, -42.2 };
            double[] s36CarBsValue = new[] { -44.2, -49.2, -49.2, -49.2, -49.2, -49.2 };
            PresetParameterArray(_offsetCarRelLimArrayBS, s36CarBsValue);
            PresetParameterArray(_offsetCarRelLimArrayMS, s36CarMsValue);
            PresetParameterArray(_offsetPsdRelLimArrayBS, s36CarBsValue);
            PresetParameterArray(_offsetPsdRelLimArrayMS, s36CarMsValue);

            PresetParameterArray(_positiveOffsetLimArrayBS, s36CarBsValue);
            PresetParameterArray(_positiveOffsetLimArrayMS, s36CarMsValue);
            PresetParameterArray(_negativeOffsetLimArrayBS, s36CarBsValue);
            PresetParameterArray(_negativeOffsetLimArrayMS, s36CarMsValue);
        }

        /// <summary>
        /// Cdma2k uses different first offsets per side: 750e3 for BS and 885e3 for MS. Both put
        /// offset 1 at 1.98e6, switch offsets 0 and 1 on, and set every relative limit to 0.
        /// </summary>
        private void ConfigureDataObjectsCdma2k()
        {
            PresetParameterArray(_offsetFrequencyArrayBS, new[] { 750e3, 1.98e6, 0, 0, 0, 0 });
            PresetParameterArray(_offsetFrequencyArrayMS, new[] { 885e3, 1.98e6, 0, 0, 0, 0 });
            var s23BsOnOffStates = new[] { true, true, false, false, false, false };
            PresetParameterArray(_offsetFrequencyStateArrayBS, s23BsOnOffStates);
            PresetParameterArray(_offsetFrequencyStateArrayMS, s23BsOnOffStates);

            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, 30000d);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, 30000d);
            PresetParameterArray(_offsetResBwArrayBS_UI, 15000d);
            PresetParameterArray(_offsetResBwArrayMS_UI, 15000d);
            PresetParameterArray(_offsetResBwArrayBS_HW, 15000d);
            PresetParameterArray(_offsetResBwArrayMS_HW, 15000d);
            PresetParameterArray(_offsetVideoBwArrayBS, 150000d);
            // Element 3 is overridden after the bulk preset, so it ends at 1e6 while the other
            // elements keep 150000. Reversing the order would let the preset overwrite it.
            _offsetVideoBwArrayBS[3].DefaultValue = 1e006;
            _offsetVideoBwArrayBS[3].Value = 1e006;
            PresetParameterArray(_offsetVideoBwArrayMS, 150000d);
            _offsetVideoBwArrayMS[3].DefaultValue = 1e006;
            _offsetVideoBwArrayMS[3].Value = 1e006;

            PresetParameterArray(_offsetMethodArrayBS, false);
            PresetParameterArray(_offsetMethodArrayMS, false);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.IBW);

            PresetParameterArray(_offsetFilterAlphaArrayBS, 0.22);
            PresetParameterArray(_offsetFilterAlphaArrayMS, 0.22);
            // Switches the frequency definition to OffsetLimitEdge for both list slots.
            PresetParameterArray(_offsetFreqDefineArray, OffsetFreqDefineType.OffsetLimitEdge);

            PresetParameterArray(_offsetAbsLimitArrayBS, 50);
            PresetParameterArray(_offsetAbsLimitArrayMS, 50);
            PresetParameterArray(_offsetCarRelLimArrayBS, 0);
            PresetParameterArray(_offsetCarRelLimArrayMS, 0);
            PresetParameterArray(_offsetPsdRelLimArrayBS, 0);
            PresetParameterArray(_offsetPsdRelLimArrayMS, 0);
            PresetParameterArray(_positiveOffsetLimArrayBS, 0);
            PresetParameterArray(_positiveOffsetLimArrayMS, 0);
            PresetParameterArray(_negativeOffsetLimArrayBS, 0);
            PresetParameterArray(_negativeOffsetLimArrayMS, 0);
        }

        /// <summary>
        /// Cdma1xEVDO gives all six offsets a frequency, from 750e3 for BS or 885e3 for MS up to
        /// 7.5e6, but switches only offsets 0 and 1 on.
        /// </summary>
        private void ConfigureDataObjectsCdma1xEVDO()
        {
            PresetParameterArray(_offsetFrequencyArrayBS, new[] { 750e3, 1.98e6, 3.125e6, 4e6, 7.5e6, 7.5e6 });
            PresetParameterArray(_offsetFrequencyArrayMS, new[] { 885e3, 1.98e6, 3.125e6, 4e6, 7.5e6, 7.5e6 });
            var s23Value = new[] { true, true, false, false, false, false };
            PresetParameterArray(_offsetFrequencyStateArrayBS, s23Value);
            PresetParameterArray(_offsetFrequencyStateArrayMS, s23Value);

            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, 30000d);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, 30000d);
            PresetParameterArray(_offsetResBwArrayBS_UI, 30000d);
            PresetParameterArray(_offsetResBwArrayMS_UI, 30000d);
            PresetParameterArray(_offsetResBwArrayBS_HW, 30000d);
            PresetParameterArray(_offsetResBwArrayMS_HW, 30000d);
            PresetParameterArray(_offsetVideoBwArrayBS, 300000d);
            PresetParameterArray(_offsetVideoBwArrayMS, 300000d);

            PresetParameterArray(_offsetMethodArrayBS, false);
            PresetParameterArray(_offsetMethodArrayMS, false);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.IBW);

            PresetParameterArray(_offsetFilterAlphaArrayBS, 0.22);
            PresetParameterArray(_offsetFilterAlphaArrayMS, 0.22);
            PresetParameterArray(_offsetFreqDefineArray, OffsetFreqDefineType.OffsetLimitEdge);

            // The absolute limits are -27 for offsets 0 and 1 and -13 for the rest, shared by both
            // sides.
            var s47Value = new[] { -27.0d, -27, -13, -13, -13, -13 };
            PresetParameterArray(_offsetAbsLimitArrayBS, s47Value);
            PresetParameterArray(_offsetAbsLimitArrayMS, s47Value);
            var s48Value = new[] { -45.0d, -55, -55, -55, -55, -55 };
            PresetParameterArray(_offsetCarRelLimArrayBS, s48Value);
            PresetParameterArray(_offsetCarRelLimArrayMS, s48Value);
            PresetParameterArray(_offsetPsdRelLimArrayBS, s48Value);
            PresetParameterArray(_offsetPsdRelLimArrayMS, s48Value);
            PresetParameterArray(_positiveOffsetLimArrayBS, s48Value);
            PresetParameterArray(_positiveOffsetLimArrayMS, s48Value);
            PresetParameterArray(_negativeOffsetLimArrayBS, s48Value);
            PresetParameterArray(_negativeOffsetLimArrayMS, s48Value);
            // Only offset 2 uses FailCondition.Absolute; every other offset stays Relative.
            var s56Value = new[] { FailCondition.Relative, FailCondition.Relative, FailCondition.Absolute, FailCondition.Relative, FailCondition.Relative, FailCondition.Relative };
            PresetParameterArray(_offsetFailConditionArrayBS, s56Value);
            PresetParameterArray(_offsetFailConditionArrayMS, s56Value);

        }

        /// <summary>
        /// WiMAXOFDMA turns on offsets 0 and 1 at 1e7 and 2e7. The carrier-relative values (-50,
        /// -60) also feed the positive and negative limits, while the PSD limits get (-25, -35).
        /// </summary>
        private void ConfigureDataObjectsWiMAXOFDMA()
        {
            var s4553Value = new[] { 1e7, 2e7, 0, 0, 0, 0 };
            PresetParameterArray(_offsetFrequencyArrayBS, s4553Value);
            PresetParameterArray(_offsetFrequencyArrayMS, s4553Value);
            var s4654Value = new[] { true, true, false, false, false, false };
            PresetParameterArray(_offsetFrequencyStateArrayBS, s4654Value);
            PresetParameterArray(_offsetFrequencyStateArrayMS, s4654Value);
            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, 1e7);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, 1e7);
            PresetParameterArray(_offsetResBwArrayBS_UI, 100000d);
            PresetParameterArray(_offsetResBwArrayMS_UI, 100000d);
            PresetParameterArray(_offsetResBwArrayBS_HW, 100000d);
            PresetParameterArray(_offsetResBwArrayMS_HW, 100000d);
            PresetParameterArray(_offsetVideoBwArrayBS, 1e6);
            PresetParameterArray(_offsetVideoBwArrayMS, 1e6);

            PresetParameterArray(_offsetMethodArrayBS, false);
            PresetParameterArray(_offsetMethodArrayMS, false);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetFilterAlphaArrayBS, 0.22);
            PresetParameterArray(_offsetFilterAlphaArrayMS, 0.22);
            PresetParameterArray(_offsetFreqDefineArray, OffsetFreqDefineType.OffsetLimitCenter);

            PresetParameterArray(_offsetAbsLimitArrayBS, 50);
            PresetParameterArray(_offsetAbsLimitArrayMS, 50);
            var s71Value = new[] { -50.0, -60, 0, 0, 0, 0 };
            PresetParameterArray(_offsetCarRelLimArrayBS, s71Value);
            PresetParameterArray(_offsetCarRelLimArrayMS, s71Value);
            var s72Value = new[] { -25.0, -35, 0, 0, 0, 0 };
            PresetParameterArray(_offsetPsdRelLimArrayBS, s72Value);
            PresetParameterArray(_offsetPsdRelLimArrayMS, s72Value);
            PresetParameterArray(_positiveOffsetLimArrayBS, s71Value);
            PresetParameterArray(_positiveOffsetLimArrayMS, s71Value);
            PresetParameterArray(_negativeOffsetLimArrayBS, s71Value);
            PresetParameterArray(_negativeOffsetLimArrayMS, s71Value);
        }

        /// <summary>
        /// TDSCDMA spaces the offsets evenly at k times 1.6e6. Index 0 gives 1.6e6 and index 5
        /// gives 9.6e6, though only offsets 0 and 1 are on.
        /// </summary>
        private void ConfigureDataObjectsTDSCDMA()
        {
            var s57Value = new[] { 1.6e6, 3.2e6, 4.8e6, 6.4e6, 8e6, 9.6e6 };
            PresetParameterArray(_offsetFrequencyArrayBS, s57Value);
            PresetParameterArray(_offsetFrequencyArrayMS, s57Value);
            var onOffState = new[] { true, true, false, false, false, false };
            PresetParameterArray(_offsetFrequencyStateArrayBS, onOffState);
            PresetParameterArray(_offsetFrequencyStateArrayMS, onOffState);
            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, 1.28e6);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, 1.28e6);
            PresetParameterArray(_offsetResBwArrayBS_UI, 30000d);
            PresetParameterArray(_offsetResBwArrayMS_UI, 30000d);
            PresetParameterArray(_offsetResBwArrayBS_HW, 30000d);
            PresetParameterArray(_offsetResBwArrayMS_HW, 30000d);
            PresetParameterArray(_offsetVideoBwArrayBS, 300000d);
            PresetParameterArray(_offsetVideoBwArrayMS, 300000d);

            PresetParameterArray(_offsetMethodArrayBS, true);
            PresetParameterArray(_offsetMethodArrayMS, true);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.RRC);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.RRC);
            PresetParameterArray(_offsetFilterAlphaArrayBS, 0.22);
            PresetParameterArray(_offsetFilterAlphaArrayMS, 0.22);
            PresetParameterArray(_offsetFreqDefineArray, OffsetFreqDefineType.OffsetLimitCenter);

            PresetParameterArray(_offsetAbsLimitArrayBS, 50);
            PresetParameterArray(_offsetAbsLimitArrayMS, 50);
            // The BS values go to every BS relative limit and the MS values to every MS one, for
            // example -40 for BS and -33 for MS at offset 0.
            var s135Value = new[] { -40.0, -45, -45, -45, -45, -45 };
            var s137Value = new[] { -33.0, -43, -43, -43, -43, -43 };
            PresetParameterArray(_offsetCarRelLimArrayBS, s135Value);
            PresetParameterArray(_offsetCarRelLimArrayMS, s137Value);
            PresetParameterArray(_offsetPsdRelLimArrayBS, s135Value);
            PresetParameterArray(_offsetPsdRelLimArrayMS, s137Value);
            PresetParameterArray(_positiveOffsetLimArrayBS, s135Value);
            PresetParameterArray(_positiveOffsetLimArrayMS, s137Value);
            PresetParameterArray(_negativeOffsetLimArrayBS, s135Value);
            PresetParameterArray(_negativeOffsetLimArrayMS, s137Value);
        }

        /// <summary>
        /// DigitalVideo turns on offsets 0 and 1 at 8e6 and 1.6e7, and gives integration bandwidth
        /// 7.61e6 only to those two, with 0 elsewhere.
        /// </summary>
        private void ConfigureDataObjectsDigitalVideo()
        {
            var s75Value = new[] { 8e6, 1.6e7, 0, 0, 0, 0 };
            PresetParameterArray(_offsetFrequencyArrayBS, s75Value);
            PresetParameterArray(_offsetFrequencyArrayMS, s75Value);
            bool[] s76PlotValue = new[] { true, true, false, false, false, false };
            PresetParameterArray(_offsetFrequencyStateArrayBS, s76PlotValue);
            PresetParameterArray(_offsetFrequencyStateArrayMS, s76PlotValue);
            // A zero integration bandwidth at offsets 2 to 5 lies below the range minimum of 10
            // set in InitializeComponent.
            var s77Value = new[] { 7.61e6, 7.61e6, 0, 0, 0, 0 };
            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, s77Value);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, s77Value);
            PresetParameterArray(_offsetResBwArrayBS_UI, 40000);
            PresetParameterArray(_offsetResBwArrayMS_UI, 40000);
            PresetParameterArray(_offsetResBwArrayBS_HW, 40000);
            PresetParameterArray(_offsetResBwArrayMS_HW, 40000);
            PresetParameterArray(_offsetVideoBwArrayBS, 400000);
            PresetParameterArray(_offsetVideoBwArrayMS, 400000);

            PresetParameterArray(_offsetMethodArrayBS, false);
            PresetParameterArray(_offsetMethodArrayMS, false);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetFilterAlphaArrayBS, 0.22);
            PresetParameterArray(_offsetFilterAlphaArrayMS, 0.22);
            PresetParameterArray(_offsetFreqDefineArray, OffsetFreqDefineType.OffsetLimitCenter);

            PresetParameterArray(_offsetAbsLimitArrayBS, 50);
            PresetParameterArray(_offsetAbsLimitArrayMS, 50);

            var s88Value = new[] { -60.0, -60, 0, 0, 0, 0 };
            PresetParameterArray(_offsetCarRelLimArrayBS, s88Value);
            PresetParameterArray(_offsetCarRelLimArrayMS, s88Value);
            // Only the BS positive and negative arrays are preset here. The MS ones keep their
            // default of 0 from InitializeComponent.
            PresetParameterArray(_positiveOffsetLimArrayBS, s88Value);
            PresetParameterArray(_negativeOffsetLimArrayBS, s88Value);
            PresetParameterArray(_offsetPsdRelLimArrayBS, s88Value);
            PresetParameterArray(_offsetPsdRelLimArrayMS, s88Value);
        }

        /// <summary>
        /// DTMB turns on four offsets at multiples of 8e6 (8e6 up to 3.2e7), uses RRC with alpha
        /// 0.05, and combines limits per offset through Or and And fail conditions.
        /// </summary>
        private void ConfigureDataObjectsDTMB()
        {
            var s121s132Value = new[] { 8e6, 1.6e7, 2.4e7, 3.2e7, 0, 0 };
            PresetParameterArray(_offsetFrequencyArrayBS, s121s132Value);
            PresetParameterArray(_offsetFrequencyArrayMS, s121s132Value);
            bool[] s123s134Value = new[] { true, true, true, true, false, false };
            PresetParameterArray(_offsetFrequencyStateArrayBS, s123s134Value);
            PresetParameterArray(_offsetFrequencyStateArrayMS, s123s134Value);
            var s124s135Value = new[] { 7.56e6, 7.56e6, 7.56e6, 7.56e6, 0, 0 };
            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, s124s135Value);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, s124s135Value);
            PresetParameterArray(_offsetResBwArrayBS_UI, 40000d);
            PresetParameterArray(_offsetResBwArrayMS_UI, 40000d);
            PresetParameterArray(_offsetResBwArrayBS_HW, 40000d);
            PresetParameterArray(_offsetResBwArrayMS_HW, 40000d);
            PresetParameterArray(_offsetVideoBwArrayBS, 400000d);
            PresetParameterArray(_offsetVideoBwArrayMS, 400000d);

            PresetParameterArray(_offsetMethodArrayBS, true);
            PresetParameterArray(_offsetMethodArrayMS, true);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.RRC);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.RRC);
            PresetParameterArray(_offsetFilterAlphaArrayBS, 0.05);
            PresetParameterArray(_offsetFilterAlphaArrayMS, 0.05);
            PresetParameterArray(_offsetFreqDefineArray, OffsetFreqDefineType.OffsetLimitCenter);

            // Offsets 0 to 3 get an absolute limit of 11.14. Offsets 4 and 5, which are off, get
            // 50, the range maximum.
            var s130Value = new[] { 11.14, 11.14, 11.14, 11.14, 50.0, 50.0 };
            PresetParameterArray(_offsetAbsLimitArrayBS, s130Value);
            PresetParameterArray(_offsetAbsLimitArrayMS, s130Value);

            var s131s142Value = new[] { -45.0, -60, -60, -60, 50.0, 50.0 };
            PresetParameterArray(_offsetCarRelLimArrayBS, s131s142Value);
            PresetParameterArray(_offsetCarRelLimArrayMS, s131s142Value);
            PresetParameterArray(_offsetPsdRelLimArrayBS, 50.0);
            PresetParameterArray(_offsetPsdRelLimArrayMS, 50.0);

            // Offset 0 uses Or, offsets 1 to 3 use And, and the two unused offsets keep Relative.
            // Every PSD-relative limit is set to 50.
            FailCondition[] s150Value = new[] { FailCondition.Or, FailCondition.And, FailCondition.And, FailCondition.And, FailCondition.Relative, FailCondition.Relative };
            PresetParameterArray(_offsetFailConditionArrayBS, s150Value);
            PresetParameterArray(_offsetFailConditionArrayMS, s150Value);
        }

        /// <summary>
        /// ISDBT turns on offsets 0 and 1 at 6e6 and 1.2e7, with integration bandwidth 5.6e6 and
        /// RBW 39000. Like DigitalVideo, it leaves the MS positive and negative limits at 0.
        /// </summary>
        private void ConfigureDataObjectsISDBT()
        {
            var s104s115Value = new[] { 6e6, 1.2e7, 0, 0, 0, 0 };
            PresetParameterArray(_offsetFrequencyArrayBS, s104s115Value);
            PresetParameterArray(_offsetFrequencyArrayMS, s104s115Value);

            bool[] s106s117Value = new[] { true, true, false, false, false, false };
            PresetParameterArray(_offsetFrequencyStateArrayBS, s106s117Value);
            PresetParameterArray(_offsetFrequencyStateArrayMS, s106s117Value);

            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, 5.6e6);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, 5.6e6);
            PresetParameterArray(_offsetResBwArrayBS_UI, 39000d);
            PresetParameterArray(_offsetResBwArrayMS_UI, 39000d);
            PresetParameterArray(_offsetResBwArrayBS_HW, 39000d);
            PresetParameterArray(_offsetResBwArrayMS_HW, 39000d);
            PresetParameterArray(_offsetVideoBwArrayBS, 390000d);
            PresetParameterArray(_offsetVideoBwArrayMS, 390000d);

            PresetParameterArray(_offsetMethodArrayBS, false);
            PresetParameterArray(_offsetMethodArrayMS, false);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.IBW);

            PresetParameterArray(_offsetFilterAlphaArrayBS, 0.22);
            PresetParameterArray(_offsetFilterAlphaArrayMS, 0.22);
            PresetParameterArray(_offsetFreqDefineArray, OffsetFreqDefineType.OffsetLimitCenter);

            PresetParameterArray(_offsetAbsLimitArrayBS, 50);
            PresetParameterArray(_offsetAbsLimitArrayMS, 50);

            var s127Value = new[] { -60.0, -60, 0, 0, 0, 0 };
            PresetParameterArray(_offsetCarRelLimArrayBS, s127Value);
            PresetParameterArray(_offsetCarRelLimArrayMS, s127Value);
            PresetParameterArray(_positiveOffsetLimArrayBS, s127Value);
            PresetParameterArray(_negativeOffsetLimArrayBS, s127Value);
            PresetParameterArray(_offsetPsdRelLimArrayBS, s127Value);
            PresetParameterArray(_offsetPsdRelLimArrayMS, s127Value);
        }

        /// <summary>
        /// CMMB uses the same frequency, state, limit and fail condition pattern as DTMB, but with
        /// integration bandwidth 7.512e6, RBW 39000 and the IBW method with alpha 0.22.
        /// </summary>
        private void ConfigureDataObjectsCMMB()
        {
            var s144s155Value = new[] { 8e6, 1.6e7, 2.4e7, 3.2e7, 0, 0 };
            PresetParameterArray(_offsetFrequencyArrayBS, s144s155Value);
            PresetParameterArray(_offsetFrequencyArrayMS, s144s155Value);

            bool[] s145s156Value = new[] { true, true, true, true, false, false };
            PresetParameterArray(_offsetFrequencyStateArrayBS, s145s156Value);
            PresetParameterArray(_offsetFrequencyStateArrayMS, s145s156Value);

            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, 7.512e6);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, 7.512e6);
            PresetParameterArray(_offsetResBwArrayBS_UI, 39000d);
            PresetParameterArray(_offsetResBwArrayMS_UI, 39000d);
            PresetParameterArray(_offsetResBwArrayBS_HW, 39000d);
            PresetParameterArray(_offsetResBwArrayMS_HW, 39000d);
            PresetParameterArray(_offsetVideoBwArrayBS, 390000d);
            PresetParameterArray(_offsetVideoBwArrayMS, 390000d);

            PresetParameterArray(_offsetMethodArrayBS, false);
            PresetParameterArray(_offsetMethodArrayMS, false);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetFilterAlphaArrayBS, 0.22);
            PresetParameterArray(_offsetFilterAlphaArrayMS, 0.22);
            PresetParameterArray(_offsetFreqDefineArray, OffsetFreqDefineType.OffsetLimitCenter);

            var s153Value = new[] { 11.14, 11.14, 11.14, 11.14, 50.0, 50.0 };
            PresetParameterArray(_offsetAbsLimitArrayBS, s153Value);
            PresetParameterArray(_offsetAbsLimitArrayMS, s153Value);

            var s154s165Value = new[] { -45.0, -60, -60, -60, 50.0, 50.0 };
            PresetParameterArray(_offsetCarRelLimArrayBS, s154s165Value);
            PresetParameterArray(_offsetCarRelLimArrayMS, s154s165Value);
            PresetParameterArray(_offsetPsdRelLimArrayBS, 50.0);
            PresetParameterArray(_offsetPsdRelLimArrayMS, 50.0);

            FailCondition[] s173Value = new[] { FailCondition.Or, FailCondition.And, FailCondition.And, FailCondition.And, FailCondition.Relative, FailCondition.Relative };
            PresetParameterArray(_offsetFailConditionArrayBS, s173Value);
            PresetParameterArray(_offsetFailConditionArrayMS, s173Value);
        }

        /// <summary>
        /// DigitalCATV turns on offsets 0 and 1 at 8e6 and 1.6e7 and uses RRC with alpha 0.15. The
        /// PSD limits are 50 and the MS positive and negative limits keep 0.
        /// </summary>
        private void ConfigureDataObjectsDigitalCATV()
        {
            var s167Value = new[] { 8e6, 1.6e7, 0, 0, 0, 0 };
            PresetParameterArray(_offsetFrequencyArrayBS, s167Value);
            PresetParameterArray(_offsetFrequencyArrayMS, s167Value);
            bool[] s168Value = new[] { true, true, false, false, false, false };
            PresetParameterArray(_offsetFrequencyStateArrayBS, s168Value);
            PresetParameterArray(_offsetFrequencyStateArrayMS, s168Value);
            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, 6.9e6);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, 6.9e6);
            PresetParameterArray(_offsetResBwArrayBS_UI, 40000);
            PresetParameterArray(_offsetResBwArrayMS_UI, 40000);
            PresetParameterArray(_offsetResBwArrayBS_HW, 40000);
            PresetParameterArray(_offsetResBwArrayMS_HW, 40000);
            PresetParameterArray(_offsetVideoBwArrayBS, 400000);
            PresetParameterArray(_offsetVideoBwArrayMS, 400000);

            PresetParameterArray(_offsetMethodArrayBS, true);
            PresetParameterArray(_offsetMethodArrayMS, true);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.RRC);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.RRC);
            PresetParameterArray(_offsetFilterAlphaArrayBS, 0.15);
            PresetParameterArray(_offsetFilterAlphaArrayMS, 0.15);
            PresetParameterArray(_offsetFreqDefineArray, OffsetFreqDefineType.OffsetLimitCenter);

            PresetParameterArray(_offsetAbsLimitArrayBS, 50);
            PresetParameterArray(_offsetAbsLimitArrayMS, 50);

            var s174Value = new[] { -60.0, -60, 0, 0, 0, 0 };
            PresetParameterArray(_offsetCarRelLimArrayBS, s174Value);
            PresetParameterArray(_offsetCarRelLimArrayMS, s174Value);
            PresetParameterArray(_positiveOffsetLimArrayBS, s174Value);
            PresetParameterArray(_negativeOffsetLimArrayBS, s174Value);
            PresetParameterArray(_offsetPsdRelLimArrayBS, 50.0);
            PresetParameterArray(_offsetPsdRelLimArrayMS, 50.0);
        }

        /// <summary>
        /// Shared by the LTE, MSR and NR5G modes. Both sides get offsets at 5e6 and 1e7, but MS
        /// switches on only offset 0. The integration bandwidth is 4.515e6 for BS and 4.5e6 for MS.
        /// </summary>
        private void ConfigureDataObjectsFddLte()
        {
            var s189s200Value = new[] { 5e6, 1e7, 0, 0, 0, 0 };
            PresetParameterArray(_offsetFrequencyArrayBS, s189s200Value);
            PresetParameterArray(_offsetFrequencyArrayMS, s189s200Value);
            PresetParameterArray(_offsetFrequencyStateArrayBS, new[] { true, true, false, false, false, false });
            PresetParameterArray(_offsetFrequencyStateArrayMS, new[] { true, false, false, false, false, false });
            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, 4.515e6);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, 4.5e6);
            PresetParameterArray(_offsetResBwArrayBS_UI, 100000d);
            PresetParameterArray(_offsetResBwArrayMS_UI, 100000d);
            PresetParameterArray(_offsetResBwModeArrayBS, true);
            PresetParameterArray(_offsetResBwModeArrayMS, true);
            PresetParameterArray(_offsetResBwArrayBS_HW, 100000d);
            PresetParameterArray(_offsetResBwArrayMS_HW, 100000d);
            PresetParameterArray(_offsetVideoBwArrayBS, 1e6);
            PresetParameterArray(_offsetVideoBwArrayMS, 1e6);

            PresetParameterArray(_offsetMethodArrayBS, false);
            PresetParameterArray(_offsetMethodArrayMS, false);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetFilterAlphaArrayBS, 0.22);
            PresetParameterArray(_offsetFilterAlphaArrayMS, 0.22);
            PresetParameterArray(_offsetFreqDefineArray, OffsetFreqDefineType.OffsetLimitCenter);

            // Scalar presets give each side a single value across all six offsets: BS absolute
            // -8.45 with relative -44.2, MS absolute -50 with relative -29.2, and And as the fail
            // condition.
            PresetParameterArray(_offsetAbsLimitArrayBS, -8.45);
            PresetParameterArray(_offsetAbsLimitArrayMS, -50);
            PresetParameterArray(_offsetCarRelLimArrayBS, -44.2);
            PresetParameterArray(_offsetCarRelLimArrayMS, -29.2);
            PresetParameterArray(_positiveOffsetLimArrayBS, -44.2);
            PresetParameterArray(_positiveOffsetLimArrayMS, -29.2);
            PresetParameterArray(_negativeOffsetLimArrayBS, -44.2);
            PresetParameterArray(_negativeOffsetLimArrayMS, -29.2);
            PresetParameterArray(_offsetPsdRelLimArrayBS, 0);
            PresetParameterArray(_offsetPsdRelLimArrayMS, 0);
            PresetParameterArray(_offsetFailConditionArrayBS, FailCondition.And);
            PresetParameterArray(_offsetFailConditionArrayMS, FailCondition.And);
        }

        /// <summary>
        /// ZigBee uses the same presets as WiMAXOFDMA and Vma: offsets 0 and 1 at 1e7 and 2e7,
        /// integration bandwidth 1e7, RBW 100000 and VBW 1e6.
        /// </summary>
        private void ConfigureDataObjectsZigBee()
        {
            var s94Value = new[] { 1e7, 2e7, 0, 0, 0, 0 };
            PresetParameterArray(_offsetFrequencyArrayBS, s94Value);
            PresetParameterArray(_offsetFrequencyArrayMS, s94Value);

            var s95Value = new[] { true, true, false, false, false, false };
            PresetParameterArray(_offsetFrequencyStateArrayBS, s95Value);
            PresetParameterArray(_offsetFrequencyStateArrayMS, s95Value);

            const double s96S97Value = 1e7;
            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, s96S97Value);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, s96S97Value);
            PresetParameterArray(_offsetResBwArrayBS_UI, 100000d);
            PresetParameterArray(_offsetResBwArrayMS_UI, 100000d);
            PresetParameterArray(_offsetResBwArrayBS_HW, 100000d);
            PresetParameterArray(_offsetResBwArrayMS_HW, 100000d);
            PresetParameterArray(_offsetVideoBwArrayBS, 1e6);
            PresetParameterArray(_offsetVideoBwArrayMS, 1e6);

            PresetParameterArray(_offsetMethodArrayBS, false);
            PresetParameterArray(_offsetMethodArrayMS, false);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetFilterAlphaArrayBS, 0.22);
            PresetParameterArray(_offsetFilterAlphaArrayMS, 0.22);
            PresetParameterArray(_offsetFreqDefineArray, OffsetFreqDefineType.OffsetLimitCenter);
            PresetParameterArray(_offsetAbsLimitArrayBS, 50);
            PresetParameterArray(_offsetAbsLimitArrayMS, 50);
            var s101S108Value = new[] { -50.0, -60, 0, 0, 0, 0 };
            PresetParameterArray(_offsetCarRelLimArrayBS, s101S108Value);
            PresetParameterArray(_offsetCarRelLimArrayMS, s101S108Value);
            var s102S109 = new[] { -25.0, -35, 0, 0, 0, 0 };
            PresetParameterArray(_offsetPsdRelLimArrayBS, s102S109);
            PresetParameterArray(_offsetPsdRelLimArrayMS, s102S109);
            PresetParameterArray(_positiveOffsetLimArrayBS, s101S108Value);
            PresetParameterArray(_positiveOffsetLimArrayMS, s101S108Value);
            PresetParameterArray(_negativeOffsetLimArrayBS, s101S108Value);
            PresetParameterArray(_negativeOffsetLimArrayMS, s101S108Value);
        }

        /// <summary>
        /// Vma presets match ZigBee value for value, including carrier-relative (-50, -60) and
        /// PSD-relative (-25, -35) limits for offsets 0 and 1.
        /// </summary>
        private void ConfigureDataObjectsVma()
        {
            var s40Value = new[] { 1e7, 2e7, 0, 0, 0, 0 };
            PresetParameterArray(_offsetFrequencyArrayBS, s40Value);
            PresetParameterArray(_offsetFrequencyArrayMS, s40Value);
            var s41Value = new[] { true, true, false, false, false, false };
            PresetParameterArray(_offsetFrequencyStateArrayBS, s41Value);
            PresetParameterArray(_offsetFrequencyStateArrayMS, s41Value);
            PresetParameterArray(_offsetIntegrationBandWidthArrayBS, 1e7);
            PresetParameterArray(_offsetIntegrationBandWidthArrayMS, 1e7);
            PresetParameterArray(_offsetResBwArrayBS_UI, 100000d);
            PresetParameterArray(_offsetResBwArrayMS_UI, 100000d);
            PresetParameterArray(_offsetResBwArrayBS_HW, 100000d);
            PresetParameterArray(_offsetResBwArrayMS_HW, 100000d);
            PresetParameterArray(_offsetVideoBwArrayBS, 1e6);
            PresetParameterArray(_offsetVideoBwArrayMS, 1e6);

            PresetParameterArray(_offsetMethodArrayBS, false);
            PresetParameterArray(_offsetMethodArrayMS, false);
            PresetParameterArray(_offsetMethodArrayBS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetMethodArrayMS_UI, OffsetMethod.IBW);
            PresetParameterArray(_offsetFilterAlphaArrayBS, 0.22);
            PresetParameterArray(_offsetFilterAlphaArrayMS, 0.22);
            PresetParameterArray(_offsetFreqDefineArray, OffsetFreqDefineType.OffsetLimitCenter);
            PresetParameterArray(_offsetAbsLimitArrayBS, 50);
            PresetParameterArray(_offsetAbsLimitArrayMS, 50);
            var s49S50Value = new[] { -50.0, -60, 0, 0, 0, 0 };
            PresetParameterArray(_offsetCarRelLimArrayBS, s49S50Value);
            PresetParameterArray(_offsetCarRelLimArrayMS, s49S50Value);
            var s51S52 = new[] { -25.0, -35, 0, 0, 0, 0 };
            PresetParameterArray(_offsetPsdRelLimArrayBS, s51S52);
            PresetParameterArray(_offsetPsdRelLimArrayMS, s51S52);
            PresetParameterArray(_positiveOffsetLimArrayBS, s49S50Value);
            PresetParameterArray(_positiveOffsetLimArrayMS, s49S50Value);
            PresetParameterArray(_negativeOffsetLimArrayBS, s49S50Value);
            PresetParameterArray(_negativeOffsetLimArrayMS, s49S50Value);
        }

        #endregion

        /// <summary>
        /// Fills both slots of a two-slot list: slot 0 from the BS array and slot 1 from the MS
        /// array, each wrapped in a ListValue. T comes from the arrays passed in, for example bool
        /// or FilterType.
        /// </summary>
        private void ConfigListParameterArray<T>(IListParameterArray listParameterArray,IParameterArray<T> bsArray, IParameterArray<T> msArray)
        {
            listParameterArray[0].Value = new ListValue(GetValues<T>(bsArray));
            listParameterArray[1].Value = new ListValue(GetValues<T>(msArray));
        }

        /// <summary>
        /// Copies the on/off flags into the state list. Like the other Set*List methods, it is
        /// called once, at the end of ConfigureComponent.
        /// </summary>
        private void SetOffsetFrequencyStateList()
        {
            ConfigListParameterArray(_offsetFrequencyStateListArray, _offsetFrequencyStateArrayBS, _offsetFrequencyStateArrayMS);
        }

        /// <summary>
        /// Copies the RBW mode flags into the RBW mode list.
        /// </summary>
        private void SetOffsetInfoBwModeList()
        {
            ConfigListParameterArray(_offsetResBwModeListArray, _offsetResBwModeArrayBS, _offsetResBwModeArrayMS);
        }

        private void SetOffsetVideoBwStateList()
        {
            ConfigListParameterArray(_offsetVideoBwStateListArray, _offsetVideoBwStateArrayBS, _offsetVideoBwStateArrayMS);
        }

        /// <summary>
        /// Copies the filter type choices of both sides into the BANDwidth:SHAPe list.
        /// </summary>
        private void SetOffsetFilterTypeList()
        {
            ConfigListParameterArray(_offsetFilterTypeListArray, _offsetFilterTypeArrayBS, _offsetFilterTypeArrayMS);
        }

        private void SetOffsetFilterBwList()
        {
            ConfigListParameterArray(_offsetFilterBwListArray, _offsetFilterBwArrayBS, _offsetFilterBwArrayMS);
        }

        /// <summary>
        /// Only the boolean method arrays go into the list; the UI enum arrays are not part of it.
        /// </summary>
        private void SetOffsetMethodList()
        {
            ConfigListParameterArray(_offsetMethodListArray, _offsetMethodArrayBS, _offsetMethodArrayMS);
        }

        private void SetOffsetSideList()
        {
            ConfigListParameterArray(_offsetSideListArray, _offsetSideArrayBS, _offsetSideArrayMS);
        }

        private void SetOffsetFilterAlphaList()
        {
            ConfigListParameterArray(_offsetFilterAlphaListArray, _offsetFilterAlphaArrayBS, _offsetFilterAlphaArrayMS);
        }

        /// <summary>
        /// Copies the fail conditions, for example Or, And, And, And, Relative, Relative under
        /// DTMB, into the LIST:TEST list.
        /// </summary>
        private void SetOffsetFailConditionList()
        {
            ConfigListParameterArray(_offsetFailConditionListArray, _offsetFailConditionArrayBS, _offsetFailConditionArrayMS);
        }
        
        #endregion

        #endregion
    }
}
