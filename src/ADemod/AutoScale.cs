/*
 * Automatic setup for an analog demodulation measurement. Execute snapshots the user's center
 * frequency, filter, FM signaling, coupling, averaging and metric settings, presets the
 * measurement into single mode, writes back the settings that must survive the preset, and runs
 * DoAutoBand. DoAutoBand drives repeated measurements through the parent: it averages ten RF
 * spectra per pass and feeds them to an occupied-bandwidth engine to set span and channel
 * bandwidth. It then measures the modulation rate to set sweep time, optionally adjusts
 * attenuation, and derives Y scale and reference level from the demodulated peaks. Afterwards
 * Execute restores averaging, metrics and continuous mode.
 */
using System;
using System.Diagnostics;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.SystemInternal;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Represents an automatic function that is used to optimize the span and scale selection.
    /// </summary>
    internal class AutoScale : DisposableBase
    {
        /// <summary>
        /// Typed as MeasurementBase but supplied as an ADemodMeasurement; all parameters are read
        /// and written through its DataDictionary by name.
        /// </summary>
        private MeasurementBase _parent;
        private TraceSwitch _debug;

        private const string _name = "AutoBand";

        /// <summary>
        /// Created with 1001 points to match the 1001-element averaged trace built in DoAutoBand,
        /// and set to the 99.99 percent power bandwidth.
        /// </summary>
        private OccupiedBWCalcEngine _obw;

        private IMessageService _messageService;

        /// <summary>
        /// Passed to every WaitMeasureDone call in DoAutoBand; a wait that fails ends DoAutoBand
        /// early.
        /// </summary>
        private int MaxTimeout = 10000;

        public AutoScale(ADemodMeasurement parent)
        {
            _parent = parent;
            _debug = new TraceSwitch(_name,_name);
            _obw = new OccupiedBWCalcEngine(false, 1001);
            _obw.AddParentArrayManagerObserver(_parent.ArrayManagerObserver);
            _obw.OBWPercentagePwr = 99.99;
            _obw.Enabled = true;

            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// Only the occupied-bandwidth engine is owned and released here; the parent and the
        /// message service are not disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _obw != null)
            {
                _obw.Dispose();
            }

            base.Dispose(disposing);
        }

        public void Execute()
        {
            // The values must be captured before Preset runs. Settings not captured here keep
            // whatever Preset and DoAutoBand leave.
            bool beforeAutoBandIsContMode = _parent.ContinuousMode.Value;
            // Get free-running center frequency value
            var centerFreqParameter = _parent.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            double originalCenterFrequency = centerFreqParameter.Value;
            // Capture user settings of HP/BP/LP filter
            var hpFilterParam = _parent.DataDictionary.SafeGet<IEnumParameter>("HPFilter");
            HPFilter originalHpFilter = (HPFilter)hpFilterParam.Value;
            var bpFilterParam = _parent.DataDictionary.SafeGet<IEnumParameter>("BPFilter");
            BPFilter originalBpFilter = (BPFilter)bpFilterParam.Value;
            var lpFilterParam = _parent.DataDictionary.SafeGet<IEnumParameter>("LPFilter");
            LPFilter originalLpFilter = (LPFilter)lpFilterParam.Value;
            // Capture user settings of signaling state
            bool originalSgState = false;
            // 250.0 is only a default for the local; the value is overwritten and used only when
            // ScpiName is FM.
            double originalsgFreq = 250.0;
            if (_parent.ScpiName == "FM")
            {
                var sgStateParam = _parent.DataDictionary.SafeGet<IBooleanParameter>("SignalingState");
                originalSgState = sgStateParam.Value;
                var sgFreqParam = _parent.DataDictionary.SafeGet<IFrequencyParameter>("SignalingToneFreq");
                originalsgFreq = sgFreqParam.Value;
            }
            // Capture user settings of averaging 
            var averagingParam = _parent.DataDictionary.SafeGet<IBooleanParameter>("Average State");
            var metricsEnableParam = _parent.DataDictionary.SafeGet<IBooleanParameter>("DistortionMetricState");
            var modRateMetricParam = _parent.DataDictionary.SafeGet<IBooleanParameter>("ModRateMetricState");
            bool userMetricEnable = modRateMetricParam.Value;
            bool userDistEnable = metricsEnableParam.Value;
            bool averagingFlags = averagingParam.Value;
            // Capture user settings of Input coupling
            var icoupleParam = _parent.DataDictionary.SafeGet<IEnumParameter>("Input Coupling");
            InputCoupling icoupling = (InputCoupling)icoupleParam.Value;

            // Preset measurement except LO.
            _parent.Preset();

            // Set measurement to single mode
            _parent.ContinuousMode.Value = false;
            // The measurement is switched to single mode, aborted and waited on before any setting
            // is written back.
            _parent.Abort();
            _parent.WaitMeasureDone();

            // Restore free-running center frequency value
            centerFreqParameter.Value = originalCenterFrequency;

            // Restore user settings of HP/BP/LP filter
            hpFilterParam.Value = originalHpFilter;
            bpFilterParam.Value = originalBpFilter;
            lpFilterParam.Value = originalLpFilter;

            // Restore user settings of signaling state
            if (_parent.ScpiName == "FM")
            {
                var sgStateParam = _parent.DataDictionary.SafeGet<IBooleanParameter>("SignalingState");
                sgStateParam.Value = originalSgState;
                var sgFreqParam = _parent.DataDictionary.SafeGet<IFrequencyParameter>("SignalingToneFreq");
                sgFreqParam.Value = originalsgFreq;
            }
            // Restore user settings of Input coupling
            icoupleParam.Value = icoupling;
                
            // A timeout inside DoAutoBand returns normally, so the restore steps below still run.
            // Averaging and the two metric states are restored only after DoAutoBand, because it
            // turns them off for its own measurements.
            try
            {                     
                // Perform autoband operation
                DoAutoBand();
            }
            catch (Exception e)
            {
                // The exception is published and a warning posted before it is rethrown, which
                // skips the restore steps after this block.
                this.ReportFailure(e, " DoAutoBand");
                throw;
            }

            // Restore averaging user settings
            averagingParam.Value = averagingFlags;
            metricsEnableParam.Value = userDistEnable;
            modRateMetricParam.Value = userMetricEnable;

            // Restore measurement to continuous mode
            _parent.ContinuousMode.Value = beforeAutoBandIsContMode;
            // In single mode one fresh measurement is started with the new settings; when
            // continuous mode was on, no explicit initiate is issued here.
            if (!beforeAutoBandIsContMode) _parent.InitiateMeasurement();
        }

        /// <summary>
        /// Execute the AutoScale.
        /// </summary>
        private void DoAutoBand()  
        {
            // All parameters are looked up by name at the start; YScalePerDiv2 and ReferenceLevel3
            // receive the final scale.
            var rbwAutoParam = _parent.DataDictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            var rbwParam = _parent.DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            var centerFreqParam = _parent.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            var spanParam = _parent.DataDictionary.SafeGet<IFrequencyParameter>("Span");
            var averageParam = _parent.DataDictionary.SafeGet<IBooleanParameter>("Average State");
            var chanBWParam = _parent.DataDictionary.SafeGet<IFrequencyParameter>("ChannelBW");
            var distMetricsParam = _parent.DataDictionary.SafeGet<IBooleanParameter>("DistortionMetricState");
            var modRateMetricParam = _parent.DataDictionary.SafeGet<IBooleanParameter>("ModRateMetricState");
            ITimeParameter sweepTimeParameter = _parent.DataDictionary.SafeGet<ITimeParameter>("Sweep Time");
            ITimeParameter demodTimeParam = _parent.DataDictionary.SafeGet<ITimeParameter>("DemodTime");
            IBooleanParameter demodTimeAutoParam = _parent.DataDictionary.SafeGet<IBooleanParameter>("DemodTimeAuto");
            // Set the yscale and reference level as a function of the measured peaks (peak-to-peak/4)
            IDoubleParameter yscaleParameter = _parent.DataDictionary.SafeGet<IDoubleParameter>("YScalePerDiv2");
            IDoubleParameter refLevelParameter = _parent.DataDictionary.SafeGet<IDoubleParameter>("ReferenceLevel3");
            IDoubleParameter yscale3Parameter = _parent.DataDictionary.SafeGet<IDoubleParameter>("YScalePerDiv3");
            var autoAFResBWParam = _parent.DataDictionary.SafeGet<IBooleanParameter>("AFResBWAuto");
            var afResBWParam = _parent.DataDictionary.SafeGet<IFrequencyParameter>("AFResBW");

            // Turn on RBW auto
            rbwAutoParam.Value = true;
            // Expand the span
            spanParam.Value = 8e6;
            // The search starts wide: span and channel bandwidth are 8e6, with averaging and both
            // metrics off.
            chanBWParam.Value = 8e6;
            averageParam.Value = false;
            distMetricsParam.Value = false;
            modRateMetricParam.Value = false;

            // Set AF RBW to a wideband resolution while it is still in manual mode
            afResBWParam.Value = 3e6;

            // Turn on demod time auto mode
            demodTimeAutoParam.Value = true;

            // Preliminary span select to make sure we capture the full signal with guard
            int iterCount = 2;
            // Refine the span until the occupied bandwidth converges.
            double balFreq = centerFreqParam.Value;
            // userSpan starts as the 8e6 span just set. Afterwards it holds the previous pass's
            // occupied bandwidth, the value each new result is compared with.
            double userSpan = spanParam.Value;
            double balSpan;
            double occBW;
            ADemodResults measResult;
            bool ok;
            // At most two passes run (iterCount = 2). Each pass averages ten spectra, computes the
            // occupied bandwidth, and either stops on convergence or shrinks span and channel
            // bandwidth.
            do
            {
                if (_debug.TraceVerbose) Trace.WriteLine("Zoom meas, span = " + spanParam.Value);

                // 1001 points, matching the occupied-bandwidth engine's size; the averaged result
                // builds up here across the ten inner measurements.
                double[] trace = new double[1001];

                int newIter = 10;
                // Passed to PwrAvg as the running trace count, 1 on the first measurement and 10
                // on the last.
                int traceCounter = 1;
                // Signal avg to suppress noise
                do
                {
                    // Initiate
                    _parent.InitiateMeasurement();

                    // Wait for the measurement to complete.  
                    ok = _parent.WaitMeasureDone(MaxTimeout);
                    if (!ok)
                    {
                        ReportFailure(new ApplicationException("Meas timeout"), " GetSpanFromSpectrum");
                        // A timeout ends all of DoAutoBand, not just this pass, after posting a
                        // warning; Execute then continues with its restore steps.
                        return;
                    }
                    measResult = _parent.DataDictionary.SafeGet<ADemodResults>("Metrics");

                    // Copy data to local
                    int traceLen = measResult.RFSpectrumY.Length;
                    double[] RFSpectrumYArray = new double[traceLen];
                    measResult.RFSpectrumY.CopyTo(RFSpectrumYArray);

                    // Averaging logic
                    AverageCore.PwrAvg(RFSpectrumYArray, 0, traceLen - 1, trace, 0, traceCounter, 0.0);

                    traceCounter++;
                    newIter--;
                }
                while (newIter > 0);

                balSpan = spanParam.Value;

                // Compute occupied BW, cited Zoom meas code

                _obw.TraceData = trace;
                // The engine's frequency axis is center ± span/2: an 8e6 span around 100e6 runs
                // from 96e6 to 104e6. The noise bandwidth is 1.06 times the RBW.
                _obw.TraceStartFrequency = balFreq - balSpan / 2;
                _obw.TraceStopFrequency = balFreq + balSpan / 2;
                _obw.NoiseBW = 1.06 * rbwParam.Value;
                _obw.Setup();

                // Perform calculation
                _obw.Execute();
                occBW = _obw.OccupiedBW;
                // Relative change against the previous estimate, where under 5 percent counts as
                // converged. Example: on the first pass userSpan = 8e6, so occBW = 7.8e6 gives
                // 0.025 and the loop ends, while occBW = 200e3 gives 0.975 and it continues.
                double ratio = Math.Abs(occBW - userSpan) / userSpan;
                if (ratio < 0.05)
                {
                    break;
                }

                // If the selected span is too small for occBW to build up, extend it
                double candidateSpan = occBW * 1.5;
                // Span becomes 1.5x and channel bandwidth 1.4x the occupied bandwidth, so 200e3
                // gives 300e3 and 280e3. A candidate of 8e6 or more leaves both unchanged.
                if (candidateSpan < 8e6)
                {
                    spanParam.Value = candidateSpan;
                    chanBWParam.Value = occBW * 1.4;

                }
                // Refinement stops once the span is below 100.
                if (spanParam.Value < 100) break;

                userSpan = occBW;
                iterCount--;
            } while (iterCount > 0);

            // Assign chan bw a proper value
            if (occBW * 1.1 > 8e6)
            {
                chanBWParam.Value = 8e6;
            }
            else
            {
                chanBWParam.Value = occBW * 1.1;
            }
            // occBW is the last pass's value here. chanBW = min(1.1 x occBW, 8e6), so 200e3 gives
            // 220e3, before RpgStep(1) and the span derivation below.
            chanBWParam.RpgStep(1);
            // Span is taken from the channel bandwidth by stepping up in the sixPPD sequence.
            spanParam.Value = CommonPPDSequence.NextVal(chanBWParam.Value, 100, CommonPPDSequence.sixPPD, StepDirection.StepUp);

            // Modes other than FMSTereo measure the modulation rate with a 0.1 sweep time and the
            // mod-rate metric on. FMSTereo keeps its sweep time and uses the peaks from the last
            // averaging pass.
            if (_parent.ScpiName != "FMSTereo")
            {
                // Acquire the modulation rate
                modRateMetricParam.Value = true;
                sweepTimeParameter.Value = 0.1;
                _parent.InitiateMeasurement();
                ok = _parent.WaitMeasureDone(MaxTimeout);
                if (!ok)
                {
                    ReportFailure(new ApplicationException("Meas timeout"), " GetModulationRate");
                    return;
                }
                measResult = _parent.DataDictionary.SafeGet<ADemodResults>("Metrics");
                double modRate = measResult.Metrics.ModulationRate;
                // Set sweep time to two modulation cycles
                if (modRate > 0)
                {
                    // Two modulation cycles: a rate of 1000 gives 2 / 1000 = 0.002. A non-positive
                    // rate leaves the sweep time at 0.1.
                    double candTime = 2 / modRate;
                    sweepTimeParameter.Value = candTime;
                }
                demodTimeAutoParam.Value = true;
            }

            if (_parent.ScpiName != "FMSTereo")
            {
                // Attenuation is adjusted and a new measurement taken only when the option is
                // licensed and the mode is not FMSTereo. measResult is not read again after this
                // measurement.
                if (LicenseUtils.IsOptionAFPLicensed)
                {
                    AttenParamFactory.DoAdjustAttenForMinClip(_parent);

                    // Initiate
                    _parent.InitiateMeasurement();
                    // Wait for the measurement to complete.  
                    ok = _parent.WaitMeasureDone(MaxTimeout);
                    if (!ok)
                    {
                        ReportFailure(new ApplicationException("Meas timeout"), " AdjustAtten");
                        return;
                    }
                }
            }

            //Choose a suitable y scale
            double curPeak = Math.Max(Math.Abs(measResult.Metrics.PosPeak), Math.Abs(measResult.Metrics.NegPeak));
            yscaleParameter.Value = CommonPPDSequence.NextVal(curPeak / 4, 100, CommonPPDSequence.sixPPD, StepDirection.StepUp);
            // Y scale and reference level come from the larger peak magnitude: a peak of 40 gives
            // curPeak / 4 = 10 as the per-division target and a reference level of 48.
            refLevelParameter.Value = curPeak * 1.2;
            // coarse yscale, for rf spectrum trace display purpose
            yscaleParameter.Value = CommonPPDSequence.NextVal(curPeak / 4, 100, CommonPPDSequence.threePPD, StepDirection.StepUp);
            // After logging, AF RBW, which stayed at 3e6 in manual mode during the search, is
            // switched back to auto.
            Trace.WriteLineIf(_debug.TraceVerbose, "All done, restoring user settings");

            // Restore AF RBW auto mode
            autoAFResBWParam.Value = true;
        }

        /// <summary>
        /// Traces when the switch allows errors and publishes the exception to MessageLogger. When
        /// a message service was found at construction, it also posts a generic system-error
        /// warning. It does not throw, so each caller decides whether to continue.
        /// </summary>
        private void ReportFailure(Exception e, string suffixMsg)
        {
            Trace.WriteLineIf(_debug.TraceError, "Exception in AutoTune", _name);
            MessageLogger.Instance.PublishException(e);
            string msg = "Unable to perform auto scaling";
            if (_messageService != null)
            {
                MessageLogger.Instance.PublishException(e);
                _messageService.PostWarningMsg(ScpiStatusNumber.SystemError, msg);
            }
        } 
    }
}
