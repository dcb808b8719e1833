using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using System;
using System.Linq;

namespace BriroDor.Measurements.FrequencyScan
{
	/// <summary>
	/// Reacts to changes in the "Trace Update" array, keeping trace state, visibility and detectors
	/// in step with it; AnalogOutDepInfo is listed as a supporter.
	/// </summary>
	public class TraceUpdateDepInfo : ParameterArrayDepInfo
	{
		public TraceUpdateDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameterArray>("Trace Update"), data, m_sups)
		{
			m_traceState = data[NameStrings.TraceStateArray] as IBooleanParameterArray;
			m_beenActive = data["TraceBeenActive"] as IBooleanParameterArray;
			m_dirtyMarker = data["DirtyMarker"] as IBooleanParameter;
			m_traceDisplay = data["Trace Display"] as IBooleanParameterArray;
			m_dirtyInactiveTrace = data["DirtyInactiveTrace"] as IIntParameter;
			m_analogOut = _data.SafeGet<IEnumParameter>("Analog Out");
			m_det = data.SafeGet<IEnumParameterArray<Detector>>("Detector");
		}

		private static Type[] m_sups = { typeof(AnalogOutDepInfo) };

		IBooleanParameterArray m_beenActive;
		IBooleanParameter m_dirtyMarker;
		IBooleanParameterArray m_traceDisplay;
		IIntParameter m_dirtyInactiveTrace;
		IEnumParameter m_analogOut;
		IBooleanParameterArray m_traceState;
		IEnumParameterArray<Detector> m_det;
		public override void Adjust()
		{
			// With analog out on, trace-state entries 1 and 2 are forced false; with it off they
			// are forced true. Index 0 is never touched here.
			if ((AnalogOutMode)m_analogOut.Value != AnalogOutMode.Off)
			{
				for (int i = 1; i < 3; i++)
				{
					m_traceState[i].Value = false;
				}
			}
			else
			{
				for (int i = 1; i < 3; i++)
				{
					m_traceState[i].Value = true;
				}
			}

			// even if 'DetectorCoupling.SetDirtyFlagOnAssignIfNeeded()' is false, we still need to adjust the detectors for FSC
			DetectorCoupling.ModifyEnableState(m_det, true, "");
			DetectorCoupling.CoupleTraceDetector(_data);
		}

		/// <summary>
		/// Called when an item in the ParameterArray changes state.  It will be called ever time an item
		/// becomes true, or changes from true to false.  It will not be called in the case that an item 
		/// changes from TRUE to TRUE, or FALSE to FALSE
		/// </summary>
		/// <param name="indexThatChanged"></param>
		public override void ElementFirstChanged(int indexThatChanged)
		{
			base.ElementFirstChanged(indexThatChanged);
			// Only called on a real transition, so current and previous values always differ here.
			bool curState = (bool)_externalObj[indexThatChanged].Value;
			bool prevState = (bool)_externalObj[indexThatChanged].PreviousValue;
			// Track if a trace has been active.
			if (curState == false && prevState == true)
			{
				m_beenActive[indexThatChanged].Value = true;
			}

			// If a trace that has been active before turns on again, dirty the measurement in case 
			// another trace wants to use the same hardware setup.
			if (curState)
			{
				if (m_beenActive[indexThatChanged].Value)
				{
					// The inactive-trace index is recorded only while no dirty marker is pending,
					// so an existing marker is not overwritten by this trace.
					if (m_dirtyMarker.Value == false)
					{
						m_dirtyInactiveTrace.Value = indexThatChanged;
					}
				}
                
				// make the currently selected Trace visible when changed
				// In addition, this is so traces with data to remain visible. 
				if (m_traceDisplay[indexThatChanged].Value == false)
				{
					m_traceDisplay[indexThatChanged].Value = true;
				}

				// even if 'DetectorCoupling.SetDirtyFlagOnAssignIfNeeded()' is false, we still need to adjust the detectors for FSC
				DetectorCoupling.ModifyEnableState(m_det, true, "");
				DetectorCoupling.CoupleTraceDetector(_data);
				// The EMC standard coupling is applied only to the trace that just turned on.
				DetectorCoupling.CoupleEmcStandard(_data, m_det, indexThatChanged);
			}
		}
	}
}
