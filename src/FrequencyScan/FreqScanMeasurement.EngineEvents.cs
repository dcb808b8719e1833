/*
 * Turns events from the swept scan engine, the MAM engine and the MAC into meter readings, trace
 * updates and range changes for the frequency scan measurement. In Meters view, OnNewDataReady
 * reads the swept result and drives an autorange loop: it lowers attenuation, or picks a preamp
 * band, when readings sit well below a learned peak. OnMacOverload works the other way, raising
 * attenuation or dropping the preamp, and both handlers share the peak, counter and overload
 * fields. The MAM handlers fold each newly valid point into a running min or max per detector; on
 * completion they publish the result and release a waiter through _mamAutoReset.
 */
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
namespace BriroDor.Measurements.FrequencyScan
{
    using System;
    using System.Windows.Forms;
    using System.Linq;
    using Agilent.Common.MemoryManager;
    using BriroDor.Application;
    using BriroDor.BackusDsp;
    using BriroDor.Common;
    using BriroDor.Dsp;
    using BriroDor.Graph;
    using BriroDor.GPSA;
    using BriroDor.InstConfInterfaces;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using BriroDor.Physics;
    using BriroDor.PlatformDatabase;
    using BriroDor.Serialize;
    using BriroDor.Types;
    using Agilent.TMFramework.DataAnalysis;
    using Agilent.TMFramework.InstrumentIO;
    using Keysight.SA.Data;
    using Keysight.SA.InstConfInterfaces;
    using Keysight.SA.Hooks;


    public partial class FreqScanMeasurement : MeasurementBase, IBWCC, IEMIMeasurement
    {
        public static readonly int DEFAULT_POINT = 16167;   // BW is affected by the point number
        public static readonly int TRACE_NUM = 3;
        public static readonly int DETECTOR_NUM = 3;
        public static readonly int BARGRAPH_NUM = 3;
        public static readonly int MARKER_NUM = 12;
        public static readonly int MAX_ZOOM_NUM = 6;
        public static readonly int MAX_TRACE_POINT = 4000001;
        public static readonly int OPTIMUM_BUCKET_SIZE = 200001;
        public static readonly int DECIMATED_TRACE_POINT = 10000;

        public static DataContainerType TraceDataContainerType = DataContainerType.FreqScanTraceDataContainer;
        public static DataContainerType AmptdCorrDataContainerType = DataContainerType.FreqScanAmptdCorrContainer;
        public static DataContainerType LimitsDataContainerType = DataContainerType.FreqScanLimitsDataContainer;
        public static DataContainerType SignalListDataContainerType = DataContainerType.FreqScanSignalListContainer;
        public static DataContainerType ScanTableDataContainerType = DataContainerType.FreqScanScanTableDataContainer;
        public static DataContainerType MeasResultHtmlDataContainerType = DataContainerType.MeasResultHtmlDataContainer;
        public static DataContainerType MeasResultPdfDataContainerType = DataContainerType.MeasResultPdfDataContainer;
        public static DataContainerType LogoImageDataContainerType = DataContainerType.LogoImageDataContainer;
        public static DataContainerType AmptdCorrGroupDataContainerType = DataContainerType.FreqScanAmptdCorrGroupDataContainer;

        /// <summary>
        /// Handles new swept-engine data. In Meters view it evaluates the meter reading and
        /// autoranges; in the other views it pushes status bits and the partial trace to the
        /// display and raises ResultsChanged.
        /// </summary>
        private void OnNewDataReady(Object sender, EventArgs e)
        {
            // While autorange mode is active the data is ignored entirely, so neither meters nor
            // traces update until it is switched off.
            if (_autorangeMode != AutorangeMode.AutorangeOff)
            {
                return;
            }
            // Everything below reads and writes fields shared with the overload and MAM handlers,
            // so it runs under SyncRoot.
            lock (SyncRoot)
            {
                if ((BriroDor.Types.ViewMode)_viewMode.Value == BriroDor.Types.ViewMode.Meters)
                {
                    if (!_isT2Enabled)
                    {
                        // The first data event after _firstTimeMeters is set only triggers a
                        // restart and is discarded; clearing the flag lets later events be
                        // evaluated.
                        if (_firstTimeMeters)
                        {
                            base.AbortAndRestart(false);
                            _firstTimeMeters = false;
                            return;
                        }
                        ArraySegmentEx<float>[] data = _freqScanEngine.ResultTrace;
                        // -999 marks "no reading". It stays so when the measurement time exceeds 1
                        // and the acquisition is settled, and then every autorange branch below is
                        // skipped because each one checks for -999.
                        double resultValue = -999;
                        // Whenever rbw or swtime is changed, Restart the engine prior to getting the result.
                        if (_measTime.Value <= 1 || _isUnsettlingAcq)
                        {
                            // Restarts at most once until _isPhysicsCfMatchUi is cleared
                            // elsewhere, and not while _isProcessingRPG is set; _isProcessingRPG
                            // itself is cleared near the end of this block.
                            if (!_isProcessingRPG && !_isPhysicsCfMatchUi)
                            {
                                base.AbortAndRestart();
                                _isPhysicsCfMatchUi = true;
                            }
                            GetMeterResultFromSweptEngine(data, ref resultValue);
                            // Keeps one less than the engine's valid point count as the last
                            // consumed bucket index.
                            _prevNumValidBucket = _freqScanEngine.NumValidPoints - 1;
                            // With fixed range and a continuous bargraph, the meter wait is
                            // released as soon as a reading exists.
                            if (!_meterAutoRange.Value && _bargraphCont.Value)
                            {
                                _meterWaitMeasExit.Set();
                            }
                        }
                        // Down-ranging is skipped while an overload flagged by OnMacOverload is
                        // pending, and _attenCounter restarts the escalation sequence used there.
                        if (!_isMeterOverload)
                        {
                            _attenCounter = 0;
                            if (_meterAutoRange.Value)
                            {
                                // Attenuation floor: 10 when the minimum-attenuation setting is
                                // on, otherwise 0.
                                double minAtten = _meterMinAtten.Value ? 10 : 0;
                                // we will determine the value of autoupPeak from multiple measurements
                                if (resultValue != -999 && _autorangeUpPeakCounter < _autorangeUpPeakWaitRound)    // The peak reference level to avoid the low peak value from false overload
                                {
                                    _autorangeUpPeak = Math.Max(_autorangeUpPeak, resultValue);
                                    _autorangeUpPeakCounter++;
                                }
                                else if (resultValue != -999 && resultValue < _autorangeUpPeak - 15 && _atten.Value > minAtten) //autoatten
                                {
                                    // The counter starts at 0, so with _overloadWaitRound = 3 the
                                    // first two qualifying readings only count (0→1→2) and the
                                    // third one acts.
                                    if (_noOverloadCounter >= _overloadWaitRound - 1)
                                    {    // 1 Since started with 0, do another -1 to get the right _autorangeUpPeakWaitRound.
                                         // User can adjust the variation to avoid the rapid changes.
                                        if (_atten.Value - 10 < minAtten)
                                        {
                                            _atten.Value = minAtten;
                                        }
                                        else
                                        {
                                            _atten.Value = _atten.Value - 10;
                                        }
                                        _emiDetInitialSettlingMode = false;
                                        _resetNoOverCounter = true;
                                        // In continuous bargraph mode the new setting is picked up
                                        // without a restart; otherwise the acquisition is
                                        // restarted so the next reading reflects it.
                                        if (!_bargraphCont.Value)
                                        {
                                            AbortAndRestart();
                                        }
                                    }
                                    else
                                    {
                                        _noOverloadCounter++;

                                        if (!_bargraphCont.Value)
                                        {
                                            // The counter is kept (not reset) because this restart
                                            // is still part of the same waiting sequence.
                                            _resetNoOverCounter = false;
                                            AbortAndRestart();
                                        }
                                    }
                                }
                                else if (resultValue != -999 && resultValue < (_autorangeUpPeak - 25) && _meterAutoPreamp.Value && _atten.Value == minAtten && !_preampState.Value)
                                {
                                    if (_noOverloadCounter >= _overloadWaitRound - 1)
                                    {    // 1 Since started with 0, do another -1 to get the right _autorangeUpPeakWaitRound.
                                        // The preamp band is chosen from the current center
                                        // frequency rather than switched on directly.
                                        _preampBand.Value = GetAutoPreamp(_centFreq.Value);
                                        _emiDetInitialSettlingMode = false;
                                        _resetNoOverCounter = true;
                                        if (!_bargraphCont.Value)
                                        {
                                            AbortAndRestart();
                                        }
                                    }
                                    else
                                    {
                                        _noOverloadCounter++;

                                        if (!_bargraphCont.Value)
                                        {
                                            _resetNoOverCounter = false;
                                            AbortAndRestart();
                                        }
                                    }
                                }
                                else
                                {
                                    // Forcefully update displays during texts roll
                                    if (_bargraphCont.Value)
                                    {
                                        _meterWaitMeasExit.Set();
                                    }
                                }
                            }
                        }
                        // Runs for every meter event that reached this point, whether or not a
                        // reading was taken.
                        _meterDirtyMkr.Value = false; 
                        _isProcessingRPG = false;
                        EmiUtilities.ProcessStatusBits(_freqScanEngine.StatusBits, _statusBitsManager);
                    }
                    return;
                }

                // Outside Meters view, trace updates are skipped while the meter is running or an
                // immediate pause is in effect.
                if (!_isMeterRunning)
                {
                    if (_isImmPaused)
                    {
                        return;
                    }

                    SetScanStatusBits(_freqScanEngine.StatusBits);

                    _mamMarkerStateFactory.CheckMarkerFullZoom();
                    // The marker full-zoom check comes before the partial trace update, and
                    // ResultsUpdated is set before the event is raised so listeners see the new
                    // flag.
                    UpdateDataTracePartial(true);

                    ResultsUpdated = true;
                    EventHelper.SafeInvokeEvent(ResultsChanged, this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Handles partial MAM data. It folds only the points that became valid since the last call
        /// into _finalResult, taking the minimum for VpkMinHold and the maximum for every other
        /// mode. _finalResult must be seeded before the sweep, because the fold keeps any earlier
        /// value that no point beats.
        /// </summary>
        private void OnMAMEngineNewData(Object sender, Object obj)
        {
            if (_isSimultanuous)
            {
                // For sweeps of 0.1 or less nothing is folded here and _prevNumValidPoints stays
                // put, so OnMAMEngineCompleted processes all points at once.
                if (_mamEngine.SweepTime > 0.1) // If initial sweep time is >0.1, we use Obs Ready
                {
                    for (int i = _prevNumValidPoints; i < _mamEngine.NumValidPoints; i++)
                    {
                        if (_mamEngine.DetectorMode == PhysicsEnums.DetectorMode.VpkMinHold)
                        {
                            // Running-minimum example: with a current value of -30 and a point of
                            // -45, the result becomes -45; a point of -10 leaves -30.
                            _finalResult[0] = _finalResult[0] > _mamEngine.Data[i] ? _mamEngine.Data[i] : _finalResult[0];
                        }
                        else
                        {
                            _finalResult[0] = _finalResult[0] < _mamEngine.Data[i] ? _mamEngine.Data[i] : _finalResult[0];
                        }
                    }
                    // Detectors two and three are folded only in simultaneous mode, and only when
                    // that many MAM detectors are configured.
                    if (_numMamDetectors > 1)
                    {
                        for (int i = _prevNumValidPoints; i < _mamEngine.NumValidPoints; i++)
                        {
                            if (_mamEngine.Detector2Mode == PhysicsEnums.DetectorMode.VpkMinHold)
                            {
                                _finalResult[1] = _finalResult[1] > _mamEngine.Data2[i] ? _mamEngine.Data2[i] : _finalResult[1];
                            }
                            else
                            {
                                _finalResult[1] = _finalResult[1] < _mamEngine.Data2[i] ? _mamEngine.Data2[i] : _finalResult[1];
                            }
                        }
                    }
                    if (_numMamDetectors > 2)
                    {
                        for (int i = _prevNumValidPoints; i < _mamEngine.NumValidPoints; i++)
                        {
                            if (_mamEngine.Detector3Mode == PhysicsEnums.DetectorMode.VpkMinHold)
                            {
                                _finalResult[2] = _finalResult[2] > _mamEngine.Data3[i] ? _mamEngine.Data3[i] : _finalResult[2];
                            }
                            else
                            {
                                _finalResult[2] = _finalResult[2] < _mamEngine.Data3[i] ? _mamEngine.Data3[i] : _finalResult[2];
                            }
                        }
                    }


                    // Advanced only after every detector loop, so all detectors cover the same
                    // index span [_prevNumValidPoints, NumValidPoints).
                    _prevNumValidPoints = _mamEngine.NumValidPoints;
                }
            }
            else
            {
                // Non-simultaneous mode tracks only the first detector.
                if (_mamEngine.SweepTime > 0.1) // If initial sweep time is >0.1, we use Obs Ready
                {
                    for (int i = _prevNumValidPoints; i < _mamEngine.NumValidPoints; i++)
                    {
                        if (_mamEngine.DetectorMode == PhysicsEnums.DetectorMode.VpkMinHold)
                        {
                            _finalResult[0] = _finalResult[0] > _mamEngine.Data[i] ? _mamEngine.Data[i] : _finalResult[0];
                        }
                        else
                        {
                            _finalResult[0] = _finalResult[0] < _mamEngine.Data[i] ? _mamEngine.Data[i] : _finalResult[0];
                        }
                    }

                    _prevNumValidPoints = _mamEngine.NumValidPoints;
                }
            }
        }

        /// <summary>
        /// Handles MAM completion. It folds the remaining points, converts to per-MHz when that is
        /// enabled and publishes either the per-detector results (simultaneous) or the single
        /// _result. It then resets the index and signals _mamAutoReset.
        /// </summary>
        private void OnMAMEngineCompleted(Object sender, Object obj)
        {
            if (_isSimultanuous)
            {

                for (int i = _prevNumValidPoints; i < _mamEngine.NumValidPoints; i++)
                {
                    if (_mamEngine.DetectorMode == PhysicsEnums.DetectorMode.VpkMinHold)
                    {
                        _finalResult[0] = _finalResult[0] > _mamEngine.Data[i] ? _mamEngine.Data[i] : _finalResult[0];
                    }
                    else
                    {
                        _finalResult[0] = _finalResult[0] < _mamEngine.Data[i] ? _mamEngine.Data[i] : _finalResult[0];
                    }
                }

                // The per-MHz conversion is applied once, after the fold, using the current RBW.
                if (_perMHzState.Value)
                {
                    _finalResult[0] = PerMHzUtilities.ConvertToPerMHzValue(_rbw.Value, _finalResult[0]);
                }

                _simultaneousResult[0] = _finalResult[0];

                if (_numMamDetectors > 1)
                {                    
                    // Starts from the same _prevNumValidPoints as the first detector, which is why
                    // the reset below happens only after all loops.
                    for (int i = _prevNumValidPoints; i < _mamEngine.NumValidPoints; i++)
                    {
                        if (_mamEngine.Detector2Mode == PhysicsEnums.DetectorMode.VpkMinHold)
                        {
                            _finalResult[1] = _finalResult[1] > _mamEngine.Data2[i] ? _mamEngine.Data2[i] : _finalResult[1];
                        }
                        else
                        {
                            _finalResult[1] = _finalResult[1] < _mamEngine.Data2[i] ? _mamEngine.Data2[i] : _finalResult[1];
                        }
                    }
                    if (_perMHzState.Value)
                    {
                        _finalResult[1] = PerMHzUtilities.ConvertToPerMHzValue(_rbw.Value, _finalResult[1]);
                    }

                    _simultaneousResult[1] = _finalResult[1];
                }

                if (_numMamDetectors > 2)
                {
                    for (int i = _prevNumValidPoints; i < _mamEngine.NumValidPoints; i++)
                    {
                        if (_mamEngine.Detector3Mode == PhysicsEnums.DetectorMode.VpkMinHold)
                        {
                            _finalResult[2] = _finalResult[2] > _mamEngine.Data3[i] ? _mamEngine.Data3[i] : _finalResult[2];
                        }
                        else
                        {
                            _finalResult[2] = _finalResult[2] < _mamEngine.Data3[i] ? _mamEngine.Data3[i] : _finalResult[2];
                        }
                    }
                    if (_perMHzState.Value)
                    {
                        _finalResult[2] = PerMHzUtilities.ConvertToPerMHzValue(_rbw.Value, _finalResult[2]);
                    }

                    _simultaneousResult[2] = _finalResult[2];
                }
            }
            else
            {
                // Non-simultaneous mode folds and publishes only detector one, into _result.
                for (int i = _prevNumValidPoints; i < _mamEngine.NumValidPoints; i++)
                {
                    if (_mamEngine.DetectorMode == PhysicsEnums.DetectorMode.VpkMinHold)
                    {
                        _finalResult[0] = _finalResult[0] > _mamEngine.Data[i] ? _mamEngine.Data[i] : _finalResult[0];
                    }
                    else
                    {
                        _finalResult[0] = _finalResult[0] < _mamEngine.Data[i] ? _mamEngine.Data[i] : _finalResult[0];
                    }
                }

                if (_perMHzState.Value)
                {
                    _finalResult[0] = PerMHzUtilities.ConvertToPerMHzValue(_rbw.Value, _finalResult[0]);
                }

                _result = _finalResult[0];
            }

            // The index is reset before signalling, so a waiter that starts the next sweep begins
            // folding from point 0.
            _prevNumValidPoints = 0;
            _mamAutoReset.Set();
        }

        private void OnMAMEngineADCOverload(Object sender, Object obj)
        {
            // Only records the ADC overload; the flag is not cleared here.
            _mamObservedAdcOverload= true;
        }


        /// <summary>
        /// Maps a Detector to the engine detector mode. When any of the first _numDetectors
        /// detectors is Normal, Peak and Min map to Peak and MinimumPeak; otherwise they map to the
        /// VpkMaxHold and VpkMinHold modes, which the MAM fold above treats as max and min. All
        /// other detectors use the common mapping.
        /// </summary>
        private PhysicsEnums.DetectorMode SetDetectorType(object obj)
        {
			var isNormalSelected = false;
			for (int i = 0; i < _numDetectors; i++)
			{
				if (_detectors[i] == Detector.Normal)
				{
					isNormalSelected = true;
					break;
				}
			}
			switch ((Detector)obj)
			{
				case Detector.Peak:
					return isNormalSelected ? PhysicsEnums.DetectorMode.Peak : PhysicsEnums.DetectorMode.VpkMaxHold;
				case Detector.Min:
					return isNormalSelected ? PhysicsEnums.DetectorMode.MinimumPeak : PhysicsEnums.DetectorMode.VpkMinHold;
				default:
					return EnumMappingUtils.SetDetectorType((Detector)obj);
			}
        }


        /// <summary>
        /// Handles MAC overload. In Meters view with meter autorange it raises the range once per
        /// overload episode; in other views it only sets _scanOverload.
        /// </summary>
        private void OnMacOverload(Object sender, EventArgs e)
        {
            if ((ViewMode)_viewMode.Value == ViewMode.Meters)
            {
                // _isMeterOverload both latches this handler and pauses down-ranging in
                // OnNewDataReady until it is cleared.
                if (_meterAutoRange.Value && !_isMeterOverload)
                {
                    _isMeterOverload = true;
                    // Any failure while publishing status bits is ignored so the range change
                    // below still happens.
                    try
                    {
                        ((IStatusBitsManager)_statusBitsManager).SetStatusBits(_freqScanEngine.StatusBits);
                    }
                    catch (Exception)
                    {
                    }
                    
                    // Escalation order: up to five +2 attenuation steps, then turning the preamp
                    // off if auto preamp owns it, then +10 steps. For example, attenuation 10
                    // overloading five times reaches 20, and the sixth overload turns the preamp
                    // off. Every branch restarts peak learning.
                    if (_attenCounter < 5)
                    {
                        _atten.Value += 2;
                        _attenCounter++;
                        _autorangeUpPeakCounter = 0;
                        _autorangeUpPeak = -999;
                    }
                    else if (_meterAutoPreamp.Value && _preampState.Value)
                    {
                        _preampState.Value = false;
                        _autorangeUpPeakCounter = 0;
                        _autorangeUpPeak = -999;
                    }
                    else
                    {
                        _atten.Value += 10;
                        _autorangeUpPeakCounter = 0;
                        _autorangeUpPeak = -999;
                    }

                    _emiDetInitialSettlingMode = false;
                }
            }
            else
            {
                _scanOverload = true;
            }            
        }

        private void OnMacCompleted(Object sender, EventArgs e)
        {
            // Converts MAC completion into the measurement control event.
            SignalMeasControlEv(MeasControlEv.MeasurementCompleted);
        }

        private void DiagParamGroup_UpdateDiagAcqData(Object sender, EventArgs e)
        {
            // Throws InvalidCastException if the event args are not DiagAcqEventArgs.
            DiagAcqEventArgs args = (DiagAcqEventArgs)e;
            _freqScanEngine.DataSourceLocationType = args.PhysicsSourceLocationType;
            _freqScanEngine.DataSourceLocation = args.PhysicsSourceLocation;
            _freqScanEngine.DataSourceSimulationType = args.SimulationType;

            // The monitor-spectrum engine gets the same source only when T2 is enabled.
            if(_isT2Enabled)
            {
                _monSpecEngine.DataSourceLocationType = args.PhysicsSourceLocationType;
                _monSpecEngine.DataSourceLocation = args.PhysicsSourceLocation;
                _monSpecEngine.DataSourceSimulationType = args.SimulationType;
            }

            // The restart makes the new data source take effect.
            AbortAndRestart();
        }

        /// <summary>
        /// After a state recall, the signal list formatting is rebuilt and its amplitude unit is
        /// synced before _recalling is cleared, so the flag drops only once the list matches the
        /// recalled state.
        /// </summary>
        private void RecalledState(Object sender, System.EventArgs e)
        {
            _signalListDataHandler.InitializeFormatString();
            _signalListDataHandler.SynchAmplitudeUnit();
            _recalling.Value = false;
        }

        /// <summary>
        /// Static, so one value is shared by every FreqScanMeasurement instance.
        /// </summary>
        private static int _destIndex = 0;
        private delegate void TraceCopyExchangeDelegate(TraceNames source, TraceNames dest);
        public delegate void markerDeltaXNodeUIActionDelegate(int intSuffix, double value);
        public delegate double markerDeltaXQueryUIActionDelegate(int intSuffix);
        public delegate double markerDeltaYQueryUIActionDelegate(int intSuffix);
    }
}
