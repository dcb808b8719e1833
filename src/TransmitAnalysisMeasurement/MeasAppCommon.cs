/*
 * Defines constants for the transmit analysis measurement and a set of dependency-info classes
 * that bind data-dictionary parameters into a dependency resolver. Each DataObjDepInfo subclass
 * wraps one parameter looked up by key, and most pass a static list of the dep-info types they
 * depend on, their superiors, to the base constructor, then override FirstChange and Adjust.
 * TXAbortRestartDepInfo sits above most settings and flags DirtyMarker and restarts the
 * measurement when an instigated change reaches it. The packet type, auto-detect and radio
 * standard classes keep those settings consistent. The marker classes keep each start marker below
 * its stop marker.
 */
using System;
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BTEnums = BriroDor.MAC.BTEnums;

namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
	/// <summary>
	/// A collection of general constants used in this measurement
	/// </summary>
	public class Constants
	{
		public const string SCPI_ROOT = "TX";

		public const int MAX_NUM_OF_FREQUENCY_STEPS = 1;

		/// <summary>
		/// The value to return when a measurement result is invalid.
		/// </summary>
		public const double INVALID_RESULT_VALUE = double.NaN;

		/// <summary>
		/// The invalid result sovleved by query functions 
		/// </summary>
		public const int INVALID_RESULT_INT_VALUE = -1;

		/// <summary>
		/// The number of markers available to the analyzer software.
		/// </summary>
		public const int NUM_MARKERS = 12;

		public const int TRACE_NUM = 8;

		/// <summary>
		/// The number of procedures whose results can be returned.
		/// </summary>
		public const int NUM_SCPI_RESULTS = 9; 

		/// <summary>
		/// The maximum tunable center frequency for the RF analyzer.
		/// </summary>
		public const double MAX_CENTER_FREQUENCY =	2.48E9;

		/// <summary>
		/// The minimum center frequency for the radio module.
		/// </summary>
		public const double MIN_CENTER_FREQUENCY  =	2.402E9;

		/// <summary>
		/// The minimum center frequency for the radio module in France.
		/// </summary>
		public const double MIN_FRANCE_CENTER_FREQUENCY  =	2.454E9;

	    
	    public const double SPAN_SPACE = 1E6;

	    public const double RELATIVE_TRIGGER_RESET_THRESHOLD = 0.5;

	    public const double VOLTS_SQ_TO_0DBM_FOR_50OHM = 10;

	    public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 0.005;

	    /// <summary>
	    /// The two demodulation sample intervals are 100 ns and 31.25 ns, giving 10 MHz and 32 MHz
	    /// sample rates.
	    /// </summary>
	    public const double DEMOD_WAVEFORM_SAMPLE_INTERVAL = 1e-7;

	    public const double LE_DEMOD_WAVEFORM_SAMPLE_INTERVAL = 3.125e-8;

		public const double RF_SPECTRUM_RBW = 100000;
	}

	/// <summary>
	/// Holds no parameter of its own; it exists to react to any of the types in superiors by
	/// marking results dirty and restarting the running measurement.
	/// </summary>
	class TXAbortRestartDepInfo : DependencyInfo
	{
		private IMeasurement m_theMeas;
		private IDataDictionary m_data;

		/// <summary>
		/// Passing the static superiors array to the base constructor works because static field
		/// initializers run before the first instance is built.
		/// </summary>
		public TXAbortRestartDepInfo(IMeasurement meas, IDataDictionary dd) :
			base(superiors)
		{
			m_theMeas = meas;
			m_data = dd;
		}

		/// <summary>
		/// Runs the same dirty-and-restart path as Adjust after the base handling.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			Adjust();
		}

		public override void Adjust()
		{
			base.Adjust();

			// With no instigator reported by the resolver, nothing is marked and the measurement
			// keeps running.
			if (_dependencyResolver.Instigator == null) return;

			// DirtyMarker is set true before AbortAndRestart is requested.
			IBooleanParameter dirtymarker = m_data["DirtyMarker"] as IBooleanParameter;
			dirtymarker.Value = true;
			m_theMeas.AbortAndRestart();
		}

		/// <summary>
		/// Covers frequency, acquisition, input, trigger, averaging, marker, radio standard, packet
		/// type and limit settings; a dep-info type missing from this list does not trigger a
		/// restart through this class.
		/// </summary>
		private static Type[] superiors = new Type[] {
			typeof(BTCenterFrequencyDepInfo),
			typeof(AcquisitionTimeDepInfo),
			typeof(SpanDepInfo),
			typeof(IfBWDepInfo),
			typeof(TriggerRestartDepInfo),
			typeof(PreSelectDepInfo),
			typeof(InputCouplingDepInfo),
			typeof(SignalInputDepInfo),
			typeof(RefOscDepInfo),
			typeof(ExtFreqRefDepInfo),
			typeof(IfGainAutoManDepInfo),
			typeof(IfGainStateDepInfo),
			typeof(AverageModeDepInfo),
			typeof(AverageStateDepInfo),
			typeof(AverageNumberDepInfo),
			typeof(BurstSyncDepInfo),
			typeof(OutputPowerStartMarkerDepInfo),
			typeof(OutputPowerStopMarkerDepInfo),
			typeof(GFSKStartMarkerDepInfo),
			typeof(GFSKStopMarkerDepInfo),
			typeof(DPSKStartMarkerDepInfo),
			typeof(DPSKStopMarkerDepInfo),
			typeof(TXRadioStdDepInfo),
			typeof(LEPhyDepInfo),
			typeof(ExtGainPreampDepInfo),
			typeof(InternalPreampOnOffDepInfo),
			typeof(InternalPreampBandDepInfo),
			typeof(UIPacketTypeDepInfo),
			typeof(PacketTypeDetectAutoDepInfo),
			typeof(External1TriggerZeroSpanDelayCompDepInfo),
			typeof(External2TriggerZeroSpanDelayCompDepInfo),
			typeof(RFBurstTriggerZeroSpanDelayCompDepInfo),
			typeof(Limit8DPSKDepInfo),
			typeof(LimitDQPSKDepInfo)
		};
	}

	/// <summary>
	/// Derives the PacketTypeDetectAuto flag from the packet type: true exactly when the packet
	/// type is TRANSMIT, false for any specific packet.
	/// </summary>
	public class PacketTypeDetectAutoDepInfo : DataObjDepInfo
	{
		public PacketTypeDetectAutoDepInfo(IDataDictionary dd)
			: base((IParameter)dd["PacketTypeDetectAuto"], dd, sups)
		{
		}

		public override void Adjust()
		{
			base.Adjust();

			IBooleanParameter param1 = _data.SafeGet<IBooleanParameter>("PacketTypeDetectAuto");
			// The packet type is read under the key UIacketType here and in the other classes that
			// read it, so the keys must stay matching.
			IEnumParameter uiPacketType = (IEnumParameter)_data.SafeGet("UIacketType");

			if ((BTEnums.PacketTypeEnum)uiPacketType.Value == BTEnums.PacketTypeEnum.TRANSMIT)
			{
				param1.Value = true;
			}
			else
			{
				param1.Value = false;
			}
		}

		/// <summary>
		/// This class and UIPacketTypeDepInfo list each other as superiors, so each reacts to
		/// changes of the other.
		/// </summary>
		private static Type[] sups = new Type[] { 
	        typeof(UIPacketTypeDepInfo)
	    };
	}

	/// <summary>
	/// Wraps the packet type parameter; while auto-detect is on it forces the value back to
	/// TRANSMIT.
	/// </summary>
	public class UIPacketTypeDepInfo : DataObjDepInfo
	{
		private IBooleanParameter m_PacketTypeDetectAuto;

		public UIPacketTypeDepInfo(IDataDictionary dd)
			: base((IParameter)dd["UIacketType"], dd, sups)
		{
			// Cached at construction, so PacketTypeDetectAuto must already be in the dictionary
			// when this object is built.
			m_PacketTypeDetectAuto = _data.SafeGet<IBooleanParameter>("PacketTypeDetectAuto");
		}

		public override void Adjust()
		{
			base.Adjust();

			if (m_PacketTypeDetectAuto.Value)
			{
				_externalObj.Value = BTEnums.PacketTypeEnum.TRANSMIT;
			}

		}

		private static Type[] sups = new Type[] { 
	        typeof(PacketTypeDetectAutoDepInfo)
	    };
	}

	/// <summary>
	/// Wraps the RadioMode parameter and keeps it consistent with the selected packet type,
	/// rejecting a radio standard change that conflicts with it and re-deriving the standard when
	/// the packet type changes.
	/// </summary>
	public class TXRadioStdDepInfo : DataObjDepInfo
	{

		IMeasurement _meas = null;
		IEnumParameter _uiPacketType;
		IEnumParameter _radioStd;
		IEnumParameter _LEPhy;
		IMessageService _messageService = InstrumentServiceProvider.GetService<IMessageService>();

		public TXRadioStdDepInfo(IDataDictionary data, IMeasurement meas)
			: base(data.SafeGet<IEnumParameter>("RadioMode"), data, m_superiors)
		{
			_uiPacketType = (IEnumParameter)_data.SafeGet("UIacketType");
			_radioStd = (IEnumParameter)_data.SafeGet("RadioMode");
			_LEPhy = (IEnumParameter)this._data.SafeGet("LEPhy");
			_meas = meas;
		}

		public override void FirstChange()
		{
			// Only acts when this measurement is the application's current one, compared by SCPI
			// name.
			if(_meas.ScpiName != this._meas.ParentApplication.CurrentMeasurement.ScpiName)
				return;
			base.FirstChange();

	        bool mismatch = false;

	        //Cause edr packet exists before beco packet,
	        //so use data enum value to judge if something wrong happend
	        if ((BTEnums.PacketTypeEnum)_uiPacketType.Value != BTEnums.PacketTypeEnum.TRANSMIT)
	        {
	            // Value is unboxed through object to compare as a RadioStd; the range checks below
	            // depend on the declared order of PacketTypeEnum.
	            if ((BtModeStateFactory.RadioStd)(object)_radioStd.Value == BtModeStateFactory.RadioStd.Basic)
	            {
	                // For Basic, any packet type declared after DM5 is a conflict.
	                if ((int)_uiPacketType.Value > (int)BTEnums.PacketTypeEnum.DM5)
	                {
	                    mismatch = true;
	                }
	            }
	            else if ((BtModeStateFactory.RadioStd)(object)_radioStd.Value == BtModeStateFactory.RadioStd.EDR)
	            {
	                // For EDR, the packet type must lie from NULL through EV5 inclusive.
	                if ((int)_uiPacketType.Value < (int)BTEnums.PacketTypeEnum.NULL ||
	                   (int)_uiPacketType.Value > (int)BTEnums.PacketTypeEnum.EV5)
	                {
	                    mismatch = true;
	                }
	            }
	            else
	            {
	                // Any other standard, such as LowEnergy, conflicts with packet types declared
	                // before BEACON.
	                if ((int)_uiPacketType.Value < (int)BTEnums.PacketTypeEnum.BEACON)
	                    mismatch = true;
	            }

	            if (mismatch)
	            {
	                // Rolls the radio standard back to its previous value and posts a
	                // SettingsConflict error instead of accepting the new one.
	                _radioStd.Value = _radioStd.PreviousValue;
	                _messageService.PostErrorMsg(
	                    ScpiStatusNumber.SettingsConflict,
	                    "Radio Std Setting Not Consistent with Packet type");
	            }
	        }
		}

		public override void Adjust()
		{
			base.Adjust();
			// With TRANSMIT nothing is derived from the packet type and the radio standard is left
			// as set.
			if ((BTEnums.PacketTypeEnum)_uiPacketType.Value == BTEnums.PacketTypeEnum.TRANSMIT)
				return;
			// Hands the specific packet type, this RadioMode parameter, the LEPhy parameter and
			// the message service to TxUtilities.SetRadioByPacket.
			TxUtilities.SetRadioByPacket((BTEnums.PacketTypeEnum)_uiPacketType.Value, (IEnumParameter)_externalObj, _LEPhy, _messageService);
		}

		private static Type[] m_superiors = new Type[] { 
	        typeof(UIPacketTypeDepInfo)
	    };
	}

	/// <summary>
	/// Enables the IQCompensation parameter only for radio standards other than Basic and
	/// LowEnergy.
	/// </summary>
	public class IQCompensationDepInfo : DataObjDepInfo
	{
	    private IEnumParameter m_RadioStd;

	    public IQCompensationDepInfo(IDataDictionary dd)
	        : base((IParameter)dd["IQCompensation"], dd, sups)
	    {
	        m_RadioStd = (IEnumParameter)this._data.SafeGet("RadioMode");
	    }

	    public override void Adjust()
	    {
	        base.Adjust();
	        if ((BtModeStateFactory.RadioStd)(object)m_RadioStd.Value == BtModeStateFactory.RadioStd.Basic ||
	            (BtModeStateFactory.RadioStd)(object)m_RadioStd.Value == BtModeStateFactory.RadioStd.LowEnergy)
	            this._externalObj.Enabled = false;
	        else
	            this._externalObj.Enabled = true;
	    }

	    private static Type[] sups = new Type[] { 
	        typeof(TXRadioStdDepInfo)
	    };
	}

	public class AcquisitionTimeDepInfo : DataObjDepInfo
	{
		public AcquisitionTimeDepInfo(IDataDictionary dd) :
			base((IParameter)dd["BTModeAcqTime"], dd)
		{
		}
	}

	/// <summary>
	/// Keeps CenterOfAcquisition at half the acquisition time; for example an acquisition time of
	/// 0.005 s gives 0.0025 s.
	/// </summary>
	public class CenterOfAcquisitionTimeDefInfo : DataObjDepInfo
	{
	    ITimeParameter m_acquisitionTime;

	    public CenterOfAcquisitionTimeDefInfo(IDataDictionary dd) :
	        base(dd.SafeGet<ITimeParameter>("CenterOfAcquisition"), dd, sups)
	    {
	        m_acquisitionTime = _data.SafeGet<ITimeParameter>("BTModeAcqTime");
	    }

	    public override void Adjust()
	    {
	        base.Adjust();
	        _externalObj.Value = m_acquisitionTime.Value / 2;
	    }

	    private static Type[] sups = new Type[] { 
	        typeof(AcquisitionTimeDepInfo)
	    };
	}

	/// <summary>
	/// Caps the Span parameter's maximum at the current InfoBw value; for example InfoBw of 2 MHz
	/// sets the span limit to 2 MHz.
	/// </summary>
	public class SpanDepInfo : DataObjDepInfo
	{
		private IFrequencyParameter _ifbw;

		public SpanDepInfo(IDataDictionary dd, IMessageService messageService)
			: base((IParameter)dd["Span"], dd, sups)
		{
			_ifbw = _data.SafeGet<IFrequencyParameter>("InfoBw");
		}

		public override void Adjust()
		{
			base.Adjust();
			IFrequencyParameter parameter = (IFrequencyParameter)_externalObj;
			parameter.MaxValue = _ifbw.Value;
		}

		private static Type[] sups = new Type[]{typeof(IfBWDepInfo)};
	}

	/// <summary>
	/// These plain wrappers add no rules of their own; they give other dep-infos, such as
	/// TXAbortRestartDepInfo and SpanDepInfo, a type to name as a superior.
	/// </summary>
	public class IfBWDepInfo : DataObjDepInfo
	{
		public IfBWDepInfo(IDataDictionary dd) :
			base((IParameter)dd["InfoBw"], dd)
		{
		}
	}

	public class PreSelectDepInfo : DataObjDepInfo
	{
		public PreSelectDepInfo(IDataDictionary dd) :
			base((IParameter)dd["Preselector Adjust"], dd)
		{
		}
	}

	public class AverageModeDepInfo : DataObjDepInfo
	{
		public AverageModeDepInfo(IDataDictionary dd) :
			base((IParameter)dd["Average Mode"], dd)
		{
		}
	}
	public class AverageStateDepInfo : DataObjDepInfo
	{
		public AverageStateDepInfo(IDataDictionary dd) :
			base((IParameter)dd["Average State"], dd)
		{
		}
	}
	public class AverageNumberDepInfo : DataObjDepInfo
	{
		public AverageNumberDepInfo(IDataDictionary dd) :
			base((IParameter)dd["Average Number"], dd)
		{
		}
	}

	public class BurstSyncDepInfo : DataObjDepInfo
	{
		public BurstSyncDepInfo(IDataDictionary dd) :
			base((IParameter)dd["BurstSyncType"], dd)
		{
		}
	}

	/// <summary>
	/// Keeps the output power stop marker above the start marker when the start marker moves.
	/// </summary>
	public class OutputPowerStartMarkerDepInfo : DataObjDepInfo
	{
		IDoubleParameter m_OutputPowerStartMarker;
		IDoubleParameter m_OutputPowerStopMarker;

		public OutputPowerStartMarkerDepInfo(IDataDictionary dd) :
			base((IParameter)dd["OutputPowerStartMarker"], dd)
		{
			m_OutputPowerStartMarker = _data.SafeGet<IDoubleParameter>("OutputPowerStartMarker");
			m_OutputPowerStopMarker = _data.SafeGet<IDoubleParameter>("OutputPowerStopMarker");
		}

		/// <summary>
		/// On a start change, a stop at or below the start is pushed to start + 1; for example
		/// start 10 with stop 8 sets stop to 11.
		/// </summary>
		public override void FirstChange()
		{
			if (m_OutputPowerStopMarker.Value <= m_OutputPowerStartMarker.Value)
			{
				m_OutputPowerStopMarker.Value = m_OutputPowerStartMarker.Value + 1;
			}
		}

		public override void Adjust()
		{
			// Adjust applies the same correction, but only when the resolver reports an
			// instigator.
			if (_dependencyResolver.Instigator == null) return;

			if (m_OutputPowerStopMarker.Value <= m_OutputPowerStartMarker.Value)
			{
				m_OutputPowerStopMarker.Value = m_OutputPowerStartMarker.Value + 1;
			}
		}
	}

	/// <summary>
	/// Mirror of the start class: when the stop marker moves, a start at or above it is pulled to
	/// stop - 1; for example stop 5 with start 7 sets start to 4.
	/// </summary>
	public class OutputPowerStopMarkerDepInfo : DataObjDepInfo
	{
		IDoubleParameter m_OutputPowerStartMarker;
		IDoubleParameter m_OutputPowerStopMarker;

		public OutputPowerStopMarkerDepInfo(IDataDictionary dd) :
			base((IParameter)dd["OutputPowerStopMarker"], dd)
		{
			m_OutputPowerStartMarker = _data.SafeGet<IDoubleParameter>("OutputPowerStartMarker");
			m_OutputPowerStopMarker = _data.SafeGet<IDoubleParameter>("OutputPowerStopMarker");
		}

		public override void FirstChange()
		{
			if (m_OutputPowerStartMarker.Value >= m_OutputPowerStopMarker.Value)
			{
				m_OutputPowerStartMarker.Value = m_OutputPowerStopMarker.Value - 1;
			}
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null) return;

			if (m_OutputPowerStartMarker.Value >= m_OutputPowerStopMarker.Value)
			{
				m_OutputPowerStartMarker.Value = m_OutputPowerStopMarker.Value - 1;
			}
		}
	}

	/// <summary>
	/// Same start-below-stop rule as the output power markers, applied to the GFSK marker pair.
	/// </summary>
	public class GFSKStartMarkerDepInfo : DataObjDepInfo
	{
		IDoubleParameter m_GFSKStartMarker;
		IDoubleParameter m_GFSKStopMarker;

		public GFSKStartMarkerDepInfo(IDataDictionary dd) :
			base((IParameter)dd["GFSKStartMarker"], dd)
		{
			m_GFSKStartMarker = _data.SafeGet<IDoubleParameter>("GFSKStartMarker");
			m_GFSKStopMarker = _data.SafeGet<IDoubleParameter>("GFSKStopMarker");
		}

		public override void FirstChange()
		{
			if (m_GFSKStopMarker.Value <= m_GFSKStartMarker.Value)
			{
				m_GFSKStopMarker.Value = m_GFSKStartMarker.Value + 1;
			}
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null) return;

			if (m_GFSKStopMarker.Value <= m_GFSKStartMarker.Value)
			{
				m_GFSKStopMarker.Value = m_GFSKStartMarker.Value + 1;
			}
		}
	}

	/// <summary>
	/// GFSK counterpart of the stop-marker rule: the start marker is pulled to one below the stop
	/// marker when they cross or meet.
	/// </summary>
	public class GFSKStopMarkerDepInfo : DataObjDepInfo
	{
		IDoubleParameter m_GFSKStartMarker;
		IDoubleParameter m_GFSKStopMarker;

		public GFSKStopMarkerDepInfo(IDataDictionary dd) :
			base((IParameter)dd["GFSKStopMarker"], dd)
		{
			m_GFSKStartMarker = _data.SafeGet<IDoubleParameter>("GFSKStartMarker");
			m_GFSKStopMarker = _data.SafeGet<IDoubleParameter>("GFSKStopMarker");
		}

		public override void FirstChange()
		{
			if (m_GFSKStartMarker.Value >= m_GFSKStopMarker.Value)
			{
				m_GFSKStartMarker.Value = m_GFSKStopMarker.Value - 1;
			}
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null) return;

			if (m_GFSKStartMarker.Value >= m_GFSKStopMarker.Value)
			{
				m_GFSKStartMarker.Value = m_GFSKStopMarker.Value - 1;
			}
		}
	}

	/// <summary>
	/// Same start-below-stop rule applied to the DPSK marker pair; equal values also count as
	/// crossing and move the stop marker.
	/// </summary>
	public class DPSKStartMarkerDepInfo : DataObjDepInfo
	{
		IDoubleParameter m_DPSKStartMarker;
		IDoubleParameter m_DPSKStopMarker;

		public DPSKStartMarkerDepInfo(IDataDictionary dd) :
			base((IParameter)dd["DPSKStartMarker"], dd)
		{
			m_DPSKStartMarker = _data.SafeGet<IDoubleParameter>("DPSKStartMarker");
			m_DPSKStopMarker = _data.SafeGet<IDoubleParameter>("DPSKStopMarker");
		}

		public override void FirstChange()
		{
			if (m_DPSKStopMarker.Value <= m_DPSKStartMarker.Value)
			{
				m_DPSKStopMarker.Value = m_DPSKStartMarker.Value + 1;
			}
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null) return;

			if (m_DPSKStopMarker.Value <= m_DPSKStartMarker.Value)
			{
				m_DPSKStopMarker.Value = m_DPSKStartMarker.Value + 1;
			}
		}
	}

	/// <summary>
	/// DPSK counterpart of the stop-marker rule, with the correction in Adjust again gated on a
	/// reported instigator.
	/// </summary>
	public class DPSKStopMarkerDepInfo : DataObjDepInfo
	{
		IDoubleParameter m_DPSKStartMarker;
		IDoubleParameter m_DPSKStopMarker;

		public DPSKStopMarkerDepInfo(IDataDictionary dd) :
			base((IParameter)dd["DPSKStopMarker"], dd)
		{
			m_DPSKStartMarker = _data.SafeGet<IDoubleParameter>("DPSKStartMarker");
			m_DPSKStopMarker = _data.SafeGet<IDoubleParameter>("DPSKStopMarker");
		}

		public override void FirstChange()
		{
			if (m_DPSKStartMarker.Value >= m_DPSKStopMarker.Value)
			{
				m_DPSKStartMarker.Value = m_DPSKStopMarker.Value - 1;
			}
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null) return;

			if (m_DPSKStartMarker.Value >= m_DPSKStopMarker.Value)
			{
				m_DPSKStartMarker.Value = m_DPSKStopMarker.Value - 1;
			}
		}
	}
}
