/*
 * Builds the PvT trace result parameters and supplies dependency rules for the PowerStep
 * measurement's settings. StateFactoryTrace creates all of its trace parameters in its constructor
 * and keys each one from a NameStringTrace constant. The first six named traces are slots of a
 * single twelve-slot float list array. The PowerStep classes each wrap one parameter as a
 * dependency object. The plain ones only register that parameter, while the rest override
 * FirstChange, Adjust or ElementFirstChanged to snap, force, copy or lock related values. Superior
 * lists, given as names or types, set which dependencies settle first, and the restart rule
 * follows preset events so it stays quiet while a preset runs.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Data;
// Suppress CS1591 - Missing IDE_XML_Comment
#pragma warning disable 1591
#pragma warning disable 168, 414

namespace BriroDor.Measurements.PvT1xev
{
#region StateFactoryTrace
	/// <summary>
	/// Holds the PvT trace result parameters. All of them are created and configured once, during
	/// construction, and nothing here reads or writes their values afterward.
	/// </summary>
	[DesignerCategory("")]
	public class StateFactoryTrace : BriroDor.Application.StateFactoryBase
	{
		/// <summary>
		/// InitializeComponent runs here, so every field below is assigned by the time the
		/// constructor returns.
		/// </summary>
		public StateFactoryTrace() : base("StateFactoryTrace")
		{
			InitializeComponent();
		} // ctor

		/// <summary>
		/// The order of steps matters. m_TraceList is created and each of its twelve slots is given
		/// an empty list before the six named fields take slots 0 to 5, and those fields are
		/// configured only after they are taken. The named slots get no SaveRecallType of their
		/// own; only the array is set to Both. m_RfEnvTraceLength sets its default before copying
		/// it into Value, so it starts at 0. The burst, region and slot index arrays hold one
		/// element each, defaulting to 0.
		/// </summary>
		private void InitializeComponent()
		{
			// automatic resource initialization
			
			m_TraceList = new SAListParameterArray<float>();
			m_TraceList.Size = 12;
			m_TraceList.CustomerVisible = true;
			m_TraceList.SaveRecallType = SaveRecallTypes.Both;
			m_TraceList.Key = "ResultTraceArray";
			for( int i = 0; i<m_TraceList.Size; ++i)
			{
				m_TraceList[i].Value = new SAListValue<float>(new float[0]);
			}
			
			
			m_RawIQDataTrace = new SAListParameter<float>();
			
			
			m_RfEnvTraceLength = new IntParameter();
			
			
			m_BurstIndexTrace = new IntParameterArray();
			
			
			m_RegionIndexTrace = new IntParameterArray();
			
			
			m_EnableStateTrace = new BooleanParameterArray();
			
			
			m_AvgPwrAbsTrace = new AmplitudeParameterArray();
			
			
			m_MaxPkPwrAbsTrace = new AmplitudeParameterArray();
			
			
			m_MinPkPwrAbsTrace = new AmplitudeParameterArray();
			
			
			m_AvgPwrRelTrace = new ListParameter();
			
			
			m_MaxPkPwrRelTrace = new ListParameter();
			
			
			m_MinPkPwrRelTrace = new ListParameter();
			
			
			m_RelToUpperLimitTrace = new ListParameter();
			
			
			m_RelToLowerLimitTrace = new ListParameter();
			
			
			// automatic resource initialization
			m_RfEnvelopeTrace = m_TraceList[0];
			m_MaxTrace = m_TraceList[1];
			m_MinTrace = m_TraceList[2];
			m_UpperLimitMaskTrace = m_TraceList[3];
			m_LowerLimitMaskTrace = m_TraceList[4];
			m_ThresholdTrace = m_TraceList[5];
			
			m_RawIQDataTrace.Key = NameStringTrace.RawIQDataTrace;
			m_RawIQDataTrace.CustomerVisible = true;
			m_RawIQDataTrace.DisabledErrorMessage = "";
			m_RawIQDataTrace.DisplayName = string.Empty;
			m_RawIQDataTrace.FormatProvider = null;
			m_RawIQDataTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_RfEnvelopeTrace.Key = NameStringTrace.RfEnvelopeTrace;
			m_RfEnvelopeTrace.CustomerVisible = true;
			m_RfEnvelopeTrace.DisabledErrorMessage = "";
			m_RfEnvelopeTrace.DisplayName = string.Empty;
			m_RfEnvelopeTrace.FormatProvider = null;
			
			m_RfEnvTraceLength.Key = NameStringTrace.RfEnvTraceLength;
			m_RfEnvTraceLength.MinValue = 0;
			m_RfEnvTraceLength.DefaultValue = 0;
			m_RfEnvTraceLength.Value = m_RfEnvTraceLength.DefaultValue;
			m_RfEnvTraceLength.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_MaxTrace.Key = NameStringTrace.MaxHoldTrace;
			m_MaxTrace.CustomerVisible = true;
			m_MaxTrace.DisabledErrorMessage = "";
			m_MaxTrace.DisplayName = string.Empty;
			m_MaxTrace.FormatProvider = null;
			
			m_MinTrace.Key = NameStringTrace.MinHoldTrace;
			m_MinTrace.CustomerVisible = true;
			m_MinTrace.DisabledErrorMessage = "";
			m_MinTrace.DisplayName = string.Empty;
			m_MinTrace.FormatProvider = null;
			
			m_UpperLimitMaskTrace.Key = NameStringTrace.UpperLimitMaskTrace;
			m_UpperLimitMaskTrace.CustomerVisible = true;
			m_UpperLimitMaskTrace.DisabledErrorMessage = "";
			m_UpperLimitMaskTrace.DisplayName = string.Empty;
			m_UpperLimitMaskTrace.FormatProvider = null;
			
			m_LowerLimitMaskTrace.Key = NameStringTrace.LowerLimitMaskTrace;
			m_LowerLimitMaskTrace.CustomerVisible = true;
			m_LowerLimitMaskTrace.DisabledErrorMessage = "";
			m_LowerLimitMaskTrace.DisplayName = string.Empty;
			m_LowerLimitMaskTrace.FormatProvider = null;
			
			m_ThresholdTrace.Key = NameStringTrace.ThresholdTrace;
			m_ThresholdTrace.CustomerVisible = true;
			m_ThresholdTrace.DisabledErrorMessage = "";
			m_ThresholdTrace.DisplayName = string.Empty;
			m_ThresholdTrace.FormatProvider = null;
			
			m_BurstIndexTrace.Size = 1;
			m_BurstIndexTrace.Key = NameStringTrace.BurstIndexTrace;
			m_BurstIndexTrace.DefaultValue = 0;
			m_BurstIndexTrace.CustomerVisible = true;
			m_BurstIndexTrace.DisabledErrorMessage = "";
			m_BurstIndexTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_RegionIndexTrace.Size = 1;
			m_RegionIndexTrace.Key = NameStringTrace.RegionIndexTrace;
			m_RegionIndexTrace.DefaultValue = 0;
			m_RegionIndexTrace.CustomerVisible = true;
			m_RegionIndexTrace.DisabledErrorMessage = "";
			m_RegionIndexTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_EnableStateTrace.Key = NameStringTrace.EnableStateTrace;
			m_EnableStateTrace.CustomerVisible = true;
			m_EnableStateTrace.DefaultValue = false;
			m_EnableStateTrace.DisabledErrorMessage = "";
			m_EnableStateTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			m_EnableStateTrace.Size = 12;
			
			m_AvgPwrAbsTrace.Key = NameStringTrace.AvgPwrAbsTrace;
			m_AvgPwrAbsTrace.CustomerVisible = true;
			m_AvgPwrAbsTrace.DisabledErrorMessage = "";
			m_AvgPwrAbsTrace.Size = 5;
			m_AvgPwrAbsTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_AvgPwrRelTrace.Key = NameStringTrace.AvgPwrRelTrace;
			m_AvgPwrRelTrace.CustomerVisible = true;
			m_AvgPwrRelTrace.DisabledErrorMessage = "";
			m_AvgPwrRelTrace.DisplayName = string.Empty;
			m_AvgPwrRelTrace.FormatProvider = null;
			m_AvgPwrRelTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_MaxPkPwrAbsTrace.Key = NameStringTrace.MaxPkPwrAbsTrace;
			m_MaxPkPwrAbsTrace.CustomerVisible = true;
			m_MaxPkPwrAbsTrace.DisabledErrorMessage = "";
			m_MaxPkPwrAbsTrace.Size = 5;
			m_MaxPkPwrAbsTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_MaxPkPwrRelTrace.Key = NameStringTrace.MaxPkPwrRelTrace;
			m_MaxPkPwrRelTrace.CustomerVisible = true;
			m_MaxPkPwrRelTrace.DisabledErrorMessage = "";
			m_MaxPkPwrRelTrace.DisplayName = string.Empty;
			m_MaxPkPwrRelTrace.FormatProvider = null;
			m_MaxPkPwrRelTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_MinPkPwrAbsTrace.Key = NameStringTrace.MinPkPwrAbsTrace;
			m_MinPkPwrAbsTrace.CustomerVisible = true;
			m_MinPkPwrAbsTrace.DisabledErrorMessage = "";
			m_MinPkPwrAbsTrace.Size = 5;
			m_MinPkPwrAbsTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_MinPkPwrRelTrace.Key = NameStringTrace.MinPkPwrRelTrace;
			m_MinPkPwrRelTrace.CustomerVisible = true;
			m_MinPkPwrRelTrace.DisabledErrorMessage = "";
			m_MinPkPwrRelTrace.DisplayName = string.Empty;
			m_MinPkPwrRelTrace.FormatProvider = null;
			m_MinPkPwrRelTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_RelToUpperLimitTrace.Key = NameStringTrace.RelToUpperLimitTrace;
			m_RelToUpperLimitTrace.CustomerVisible = true;
			m_RelToUpperLimitTrace.DisabledErrorMessage = "";
			m_RelToUpperLimitTrace.DisplayName = string.Empty;
			m_RelToUpperLimitTrace.FormatProvider = null;
			m_RelToUpperLimitTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_RelToLowerLimitTrace.Key = NameStringTrace.RelToLowerLimitTrace;
			m_RelToLowerLimitTrace.CustomerVisible = true;
			m_RelToLowerLimitTrace.DisabledErrorMessage = "";
			m_RelToLowerLimitTrace.DisplayName = string.Empty;
			m_RelToLowerLimitTrace.FormatProvider = null;
			m_RelToLowerLimitTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_SlotIndexTrace = new IntParameterArray();
			m_SlotIndexTrace.Size = 1;
			m_SlotIndexTrace.Key = NameStringTrace.SlotIndexTrace;
			m_SlotIndexTrace.DefaultValue = 0;
			m_SlotIndexTrace.CustomerVisible = true;
			m_SlotIndexTrace.DisabledErrorMessage = "";
			m_SlotIndexTrace.SaveRecallType = Data.SaveRecallTypes.Both;
			
			m_SlotWidthTrace = new ListParameter();
			m_SlotWidthTrace.Key = NameStringTrace.SlotWidth;
			m_SlotWidthTrace.CustomerVisible = true;
			m_SlotWidthTrace.DisabledErrorMessage = "";
			m_SlotWidthTrace.DisplayName = string.Empty;
			m_SlotWidthTrace.FormatProvider = null;
			m_SlotWidthTrace.SaveRecallType = Data.SaveRecallTypes.Both;
		} // InitializeComponent()

		/// <summary>
		/// Twelve slots, each starting as an empty float list. Only slots 0 to 5 get their own key
		/// and a named field below. The other six keep their empty list and only the array-level
		/// key.
		/// </summary>
		private Keysight.SA.Data.SAListParameterArray<float> m_TraceList;
		/// <summary>
		/// A standalone list parameter, not one of the m_TraceList slots.
		/// </summary>
		private Keysight.SA.Data.SAListParameter<float> m_RawIQDataTrace;
		/// <summary>
		/// This field and the next five are not separate parameters. They are slots 0 to 5 of
		/// m_TraceList, so a change made through either reference shows through the other.
		/// </summary>
		private Keysight.SA.Data.SAListParameter<float> m_RfEnvelopeTrace;
		private Keysight.SA.Data.SAListParameter<float> m_MaxTrace;
		private Keysight.SA.Data.SAListParameter<float> m_MinTrace;
		private Keysight.SA.Data.SAListParameter<float> m_UpperLimitMaskTrace;
		private Keysight.SA.Data.SAListParameter<float> m_LowerLimitMaskTrace;
		private Keysight.SA.Data.SAListParameter<float> m_ThresholdTrace;
		/// <summary>
		/// Has a minimum of 0 and starts at its default of 0.
		/// </summary>
		private Keysight.SA.Data.IIntParameter m_RfEnvTraceLength;
		private Keysight.SA.Data.IIntParameterArray m_BurstIndexTrace;
		private Keysight.SA.Data.IIntParameterArray m_RegionIndexTrace;
		/// <summary>
		/// Has twelve elements, the same count as m_TraceList, and each defaults to false.
		/// </summary>
		private Keysight.SA.Data.IBooleanParameterArray m_EnableStateTrace;
		/// <summary>
		/// This array and the two peak-power arrays below each hold five amplitude elements.
		/// </summary>
		private Keysight.SA.Data.IAmplitudeParameterArray m_AvgPwrAbsTrace;
		private Keysight.SA.Data.IAmplitudeParameterArray m_MaxPkPwrAbsTrace;
		private Keysight.SA.Data.IAmplitudeParameterArray m_MinPkPwrAbsTrace;
		/// <summary>
		/// The relative power and limit-margin results are plain list parameters, unlike the sized
		/// amplitude arrays above.
		/// </summary>
		private Keysight.SA.Data.IListParameter m_AvgPwrRelTrace;
		private Keysight.SA.Data.IListParameter m_MaxPkPwrRelTrace;
		private Keysight.SA.Data.IListParameter m_MinPkPwrRelTrace;
		private Keysight.SA.Data.IListParameter m_RelToUpperLimitTrace;
		private Keysight.SA.Data.IListParameter m_RelToLowerLimitTrace;
		private Keysight.SA.Data.IIntParameterArray m_SlotIndexTrace;
		private Keysight.SA.Data.IListParameter m_SlotWidthTrace;
	} // class StateFactoryTrace
#endregion

#region NameStringTrace
	[DesignerCategory("")]
	public class NameStringTrace
	{
		/// <summary>
		/// These strings are the keys the trace parameters are stored and looked up under, so
		/// renaming one cuts it off from anything that looks it up by the old key.
		/// </summary>
		public const string RawIQDataTrace = "PVT_RawIQDataTrace";
		public const string RfEnvelopeTrace = "PVT_RfEnvelopeTrace";
		/// <summary>
		/// The max-hold and min-hold keys are the ones given to the fields named m_MaxTrace and
		/// m_MinTrace.
		/// </summary>
		public const string MaxHoldTrace = "PVT_MaxHoldTrace";
		public const string MinHoldTrace = "PVT_MinHoldTrace";
		public const string UpperLimitMaskTrace = "PVT_UpperLimitMaskTrace";
		public const string LowerLimitMaskTrace = "PVT_LowerLimitMaskTrace";
		public const string ThresholdTrace = "PVT_ThresholdTrace";
		public const string RfEnvTraceLength = "PVT_RfEnvTraceLength";
		public const string BurstIndexTrace = "PVT_BurstIndexTrace";
		public const string RegionIndexTrace = "PVT_RegionIndexTrace";
		public const string EnableStateTrace = "PVT_EnableStateTrace";
		public const string AvgPwrAbsTrace = "PVT_AvgPwrAbsTrace";
		public const string AvgPwrRelTrace = "PVT_AvgPwrRelTrace";
		public const string MaxPkPwrAbsTrace = "PVT_MaxPkPwrAbsTrace";
		public const string MaxPkPwrRelTrace = "PVT_MaxPkPwrRelTrace";
		public const string MinPkPwrAbsTrace = "PVT_MinPkPwrAbsTrace";
		public const string MinPkPwrRelTrace = "PVT_MinPkPwrRelTrace";
		public const string RelToUpperLimitTrace = "PVT_RelToUpperLimitTrace";
		public const string RelToLowerLimitTrace = "PVT_RelToLowerLimitTrace";
		public const string SlotIndexTrace = "PVT_SlotIndexTrace";
		public const string SlotWidth = "PVT_SlotWidth";
	} //class NameStringTrace
#endregion
} // namespace
namespace BriroDor.Measurements.PowerStep
{
#region DependencyInfo

	/// <summary>
	/// Registers the dictionary's "Center Frequency" parameter as a dependency source. It overrides
	/// nothing, so it behaves as the base class does for that parameter.
	/// </summary>
	public class CenterFrequencyDepInfo : global::Common.DR.DataObjDepInfo
	{
		public CenterFrequencyDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency"), data)
		{
		}
	}

    public class MeasIntvlSlotPhaseDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IDoubleParameter m_measIntvlSlotPhase;
        private IBooleanParameter m_hsdpaEnable;
        /// <summary>
        /// Names the dependency that must settle before this one, so the HSDPA state is current
        /// when Adjust runs.
        /// </summary>
        private readonly static string[] m_sups = new[] { "HsdpaEnableDepInfo" };

        /// <summary>
        /// The direct casts throw InvalidCastException when the entries have another type. A null
        /// entry passes the cast and fails only when FirstChange or Adjust uses it.
        /// </summary>
        public MeasIntvlSlotPhaseDepInfo(IDataDictionary info, string name)
            : base(info[name], info, m_sups, "MeasIntvlSlotPhaseDepInfo")
        {
            m_measIntvlSlotPhase = (IDoubleParameter)_externalObj;
            m_hsdpaEnable = (IBooleanParameter)info["Hsdpa Enable"];
        }

        /// <summary>
        /// A new value snaps to one of two settings: below 0.8 becomes 0.5, and 0.8 or above
        /// becomes 1.0. For example, 0.7 becomes 0.5 and 0.95 becomes 1.0.
        /// </summary>
        public override void FirstChange()
        {
            // The base handling runs before the value is snapped.
            base.FirstChange();
            double measIntvlSlotPhaseValue = m_measIntvlSlotPhase.Value;
            if (measIntvlSlotPhaseValue < 0.8)
            {
                m_measIntvlSlotPhase.Value = 0.5;
            }
            else
            {
                m_measIntvlSlotPhase.Value = 1.0;
            }
        }

        /// <summary>
        /// With HSDPA off, the phase is held at 1.0 and locked. With it on, the value is left as it
        /// is and made editable again.
        /// </summary>
        public override void Adjust()
        {
            // The base adjustment runs before the HSDPA state is read.
            base.Adjust();
            bool hsdpaEnabled = m_hsdpaEnable.Value;
            if (!hsdpaEnabled)
            {
                m_measIntvlSlotPhase.Value = 1.0;
            }
            m_measIntvlSlotPhase.Enabled = hsdpaEnabled;
        }
    }

	/// <summary>
	/// Unlike most classes here, this one and MeasTypeDepInfo call the one-argument base
	/// constructor, so no dictionary or superiors are passed.
	/// </summary>
	public class TransientPeriodDepInfo : global::Common.DR.DataObjDepInfo
	{
		public TransientPeriodDepInfo(IDataDictionary data, string key)
			: base((IEnumParameter)DDUtil.NullCheck(data, key))
		{
		}
	}

	public class MeasTypeDepInfo : global::Common.DR.DataObjDepInfo
	{
		public MeasTypeDepInfo(IDataDictionary data, string key)
			: base((IEnumParameter)DDUtil.NullCheck(data, key))
		{
		}
	}

	public class MeasMethodDepInfo : global::Common.DR.DataObjDepInfo
	{
		private IEnumParameter m_measType;
		private IEnumParameter m_measMethod;
		/// <summary>
		/// Names the dependency whose change Adjust reacts to, so the measurement type is settled
		/// before the method is forced.
		/// </summary>
		private readonly static string[] m_sups = new[] { "MeasTypeDepInfo" };

		/// <summary>
		/// Adjust always writes the "Meas Method" entry, whatever name is passed in for the
		/// governed parameter.
		/// </summary>
		public MeasMethodDepInfo(IDataDictionary info, string name)
			: base(info[name], info, m_sups, "MeasMethodDepInfo")
		{
			m_measType = (IEnumParameter)info["Meas Type"];
			m_measMethod = (IEnumParameter)info["Meas Method"];
		}

		public override void Adjust()
		{
			base.Adjust();
			// A Tx measurement type always forces the PvT method. Any other type leaves the method
			// as it was.
			MAC.PowerStep.MeasTypeEnum measType = (MAC.PowerStep.MeasTypeEnum)m_measType.Value;
			if (measType == MAC.PowerStep.MeasTypeEnum.Tx)
			{
				m_measMethod.Value = MAC.PowerStep.MeasMethodEnum.PvT;
			}
		}
	}

	public class RRCFilterStateDepInfo : global::Common.DR.DataObjDepInfo
	{
		private IBooleanParameter m_rrcFilterState;
		private IEnumParameter m_measMethod;
		private IBooleanParameter m_rrcFilterAuto;

		/// <summary>
		/// Both the method and the auto flag settle before this rule, so Adjust sees their current
		/// values.
		/// </summary>
		private readonly static string[] m_sups = new[] 
					{ "MeasMethodDepInfo", "RRCFilterAutoDepInfo" };

		public RRCFilterStateDepInfo(IDataDictionary info, string name)
			: base(info[name], info, m_sups, "RRCFilterStateDepInfo")
		{
			m_rrcFilterState = (IBooleanParameter)_externalObj;
			m_measMethod = (IEnumParameter)info["Meas Method"];
			m_rrcFilterAuto = (IBooleanParameter)info["RRC Filter Auto"];
		}

		public override void Adjust()
		{
			// With no instigator there is nothing to react to, so the filter state is left
			// untouched rather than forced.
			if(_dependencyResolver.Instigator == null)
				return;

			// The base adjustment is also skipped when there is no instigator, because the return
			// above comes first.
			base.Adjust();
			MAC.PowerStep.MeasMethodEnum measMethod = (MAC.PowerStep.MeasMethodEnum)m_measMethod.Value;
			// Under PvT the filter is switched on only while its auto flag is set; a manual
			// setting is kept. Any other method always turns the filter off, whatever the auto
			// flag says.
			if (measMethod == MAC.PowerStep.MeasMethodEnum.PvT)
			{
				if (m_rrcFilterAuto.Value)
				{
					m_rrcFilterState.Value = true;
				}
			}
			else
			{
				m_rrcFilterState.Value = false;
			}
		}
	}

	/// <summary>
	/// This class and the three wrappers after it register one timing or acquisition parameter
	/// each, looked up by shared name constants.
	/// </summary>
	public class SampleRateDepInfo : global::Common.DR.DataObjDepInfo
	{
		public SampleRateDepInfo(IDataDictionary data)
			: base(data.SafeGet<IDoubleParameter>(NameStringTimeFreq.SampleRate), data)
		{
		}
	}

	public class UsedCaptureTimeDepInfo : global::Common.DR.DataObjDepInfo
	{
		public UsedCaptureTimeDepInfo(IDataDictionary data)
			: base(data.SafeGet<ITimeParameter>(NameStringTimeFreq.CaptureTime), data)
		{
		}
	}

	public class DeltaTimeDepInfo : global::Common.DR.DataObjDepInfo
	{
		public DeltaTimeDepInfo(IDataDictionary data)
			: base(data.SafeGet<ITimeParameter>(NameStringTimeFreq.DeltaTime), data)
		{
		}
	}

	public class AcqPointsDepInfo : global::Common.DR.DataObjDepInfo
	{
		public AcqPointsDepInfo(IDataDictionary data)
			: base(data.SafeGet<IDoubleParameter>(NameStringDataAcq.AcqPoints), data)
		{
		}
	}

	/// <summary>
	/// Mirrors each change in an enum marker array into an int array. The base is given only the
	/// enum array, so changes to the int array trigger nothing here.
	/// </summary>
	public class FakeMarkerTraceArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
	{
		private readonly IEnumParameterArray m_markerTraceArray;
		private readonly IIntParameterArray m_fakeMarkerTraceArray;

		/// <summary>
		/// Both arrays are indexed with the same index, so the int array must have an element at
		/// every index the enum array reports.
		/// </summary>
		public FakeMarkerTraceArrayDepInfo(IEnumParameterArray markerTrace, IIntParameterArray fakeMarkerTrace)
		: base(markerTrace, null, null)
		{
			this.m_markerTraceArray = markerTrace;
			this.m_fakeMarkerTraceArray = fakeMarkerTrace;
		}

		/// <summary>
		/// The copy is one more than the enum's underlying value: an element at 0 stores 1, one at
		/// 2 stores 3.
		/// </summary>
		public override void ElementFirstChanged(int indexThatChanged)
		{
			this.m_fakeMarkerTraceArray[indexThatChanged].Value =
										(int)(this.m_markerTraceArray[indexThatChanged].Value) + 1;
		}
	}

	public class PowerStepRestartDepInfo : global::Common.DR.DependencyInfo 
	{
		/// <summary>
		/// Changes to the information bandwidth, the front-end gain range or the pre-ADC filter
		/// bandwidth feed this restart rule.
		/// </summary>
		private readonly static System.Type[] m_superiors = new[]
			{ typeof(InfoBwDepInfo)
			,typeof(RangeDepInfoForFeGain)
			,typeof(PreAdcFilterBwDepInfo)
			};

		private readonly BriroDor.Application.MeasurementBase m_theMeasurement;
		/// <summary>
		/// Starts false. It is set by the Presetting event and cleared by Presetted.
		/// </summary>
		private bool m_IsPresettingFlag;
		
		/// <summary>
		/// The instance subscribes to the application's preset events for as long as that
		/// application holds the handlers.
		/// </summary>
		public PowerStepRestartDepInfo(Application.MeasurementBase aMeasurement): base(m_superiors)
		{
			this.m_theMeasurement = aMeasurement;
			this.m_theMeasurement.ParentApplication.Presetting	+= new EventHandler(app_Presetting);
			this.m_theMeasurement.ParentApplication.Presetted	+= new EventHandler(app_Presetted);
		}

		/// <summary>
		/// Restarts the measurement whenever a superior changes. Three cases are skipped: a preset
		/// is in progress, there is no instigator, or the change came from the sample rate.
		/// </summary>
		public override void Adjust()
		{
			// Between the Presetting and Presetted events many settings change at once, and
			// restarting for each of them is avoided.
			if(this.m_IsPresettingFlag)
			{
				return;
			}
			if (this._dependencyResolver.Instigator == null)
			{
				return;
			}

			String instigatorName = this._dependencyResolver.Instigator.Name;
			// Only the instigator's type name is compared, so any dependency whose type is named
			// SampleRateDepInfo also skips the restart.
			if (instigatorName == typeof(SampleRateDepInfo).Name)
			{
				return;
			}
			// Reached only outside a preset, with an instigator that is not the sample rate.
			m_theMeasurement.AbortAndRestart();
		}

		/// <summary>
		/// If Presetted never follows this event, the flag stays true and every later restart is
		/// skipped.
		/// </summary>
		protected void app_Presetting(object sender, EventArgs e)
		{
			this.m_IsPresettingFlag = true;
		}

		protected void app_Presetted(object sender, EventArgs e)
		{
			this.m_IsPresettingFlag = false;
		}
	}

    /// <summary>
    /// OnOffDepInfo and AutoDepInfo each name the other as their superior, which forms a two-way
    /// pair.
    /// </summary>
    public class OnOffDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IBooleanParameter m_OnOff;
        private readonly IBooleanParameter m_Auto;
        /// <summary>
        /// The stored parameters are kept, but Adjust below does not read them.
        /// </summary>
        public OnOffDepInfo(IBooleanParameter onOffParameter, IDataDictionary dict, IBooleanParameter autoParameter)
            : base(onOffParameter, dict, new[] { typeof(AutoDepInfo) })
        {
            m_OnOff = onOffParameter;
            m_Auto = autoParameter;
        }
        /// <summary>
        /// Left empty, so a change to the auto flag never alters the on/off value.
        /// </summary>
        public override void Adjust()
        {
        }
    }

    public class AutoDepInfo : global::Common.DR.DataObjDepInfo
    {
        // the automatic parameter
        private IBooleanParameter m_Auto;
        private readonly IBooleanParameter m_OnOff;
        public AutoDepInfo(IBooleanParameter autoParameter, IDataDictionary dict, IBooleanParameter onOffParameter)
            : base(autoParameter, dict, new[] { typeof(OnOffDepInfo) })
        {
            m_Auto = autoParameter;
            m_OnOff = onOffParameter;
        }
        /// <summary>
        /// Runs after its superior, the on/off dependency, so setting on/off by hand clears the
        /// auto flag.
        /// </summary>
        public override void Adjust()
        {
            m_Auto.Value = false;
        }
    }
	#endregion

	#region InfoBw
	/// <summary>
	/// Registers the dictionary's "Filter Type" enum as a dependency source for the information
	/// bandwidth settings.
	/// </summary>
	public class InfoBwTypeDepInfo : global::Common.DR.DataObjDepInfo
	{
		public InfoBwTypeDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("Filter Type"), data)
		{
		}
	}
	#endregion

} // namespace
