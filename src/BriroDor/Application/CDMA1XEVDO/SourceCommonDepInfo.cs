/*
 * Keeps the CDMA1XEVDO gate parameters consistent with each other, with the radio device and with
 * the pre-defined interval/offset setting. Each class wraps one parameter from the shared data
 * dictionary. When the base class calls Adjust or FirstChange, the class forces related parameters
 * into an allowed combination. The gate-state rule turns the gate and gate view off for a Full
 * interval or a cell-phone device. The gate-view rule turns gate view off whenever the gate is
 * off, and the gate-source rule rejects unsupported trigger sources.
 */
using System;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Utils;

namespace BriroDor.Application.CDMA1XEVDO
{
	/// <summary>
	/// Wraps the "Radio Device" parameter with no extra logic, so other rules can list it as a
	/// superior type; the as-cast yields null if that entry is not an
	/// IEnumParameter&lt;RadioDevice&gt;.
	/// </summary>
	public class CDMA1XEVDO_Mode_RadioDeviceDepInfo : DataObjDepInfo
	{
		public CDMA1XEVDO_Mode_RadioDeviceDepInfo(IDataDictionary data)
			: base(data["Radio Device"] as IEnumParameter<RadioDevice>, data)
		{
		}
	} // public class CDMA1XEVDO_Mode_RadioDeviceDepInfo

	#region GateDepInfo
	public class CDMA1XEVDOGateStateDepInfo : DataObjDepInfo
	{
		#region member variables

		private IBooleanParameter m_gateState;
		private IBooleanParameter m_gateViewState;
		private IEnumParameter<RadioDevice> m_device;
		private IEnumParameter m_preDefinedIntervalOffset;
		private IMeasurement _theMeas;

		#endregion

		#region constructor

		/// <summary>
		/// m_superiors is static, so it is already initialized when it is handed to the base
		/// constructor, even though it is declared further down the class.
		/// </summary>
		public CDMA1XEVDOGateStateDepInfo(IDataDictionary data, IMeasurement theMeas)
			: base(data.SafeGet<IBooleanParameter>("GateState"), data, m_superiors)
		{
			m_gateState = data.SafeGet<IBooleanParameter>("GateState");
			m_gateViewState = data.SafeGet<IBooleanParameter>("GateView");
			m_preDefinedIntervalOffset = data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Pre-Defined Interval/Offset");
			m_device = data["Radio Device"] as IEnumParameter<RadioDevice>;
			_theMeas = theMeas;
		}
		#endregion

		#region public override void Adjust()

		public override void Adjust()
		{
			// The base adjustment runs first, and the gate rule is then applied on top of its
			// result.
			base.Adjust();

			AdjustGateStateAndGateView();
		}
		#endregion

		#region AdjustGateStateAndGateView()
		private void AdjustGateStateAndGateView()
		{
			// Example: with the interval set to Full, or the device set to kCellPhone, both flags
			// are forced false whatever was just set; otherwise the gate keeps the value the user
			// chose.
			if (((Enum_CDMA1XEVDO_Mode_PreDefinedIntervalOffset)m_preDefinedIntervalOffset.Value == Enum_CDMA1XEVDO_Mode_PreDefinedIntervalOffset.Full) || (m_device.Value == RadioDevice.kCellPhone))
			{
				m_gateState.Value = false;
				m_gateViewState.Value = false;
			}
			else
			{
				// With the gate off, gate view is forced off; with the gate on, gate view is left
				// as it is.
				if (m_gateState.Value == false)
				{
					m_gateViewState.Value = false;
				}
			}
		}
		#endregion

		public static string CDMA1XEVDOGateStateDepInfo_Name = "CDMA1XEVDOGateStateDepInfo";
		/// <summary>
		/// Dependency types handed to the base constructor: the pre-defined interval/offset rule
		/// and the radio device rule.
		/// </summary>
		private static Type[] m_superiors = new Type[] { typeof(CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo), typeof(CDMA1XEVDO_Mode_RadioDeviceDepInfo) };

	} // class CDMA1XEVDOGateStateDepInfo
	public class CDMA1XEVDOGateSourceDepInfo : DataObjDepInfo
	{
		#region member variables

		private IEnumParameter<TriggerSource> m_gateSource;

		#endregion

		#region constructor

		public CDMA1XEVDOGateSourceDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("GateSource"), data)
		{
			m_gateSource = data.SafeGet<IEnumParameter<TriggerSource>>("GateSource");
		}
		#endregion

		#region public override void FirstChange()

		/// <summary>
		/// The source restriction is applied on the first change as well as on every Adjust, so an
		/// invalid source is reverted in both cases.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();

			adjustgateSource();
		}
		#endregion

		#region public override void Adjust()

		public override void Adjust()
		{
			base.Adjust();

			adjustgateSource();
		}
		#endregion

		#region private void adjustgateSource()
		private void adjustgateSource()
		{
			// Gate source may only be BBIF (digital IF), RF burst wideband or IF playback event;
			// any other source is reverted to the previous value.

			if (m_gateSource.Value != TriggerSource.kBbIF && m_gateSource.Value != TriggerSource.kRFBurstWideband && m_gateSource.Value != TriggerSource.kIFPlaybackEvent)
			{
				// The restored previous value is not checked again against the three allowed
				// sources.
				m_gateSource.Value = m_gateSource.PreviousValue;
			}
		}
		#endregion

	} // class CDMA1XEVDOGateSourceDepInfo
	public class CDMA1XEVDOGateViewStateDepInfo : DataObjDepInfo
	{
		#region member variables

		private IBooleanParameter m_gateState;
		private IBooleanParameter m_gateViewState;
		/// <summary>
		/// Lists the gate-state rule as the only superior of this rule.
		/// </summary>
		private static Type[] m_superiors = new Type[] { typeof(CDMA1XEVDOGateStateDepInfo) };

		#endregion

		#region constructor

		public CDMA1XEVDOGateViewStateDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("GateView"), data, m_superiors)
		{
			m_gateState = data.SafeGet<IBooleanParameter>("GateState");
			m_gateViewState = data.SafeGet<IBooleanParameter>("GateView");
		}
		#endregion

		#region public override void Adjust()

		public override void Adjust()
		{
			base.Adjust();

			adjustgateViewState();
		}
		#endregion

		#region public override void FirstChange()

		public override void FirstChange()
		{
			base.FirstChange();

			adjustgateViewState();
		}
		#endregion

		#region private void adjustgateViewState()
		private void adjustgateViewState()
		{
			// This repeats the gate-off rule for GateView changes, so setting GateView true while
			// GateState is false is undone.
			if (m_gateState.Value == false)
			{
				m_gateViewState.Value = false;
			}
		}
		#endregion
	} // class CDMA1XEVDOGateViewStateDepInfo
	#endregion
} // namespace
