using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Agilent.Ccl;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.GPSA;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
    public partial class GPSAMeasurement : MeasurementBase, IGpsaEngineSource, IGpsaMarkerHandler
    {
        #region Private data

        private delegate Detector GetDetectorDelegate();
        private delegate void MmemStorSpectrogramDelegate(string path);
        protected delegate void SetDetectorDelegate( Detector det );

        private static bool s_signaledDone = false;

        #endregion

        private void UpdateAmpCorChunkParam(double chunkStartFreq, double chunkStopFreq, bool isAmpCorOn, int ampcorRangeNum)
        {
            IFrequencyParameter cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            IIntParameter points = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            ITimeParameter sweepTime = _dataDictionary.SafeGet<ITimeParameter>("Sweep Time");

            // Note: there is the issue of accumulated error if we calcuate 
            // pointStep = (chunkStopFreq - chunkStartFreq) / (_dataDictionary.VbwRbwRatio - 1);
            // with
            // chunkStartFreq = _dataDictionary.CenterFrequency - _dataDictionary.Span/2 + ampcorRangeNum * (_dataDictionary.Span / (_dataDictionary.Points-1)) restricted to be
            // chuckStopFreq = _dataDictionary.CenterFrequency - _dataDictionary.Span/2 + (ampcorRangeNum + 1) * (_dataDictionary.Span /(_dataDictionary.Points - 1)).
            // In this case, _dataDictionary.Points - 1 is not equal to _dataDictionary.VbwRbwRatio - 1
            // To resolve the accumlated error, we follow how GPSA code calculate each trace-point
            // hence the following calc
            double pointStep = span.Value / (points.Value - 1);
            // The sweep start is rebuilt from center and span so chunk stops land on the same
            // trace-point grid the sweep uses, avoiding drift from summing per-chunk steps.
            double sweepStartFreqFixed = cf.Value - span.Value / 2;
            // Snaps the chunk stop down to the nearest trace point at or below it; e.g. start 10
            // MHz, step 1 MHz, requested stop 48.6 MHz gives stepNum 38 and stop 48 MHz.
            int stepNum = (int)Math.Floor((chunkStopFreq - sweepStartFreqFixed) / pointStep);
            chunkStopFreq = sweepStartFreqFixed + stepNum * pointStep;
            // Truncating the ratio plus one counts both end points; a chunk whose snapped stop
            // lands on a trace point below its start is dropped.
            int chunkPoints = (int)((chunkStopFreq - chunkStartFreq) / pointStep) + 1;
            if (chunkPoints == 0 || stepNum < Math.Round((chunkStartFreq - sweepStartFreqFixed) / pointStep))
            {
                return;
            }
            AmpcorGroupParams param = new AmpcorGroupParams();
            param.StartFreq = chunkStartFreq;
            param.StopFreq = chunkStopFreq;
            param.Points = (int)((chunkStopFreq - chunkStartFreq) / pointStep) + 1;
            // Sweep time is shared in proportion to the chunk's share of the span; e.g. a 10 MHz
            // chunk of a 60 MHz span at 60 ms gets 10 ms.
            param.SweepTime = ((chunkStopFreq - chunkStartFreq) / span.Value) * sweepTime.Value;
            param.IsAmpCorOn = isAmpCorOn;
            param.AmpcorGroupRangeNum = ampcorRangeNum;
            _acgParams.Add(param);
            // The cached length is what later code uses to find the last chunk, so it must track
            // every add.
            _acgParamsLength = _acgParams.Count;
        }

        /// <summary>
        /// calculate global analyzer variables that are used to split sweep frequency range into chunck sweeps
        /// with each chunck having its own ampcorRangeNum and ampcorStatus
        /// The chuncks are stored in _acgParams
        /// e.g. as shown in the table below, three chuncks are 
        /// 10MHz - 49MHz, 49MHz - 60MHz, 60MHz - 70MHz.
        /// Note that ampcorStatus of chunck 49MHz-60Mhz is set to "off", which means this chunck may not need amplitude correction
        /// For this chunk to be sweeped correctly, its ampcorRangeNum has to be correctly set
        /// For other chucks, its ampCorRangeNum can be "don't care" and always set to 0
        ///         AmpCorGroupBreakState ,AmpCorGroupState, AmpCorGroupRangeEnd, AmpCorGroupRangeStart, AmpCorGroupNumOfRanges
        ///CH1    ,1                     ,1                1CH1.Stop            1CH1.Start            3
        ///CH2    ,1                     ,0                2CH1.Stop            2CH1.Start            3
        ///CH3    ,1                     ,1                3CH1.Stop            3CH1.Start            3
        ///CH4    ,0                     ,0                4CH1.Stop            4CH1.Start            3
        ///Sweep Range    , [StartFreq, StopFreq]
        ///[10, 48]       , CH1
        ///[49, 59]       , CH2
        ///[60, 70]       , CH3
        /// </summary>
        private void CalcAmpcorGroupParams()
        {
            IBooleanParameter ampGroupState = DataDictionary.SafeGet<IBooleanParameter>("AmpcorGroupState");
            IBooleanParameter ampGroupBreakState = DataDictionary.SafeGet<IBooleanParameter>("AmpcorGroupBreakState");
            IFrequencyParameterArray ampGroupRangeStart = DataDictionary.SafeGet<IFrequencyParameterArray>("AmpcorGroupRangeStart");
            IFrequencyParameterArray ampGroupRangeStop = DataDictionary.SafeGet<IFrequencyParameterArray>("AmpcorGroupRangeStop");
            IIntParameter ampCorGroupNumOfRanges = DataDictionary.SafeGet<IIntParameter>("AmpCorGroupNumOfRanges");
			
            // Chunks are rebuilt from scratch on every call, so an early return leaves the list
            // empty and the caller sweeps in one piece.
            _acgParams.Clear();
            _acgParamsLength = 0;

            // Splitting only happens when both group correction and break are on.
            if (!(ampGroupState.Value && ampGroupBreakState.Value))
            {
                return;
            }
            int ampCorGroupNumOfRangesVal = ampCorGroupNumOfRanges.Value;
            if (ampCorGroupNumOfRangesVal == 0)
            {
                return;
            }
            // Takes the first start and the last stop as the group's outer bounds, which assumes
            // the ranges are stored in ascending order.
            double ampCorGroupFreqMin = ampGroupRangeStart[0].Value;
            double ampCorGroupFreqMax = ampGroupRangeStop[ampCorGroupNumOfRangesVal - 1].Value;

            IFrequencyParameter cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            IIntParameter points = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            double sweepStartFreq = cf.Value - span.Value / 2;
            double sweepStopFreq = cf.Value + span.Value / 2;
            double pointStep = span.Value / (points.Value - 1);

            // When the group's span of ranges does not overlap the sweep, no chunks are made.
            if (!(sweepStartFreq < ampCorGroupFreqMax && ampCorGroupFreqMin < sweepStopFreq))
            {
                return;
            }

            double chunkStart, chunkStop;
            // Despite its name, this flag records that a chunk already covers the sweep start, so
            // the uncorrected lead-in chunk is added at most once.
            bool isFirstIteration = false;

            for (int j = 0; j < ampCorGroupNumOfRangesVal; j++)
            {
                //if this warmspot range overlaps with sweep range
                if (sweepStartFreq < ampGroupRangeStop[j].Value && ampGroupRangeStart[j].Value < sweepStopFreq)
                {
                    // A) if warmspot range starts before sweepStart; b) sweepStart to warmspot range start is with ampcor
                    if (ampGroupRangeStart[j].Value <= sweepStartFreq)
                    {
                        // The range already covers the sweep start, so the first chunk starts at
                        // the sweep start and carries this range's number.
                        chunkStart = sweepStartFreq;
                        chunkStop = Math.Min(sweepStopFreq, ampGroupRangeStop[j].Value);
                        UpdateAmpCorChunkParam(chunkStart, chunkStop, true, j);
                        isFirstIteration = true;
                    }
                    // A) no warmpost before sweepstart
                    // B) from sweeptStart to warmspot start, no ampcor needed
                    else
                    {
                        // first iteration, jump to second one
                        if (!isFirstIteration)
                        {
                            // Fills the gap from sweep start up to the first overlapping range
                            // with an uncorrected chunk; range number 0 is used because it does
                            // not matter when correction is off.
                            chunkStart = sweepStartFreq;
                            chunkStop = ampGroupRangeStart[j].Value;
                            UpdateAmpCorChunkParam(chunkStart, chunkStop, false, 0);
                            isFirstIteration = true;
                        }
                        // Each later chunk starts one trace point past the previous chunk's
                        // snapped stop so no point is swept twice; this relies on at least one
                        // chunk already existing.
                        chunkStart = ((AmpcorGroupParams)_acgParams[_acgParamsLength - 1]).StopFreq + pointStep;
                        chunkStop = Math.Min(sweepStopFreq, ampGroupRangeStop[j].Value);
                        UpdateAmpCorChunkParam(chunkStart, chunkStop, true, j);
                    }//end of A) B) 
                }
            }
            //if there is left over at the end
            if (ampCorGroupFreqMax < sweepStopFreq)
            {
                // Tail past the last range is swept uncorrected; this indexes the last chunk and
                // assumes the loop added one.
                chunkStart = ((AmpcorGroupParams)_acgParams[_acgParamsLength - 1]).StopFreq + pointStep;
                chunkStop = sweepStopFreq;
                UpdateAmpCorChunkParam(chunkStart, chunkStop, false, 0);
            }
        }
       
        #region GPSAMeasurement overrides
        
        public override void AbortAndRestart(bool forceRestart)
        {
            lock (_stateLock)
            {
                if (IsTraceStorageOn())
                {
                    _clearTraceHistory.Value = true;
                    _engineAdapters.Traces.SpectrogramLegacyTraceActionRequired(forceRestart);
                }
                else
                {
                    _engineAdapters.Traces.SpectrogramLegacyTraceActionRequired(false);
                }

                // Chunks are recomputed under the state lock so they match the settings in effect
                // for this restart.
                CalcAmpcorGroupParams();
            }
            if (IsPausing.Value)
            {
                // Interrupt pause state and immediately restart sweep
                Resume(); 
            }
            // With a single chunk or none, the sweep is not split and a normal restart is used.
            if (_acgParamsLength > 1)
            {
                AmpcorGroupParams frontParam = (AmpcorGroupParams)_acgParams[0];
                {
                    if (frontParam.IsAmpCorOn)
                    {
                        // The first chunk's range number must be set before the break flag changes
                        // so the split sweep starts with the right correction range.
                        _acgRangeNum.Value = frontParam.AmpcorGroupRangeNum;
                        if (!_isAcgBreak.Value)
                        {
                            // Raising the break flag is done here in place of the base restart;
                            // the base restart is only called when the flag was already set.
                            _isAcgBreak.Value = true;
                        }
                        else
                        {
                            base.AbortAndRestart(forceRestart); //when multi iteration has first iteration with ampCorOn=1
                        }
                    }
                    else
                    {
                        base.AbortAndRestart(forceRestart);
                    }
                }
            }
            else
            {
                base.AbortAndRestart(forceRestart);
            }
        }

        protected virtual bool IsTraceStorageOn()
        {
            return (_spectrogramOn != null) && _spectrogramOn.Value;
        }

        public void DoAutoLevel()
        {
			// Without an auto-level module the command posts an execution error and changes
			// nothing.
			if (_autoLevel == null)
			{
				// pop up message, when no Autolevel module available
		        IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
			    messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError, ApplicationResourceHelper.GetMessage(CommonResources.AutoLevelerNotAvailable));
				return;
			}
			
            var continuous = ContinuousMode.Value;
            if (continuous)
            {
                // Continuous mode is turned off so the sweep cannot restart while auto-leveling
                // runs, and is restored below.
                ContinuousMode.Value = false;
            }

            Abort();
            // Setup is redone after the abort so the engine's sweep parameters are current before
            // auto-level reads them.
            OnSetup();

            // Calculate at the new RBW, Input Attenuation (?), and center frequency
            AutoLevelResults result = _autoLevel.Execute(_engine.SweepParms);
            
            // Apply the results...
            if (result.Valid)
            {
                // Invalid results are discarded and the prior settings kept.
                ApplyAutoLevelResult.ApplyToSweptSA(result, DataDictionary);
            }

            if (continuous)
            {
                ContinuousMode.Value = true;               
            }
            else
            {
                // In single mode one measurement is started explicitly, since nothing else
                // restarts it.
                InitiateMeasurement();
            }
        }
		
		/// <summary>
        /// Tells the measurement to do any work that is required when restoring
        /// the measurement because it has been swapped back in.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();
            
            var microwavePath = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, microwavePath);

            _escMeasLocalParamEvents.UpdateTrackingState();
        }


        #endregion

        #region IGpsaEventHandler Members

        public virtual object DiagnosticQuery(string valName)
        {
            return null;
        }

        public virtual void DiagnosticCommand(string str1, string str2)
        {
            // Command names are matched without regard to case; str1 must not be null.
            str1 = str1.ToUpper();

            if (str1 == "SAVEFFT")
            {
                var prov = Engine.Sweep.DIAGProvider as FftBucketProvider;
                // Diagnostic commands do nothing unless the diagnostic provider is an
                // FftBucketProvider.
                if (prov == null) return;
                prov.RecordData = true;
            }
            else if (str1 == "SIMFFT")
            {
                var prov = Engine.Sweep.DIAGProvider as FftBucketProvider;
                if (prov == null) return;

                FftBucketProvider.SimulationMode mode;
                // An unparseable mode name falls back to File simulation; parsing ignores case.
                if (!Enum.TryParse(str2, true, out mode))
                    mode = FftBucketProvider.SimulationMode.File;
                prov.SimMode = mode;
                // Setup is redone so the new simulation mode takes effect.
                ConfigureSetupAfterChange();
            }
        }

        #endregion

        protected virtual bool DefaultToMpb()
        {
            return false;
        }

        protected override void SetMeasurementInfo()
        {
            // With no measurement infos listed, the base class supplies the info.
            if (_parentApp.ApplicationInfo.MeasurementInfos.Count == 0)
            {
                base.SetMeasurementInfo();
                return;
            }
            MeasurementInfo = _parentApp.ApplicationInfo.MeasurementInfos.Find(info => info.Name == Name);
            if (MeasurementInfo == null)
            {
                // Falls back to the real-time analyzer's info when no entry matches this
                // measurement's name, so MeasurementInfo may still be null if that is also absent.
                MeasurementInfo = _parentApp.ApplicationInfo.MeasurementInfos.Find(info => info.Name == XsaMeasurementInfo.MeaInfoRtsa);
            }
        }

        public void SetMeasurementInfo( IMeasurementInfo info )
        {
            MeasurementInfo = info;
        }

        #region Translation names...

        // Temporary, for now translate from what is normally used by the GUI to what is used in the SCPI registry
        private static Dictionary<string, string> Translation = new Dictionary<string, string>
        {
            { "AdcDitherOn", "Adc Dither" },
            { "AdcDitherAuto", "Adc Dither Auto" },
            { "AverageType", "Average Type" },
            { "AverageTypeAuto", "Average Type Auto" },
            { "DetectorAuto", "Detector Auto" },
            { "MarkerCountGateTime", "Marker Count Gate Time" },
            { "PhaseNoiseOptAuto", "Phase Noise Opt Auto" },
            { "PhaseNoiseOpt", "Phase Noise Opt" },
            { "PreampMode", "Internal Preamp Mode" },
            { "PreselectorCenter", "Preselector Center" },
            { "Points", "Sweep Points" },
            { "RBWFilterBW", "Resolution Bandwidth Filter Bandwidth" },
            { "RBWShape", "Resolution Bandwidth Shape" },
            { "RefLevel", "ReferenceLevel" },
            { "ResolutionBW", "Resolution Band Width" },
            { "RefLevelOffset", "ReferenceLevelOffset" },
            { "RefLevelUI", "YRefValue" },
            { "ScalePerDiv", "YScalePerDiv" },
            { "SpanRbwRatio", "Span Rbw Ratio" },
            { "SweepTimeAuto", "Sweep Time Auto" },
            { "SweepTime", "Sweep Time" },
            { "SweptIFGain", "Swept IF Gain" },
            { "SweptIFGainAuto", "Swept IF Gain Auto" },
            { "SwpTimeAutoRule", "Sweep Time Auto Rule" },
            { "TotalAttenuation", "TotalAtten" },
            { "TraceDisplay", "Trace Display"},
            { "TraceType", "Trace Type" },
            { "TraceUpdate", "Trace Update" },
            { "VideoBW", "Video Bandwidth" },
            { "VbwRbwRatio", "Video Bandwidth Resolution Bandwidth Ratio" },
            { "YScaleType", "Y Scale Type" },
            { "YUnits", "Y Axis Unit" }
        };

        #endregion
    }
}
