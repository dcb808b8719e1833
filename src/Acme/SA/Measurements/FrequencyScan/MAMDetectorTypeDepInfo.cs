/*
 * Keeps the three "Signal List Det Type" entries equal to the "MAMDetector" array. For each entry
 * it also resets the dwell time and its minimum from the detector type and the RBW of the enabled
 * ranges. ElementFirstChanged handles one index and clears that entry's stored detector value;
 * when CoupleMeasureToMetersDetectors is on, it also runs the DetectorCoupling steps. Adjust
 * repeats the copy and dwell rules for indices 0 to 2 without the coupling step. Any dwell raised
 * to its minimum posts a settings-conflict error.
 */
using System;
using System.Collections.Generic;

using Common.DR;
using Common.Debug;

using Acme.SA.Application;
using Keysight.SA.Data;
using Acme.SA.Types;
using Acme.SA.Names;
using Acme.SA.InstInterfaces;
using Acme.SA.Vsa;
using Keysight.Ccl.Api;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using NameStrings = BriroDor.Measurements.FrequencyScan.NameStrings;
using FreqScanMeasurement = BriroDor.Measurements.FrequencyScan.FreqScanMeasurement;

namespace Acme.SA.Measurements.FrequencyScan
{
	public class MAMDetectorTypeDepInfo : ParameterArrayDepInfo
	{
		/// <summary>
		/// These superior dependency types are handed to the base class constructor.
		/// </summary>
		static Type[] m_sups = new Type[] { typeof(PresetEventDepInfo),
            typeof(DetectorDepInfo), 
            typeof(MeterDetectorDepInfo), 
            typeof(MeterStateDepInfo) };

		private IEnumParameterArray<DetectorMAM> m_signalListDetType;
		private IEnumParameterArray<DetectorMAM> m_mamDetType;

		/// <summary>
		/// Dwell for each MAM entry; every branch below writes both its Value and its MinValue.
		/// </summary>
		private ITimeParameterArray m_mamDwell;

		/// <summary>
		/// Indices 0 to 9 are read, and only ranges whose state is true feed the RBW selection.
		/// </summary>
		private IFrequencyParameterArray m_rangeRBW;
		private IBooleanParameterArray m_rangeState;

		/// <summary>
		/// Fetched once in the constructor and used by ShowMinDwellTimeClippedError.
		/// </summary>
		private IMessageService m_messageService;
		private ISAResourceManager m_resources;

		private IBooleanParameter _coupleMeasToMeterDet;
		private IEnumParameterArray<Detector> _bargraphDetArray;

		private FreqScanMeasurement _fscMeasurement;


		/// <summary>
		/// The casts of info to DataDictionary and of meas to FreqScanMeasurement throw
		/// InvalidCastException for other implementations.
		/// </summary>
		public MAMDetectorTypeDepInfo(IDataDictionary info, IMeasurement meas) : base((IParameterArray)info["MAMDetector"], m_sups)
		{
			_data = (DataDictionary)info;

			m_signalListDetType = info.SafeGet<IEnumParameterArray<DetectorMAM>>("Signal List Det Type");
			m_mamDetType = info.SafeGet<IEnumParameterArray<DetectorMAM>>("MAMDetector");

			_coupleMeasToMeterDet = info.SafeGet<IBooleanParameter>(
				"CoupleMeasureToMetersDetectors");

			// This entry is read through _data, so it must come after _data is assigned above.
			_bargraphDetArray = _data.SafeGet<IEnumParameterArray<Detector>>(BriroDor.Names.BargraphDetector);


			m_mamDwell = info.SafeGet<ITimeParameterArray>("MAMDetDwell");

			m_rangeRBW = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW);
			m_rangeState = info.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);

			_fscMeasurement = (FreqScanMeasurement)meas;

			ConnectDataTouchedEvent();

			ISAResourceManagerFactory resFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			m_resources = resFactory.GetResourceManager("EMIReceiver");

			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		public override void ElementFirstChanged(int indexThatChanged)
		{
			m_signalListDetType[indexThatChanged].Value = m_mamDetType[indexThatChanged].Value;
			// The handler receives indexThatChanged + 1, so array entry 0 maps to detector 1; here
			// the value is cleared on every call.
			_fscMeasurement.SignalListDataHandler.ClearDetectorValue(indexThatChanged + 1);
			// Detector kinds are matched by comparing their enum names as strings.
			if (m_mamDetType[indexThatChanged].Value.ToString() == "QuasiPeak")
			{
				// For QuasiPeak, the dwell becomes 1 and its minimum 0.0005.
				m_mamDwell[indexThatChanged].Value = 1;
				if (m_mamDwell[indexThatChanged].Value < 0.0005)
				{
					m_mamDwell[indexThatChanged].Value = 0.0005;
					ShowMinDwellTimeClippedError();
				}
				m_mamDwell[indexThatChanged].MinValue = 0.0005;
			}
			else if (m_mamDetType[indexThatChanged].Value.ToString() == "EmiAverage" || m_mamDetType[indexThatChanged].Value.ToString() == "RmsAverage")
			{
				// For EmiAverage and RmsAverage, the dwell becomes 1 and its minimum 0.0001.
				m_mamDwell[indexThatChanged].Value = 1;
				if (m_mamDwell[indexThatChanged].Value < 0.0001)
				{
					m_mamDwell[indexThatChanged].Value = 0.0001;
					ShowMinDwellTimeClippedError();
				}
				m_mamDwell[indexThatChanged].MinValue = 0.0001;
			}
			else
			{
				// For every other detector, the dwell becomes 0.2 and its minimum depends on the
				// RBW found below.
				m_mamDwell[indexThatChanged].Value = 0.2;

				// Starts at -999 and keeps the largest RBW among enabled ranges. For example,
				// enabled RBWs of 9000 and 120000 give 120000, which takes the last branch and a
				// 0.00005 minimum. With no range enabled the value stays -999, takes the first
				// branch and gets a 0.01 minimum.
				double minRBW = -999;
				for (int i = 0; i < 10; i++)
				{
					if (m_rangeState[i].Value == true)
					{
						if (minRBW < m_rangeRBW[i].Value)
							minRBW = m_rangeRBW[i].Value;
					}
				}
				// The minimum by RBW is 0.01 up to 10, 0.001 below 200, 0.0001 below 100000, and
				// 0.00005 otherwise.
				if (minRBW <= 10)
				{
					if (m_mamDwell[indexThatChanged].Value < 0.01)
					{
						m_mamDwell[indexThatChanged].Value = 0.01;
						ShowMinDwellTimeClippedError();
					}
					m_mamDwell[indexThatChanged].MinValue = 0.01;
				}
				else if (minRBW < 100)
				{
					if (m_mamDwell[indexThatChanged].Value < 0.001)
					{
						m_mamDwell[indexThatChanged].Value = 0.001;
						ShowMinDwellTimeClippedError();
					}
					m_mamDwell[indexThatChanged].MinValue = 0.001;
				}
				else if (minRBW < 200)
				{
					if (m_mamDwell[indexThatChanged].Value < 0.001)
					{
						m_mamDwell[indexThatChanged].Value = 0.001;
						ShowMinDwellTimeClippedError();
					}
					m_mamDwell[indexThatChanged].MinValue = 0.001;
				}
				else if (minRBW < 1000)
				{
					if (m_mamDwell[indexThatChanged].Value < 0.0001)
					{
						m_mamDwell[indexThatChanged].Value = 0.0001;
						ShowMinDwellTimeClippedError();
					}
					m_mamDwell[indexThatChanged].MinValue = 0.0001;
				}
				else if (minRBW < 100000)
				{
					if (m_mamDwell[indexThatChanged].Value < 0.0001)
					{
						m_mamDwell[indexThatChanged].Value = 0.0001;
						ShowMinDwellTimeClippedError();
					}
					m_mamDwell[indexThatChanged].MinValue = 0.0001;
				}
				else //if >= 100 kHz
				{
					if (m_mamDwell[indexThatChanged].Value < 0.00005)
					{
						m_mamDwell[indexThatChanged].Value = 0.00005;
						ShowMinDwellTimeClippedError();
					}
					m_mamDwell[indexThatChanged].MinValue = 0.00005;
				}
			}

			// The coupling calls run in this fixed order and only from ElementFirstChanged; the
			// changed index goes to the first and fourth calls.
			if (_coupleMeasToMeterDet.Value)
			{
				DetectorCoupling.ChangeMetersToMeasureDetectors(_data, indexThatChanged);
				DetectorCoupling.ModifyEnableState(_bargraphDetArray, true, "");
				DetectorCoupling.CoupleMeterDetector(_data);
				DetectorCoupling.CoupleEmcStandard(_data, _bargraphDetArray, indexThatChanged);
				DetectorCoupling.CoupleMeasureDetector(_data);
			}
		}

		/// <summary>
		/// Posts an error with ScpiStatusNumber.settings_conflict and the
		/// EMIReceiver.DwellTimeClipped text.
		/// </summary>
		private void ShowMinDwellTimeClippedError()
		{
			m_messageService.PostErrorMsg(ScpiStatusNumber.settings_conflict,
				m_resources.GetMessage("EMIReceiver.DwellTimeClipped"));
		}

		/// <summary>
		/// Walks indices 0 to 2 and applies the same dwell rules as ElementFirstChanged to each
		/// one, so every entry's dwell is reset on each call, not only the changed ones.
		/// </summary>
		public override void Adjust()
		{
			for (int index = 0; index < 3; index++)
			{
				if (m_signalListDetType[index].Value != m_mamDetType[index].Value)
				{
					// Unlike ElementFirstChanged, this clears the stored detector value only when
					// the copy actually changes the entry.
					m_signalListDetType[index].Value = m_mamDetType[index].Value;
					_fscMeasurement.SignalListDataHandler.ClearDetectorValue(index + 1);
				}

				if (m_mamDetType[index].Value.ToString() == "QuasiPeak")
				{
					m_mamDwell[index].Value = 1;
					if (m_mamDwell[index].Value < 0.0005)
					{
						m_mamDwell[index].Value = 0.0005;
						ShowMinDwellTimeClippedError();
					}
					m_mamDwell[index].MinValue = 0.0005;
				}
				else if (m_mamDetType[index].Value.ToString() == "EmiAverage" || m_mamDetType[index].Value.ToString() == "RmsAverage")
				{
					m_mamDwell[index].Value = 1;
					if (m_mamDwell[index].Value < 0.0001)
					{
						m_mamDwell[index].Value = 0.0001;
						ShowMinDwellTimeClippedError();
					}
					m_mamDwell[index].MinValue = 0.0001;
				}
				else
				{
					m_mamDwell[index].Value = 0.2;

					double minRBW = -999;
					for (int i = 0; i < 10; i++)
					{
						if (m_rangeState[i].Value == true)
						{
							if (minRBW < m_rangeRBW[i].Value)
								minRBW = m_rangeRBW[i].Value;
						}
					}
					if (minRBW <= 10)
					{
						if (m_mamDwell[index].Value < 0.01)
						{
							m_mamDwell[index].Value = 0.01;
							ShowMinDwellTimeClippedError();
						}
						m_mamDwell[index].MinValue = 0.01;
					}
					else if (minRBW < 100)
					{
						if (m_mamDwell[index].Value < 0.001)
						{
							m_mamDwell[index].Value = 0.001;
							ShowMinDwellTimeClippedError();
						}
						m_mamDwell[index].MinValue = 0.001;
					}
					else if (minRBW < 200)
					{
						if (m_mamDwell[index].Value < 0.001)
						{
							m_mamDwell[index].Value = 0.001;
							ShowMinDwellTimeClippedError();
						}
						m_mamDwell[index].MinValue = 0.001;
					}
					else if (minRBW < 1000)
					{
						if (m_mamDwell[index].Value < 0.0001)
						{
							m_mamDwell[index].Value = 0.0001;
							ShowMinDwellTimeClippedError();
						}
						m_mamDwell[index].MinValue = 0.0001;
					}
					else if (minRBW < 100000)
					{
						if (m_mamDwell[index].Value < 0.0001)
						{
							m_mamDwell[index].Value = 0.0001;
							ShowMinDwellTimeClippedError();
						}
						m_mamDwell[index].MinValue = 0.0001;
					}
					else //if >= 100 kHz
					{
						if (m_mamDwell[index].Value < 0.00005)
						{
							m_mamDwell[index].Value = 0.00005;
							ShowMinDwellTimeClippedError();
						}
						m_mamDwell[index].MinValue = 0.00005;
					}
				}
			}
		}
	}
}
