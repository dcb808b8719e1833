/*
 * Builds the result parameters of a PvT measurement instance and keeps them in private fields. The
 * constructor copies the measurement mode from the given measurement, then runs three setup steps
 * in a fixed order. InitializeComponent creates fifteen parameters and sets their format, range,
 * visibility and SCPI bindings. InitializeComponentOutsideDesigner creates the IF filter shape
 * enum and, only in GSM or EDGE mode, a second group of burst, slot, power and timing parameters.
 * ConfigureComponent then gives the first fifteen and the filter shape their final "PVT_" keys. In
 * every other mode the GSM-only fields stay null.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.MAC.PhysicsEnums;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Measurements.PvT;
using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements.PvT
{
    /// ****************************************************************
    /// <summary>
    /// The ResultsStateFactory is an internal state factory that defines access to results.
    /// </summary>
    
	[DesignerCategory("")]
    public class StateFactoryResults : StateFactoryBase
	{
        #region Constructor and set-up methods
        /// ****************************************************************
        /// <summary>
        /// Constructor for the ResultsStateFactory class.
        /// </summary>

        /// <param name="data">
        /// IDataDictionary of the state factory data.
        /// </param >
        /// <param name="meas">
        /// PvTMeasurement object of the application instance.
        /// </param >    
        public StateFactoryResults(IDataDictionary data, PvTMeasurement meas)
            : base("ResultsStateFactory")
        {

            // The mode must be copied before the setup calls, because
            // InitializeComponentOutsideDesigner switches on m_MeasMode. If this line ran later,
            // the switch would see the enum's default value and might skip creating the GSM
            // parameters.
            this.m_MeasMode = meas.m_MeasMode;

            // This must run before ConfigureComponent, which writes keys onto the objects created
            // here. Reversing the order would dereference null fields. It would also let the empty
            // keys and the "freq" key set here overwrite the "PVT_" keys.
            InitializeComponent();
			// The filter shape parameter is created here and keyed in ConfigureComponent, so this
			// call must also come before that one.
			InitializeComponentOutsideDesigner();
			// Runs last and assigns the final "PVT_" keys to the parameters built by the two
			// earlier calls.
			ConfigureComponent();
        }

        /// <summary>
        /// Creates fifteen parameters, then sets each one's properties in the same pattern. The
        /// four power parameters get a range of -999 to 999, a default and a value of -999, the
        /// "{0:A5}dBm" format and NaN disallowed. Integer parameters use "{0:D}" with a formatted
        /// value of "0", and time parameters use "{0:A3}s". Each parameter's SCPI command and query
        /// are set to null. PowerRef and CaptureTime are marked not customer visible; the other
        /// thirteen are visible. Keys here are empty, except IFBW's "freq", and ConfigureComponent
        /// replaces all of them later.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_MaxPwr = (IAmplitudeParameter)new AmplitudeParameter();
            this.m_CurrentMaxPwr = (IAmplitudeParameter)new AmplitudeParameter();
            this.m_CurrentMinPwr = (IAmplitudeParameter)new AmplitudeParameter();
            this.m_CurrentRefPwr = (IAmplitudeParameter)new AmplitudeParameter();
            this.m_NumOfRegionsInTrace = (IIntParameter)new IntParameter();
            this.m_PowerRef = (IIntParameter)new IntParameter();
            this.m_1stErrorPoint = (IIntParameter)new IntParameter();
            this.m_1stErrorTime = (ITimeParameter)new TimeParameter();
            this.m_FirstBurstWidthTime = (ITimeParameter)new TimeParameter();
            this.m_CaptureTime = (ITimeParameter)new TimeParameter();
            this.m_DisplayStartPoint = (IIntParameter)new IntParameter();
            this.m_FirstBurstStartPoint = (IIntParameter)new IntParameter();
            this.m_FirstBurstStopPoint = (IIntParameter)new IntParameter();
            this.m_FirstBurstThresholdLvl = (IAmplitudeParameter)new AmplitudeParameter();
            this.m_IFBW = (IFrequencyParameter)new FrequencyParameter();
            ((IScpiFactoryObject)this.m_MaxPwr).CustomerVisible = true;
            ((IParameter<double>)this.m_MaxPwr).DefaultValue = -999.0;
            ((IScpiFactoryObject)this.m_MaxPwr).DisabledErrorMessage = "";
            ((IDataObject)this.m_MaxPwr).DisplayName = "r";
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_MaxPwr).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_MaxPwr).DynamicMin = null;
            ((INumericParameter)this.m_MaxPwr).EntryQuantizer = null;
            ((IDataObject)this.m_MaxPwr).FormatString = "{0:A5}dBm";
            ((IParameter)this.m_MaxPwr).FormattedValue = "-999.00 dBm";
            ((IAmplitudeBaseParameter)this.m_MaxPwr).InternalUnit = (AntennaAmplitudeUnit)0;
            ((ISetting)this.m_MaxPwr).Key = "";
            ((INumericParameter<double>)this.m_MaxPwr).MaxValue = 999.0;
            ((INumericParameter<double>)this.m_MaxPwr).MinValue = -999.0;
            ((IFloatingPointParameter<double>)this.m_MaxPwr).NanAllowed = false;
            ((ISetting)this.m_MaxPwr).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_MaxPwr, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_MaxPwr, (string)null);
            ((IParameter<double>)this.m_MaxPwr).Value = -999.0;
            ((IScpiFactoryObject)this.m_CurrentMaxPwr).CustomerVisible = true;
            ((IParameter<double>)this.m_CurrentMaxPwr).DefaultValue = -999.0;
            ((IScpiFactoryObject)this.m_CurrentMaxPwr).DisabledErrorMessage = "";
            ((IDataObject)this.m_CurrentMaxPwr).DisplayName = "r";
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_CurrentMaxPwr).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_CurrentMaxPwr).DynamicMin = null;
            ((INumericParameter)this.m_CurrentMaxPwr).EntryQuantizer = null;
            ((IDataObject)this.m_CurrentMaxPwr).FormatString = "{0:A5}dBm";
            ((IParameter)this.m_CurrentMaxPwr).FormattedValue = "-999.00 dBm";
            ((IAmplitudeBaseParameter)this.m_CurrentMaxPwr).InternalUnit = (AntennaAmplitudeUnit)0;
            ((ISetting)this.m_CurrentMaxPwr).Key = "";
            ((INumericParameter<double>)this.m_CurrentMaxPwr).MaxValue = 999.0;
            ((INumericParameter<double>)this.m_CurrentMaxPwr).MinValue = -999.0;
            ((IFloatingPointParameter<double>)this.m_CurrentMaxPwr).NanAllowed = false;
            ((ISetting)this.m_CurrentMaxPwr).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_CurrentMaxPwr, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_CurrentMaxPwr, (string)null);
            ((IParameter<double>)this.m_CurrentMaxPwr).Value = -999.0;
            ((IScpiFactoryObject)this.m_CurrentMinPwr).CustomerVisible = true;
            ((IParameter<double>)this.m_CurrentMinPwr).DefaultValue = -999.0;
            ((IScpiFactoryObject)this.m_CurrentMinPwr).DisabledErrorMessage = "";
            ((IDataObject)this.m_CurrentMinPwr).DisplayName = "";
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_CurrentMinPwr).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_CurrentMinPwr).DynamicMin = null;
            ((INumericParameter)this.m_CurrentMinPwr).EntryQuantizer = null;
            ((IDataObject)this.m_CurrentMinPwr).FormatString = "{0:A5}dBm";
            ((IParameter)this.m_CurrentMinPwr).FormattedValue = "-999.00 dBm";
            ((IAmplitudeBaseParameter)this.m_CurrentMinPwr).InternalUnit = (AntennaAmplitudeUnit)0;
            ((ISetting)this.m_CurrentMinPwr).Key = "";
            ((INumericParameter<double>)this.m_CurrentMinPwr).MaxValue = 999.0;
            ((INumericParameter<double>)this.m_CurrentMinPwr).MinValue = -999.0;
            ((IFloatingPointParameter<double>)this.m_CurrentMinPwr).NanAllowed = false;
            ((ISetting)this.m_CurrentMinPwr).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_CurrentMinPwr, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_CurrentMinPwr, (string)null);
            ((IParameter<double>)this.m_CurrentMinPwr).Value = -999.0;
            ((IScpiFactoryObject)this.m_CurrentRefPwr).CustomerVisible = true;
            ((IParameter<double>)this.m_CurrentRefPwr).DefaultValue = -999.0;
            ((IScpiFactoryObject)this.m_CurrentRefPwr).DisabledErrorMessage = "";
            ((IDataObject)this.m_CurrentRefPwr).DisplayName = "";
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_CurrentRefPwr).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_CurrentRefPwr).DynamicMin = null;
            ((INumericParameter)this.m_CurrentRefPwr).EntryQuantizer = null;
            ((IDataObject)this.m_CurrentRefPwr).FormatString = "{0:A5}dBm";
            ((IParameter)this.m_CurrentRefPwr).FormattedValue = "-999.00 dBm";
            ((IAmplitudeBaseParameter)this.m_CurrentRefPwr).InternalUnit = (AntennaAmplitudeUnit)0;
            ((ISetting)this.m_CurrentRefPwr).Key = "";
            ((INumericParameter<double>)this.m_CurrentRefPwr).MaxValue = 999.0;
            ((INumericParameter<double>)this.m_CurrentRefPwr).MinValue = -999.0;
            ((IFloatingPointParameter<double>)this.m_CurrentRefPwr).NanAllowed = false;
            ((ISetting)this.m_CurrentRefPwr).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_CurrentRefPwr, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_CurrentRefPwr, (string)null);
            ((IParameter<double>)this.m_CurrentRefPwr).Value = -999.0;
            ((IScpiFactoryObject)this.m_NumOfRegionsInTrace).CustomerVisible = true;
            ((IScpiFactoryObject)this.m_NumOfRegionsInTrace).DisabledErrorMessage = "";
            ((IDataObject)this.m_NumOfRegionsInTrace).DisplayName = "";
            ((INumericParameter)this.m_NumOfRegionsInTrace).EntryQuantizer = null;
            ((IDataObject)this.m_NumOfRegionsInTrace).FormatString = "{0:D}";
            ((IParameter)this.m_NumOfRegionsInTrace).FormattedValue = "0";
            ((ISetting)this.m_NumOfRegionsInTrace).Key = "";
            ((ISetting)this.m_NumOfRegionsInTrace).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_NumOfRegionsInTrace, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_NumOfRegionsInTrace, (string)null);
            ((IScpiFactoryObject)this.m_PowerRef).CustomerVisible = false;
            ((IScpiFactoryObject)this.m_PowerRef).DisabledErrorMessage = "";
            ((IDataObject)this.m_PowerRef).DisplayName = "";
            ((INumericParameter)this.m_PowerRef).EntryQuantizer = null;
            ((IDataObject)this.m_PowerRef).FormatString = "{0:D}";
            ((IParameter)this.m_PowerRef).FormattedValue = "0";
            ((ISetting)this.m_PowerRef).Key = "";
            ((ISetting)this.m_PowerRef).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_PowerRef, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_PowerRef, (string)null);
            ((IScpiFactoryObject)this.m_1stErrorPoint).CustomerVisible = true;
            ((IScpiFactoryObject)this.m_1stErrorPoint).DisabledErrorMessage = "";
            ((IDataObject)this.m_1stErrorPoint).DisplayName = "";
            ((INumericParameter)this.m_1stErrorPoint).EntryQuantizer = null;
            ((IDataObject)this.m_1stErrorPoint).FormatString = "{0:D}";
            ((IParameter)this.m_1stErrorPoint).FormattedValue = "0";
            ((ISetting)this.m_1stErrorPoint).Key = "";
            ((ISetting)this.m_1stErrorPoint).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_1stErrorPoint, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_1stErrorPoint, (string)null);
            ((IScpiFactoryObject)this.m_1stErrorTime).CustomerVisible = true;
            ((IScpiFactoryObject)this.m_1stErrorTime).DisabledErrorMessage = "";
            ((IDataObject)this.m_1stErrorTime).DisplayName = "";
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_1stErrorTime).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_1stErrorTime).DynamicMin = null;
            ((INumericParameter)this.m_1stErrorTime).EntryQuantizer = null;
            ((IDataObject)this.m_1stErrorTime).FormatString = "{0:A3}s";
            ((IParameter)this.m_1stErrorTime).FormattedValue = "0.00 s";
            ((ISetting)this.m_1stErrorTime).Key = "";
            ((IFloatingPointParameter<double>)this.m_1stErrorTime).NanAllowed = false;
            ((ISetting)this.m_1stErrorTime).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_1stErrorTime, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_1stErrorTime, (string)null);
            ((IScpiFactoryObject)this.m_FirstBurstWidthTime).CustomerVisible = true;
            ((IScpiFactoryObject)this.m_FirstBurstWidthTime).DisabledErrorMessage = "";
            ((IDataObject)this.m_FirstBurstWidthTime).DisplayName = "";
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_FirstBurstWidthTime).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_FirstBurstWidthTime).DynamicMin = null;
            ((INumericParameter)this.m_FirstBurstWidthTime).EntryQuantizer = null;
            ((IDataObject)this.m_FirstBurstWidthTime).FormatString = "{0:A3}s";
            ((IParameter)this.m_FirstBurstWidthTime).FormattedValue = "0.00 s";
            ((ISetting)this.m_FirstBurstWidthTime).Key = "";
            ((IFloatingPointParameter<double>)this.m_FirstBurstWidthTime).NanAllowed = false;
            ((ISetting)this.m_FirstBurstWidthTime).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_FirstBurstWidthTime, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_FirstBurstWidthTime, (string)null);
            ((IScpiFactoryObject)this.m_CaptureTime).CustomerVisible = false;
            ((IScpiFactoryObject)this.m_CaptureTime).DisabledErrorMessage = "";
            ((IDataObject)this.m_CaptureTime).DisplayName = "";
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_CaptureTime).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_CaptureTime).DynamicMin = null;
            ((INumericParameter)this.m_CaptureTime).EntryQuantizer = null;
            ((IDataObject)this.m_CaptureTime).FormatString = "{0:A3}s";
            ((IParameter)this.m_CaptureTime).FormattedValue = "0.00 s";
            ((ISetting)this.m_CaptureTime).Key = "";
            ((IFloatingPointParameter<double>)this.m_CaptureTime).NanAllowed = false;
            ((ISetting)this.m_CaptureTime).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_CaptureTime, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_CaptureTime, (string)null);
            ((IScpiFactoryObject)this.m_DisplayStartPoint).CustomerVisible = true;
            ((IScpiFactoryObject)this.m_DisplayStartPoint).DisabledErrorMessage = "";
            ((IDataObject)this.m_DisplayStartPoint).DisplayName = "";
            ((INumericParameter)this.m_DisplayStartPoint).EntryQuantizer = null;
            ((IDataObject)this.m_DisplayStartPoint).FormatString = "{0:D}";
            ((IParameter)this.m_DisplayStartPoint).FormattedValue = "0";
            ((ISetting)this.m_DisplayStartPoint).Key = "";
            ((ISetting)this.m_DisplayStartPoint).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_DisplayStartPoint, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_DisplayStartPoint, (string)null);
            ((IScpiFactoryObject)this.m_FirstBurstStartPoint).CustomerVisible = true;
            ((IScpiFactoryObject)this.m_FirstBurstStartPoint).DisabledErrorMessage = "";
            ((IDataObject)this.m_FirstBurstStartPoint).DisplayName = "";
            ((INumericParameter)this.m_FirstBurstStartPoint).EntryQuantizer = null;
            ((IDataObject)this.m_FirstBurstStartPoint).FormatString = "{0:D}";
            ((IParameter)this.m_FirstBurstStartPoint).FormattedValue = "0";
            ((ISetting)this.m_FirstBurstStartPoint).Key = "";
            ((ISetting)this.m_FirstBurstStartPoint).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_FirstBurstStartPoint, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_FirstBurstStartPoint, (string)null);
            ((IScpiFactoryObject)this.m_FirstBurstStopPoint).CustomerVisible = true;
            ((IScpiFactoryObject)this.m_FirstBurstStopPoint).DisabledErrorMessage = "";
            ((IDataObject)this.m_FirstBurstStopPoint).DisplayName = "";
            ((INumericParameter)this.m_FirstBurstStopPoint).EntryQuantizer = null;
            ((IDataObject)this.m_FirstBurstStopPoint).FormatString = "{0:D}";
            ((IParameter)this.m_FirstBurstStopPoint).FormattedValue = "0";
            ((ISetting)this.m_FirstBurstStopPoint).Key = "";
            ((ISetting)this.m_FirstBurstStopPoint).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_FirstBurstStopPoint, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_FirstBurstStopPoint, (string)null);
            ((IScpiFactoryObject)this.m_FirstBurstThresholdLvl).CustomerVisible = true;
            ((IScpiFactoryObject)this.m_FirstBurstThresholdLvl).DisabledErrorMessage = "";
            ((IDataObject)this.m_FirstBurstThresholdLvl).DisplayName = "";
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_FirstBurstThresholdLvl).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_FirstBurstThresholdLvl).DynamicMin = null;
            ((INumericParameter)this.m_FirstBurstThresholdLvl).EntryQuantizer = null;
            ((IDataObject)this.m_FirstBurstThresholdLvl).FormatString = "{0:A5}W";
            ((IParameter)this.m_FirstBurstThresholdLvl).FormattedValue = "1.0000 mW";
            ((IAmplitudeBaseParameter)this.m_FirstBurstThresholdLvl).InternalUnit = (AntennaAmplitudeUnit)0;
            ((ISetting)this.m_FirstBurstThresholdLvl).Key = "";
            ((IFloatingPointParameter<double>)this.m_FirstBurstThresholdLvl).NanAllowed = false;
            ((ISetting)this.m_FirstBurstThresholdLvl).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_FirstBurstThresholdLvl, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_FirstBurstThresholdLvl, (string)null);
            ((IScpiFactoryObject)this.m_IFBW).CustomerVisible = true;
            ((IScpiFactoryObject)this.m_IFBW).DisabledErrorMessage = "";
            ((IDataObject)this.m_IFBW).DisplayName = "";
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_IFBW).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)this.m_IFBW).DynamicMin = null;
            ((INumericParameter)this.m_IFBW).EntryQuantizer = null;
            ((IDataObject)this.m_IFBW).FormatString = "{0:A5}Hz";
            ((IParameter)this.m_IFBW).FormattedValue = "0.0000 Hz";
            ((ISetting)this.m_IFBW).Key = "freq";
            ((IFloatingPointParameter<double>)this.m_IFBW).NanAllowed = false;
            ((ISetting)this.m_IFBW).SaveRecallType = (SaveRecallType)0;
            this._scpiExtender.SetScpiCommand((IParameter)this.m_IFBW, (string)null);
            this._scpiExtender.SetScpiQuery((IParameter)this.m_IFBW, (string)null);
        }

		/// <summary>
		/// Creates the filter shape parameter in every mode, and the GSM/EDGE result parameters
		/// only for those two modes. Each parameter created here gets its Key and SaveRecallType
		/// directly, except the filter shape, which ConfigureComponent keys.
		/// </summary>
		private void InitializeComponentOutsideDesigner()
		{
            // An enum parameter over RBWType. It starts with no members, so the two RBWType values
            // are added explicitly below.
            this.m_IFFilterShape = (IEnumParameter)new EnumParameter<RBWType>(false, (EnumDisplayNameDelegate)null);
            // Each member pairs an RBWType value with a display label and a mixed-case mnemonic in
            // the SCPI style, where the uppercase part is the short form. Flattop takes position 0
            // and is also the default value set just below.
            this.m_IFFilterShape.Members.Add(new EnumMemberInfo((object)RBWType.Flattop, "Flattop", "FLATtop", 0, true, true));
            // Gaussian is the second member at position 1. With only these two members, the
            // parameter can hold only Flattop or Gaussian.
            this.m_IFFilterShape.Members.Add(new EnumMemberInfo((object)RBWType.Gaussian, "Gaussian", "GAUSsian", 1, true, true));
            ((IDataObject)this.m_IFFilterShape).DefaultValue = (object)RBWType.Flattop;
            ((IDataObject)this.m_IFFilterShape).Value = ((IDataObject)this.m_IFFilterShape).DefaultValue;
            ((ISetting)this.m_IFFilterShape).SaveRecallType = (SaveRecallType)0;
            // Only GSM and EDGE have a case here. Any other mode falls past the switch, and every
            // field assigned inside stays null. Code that reads those fields must therefore run
            // only in these two modes.
            switch (this.m_MeasMode)
            {
                // GSM and EDGE share one block through case fall-through. Both modes get the same
                // set of parameters with the same defaults and keys.
                case MeasMode.GSM:
                case MeasMode.EDGE:
                    // The selected burst index starts at 0. Its value is copied from DefaultValue,
                    // so the two agree until something writes it.
                    this.m_SelectedBurstIndex = (IIntParameter)new IntParameter();
                    ((IParameter<int>)this.m_SelectedBurstIndex).DefaultValue = 0;
                    ((IParameter<int>)this.m_SelectedBurstIndex).Value = ((IParameter<int>)this.m_SelectedBurstIndex).DefaultValue;
                    ((ISetting)this.m_SelectedBurstIndex).Key = "PVT_SelectedBurstIndex";
                    ((ISetting)this.m_SelectedBurstIndex).SaveRecallType = (SaveRecallType)0;
                    // The selected slot index is set up the same way as the burst index: default
                    // 0, value equal to the default, and its own "PVT_" key.
                    this.m_SelectedSlotIndex = (IIntParameter)new IntParameter();
                    ((IParameter<int>)this.m_SelectedSlotIndex).DefaultValue = 0;
                    ((IParameter<int>)this.m_SelectedSlotIndex).Value = ((IParameter<int>)this.m_SelectedSlotIndex).DefaultValue;
                    ((ISetting)this.m_SelectedSlotIndex).Key = "PVT_SelectedSlotIndex";
                    ((ISetting)this.m_SelectedSlotIndex).SaveRecallType = (SaveRecallType)0;
                    // Both burst-validity flags start false. Until a result writes them, no valid
                    // burst and no valid last slot are recorded.
                    this.m_GsmValidBurstFound = (IBooleanParameter)new BooleanParameter();
                    ((IParameter<bool>)this.m_GsmValidBurstFound).DefaultValue = false;
                    ((IParameter<bool>)this.m_GsmValidBurstFound).Value = ((IParameter<bool>)this.m_GsmValidBurstFound).DefaultValue;
                    ((ISetting)this.m_GsmValidBurstFound).Key = "PVT_GsmValidBurstFound";
                    ((ISetting)this.m_GsmValidBurstFound).SaveRecallType = (SaveRecallType)0;
                    // Same pattern as the flag above: a boolean default of false, copied into
                    // Value and keyed at creation.
                    this.m_GsmIsLastSlotValid = (IBooleanParameter)new BooleanParameter();
                    ((IParameter<bool>)this.m_GsmIsLastSlotValid).DefaultValue = false;
                    ((IParameter<bool>)this.m_GsmIsLastSlotValid).Value = ((IParameter<bool>)this.m_GsmIsLastSlotValid).DefaultValue;
                    ((ISetting)this.m_GsmIsLastSlotValid).Key = "PVT_GsmIsLastSlotValid";
                    ((ISetting)this.m_GsmIsLastSlotValid).SaveRecallType = (SaveRecallType)0;
                    // A single burst mode parameter that starts at GsmBurstMode.Normal. Unlike the
                    // filter shape, no members are added here. Whatever the parameter accepts
                    // comes from the EnumParameter<GsmBurstMode> type itself.
                    this.m_GsmBurstMode = (IEnumParameter)new EnumParameter<GsmBurstMode>(false, (EnumDisplayNameDelegate)null);
                    ((IDataObject)this.m_GsmBurstMode).DefaultValue = (object)GsmBurstMode.Normal;
                    ((IDataObject)this.m_GsmBurstMode).Value = ((IDataObject)this.m_GsmBurstMode).DefaultValue;
                    ((ISetting)this.m_GsmBurstMode).Key = "PVT_GsmBurstMode";
                    ((ISetting)this.m_GsmBurstMode).SaveRecallType = (SaveRecallType)0;
                    // The burst mode array is created with Normal as its element value. Size is
                    // set to 8 before the loop below, because that loop indexes elements 0 to 7
                    // and needs them to exist.
                    this.m_GsmBurstModeArray = EnumParameterArray<GsmBurstMode>.EasyCreateEnumParameterArray(GsmBurstMode.Normal, true);
                    ((ISetting)this.m_GsmBurstModeArray).Key = "PVT_GsmBurstModeArray";
                    ((IParameterArray)this.m_GsmBurstModeArray).Size = 8;
                    ((ISetting)this.m_GsmBurstModeArray).SaveRecallType = (SaveRecallType)0;
                    // Gives each of the 8 elements a key equal to its index, "0" to "7", and a
                    // default of Normal. It also allows reentrant calls on each element. Changing
                    // the count means changing both this bound and the Size above.
                    for (int index = 0; index < 8; ++index)
                    {
                        ((ISetting)this.m_GsmBurstModeArray[index]).Key = index.ToString();
                        ((IDataObject)this.m_GsmBurstModeArray[index]).DefaultValue = (object)GsmBurstMode.Normal;
                        ((IDataObject)this.m_GsmBurstModeArray[index]).AllowReentrantCalls = true;
                    }
                    // Averaged power uses the same range, format and -999 default as the four
                    // power parameters in InitializeComponent. Its key "PVT_AveragedPwr" is set
                    // here and not touched by ConfigureComponent, so it is final. Unlike those
                    // four, it gets no SCPI command or query call.
                    this.m_AveragedPwr = (IAmplitudeParameter)new AmplitudeParameter();
                    ((IScpiFactoryObject)this.m_AveragedPwr).CustomerVisible = true;
                    ((IParameter<double>)this.m_AveragedPwr).DefaultValue = -999.0;
                    ((IScpiFactoryObject)this.m_AveragedPwr).DisabledErrorMessage = "";
                    ((IDataObject)this.m_AveragedPwr).DisplayName = "";
                    ((IDynamicMinMax<double, IDoubleParameter>)this.m_AveragedPwr).DynamicMax = null;
                    ((IDynamicMinMax<double, IDoubleParameter>)this.m_AveragedPwr).DynamicMin = null;
                    ((INumericParameter)this.m_AveragedPwr).EntryQuantizer = null;
                    ((IDataObject)this.m_AveragedPwr).FormatString = "{0:A5}dBm";
                    ((IParameter)this.m_AveragedPwr).FormattedValue = "-999.00 dBm";
                    ((IAmplitudeBaseParameter)this.m_AveragedPwr).InternalUnit = (AntennaAmplitudeUnit)0;
                    ((ISetting)this.m_AveragedPwr).Key = "PVT_AveragedPwr";
                    ((INumericParameter<double>)this.m_AveragedPwr).MaxValue = 999.0;
                    ((INumericParameter<double>)this.m_AveragedPwr).MinValue = -999.0;
                    ((IFloatingPointParameter<double>)this.m_AveragedPwr).NanAllowed = false;
                    ((ISetting)this.m_AveragedPwr).SaveRecallType = (SaveRecallType)0;
                    ((IParameter<double>)this.m_AveragedPwr).Value = ((IParameter<double>)this.m_AveragedPwr).DefaultValue;
                    // The absolute reference power is built exactly like averaged power: range
                    // -999 to 999, default and value -999, and its final key assigned here.
                    this.m_GsmAbsRefPwr = (IAmplitudeParameter)new AmplitudeParameter();
                    ((IScpiFactoryObject)this.m_GsmAbsRefPwr).CustomerVisible = true;
                    ((IParameter<double>)this.m_GsmAbsRefPwr).DefaultValue = -999.0;
                    ((IScpiFactoryObject)this.m_GsmAbsRefPwr).DisabledErrorMessage = "";
                    ((IDataObject)this.m_GsmAbsRefPwr).DisplayName = "";
                    ((IDynamicMinMax<double, IDoubleParameter>)this.m_GsmAbsRefPwr).DynamicMax = null;
                    ((IDynamicMinMax<double, IDoubleParameter>)this.m_GsmAbsRefPwr).DynamicMin = null;
                    ((INumericParameter)this.m_GsmAbsRefPwr).EntryQuantizer = null;
                    ((IDataObject)this.m_GsmAbsRefPwr).FormatString = "{0:A5}dBm";
                    ((IParameter)this.m_GsmAbsRefPwr).FormattedValue = "-999.00 dBm";
                    ((IAmplitudeBaseParameter)this.m_GsmAbsRefPwr).InternalUnit = (AntennaAmplitudeUnit)0;
                    ((ISetting)this.m_GsmAbsRefPwr).Key = "PVT_GsmAbsRefPwr";
                    ((INumericParameter<double>)this.m_GsmAbsRefPwr).MaxValue = 999.0;
                    ((INumericParameter<double>)this.m_GsmAbsRefPwr).MinValue = -999.0;
                    ((IFloatingPointParameter<double>)this.m_GsmAbsRefPwr).NanAllowed = false;
                    ((ISetting)this.m_GsmAbsRefPwr).SaveRecallType = (SaveRecallType)0;
                    ((IParameter<double>)this.m_GsmAbsRefPwr).Value = ((IParameter<double>)this.m_GsmAbsRefPwr).DefaultValue;
                    // The auto power control level defaults to 1. It is the only GSM/EDGE integer
                    // parameter here that does not start at 0.
                    this.m_AutoPowerCtrlLvl = (IIntParameter)new IntParameter();
                    ((IParameter<int>)this.m_AutoPowerCtrlLvl).DefaultValue = 1;
                    ((IParameter<int>)this.m_AutoPowerCtrlLvl).Value = ((IParameter<int>)this.m_AutoPowerCtrlLvl).DefaultValue;
                    ((ISetting)this.m_AutoPowerCtrlLvl).Key = "PVT_AutoPowerCtrlLvl";
                    ((ISetting)this.m_AutoPowerCtrlLvl).SaveRecallType = (SaveRecallType)0;
                    // The detected value defaults to 0 and is keyed here. No range or format is
                    // set, so it keeps whatever the IntParameter constructor gives.
                    this.m_DetectedTsc = (IIntParameter)new IntParameter();
                    ((IParameter<int>)this.m_DetectedTsc).DefaultValue = 0;
                    ((IParameter<int>)this.m_DetectedTsc).Value = ((IParameter<int>)this.m_DetectedTsc).DefaultValue;
                    ((ISetting)this.m_DetectedTsc).Key = "PVT_DetectedTsc";
                    ((ISetting)this.m_DetectedTsc).SaveRecallType = (SaveRecallType)0;
                    // The midamble start time defaults to 0.0 s. Only the default, value, key and
                    // save/recall type are set, so range and format keep their constructor values.
                    this.m_MidambleStartTime = (ITimeParameter)new TimeParameter();
                    ((IParameter<double>)this.m_MidambleStartTime).DefaultValue = 0.0;
                    ((IParameter<double>)this.m_MidambleStartTime).Value = ((IParameter<double>)this.m_MidambleStartTime).DefaultValue;
                    ((ISetting)this.m_MidambleStartTime).Key = "PVT_MidambleStartTime";
                    ((ISetting)this.m_MidambleStartTime).SaveRecallType = (SaveRecallType)0;
                    // The midamble stop time is set up like the start time, with a 0.0 default.
                    // Nothing here checks that stop follows start.
                    this.m_MidambleStopTime = (ITimeParameter)new TimeParameter();
                    ((IParameter<double>)this.m_MidambleStopTime).DefaultValue = 0.0;
                    ((IParameter<double>)this.m_MidambleStopTime).Value = ((IParameter<double>)this.m_MidambleStopTime).DefaultValue;
                    ((ISetting)this.m_MidambleStopTime).Key = "PVT_MidambleStopTime";
                    ((ISetting)this.m_MidambleStopTime).SaveRecallType = (SaveRecallType)0;
                    // The two mask reference powers and the estimated carrier power default to
                    // 0.0, not the -999 used by the other amplitude parameters. No range or NaN
                    // rule is set on them.
                    this.m_MaskRefPwrMidamble = (IAmplitudeParameter)new AmplitudeParameter();
                    ((IParameter<double>)this.m_MaskRefPwrMidamble).DefaultValue = 0.0;
                    ((IParameter<double>)this.m_MaskRefPwrMidamble).Value = ((IParameter<double>)this.m_MaskRefPwrMidamble).DefaultValue;
                    ((ISetting)this.m_MaskRefPwrMidamble).Key = "PVT_MaskRefPwrMidamble";
                    ((ISetting)this.m_MaskRefPwrMidamble).SaveRecallType = (SaveRecallType)0;
                    // Same setup as the midamble mask reference power: default and value 0.0,
                    // keyed at creation.
                    this.m_MaskRefPwrTailbits = (IAmplitudeParameter)new AmplitudeParameter();
                    ((IParameter<double>)this.m_MaskRefPwrTailbits).DefaultValue = 0.0;
                    ((IParameter<double>)this.m_MaskRefPwrTailbits).Value = ((IParameter<double>)this.m_MaskRefPwrTailbits).DefaultValue;
                    ((ISetting)this.m_MaskRefPwrTailbits).Key = "PVT_MaskRefPwrTailbits";
                    ((ISetting)this.m_MaskRefPwrTailbits).SaveRecallType = (SaveRecallType)0;
                    // The estimated carrier power also starts at 0.0. Its per-slot companion array
                    // follows.
                    this.m_EstimatedCarrierPwr = (IAmplitudeParameter)new AmplitudeParameter();
                    ((IParameter<double>)this.m_EstimatedCarrierPwr).DefaultValue = 0.0;
                    ((IParameter<double>)this.m_EstimatedCarrierPwr).Value = ((IParameter<double>)this.m_EstimatedCarrierPwr).DefaultValue;
                    ((ISetting)this.m_EstimatedCarrierPwr).Key = "PVT_EstimatedCarrierPwr";
                    ((ISetting)this.m_EstimatedCarrierPwr).SaveRecallType = (SaveRecallType)0;
                    // A double array of size 8, matching the burst mode array. Its elements are
                    // keyed by index below. Size must be set before the loop reads elements 0 to
                    // 7.
                    this.m_EstimatedCarrierPwrAvgArray = (IDoubleParameterArray)new DoubleParameterArray();
                    ((ISetting)this.m_EstimatedCarrierPwrAvgArray).Key = "PVT_EstimatedCarrierPwrAvgArray";
                    ((IParameterArray)this.m_EstimatedCarrierPwrAvgArray).Size = 8;
                    ((ISetting)this.m_EstimatedCarrierPwrAvgArray).SaveRecallType = (SaveRecallType)0;
                    // Each of the 8 elements gets its index as its key and a default of 0.0, and
                    // allows reentrant calls. This matches the treatment of the burst mode array
                    // elements.
                    for (int index = 0; index < 8; ++index)
                    {
                        ((ISetting)this.m_EstimatedCarrierPwrAvgArray[index]).Key = index.ToString();
                        ((IParameter<double>)this.m_EstimatedCarrierPwrAvgArray[index]).DefaultValue = 0.0;
                        ((IDataObject)this.m_EstimatedCarrierPwrAvgArray[index]).AllowReentrantCalls = true;
                    }
                    // Ends the shared GSM/EDGE block. No other case exists, so nothing else runs
                    // inside the switch.
                    break;
            }
		}

        /// <summary>
        /// Assigns the final "PVT_" keys and save/recall type to the fifteen parameters from
        /// InitializeComponent and to the filter shape. It replaces the empty keys and IFBW's
        /// "freq". It must run after both creation methods, or these fields are null. The GSM/EDGE
        /// parameters are not listed because they were keyed when created.
        /// </summary>
        private void ConfigureComponent()
        {
            ((ISetting)this.m_IFBW).Key = "PVT_IFBW";
            ((ISetting)this.m_IFBW).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_IFFilterShape).Key = "PVT_IFFilterShape";
            ((ISetting)this.m_IFFilterShape).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_DisplayStartPoint).Key = "PVT_DisplayStartPoint";
            ((ISetting)this.m_DisplayStartPoint).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_MaxPwr).Key = "PVT_MaxPwr";
            ((ISetting)this.m_MaxPwr).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_CurrentMaxPwr).Key = "PVT_CurrentMaxPwr";
            ((ISetting)this.m_CurrentMaxPwr).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_CurrentMinPwr).Key = "PVT_CurrentMinPwr";
            ((ISetting)this.m_CurrentMinPwr).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_CurrentRefPwr).Key = "PVT_CurrentRefPwr";
            ((ISetting)this.m_CurrentRefPwr).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_PowerRef).Key = "PVT_PowerRef";
            ((ISetting)this.m_PowerRef).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_FirstBurstStartPoint).Key = "PVT_FirstBurstStartPoint";
            ((ISetting)this.m_FirstBurstStartPoint).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_FirstBurstStopPoint).Key = "PVT_FirstBurstStopPoint";
            ((ISetting)this.m_FirstBurstStopPoint).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_FirstBurstWidthTime).Key = "PVT_FirstBurstWidthTime";
            ((ISetting)this.m_FirstBurstWidthTime).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_FirstBurstThresholdLvl).Key = "PVT_FirstBurstThresholdLvl";
            ((ISetting)this.m_FirstBurstThresholdLvl).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_1stErrorPoint).Key = "PVT_FirstErrorPoint";
            ((ISetting)this.m_1stErrorPoint).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_1stErrorTime).Key = "PVT_FirstErrorTime";
            ((ISetting)this.m_1stErrorTime).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_CaptureTime).Key = "PVT_CaptureTime";
            ((ISetting)this.m_CaptureTime).SaveRecallType = (SaveRecallType)0;
            ((ISetting)this.m_NumOfRegionsInTrace).Key = "PVT_NumOfRegionsInTrace";
            ((ISetting)this.m_NumOfRegionsInTrace).SaveRecallType = (SaveRecallType)0;
        }


        #endregion

        #region Internal variables

        /// <summary>Stores the active measurement mode of the PvT instance.</summary> 
        private MeasMode m_MeasMode;

        /// <summary>
        /// Declaration of the m_IFBW Parameter.
        /// </summary> 
        private IFrequencyParameter m_IFBW;

        /// <summary>
        /// Declaration of the m_IFFilterShape Parameter.
        /// </summary> 
        private IEnumParameter m_IFFilterShape;

        /// <summary>
        /// Declaration of the m_DisplayStartPoint Parameter.
        /// </summary> 
        private IIntParameter m_DisplayStartPoint;

        /// <summary>
        /// Declaration of the m_MaxPwr Parameter.
        /// </summary> 
        private IAmplitudeParameter m_MaxPwr;

        /// <summary>
        /// Declaration of the m_CurrentMaxPwr Parameter.
        /// </summary> 
        private IAmplitudeParameter m_CurrentMaxPwr;

        /// <summary>
        /// Declaration of the m_CurrentMinPwr Parameter.
        /// </summary> 
        private IAmplitudeParameter m_CurrentMinPwr;

        /// <summary>
        /// Declaration of the m_CurrentRefPwr Parameter.
        /// </summary> 
        private IAmplitudeParameter m_CurrentRefPwr;

        /// <summary>
        /// Declaration of the m_CaptureTime Parameter.
        /// </summary> 
        private ITimeParameter m_CaptureTime;

        /// <summary>
        /// Declaration of the m_NumOfRegionsInTrace Parameter.
        /// </summary> 
        private IIntParameter m_NumOfRegionsInTrace;

        /// <summary>
        /// Declaration of the m_PowerRef Parameter.
        /// </summary> 
        private IIntParameter m_PowerRef;

        /// <summary>
        /// Declaration of the m_1stErrorPoint Parameter.
        /// </summary> 
        private IIntParameter m_1stErrorPoint;

        /// <summary>
        /// Declaration of the m_1stErrorTime Parameter.
        /// </summary> 
        private ITimeParameter m_1stErrorTime;

        /// <summary>
        /// Declaration of the m_FirstBurstStartPoint Parameter.
        /// </summary> 
        private IIntParameter m_FirstBurstStartPoint;

        /// <summary>
        /// Declaration of the m_FirstBurstStopPoint Parameter.
        /// </summary> 
        private IIntParameter m_FirstBurstStopPoint;

        /// <summary>
        /// Declaration of the m_FirstBurstWidthTime Parameter.
        /// </summary> 
        private ITimeParameter m_FirstBurstWidthTime;

        /// <summary>
        /// Declaration of the m_FirstBurstThresholdLvl Parameter.
        /// </summary> 
        private IAmplitudeParameter m_FirstBurstThresholdLvl;

        /// <summary>
        /// Declaration of the m_SelectedBurstIndex Parameter.
        /// </summary> 
        private IIntParameter m_SelectedBurstIndex;

        /// <summary>
        /// Declaration of the m_SelectedSlotIndex Parameter.
        /// </summary> 
        private IIntParameter m_SelectedSlotIndex;

        /// <summary>
        /// Declaration of the m_AveragedPwr Parameter.
        /// </summary> 
        private IAmplitudeParameter m_AveragedPwr;

        /// <summary>
        /// Declaration of the m_GsmAbsRefPwr Parameter.
        /// </summary> 
        private IAmplitudeParameter m_GsmAbsRefPwr;

        /// <summary>
        /// Declaration of the m_AutoPowerCtrlLvl Parameter.
        /// </summary> 
        private IIntParameter m_AutoPowerCtrlLvl;

        /// <summary>
        /// Declaration of the m_MidambleStartTime Parameter.
        /// </summary> 
        private ITimeParameter m_MidambleStartTime;

        /// <summary>
        /// Declaration of the m_MidambleStopTime Parameter.
        /// </summary> 
        private ITimeParameter m_MidambleStopTime;

        /// <summary>
        /// Declaration of the m_MaskRefPwrMidamble Parameter.
        /// </summary> 
        private IAmplitudeParameter m_MaskRefPwrMidamble;

        /// <summary>
        /// Declaration of the m_MaskRefPwrTailbits Parameter.
        /// </summary> 
        private IAmplitudeParameter m_MaskRefPwrTailbits;

        /// <summary>
        /// Declaration of the m_EstimatedCarrierPwr Parameter.
        /// </summary> 
        private IAmplitudeParameter m_EstimatedCarrierPwr;

        /// <summary>
        /// Declaration of the m_EstimatedCarrierPwrAvgArray Parameter.
        /// </summary> 
        private IDoubleParameterArray m_EstimatedCarrierPwrAvgArray;

        /// <summary>
        /// Declaration of the m_DetectedTsc Parameter.
        /// </summary> 
        private IIntParameter m_DetectedTsc;

        /// <summary>
        /// Declaration of the m_GsmValidBurstFound Parameter.
        /// </summary> 
        private IBooleanParameter m_GsmValidBurstFound;

        /// <summary>
        /// Declaration of the m_GsmIsLastSlotValid Parameter.
        /// </summary> 
        private IBooleanParameter m_GsmIsLastSlotValid;

        /// <summary>
        /// Declaration of the m_GsmBurstMode Parameter.
        /// </summary> 
        private IEnumParameter m_GsmBurstMode;

        /// <summary>
        /// Declaration of the m_GsmBurstModeArray Parameter.
        /// </summary> 
        private IEnumParameterArray m_GsmBurstModeArray;

        #endregion
    }
}
