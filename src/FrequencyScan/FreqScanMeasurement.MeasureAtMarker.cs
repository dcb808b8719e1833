using BriroDor.MAC;
using BriroDor.Types;
using Keysight.SA.Data;
using System;
using Agilent.Physics;

namespace BriroDor.Measurements.FrequencyScan
{
	public partial class FreqScanMeasurement
	{
		#region measure at marker

		/// <summary>
		/// Measures the marker frequency held in MAMFrequency with every active MAM detector.
		/// The results go to the MAM detector values only; no signal-list row is written.
		/// </summary>
		[Obsolete("Measure a signal-list row with DoMAMarker(int signalIndex).")]
		public void DoMAMarker(double index)
		{
			MeasureAtMarker(index);
		}

		/// <summary>
		/// Measures the signal of the unsorted signal list at signalIndex (zero-based), whose
		/// frequency MAMFrequency holds, and writes the readings into that row.
		/// </summary>
		public void DoMAMarker(int signalIndex)
		{
			MeasureAtMarker(signalIndex);
		}

		/// <summary>
		/// index is NaN for a marker measurement, else the zero-based signal-list row. The engine
		/// is set up through MAMarker, run once per detector (sequential) or once for all
		/// detectors (simultaneous), and OnMAMEngineCompleted releases _mamAutoReset with the
		/// folded result in _result or _simultaneousResult.
		/// </summary>
		private void MeasureAtMarker(double index)
		{
			double freq = _mamFreq.Value;
			_currentMamFreq = freq;
			_signalNum = Double.IsNaN(index) ? 0 : (int)index + 1;

			double atten = _mAMarker.GetMarkerAtten(freq).Value;
			bool preampState = _mAMarker.GetMarkerPreampState(freq).Value;
			PreampBand preampBand = (PreampBand)_mAMarker.GetMarkerPreampBand(freq).Value;
			_currentMamAutoRange = _mAMarker.GetMarkerAutorange(freq).Value;
			_currentMamAutoPreamp = _mAMarker.GetMarkerAutoPreamp(freq).Value;
			ITimeParameterArray dwell = _dataDictionary.SafeGet<ITimeParameterArray>("MAMDetDwell");

			MapMAMDetectors();

			// SetupAllParameter takes one dwell time for all detectors, so the detectors are
			// measured together only when every active slot dwells equally long.
			int firstActive = -1;
			bool sameDwell = true;
			for (int j = 0; j < _mamDetType.Size; j++)
			{
				if (_mamDetType[j].Value == DetectorMAM.Off)
				{
					continue;
				}
				if (firstActive < 0)
				{
					firstActive = j;
				}
				else if (dwell[j].Value != dwell[firstActive].Value)
				{
					sameDwell = false;
				}
			}
			_isSimultanuous = _numMamDetectors > 1 && sameDwell;

			for (int j = 0; j < _mamDetType.Size; j++)
			{
				_mamDetValue[j].Value = -999d;
				_mamDetDelta[j].Value = -999d;
			}

			if (firstActive >= 0)
			{
				if (_isSimultanuous)
				{
					PostDetectorAdvisoryMessage(index, firstActive);
					_mAMarker.SetupAllParameter(freq, atten, preampState, preampBand, dwell[firstActive].Value, _numMamDetectors);
					RunMAMEngine();
					for (int j = 0; j < _mamDetType.Size; j++)
					{
						if (_mamDetType[j].Value != DetectorMAM.Off)
						{
							_mamDetValue[j].Value = _simultaneousResult[_mamDetMap[j].Value];
						}
					}
				}
				else
				{
					for (int j = 0; j < _mamDetType.Size; j++)
					{
						if (_mamDetType[j].Value == DetectorMAM.Off)
						{
							continue;
						}
						_currentMamDetIndex = j;
						PostDetectorAdvisoryMessage(index, j);
						_mAMarker.SetupParameter(freq, j, atten, preampState, preampBand, dwell[j].Value);
						RunMAMEngine();
						_mamDetValue[j].Value = _result;
					}
				}
			}

			// The delta is taken against the limit line chosen for each detector, as the signal
			// list does; a detector with no reading or no limit line on keeps -999.
			for (int j = 0; j < _mamDetType.Size; j++)
			{
				int limit = _mamDetLLine[j].Value - 1;
				if (_mamDetValue[j].Value != -999d && LimitHandler[limit].On)
				{
					_mamDetDelta[j].Value = _signalListDataHandler.GetDetLimitDelta(freq, _mamDetValue[j].Value, limit);
				}
			}

			if (!Double.IsNaN(index))
			{
				UpdateMAMToSignalList((int)index, _lisnLicense && _lisnType.Value != LISNType.Off && _lisnType.Value != LISNType.None);
			}
		}

		/// <summary>
		/// Runs the MAM engine once as set up by MAMarker and waits for OnMAMEngineCompleted.
		/// </summary>
		private void RunMAMEngine()
		{
			_mamObservedAdcOverload = false;
			_prevNumValidPoints = 0;
			_mamAutoReset.Reset();
			_setupAssistantMAM.Run();
			_mamEngine.Setup();
			_mamEngine.Execute();
			_mamAutoReset.WaitOne();
		}

		#endregion
	}
}
