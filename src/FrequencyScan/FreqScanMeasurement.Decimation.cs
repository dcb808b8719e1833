using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.GpsaTypes;
using BriroDor.Graph.DrawEngine;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using FS.Engine;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.SA.Graph.DrawEngine;
using Keysight.SA.Hooks;
using Keysight.SA.Physics;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using FSR = FS.Engine.FreqScanResult;
using Agilent.Physics;

namespace BriroDor.Measurements.FrequencyScan
{
	public partial class FreqScanMeasurement : MeasurementBase, IBWCC, IEMIMeasurement
	{
        ///****************************************************************************************
        private void Decimate(ArraySegmentEx<double> xPos, ArraySegmentEx<float> yPos, ArraySegmentEx<double> xMaxOutput, ArraySegmentEx<float> yMaxOutput, ArraySegmentEx<double> xMinMaxOutput, ArraySegmentEx<float> yMinMaxOutput, bool partial, int startIndex, int length, int currGroupIndex, out int breakGroupIndex, out int breakNextGroupStartIndex)
        {
            // If the first group already fails the partial check, the outputs stay at the inputs,
            // so the caller resumes from the same group and start index.
            breakGroupIndex = currGroupIndex;
            breakNextGroupStartIndex = startIndex;
            //Left & right pixel is exactly/must be at the edge of the groups.
            //All inner points are binded in the middle of each group.
            int groupStartIndex = startIndex;

            // Each group produces two output points, so DECIMATED_TRACE_POINT / 2 groups fill the
            // decimated trace. _decGroupLastIndex[i] holds the inclusive last source index of
            // group i.
            for (int i = currGroupIndex; i < FreqScanMeasurement.DECIMATED_TRACE_POINT / 2; i++)
            {
                // Group i covers source indices groupStartIndex up to groupEndIndex - 1. For
                // example, a start of 0 with _decGroupLastIndex[0] = 9 gives a group of 10 points.
                int groupEndIndex = _decGroupLastIndex[i] + 1;

                //Either Full group or Partial Group can be decimated
                //Once the calculated dec group is beyond the length, stop processing & break out.
                if (partial)
                {
                    // In partial mode a group is processed only if all its points lie within
                    // startIndex + length. Otherwise the current group and its start are returned
                    // so that a later call with more data can resume exactly there.
                    if (groupEndIndex > startIndex + length && groupEndIndex > startIndex + length)
                    {
                        breakNextGroupStartIndex = groupStartIndex;
                        breakGroupIndex = i;
                        return;
                    }
                }

                // The max, the runner-up max and the min are seeded from the first one or two
                // points of the group. This reads yPos[groupStartIndex + 1], so every group needs
                // at least two points.
                int tempYMaxIndex = groupStartIndex;
                float tempYMax = yPos[groupStartIndex];

                int tempYNextMaxIndex = groupStartIndex + 1;
                float tempYNextMax = yPos[groupStartIndex + 1];

                int tempYMinIndex = groupStartIndex;
                float tempYMin = yPos[groupStartIndex];

                // When a new max appears, the old max becomes the runner-up. A value that lies
                // between the runner-up and the max does not replace the runner-up. The runner-up
                // is therefore the previous record max, or the seed point, and not always the
                // second-largest value.
                for (int j = groupStartIndex + 1; j < groupEndIndex; j++)
                {
                    float value = yPos[j];
                    if (tempYMax < value)
                    {
                        tempYNextMax = tempYMax;
                        tempYNextMaxIndex = tempYMaxIndex;
                        tempYMax = value;
                        tempYMaxIndex = j;
                    }

                    if (tempYMin > value)
                    {
                        tempYMin = value;
                        tempYMinIndex = j;
                    }
                }

                // Each pair is written in source index order, earlier point first. This keeps x
                // ascending within the pair, so a line drawn through the decimated points never
                // runs backwards.
                if (tempYMinIndex < tempYMaxIndex)
                {
                    xMinMaxOutput[2 * i] = xPos[tempYMinIndex];
                    xMinMaxOutput[2 * i + 1] = xPos[tempYMaxIndex];

                    yMinMaxOutput[2 * i] = tempYMin;
                    yMinMaxOutput[2 * i + 1] = tempYMax;
                }
                else
                {
                    xMinMaxOutput[2 * i] = xPos[tempYMaxIndex];
                    xMinMaxOutput[2 * i + 1] = xPos[tempYMinIndex];

                    yMinMaxOutput[2 * i] = tempYMax;
                    yMinMaxOutput[2 * i + 1] = tempYMin;
                }

                // The max-trace pair is likewise written in index order. _maxDecIndex keeps the
                // source indices so that a decimated point can be traced back to its
                // full-resolution bucket.
                if (tempYNextMaxIndex < tempYMaxIndex)
                {
                    xMaxOutput[2 * i] = xPos[tempYNextMaxIndex];
                    xMaxOutput[2 * i + 1] = xPos[tempYMaxIndex];

                    yMaxOutput[2 * i] = tempYNextMax;
                    yMaxOutput[2 * i + 1] = tempYMax;

                    _maxDecIndex[2 * i] = tempYNextMaxIndex;
                    _maxDecIndex[2 * i + 1] = tempYMaxIndex;
                }
                else
                {
                    xMaxOutput[2 * i] = xPos[tempYMaxIndex];
                    xMaxOutput[2 * i + 1] = xPos[tempYNextMaxIndex];

                    yMaxOutput[2 * i] = tempYMax;
                    yMaxOutput[2 * i + 1] = tempYNextMax;

                    _maxDecIndex[2 * i] = tempYMaxIndex;
                    _maxDecIndex[2 * i + 1] = tempYNextMaxIndex;
                }

                // The next group starts right after this one ends. The break outputs are updated
                // after every finished group, so a later partial call resumes at the first group
                // not yet done.
                groupStartIndex = groupEndIndex;
                breakGroupIndex = i;
                breakNextGroupStartIndex = groupEndIndex;
            }
        }

        //internal attr helpers borrowed from 'vsameasurement.cs'
        void SetMeasUncal()
        {
            // The status bit is touched only when the cached flag changes, so repeated calls do
            // not issue repeated set or clear requests.
            if (!_measUncal)
            {
                _measUncal = true;
                _messageService.SetStatusBit(StatusQuestionableIntegrityUncal.MeasUncal);
            }
        }

        void ClearMeasUncal()
        {
            if (_measUncal)
            {
                _measUncal = false;
                _messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.MeasUncal);
            }
        }

        void SetSweepRateUnavailable()
        {
            if (!_sweepRateUnavailable)
            {
                _sweepRateUnavailable = true;
                _messageService.SetStatusBit(StatusQuestionableIntegrity.SweepRateUnavailable);
            }
        }

        void ClearSweepRateUnavailable()
        {
            if (_sweepRateUnavailable)
            {
                _sweepRateUnavailable = false;
                _messageService.ClearStatusBit(StatusQuestionableIntegrity.SweepRateUnavailable);
            }
        }

		/// <summary>
		/// The scan, final measurement or remeasure counts as running while any one of the three
		/// has not stopped.
		/// </summary>
		bool IsScanOrFinalMeasRunning()
		{
			if (!_isScanStopped.Value ||
				!_isFMStopped.Value ||
				!_isRemeasStopped.Value)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Configures the engine's analog demodulator from the current parameters. With
		/// demodulation off, only the demodulator is deactivated and, on T2, audio is muted. The
		/// other settings are left as they were.
		/// </summary>
		void SetupAnalogDemod()
		{

            if (_demodType.Value != DemodType.OFF)
			{
				//-------------------------setup by measurement_detector.cs
				AnalogDemodListen analogDemod = _freqScanEngine.AnalogDemod;

				analogDemod.Active = true;
				analogDemod.AudioEnable = true;

				// In Scan view, on T2 the monitor-spectrum engine receives its own audio, RBW and
				// de-emphasis settings. On other hardware, only the channel bandwidth is taken
				// from the demod RBW.
				if (_viewMode.Value == ViewMode.Scan)
				{
                    // Support for T1. The difference between the B298X and T1 is PM channel BW.
                    // The rbw gives the PM channel BW in T1 so we can use the same action for both.
                    if (_isT2Enabled)
                    {
                        // audio state
                        Deemphasis demodDeemphasis = (Deemphasis)_dataDictionary.SafeGet<IEnumParameter>("Deemphasis").Value;

                        _monSpecEngine.AD_AudioEnable = true;

                        // RBW
                        _monSpecEngine.AD_RBW3dB = base.DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").Value;

                        _monSpecEngine.AD_Continuous = true;
                        _monSpecEngine.AD_DeEmphasisEnable = ( demodDeemphasis != Deemphasis.Off );
                        _monSpecEngine.AD_DeEmphasis = PhysicsTypeRules.DeEmphasisToTime( demodDeemphasis );

                        _monSpecEngine.AD_DemodType = (DemodType)_demodType.Value;
                    }
                    else
                    {
                        // for AM/FM demodulation, RBW is modified to demod RBW
                        analogDemod.ChannelBandwidth = _rbwx.Value;
                    }
				}
				else
				{
                    {
                        // Outside Scan view, the channel bandwidth comes from the per-modulation
                        // parameter. For any other demod type, the bandwidth set earlier is left
                        // unchanged.
                        switch ((DemodType)_demodType.Value)
                        {
                            case DemodType.AM:

                                // only for DReal now...

                                analogDemod.ChannelBandwidth = (double)_dataDictionary.SafeGet<IFrequencyParameter>("AMChannelBW").Value;

                                break;

                            case DemodType.FM:

                                analogDemod.ChannelBandwidth = (double)_dataDictionary.SafeGet<IFrequencyParameter>("FMChannelBW").Value;

                                break;

                            case DemodType.PM:

                                analogDemod.ChannelBandwidth = (double)_dataDictionary.SafeGet<IFrequencyParameter>("PMChannelBW").Value;

                                break;
                        }
                    }

				}

				analogDemod.RbwShape = (RbwShape)_dataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape").Value;
				// Demodulation runs continuously only in Scan view. In other views it runs for
				// DemodTime.
				analogDemod.Continuous = _viewMode.Value == ViewMode.Scan ? true : false;

				Deemphasis demodDeemphasis2 = (Deemphasis)_dataDictionary.SafeGet<IEnumParameter>("Deemphasis").Value;

				analogDemod.DeEmphasisEnable = (demodDeemphasis2 != Deemphasis.Off);
				analogDemod.DeEmphasis = PhysicsTypeRules.DeEmphasisToTime(demodDeemphasis2);

				analogDemod.DemodTime = (double)_dataDictionary.SafeGet<ITimeParameter>("DemodTime").Value;
                analogDemod.DemodType = (DemodType)_demodType.Value;

				analogDemod.CenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            }
            else
            {
                _freqScanEngine.AnalogDemod.Active = false;

                // If the demodulation is off, we need to turn off the audio and let the DSP know we want CW.
                if ( _isT2Enabled )
                {
                    _monSpecEngine.AD_AudioEnable = false;
                }
            }
		}

		#region parallel/sequential detection

		/// <summary>
		/// Builds _mamDetectors, the ordered list of distinct active detectors, and sets
		/// _mamDetMap[j] to each detector slot's index in that list. Quasi Peak comes first, then
		/// the averaging detectors, then the rest, matching the order the result trace descriptions
		/// expect.
		/// </summary>
		void MapMAMDetectors()
		{
			//scan for unique MAM detectors
            System.Collections.Specialized.ListDictionary detHash = new ListDictionary();
			for (int i = 0; i < _mamDetType.Size; i++)
			{
				if (_mamDetType[i].Value != DetectorMAM.Off)
				{
					DetectorMAM val = _mamDetType[i].Value;
					// Keying by detector value removes duplicates. Two slots with the same
					// detector count once and later share one mapped index.
					detHash[val] = true;
				}
			}

			_numMamDetectors = detHash.Count;

            // Reorder Detectors in order of BuildTraceDescription in Freqscanresult.cs
            System.Collections.IDictionaryEnumerator detHashEnum = detHash.GetEnumerator();

            ListDictionary detHashNew = new ListDictionary();
            Boolean quasi = false;
            Boolean emiavg = false;
            Boolean rmsavg = false;
            Boolean peak = false;

            while (detHashEnum.MoveNext())
            {
                if ((DetectorMAM)detHashEnum.Key==DetectorMAM.Quasi)
                {
                    quasi = true;
                }
                if ((DetectorMAM)detHashEnum.Key==DetectorMAM.RmsAvg)
                {
                    rmsavg = true;
                }
                if ((DetectorMAM)detHashEnum.Key==DetectorMAM.EmiAvg)
                {
                    emiavg = true;
                }
                if ((DetectorMAM)detHashEnum.Key==DetectorMAM.Peak)
                {
                    peak = true;
                }
            }

            // With two detectors, one of them peak, and RBW = 75kHz, add RMS Avg as a third detector.
            if (_numMamDetectors == 2 && peak && (_mAMarker.GetMarkerFrequencyMAMRBWX(_mamFreq.Value)).Value == 75000d)
            {
                rmsavg = true;
                _numMamDetectors = _numMamDetectors + 1;
            }

            if (quasi)
            {
                detHashNew[DetectorMAM.Quasi] = true;

                // && binds tighter than ||, so this reads as (three detectors and rmsavg) or
                // emiavg. It is true whenever EMI Avg is present, whatever the detector count.
                if (_numMamDetectors == 3 && rmsavg || emiavg)
                {
                    if (rmsavg)
                    {
                        detHashNew[DetectorMAM.RmsAvg] = true;
                    }

                    if (emiavg)
                    {
                        detHashNew[DetectorMAM.EmiAvg] = true;
                    }
                }

                // The enumeration restarts because the first pass exhausted the enumerator. Keys
                // already added are not added again, since ListDictionary assignment overwrites an
                // existing key.
                detHashEnum = detHash.GetEnumerator();

                while (detHashEnum.MoveNext())
                {
                    if (_numMamDetectors == 3 && rmsavg || emiavg)
                    {
                        if ((DetectorMAM)detHashEnum.Key != DetectorMAM.Quasi && (DetectorMAM)detHashEnum.Key != DetectorMAM.EmiAvg && (DetectorMAM)detHashEnum.Key != DetectorMAM.RmsAvg)
                        {
                            DetectorMAM val = (DetectorMAM)detHashEnum.Key;
                            detHashNew[val] = true;
                        }
                    }
                    else if ((DetectorMAM)detHashEnum.Key != DetectorMAM.Quasi)
                    {
                        DetectorMAM val = (DetectorMAM)detHashEnum.Key;
                        detHashNew[val] = true;
                    }
                }

                System.Collections.IDictionaryEnumerator detHashNewEnum = detHashNew.GetEnumerator();
                int i = 0;

                // ListDictionary enumerates in insertion order, so the order of insertion above
                // sets the slot indices. Each user slot is then pointed at the index of its
                // detector.
                while (detHashNewEnum.MoveNext())
                {
                    DetectorMAM val = (DetectorMAM)detHashNewEnum.Key;
                    _mamDetectors[i] = val;

                    //assign the correct view
                    for (int j = 0; j < _mamDetType.Size; j++)
                    {
                        DetectorMAM actualdet = _mamDetType[j].Value;
                        if (actualdet == val)
                        {
                            _mamDetMap[j].Value = i;
                        }
                    }

                    i++;
                }
            }
            else
            {
                if (_numMamDetectors == 3 && rmsavg || emiavg)
                {
                    if (rmsavg)
                    {
                        detHashNew[DetectorMAM.RmsAvg] = true;
                    }

                    if (emiavg)
                    {
                        detHashNew[DetectorMAM.EmiAvg] = true;
                    }
                }

                // Without Quasi Peak the averaging detectors lead, followed by the remaining
                // detectors in the order first seen.
                System.Collections.IDictionaryEnumerator detHashNewEnum = detHash.GetEnumerator();

                while (detHashNewEnum.MoveNext())
                {

                    if (_numMamDetectors == 3 && rmsavg || emiavg)
                    {
                        if ((DetectorMAM)detHashNewEnum.Key != DetectorMAM.EmiAvg && (DetectorMAM)detHashNewEnum.Key != DetectorMAM.RmsAvg)
                        {
                            DetectorMAM val = (DetectorMAM)detHashNewEnum.Key;
                            detHashNew[val] = true;
                        }
                    }
                    else
                    {
                        DetectorMAM val = (DetectorMAM)detHashNewEnum.Key;
                        detHashNew[val] = true;
                    }
                }

                System.Collections.IDictionaryEnumerator detHashNewEnumWithAllDet = detHashNew.GetEnumerator();
                int i = 0;

                while (detHashNewEnumWithAllDet.MoveNext())
                {
                    DetectorMAM val = (DetectorMAM)detHashNewEnumWithAllDet.Key;
                    _mamDetectors[i] = val;

                    //assign the correct view
                    for (int j = 0; j < _mamDetType.Size; j++)
                    {
                        DetectorMAM actualdet = _mamDetType[j].Value;
                        if (actualdet == val)
                        {
                            _mamDetMap[j].Value = i;
                        }
                    }

                    i++;
                }
            }
		}

		#endregion
        #region LISN

        /// <summary>
        /// Copies the final-measurement phase selections into the LISN line array. CISPR16 always
        /// uses a grounded PE. Other LISN types take both PE choices from the user settings.
        /// </summary>
        private void MappingLISNParam()
        {
            _userPortLines[(int)LISNChannels.PhaseN] = _finalPhaseN.Value;
            _userPortLines[(int)LISNChannels.PhaseL1] = _finalPhaseL1.Value;
            _userPortLines[(int)LISNChannels.PhaseL2] = _finalPhaseL2.Value;
            _userPortLines[(int)LISNChannels.PhaseL3] = _finalPhaseL3.Value;

            if (_lisnType.Value == LISNType.CISPR16)
            {
                _lisnPEarths[(int)LisnPEarthTypeAll.PeGRO] = true;
                _lisnPEarths[(int)LisnPEarthTypeAll.PeFLO] = false;

            }
            else //ansi
            {
                _lisnPEarths[(int)LisnPEarthTypeAll.PeGRO] = _finalPeGro.Value;
                _lisnPEarths[(int)LisnPEarthTypeAll.PeFLO] = _finalPeFlo.Value;
            }
        }
        #endregion
		#region size of det data

		void PostDetectorAdvisoryMessage(double index, int det)
		{
			string preampState;

            if (_currMamPreampState.Value == true)
            {
                if (_currMamPreampBand.Value == PreampBand.Full)
                {
                    preampState = "Full";
                }
                else
                {
                    preampState = "Low";
                }
            }
            else
            {
                preampState = "Off";
            }

			// The longer message includes attenuation and preamp state. It is shown only in
			// auto-range mode when the index is a number.
			if (_currentMamAutoRange == true && !Double.IsNaN(index))
			{
                // det is zero-based, so it is shown as det + 1.
                _messageService.PostAdvisoryMsg("Measuring Det " + (det + 1) + " (" + GetDetectorLabel(_mamDetType[det]) + ")  with RBW=" + _mAMarker.GetMarkerFrequencyMAMRBW(_mamFreq.Value) + ", Atten=" + _currMamAtten.Value + " dB, Preamp=" + preampState);
			}
			else
			{
				_messageService.PostAdvisoryMsg("Measuring with detector " + (det + 1) + " (" + GetDetectorLabel(_mamDetType[det]) + ")  with RBW = " + _mAMarker.GetMarkerFrequencyMAMRBW(_mamFreq.Value));
			}
		}

		string GetDetectorLabel(IEnumParameter val)
		{
			string s;
			switch ((DetectorMAM)val.Value)
			{
                case DetectorMAM.Neg: 
                    s = "Neg Peak";
                    break;
                case DetectorMAM.Quasi:
				    s = "Quasi Peak";
				    break;
			    case DetectorMAM.EmiAvg:
				    s = "EMI Avg";
				    break;
			    case DetectorMAM.RmsAvg:
				    s = "RMS Avg";
				    break;
			    default: 
                    // Detectors without a listed label fall back to the parameter's own string
                    // form.
                    s = val.ToString();
                    break;
			}

			return s;
		}

		/// <summary>
		/// Writes the three detector readings and their corrections into the unsorted signal-list
		/// row at index. That row must already exist in every list.
		/// </summary>
		void UpdateMAMToSignalList(int index, bool IsLISNTurnedOn)
        {
            //passed to signal list
            IFrequencyParameter rbwAmplitudeCorrectionFrequency = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.MAMRbw);
            IEnumParameter rbwAmplitudeCorrectionType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MAMRbwType);
            IEnumParameterArray detId = _dataDictionary.SafeGet<IEnumParameterArray>("Signal List Det Type");
            IIntParameterArray signalListLISNLineType = _dataDictionary.SafeGet<IIntParameterArray>("Signal List Det LLine");
            SAListParameter<double> signalListFrequency = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Frequency");
            SAListParameter<string> signalListDetection1LISN = _dataDictionary.SafeGet<SAListParameter<string>>("Signal List Unsorted Det1 LISN");
            SAListParameter<string> signalListDetection2LISN = _dataDictionary.SafeGet<SAListParameter<string>>("Signal List Unsorted Det2 LISN");
            SAListParameter<string> signalListDetection3LISN = _dataDictionary.SafeGet<SAListParameter<string>>("Signal List Unsorted Det3 LISN");
            SAListParameter<double> signalListDetection1Value = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Unsorted Det1 Amptd");
            SAListParameter<double> signalListDetection2Value = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Unsorted Det2 Amptd");
            SAListParameter<double> signalListDetection3Value = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Unsorted Det3 Amptd");
            SAListParameter<double> signalListDetection1Delta = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Unsorted Det1 Delta");
            SAListParameter<double> signalListDetection2Delta = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Unsorted Det2 Delta");
            SAListParameter<double> signalListDetection3Delta = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Unsorted Det3 Delta");
            SAListParameter<double> signalListComposite = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List unsorted Composite Ampcor");
            SAListParameter<double> rbwAmplitudeCorrectionFrequencyList = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Unsorted RBW");
            SAListParameter<SignalListEMCStd> rbwAmplitudeCorrectionTypeList = _dataDictionary.SafeGet<SAListParameter<SignalListEMCStd>>("Signal List Unsorted RBW Type");
            SAListParameter<bool> signalList_AntUnit = _dataDictionary.SafeGet<SAListParameter<bool>>("Signal List Unsorted Det Amptd Use Antenna Unit");
            SAListParameter<int> traceList = _dataDictionary.SafeGet<SAListParameter<int>>("Signal List Unsorted Trace");

            for (int det = 0; det < 3; det++)
            {
                detId[det].Value = _mamDetType[det].Value;
                signalListLISNLineType[det].Value = (int)_mamDetLLine[det].Value;
            }

            // Signal number 1 skips the meter-to-list update.
            if (_signalNum != 1)
            {
                // Updates both the Signal List RBW Frequency arrays and the desense arrays
                _signalListDataHandler.DoMetersToList(_mamFreq.Value, true);
            }

            string phaseStr = (_lisnType.Value == LISNType.CISPR16) ?
                _mamPhase.Value.ToString() :
                _mamPhase.Value + "|" + _mamPE.Value;

            // -999 marks a detector with no reading. It is stored as NaN so that the list shows no
            // value.
            signalListDetection1Value.Value[index] = _mamDetValue[0].Value == -999d ? double.NaN : _mamDetValue[0].Value;
            signalListDetection1Delta.Value[index] = _mamDetDelta[0].Value == -999d ? double.NaN : _mamDetDelta[0].Value;
            signalListDetection1LISN.Value[index] = IsLISNTurnedOn ? phaseStr : "";

            signalListDetection2Value.Value[index] = _mamDetValue[1].Value == -999d ? double.NaN : _mamDetValue[1].Value;
            signalListDetection2Delta.Value[index] = _mamDetDelta[1].Value == -999d ? double.NaN : _mamDetDelta[1].Value;
            signalListDetection2LISN.Value[index] = IsLISNTurnedOn ? phaseStr : "";

            signalListDetection3Value.Value[index] = _mamDetValue[2].Value == -999d ? double.NaN : _mamDetValue[2].Value;
            signalListDetection3Delta.Value[index] = _mamDetDelta[2].Value == -999d ? double.NaN : _mamDetDelta[2].Value;
            signalListDetection3LISN.Value[index] = IsLISNTurnedOn ? phaseStr : "";

            signalList_AntUnit.Value[index] = EmiUtilities.IsAntennaUnit(_yAxisUnit);

            _freqScanEngine.AmpcorHandler.SetCenterFreqAll(signalListFrequency.Value[index]);
            // Setting the span to zero makes each correction table rebuild at this single
            // frequency, and only then is the composite correction read.
            _freqScanEngine.AmpcorHandler.SetSpanAll(0);

            for (int i = 0; i < _freqScanEngine.AmpcorHandler.Length; i++)
            {
                _freqScanEngine.AmpcorHandler[i].BuildFromXY();
            }

            signalListComposite.Value[index] = _freqScanEngine.AmpcorHandler.GetCorrectionValue(signalListFrequency.Value[index]);
            rbwAmplitudeCorrectionFrequencyList.Value[index] = rbwAmplitudeCorrectionFrequency.Value;
            rbwAmplitudeCorrectionTypeList.Value[index] = (SignalListEMCStd)rbwAmplitudeCorrectionType.Value;

            // Time and date are packed as decimal digits. For example, 14:05:09 becomes 140509 and
            // 2 Mar 2024 becomes 20240302. DateTime.Now is read on each use, so readings taken
            // across a second or midnight boundary can mix.
            _unsortedSignalListTime.Value[index] = DateTime.Now.TimeOfDay.Hours * 10000 +
                DateTime.Now.TimeOfDay.Minutes * 100 + DateTime.Now.TimeOfDay.Seconds;
            _unsortedSignalListDate.Value[index] = DateTime.Now.Date.Year * 10000 +
                DateTime.Now.Date.Month * 100 + DateTime.Now.Date.Day;

            if (!IsLISNTurnedOn) return;
            if (_signalNum != 1)
            {
                // With the LISN on, a later signal copies the previous row's trace, which requires
                // index ≥ 1.
                traceList.Value[index] = traceList.Value[index - 1];
            }
        }  


		#endregion
		#region desense

		/// <summary>
		///   <para>Checks to see if the bucket width is too large to insert a desense marker without a misplacement error</para>
		///
		/// <para>In order to determine if the mam marker can be inserted without a misplacement error, a number of
		/// factors must be considered.  If the marker frequency lies within a linear range, it is simply required 
		/// to currently have the desense marker frequency less than the bucket width.  However, if the marker frequency
		/// lies within a log range, the bucket width itself varies with frequency across that range.  Additionally, the 
		/// log scan percentage varies depending on the range of the defined log scan.</para>
		/// 
		/// <para>In order to determine if the desense marker can be inserted without error, this method will look to the
		/// next bucket, which when marker frequency is on a log range, is the closest to the marker frequency.  The result
		/// of the current bucket to next bucket frequency difference is compared with the RBW of the marker frequency.</para>
		///</summary>
		/// <returns>True if the log scan width is too large, otherwise False.</returns>
		bool IsBuckteWidthTooLarge()
		{
			//returns true if bucket width is too large to insert a de-sense marker
			double bucketWidth = 0;
			// If _mamFreq lies above every range stop, both widths remain 0 and the method returns
			// true.
			double rbwCheck = 0;

			for (int i = 0; i < _resultTraceHolder.RangeStopFreq.Length; i++)
			{
				// Picks the first range whose stop frequency lies above the marker. A marker
				// exactly at the final stop still belongs to the last range.
				if ((_mamFreq.Value < _resultTraceHolder.RangeStopFreq[i]) || (_mamFreq.Value == _resultTraceHolder.RangeStopFreq[i] && i == _resultTraceHolder.RangeStopFreq.Length - 1))
				{
					int index = FindBucketNumber(_mamFreq.Value);
					rbwCheck = _resultTraceHolder.RangeRBW[i];
					if (_resultTraceHolder.IsRangeInLogScan[i])
					{
						//for log scan, recalculate the xleft and xright for the current bucket
						if (index < 0) return true;
						bucketWidth = this._traceX.Value[index] * _resultTraceHolder.RangeLogPercentage[i] / 100;
					}
					else
					{
						bucketWidth = _resultTraceHolder.RangeStepSize[i];
					}
					break;
				}
			}

			return (bucketWidth >= rbwCheck) ? true : false;
		}

		/// <summary>
		/// Find the bucket, which contains a corresponding value within its domain.
		/// </summary>
		/// <param name="val">Corresponding value to search for within data domain.</param>
		/// <param name="startIndex">
		/// Starting index to begin the recursive search at within the data buckets based upon their x.
		/// A position where the searched data could be logically placed is returned in the case the value is not found.
		/// </param>
		/// <returns>The number of the bucket, which interains the value. If the value was not found, -1 to indicate misplacement error.</returns>
		public int FindBucketNumber(double val, int startIndex = 0)
		{
            // The lock on the trace array's SyncRoot guards against the array changing during the
            // search.
            lock (_traceX.Value.SyncRoot)
            {
                // first check for bounds
                if (this._traceX.Value.Length == 0) return -1;

                int n = this._traceX.Value.Length;
                // startIndex must be a valid index, because it is read before the bound checks.
                double lowerBoundVal = this._traceX.Value[startIndex];
                double upperBoundVal = this._traceX.Value[this._traceX.Value.Length - 1];

                if (n < 1 || double.IsNaN(val)) return -1;

                if (n == 1) //case N==1
                {
                    if ((val < upperBoundVal) && (val >= lowerBoundVal)) return 0;
                    return -1;
                }

                int topIndex = n - 1;
                int bottomIndex = 0;
                int returnIndex = 0;

                // The search narrows the span [startIndex, topIndex] until its ends are adjacent.
                // A value outside that span returns -1 unless the edge tolerance below accepts it.
                while ((topIndex - startIndex) > 1)
                {
                    int centerIndex = (startIndex + topIndex) / 2;

                    if (val < this._traceX.Value[startIndex] || val > this._traceX.Value[topIndex])
                    {
                        returnIndex = -1;
                        break;
                    }
                    else
                    {
                        if (val > _traceX.Value[centerIndex])
                        {
                            if (val == _traceX.Value[topIndex])
                            {
                                //Found exact top match
                                returnIndex = topIndex;
                                // Setting topIndex to bottomIndex (0) makes topIndex - startIndex
                                // differ from 1, so the nearest-neighbour step below cannot
                                // override an exact match.
                                topIndex = bottomIndex;
                                break;
                            }
                            else
                            {
                                // Search in upper half
                                startIndex = centerIndex;
                            }
                        }
                        else if (val < _traceX.Value[centerIndex])
                        {
                            if (val == _traceX.Value[startIndex])
                            {
                                //Found exact bottom match
                                returnIndex = startIndex;
                                topIndex = startIndex;
                                break;
                            }
                            else
                            {
                                // Search in lower half
                                topIndex = centerIndex;
                            }
                        }
                        else
                        {
                            // Change: returnIndex = bottomindex to returnindex = centerIndex, 
                            //because it is possible centerIndex is not equal to topIndex if N is even
                            //Found exact match
                            returnIndex = centerIndex;
                            topIndex = bottomIndex;
                            break;
                        }
                    }
                }

                // Once the span narrows to two adjacent buckets, the nearer one is chosen. On a
                // tie, the upper one wins.
                if (topIndex - startIndex == 1)
                {
                    returnIndex = Math.Abs(_traceX.Value[startIndex] - val) < Math.Abs(_traceX.Value[topIndex] - val) ? startIndex : topIndex;
                }

                if (returnIndex < 0)
                {
                    // Let's check now to see if we've made a tiny logging adjustment on the leftmost or rightmost bucket.  Exactly correct allowances may not exist.
                    // Calculate the xLeft for the left most bucket.  If the Y-Value is less than the x-Left of the left most, but the calculated xLeft for bucket 0 matches the
                    // bucket's actual x-Left, assign the left most bucket as the returnValue.
                    double linearWidth = _traceX.Value[1] - _traceX.Value[0];
                    // A value up to half a bucket width beyond either end is still given to the
                    // edge bucket. For example, with the first two x values at 100 and 110,
                    // anything from 95 up to 100 maps to bucket 0.
                    if (val < _traceX.Value[0] && val >= (_traceX.Value[0] - 0.5 * linearWidth))
                    {
                        returnIndex = 0;
                    }
                    else
                    {
                        // Check the last bucket for similarity...
                        linearWidth = _traceX.Value[n - 1] - _traceX.Value[n - 2];
                        if (val > _traceX.Value[n - 1] && val < (_traceX.Value[n - 1] + 0.5 * linearWidth))
                        {
                            returnIndex = n - 1;
                        }
                    }
                }

                return returnIndex;
            }
		}
		#endregion
	}
}
