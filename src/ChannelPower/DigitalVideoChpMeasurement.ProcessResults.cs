/*
 * Turns a swept spectrum trace into digital-video channel-power results, either as a spectrum-mask
 * pass/fail check or as a shoulder-attenuation measurement, depending on the current view.
 * DoProcessResultsForVideoApps reads the view and radio bandwidth and routes the shared trace
 * segment either to the mask engine, whose output GetResultsForMaskViewInDigitalVideo publishes,
 * or to CalculateShoulderAttenuationForDVBTH. CheckSpanValue runs first in the shoulder path and
 * may widen the span. The float segments used as scratch and output buffers are allocated in
 * PrepareResources, so they must exist before any results are processed. Preset hooks reset the
 * measurement parameters and reapply the radio standard around the base preset.
 */
namespace BriroDor.Measurements.ChannelPower
{
    using Agilent.Common.MemoryManager;
    using BriroDor.Instrument.Shared.Utils;
    using BriroDor.Measurements;
    using BriroDor.Types;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System;
    using System.Collections;

    public partial class DigitalVideoChpMeasurement : ChpMeasurement
    {
        /// <summary>
        /// Adds this measurement's dependency rules before the base class adds its own. The
        /// shoulder start and stop rules each take the other offset, the span, the useful signal
        /// bandwidth and the current view, so a change to any of these can be checked against the
        /// other offset.
        /// </summary>
        protected override void InitDependencyResolver()
        {
            this._dependencyResolver.Add(new DigitalVideoChpCurrentCFMinMaxDepInfo(this.DataDictionary));
            BriroDor.Measurements.DVBUtilities.AddDependencyInfo(this, this._dependencyResolver, this.DataDictionary);
            BriroDor.Measurements.DVB_THUtilities.AddDependencyInfo(this._dependencyResolver, this.DataDictionary, this);
            this._dependencyResolver.Add(new DVBCHPSpanDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new DVBTHChpViewSwitchDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new DVBTHShoulderOffsetStartFreqDepInfo(this.m_DVBTHShoulderOffsetStartFreq, this.m_DVBTHShoulderOffsetStopFreq, this.Span, this.m_DVBTHUsefulSignalBW, this.m_DVBTHCurrentView));
            this._dependencyResolver.Add(new DVBTHShoulderOffsetStopFreqDepInfo(this.m_DVBTHShoulderOffsetStopFreq, this.m_DVBTHShoulderOffsetStartFreq, this.Span, this.m_DVBTHUsefulSignalBW, this.m_DVBTHCurrentView));
            base.InitDependencyResolver();
        }

        /// <summary>
        /// Adds nothing of its own; the link to the measurement engine is built entirely by the
        /// base class.
        /// </summary>
        public override void ConstructRelationWithMac(string appName)
        {
            base.ConstructRelationWithMac(appName);
        }

        /// <summary>
        /// Copies the engine's status bits into the status manager before the base completion
        /// handler runs.
        /// </summary>
        protected override void OnMacCompleted(object source, EventArgs e)
        {
            this._statusBitsManager.SetStatusBits(MacMeas.StatusBits);
            base.OnMacCompleted(source, e);
        }

        /// <summary>
        /// Passes straight through to the base processing; the video-specific work is in
        /// DoProcessResultsForVideoApps.
        /// </summary>
        protected override void OnProcessResults()
        {
            base.OnProcessResults();
        }

        /// <summary>
        /// Chooses one of three branches from the current view: spectrum mask, shoulder
        /// attenuation, or any other view. In every branch that finishes a pass, pass/fail
        /// reporting is switched off unless a mask test actually ran.
        /// </summary>
        protected override void DoProcessResultsForVideoApps()
        {
            // The cast with "as" leaves this null when the dictionary entry is not a boolean
            // parameter, so every write below is guarded by a null check.
            IBooleanParameter climitsFail = this.DataDictionary["Calculate Climits Fail"] as IBooleanParameter;
            // The point count comes from the first spectrum trace data object and is used as the
            // trace length by both the mask and shoulder calculations.
            int length = ((Keysight.Ccl.Api.UI.ListValue) this.m_spectrumTraceDataObjects[0].Value).Length;
            // Spectrum-mask view: pass/fail is decided first, then whether a mask exists for the
            // radio bandwidth, and the engine runs only if both are true.
            if ((enumViewSelectDVBTH) this.m_DVBTHCurrentView.Value == enumViewSelectDVBTH.SpectrumMask)
            {
                IEnumParameter selectedMask = this.DataDictionary.SafeGet<IEnumParameter>("Selected Mask");
                // Pass/fail is turned on only when the mask line is on and the selected mask is
                // one of the five listed types. Any other mask type, or a disabled mask line,
                // leaves the test off.
                if (this.m_maskLineState.Value)
                {
                    if (((((enumSpecMask) selectedMask.Value == enumSpecMask.LSecam_Nicam) || ((enumSpecMask) selectedMask.Value == enumSpecMask.GPal_Nicam)) || ((enumSpecMask) selectedMask.Value == enumSpecMask.IPal_Nicam)) || (((enumSpecMask) selectedMask.Value == enumSpecMask.GPal_A2) || ((enumSpecMask) selectedMask.Value == enumSpecMask.KSecam_KPal)))
                    {
                        this.m_activatePassFail.Value = true;
                    }
                    else
                    {
                        this.m_activatePassFail.Value = false;
                    }
                }
                else
                {
                    this.m_activatePassFail.Value = false;
                }
                // Only the 8 MHz bandwidth has a mask here. Any other bandwidth marks the result
                // as unavailable and forces the pass status to false.
                if (((BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW) this.m_DVBTHRadioBW.Value) != BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8)
                {
                    // Each listed bandwidth adds one "no result" message. A bandwidth value that
                    // is not BW_8 and has no case leaves the table empty, but the status call and
                    // the two false flags still run.
                    Hashtable message = new Hashtable();
                    switch (((BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW) this.m_DVBTHRadioBW.Value))
                    {
                        case BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_5:
                            message.Add(StatusQuestionableIntegrity.NoResultAvailable, "No mask for 5MHz");
                            break;

                        case BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_6:
                            message.Add(StatusQuestionableIntegrity.NoResultAvailable, "No mask for 6MHz");
                            break;

                        case BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7:
                            message.Add(StatusQuestionableIntegrity.NoResultAvailable, "No mask for 7MHz");
                            break;

                        case BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_1_7:
                            message.Add(StatusQuestionableIntegrity.NoResultAvailable, "No mask for 1.7MHz");
                            break;

                        case BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_10:
                            message.Add(StatusQuestionableIntegrity.NoResultAvailable, "No mask for 10MHz");
                            break;
                    }
                    this._statusBitsManager.SetStatusBitsWithCustomMessage(message);
                    this.m_passFailStatus.Value = false;
                    this.m_resultIsAvailableForDVB.Value = false;
                }
                else
                {
                    this.m_resultIsAvailableForDVB.Value = true;
                }
                // The mask engine runs only when the test is active and a mask exists, so a non-8
                // MHz bandwidth never reaches PerformSpectrumMask even with an eligible mask
                // selected.
                if (this.m_activatePassFail.Value && this.m_resultIsAvailableForDVB.Value)
                {
                    IBooleanParameter internalPreamp = this.DataDictionary["Internal Preamp"] as IBooleanParameter;
                    // The noise bandwidth is passed as the resolution bandwidth scaled by
                    // m_noiseBwRatio. The engine also receives the channel power, attenuation,
                    // preamp state and the chosen mask.
                    this.m_passFailStatus.Value = this.m_chpMaskLineEngine.PerformSpectrumMask(this.m_traceArraySegment, this.CenterFrequency.Value, this.Span.Value, this.m_chpResult.Value, length, this.m_noiseBwRatio * this.m_ResBW.Value, this.m_MechAtten.Value, internalPreamp.Value, (enumSpecMask) selectedMask.Value);
                    if (climitsFail != null)
                    {
                        // The limit-fail flag is the inverse of the pass result, and it is set
                        // before the mask and fail-point traces are published.
                        climitsFail.Value = !this.m_passFailStatus.Value;
                    }
                    this.GetResultsForMaskViewInDigitalVideo(length);
                }
                else
                {
                    // When the test does not run, the limit-fail flag is cleared and the
                    // fail-point count and three fail-point lists are reset to single placeholder
                    // values, the same ones used on a pass.
                    if (climitsFail != null)
                    {
                        climitsFail.Value = false;
                    }
                    this.m_NumOfFailedPoints.Value = 0;
                    this.m_SpecMaskFailPointsDataObjects[0].Value = new SAListValue<double>(new double[] { -9.99E+08 });
                    this.m_SpecMaskFailPointsDataObjects[1].Value = new SAListValue<double>(new double[] { -999.0 });
                    this.m_SpecMaskFailPointsDataObjects[2].Value = new SAListValue<double>(new double[] { -999.0 });
                }
            }
            else if ((enumViewSelectDVBTH) this.m_DVBTHCurrentView.Value == enumViewSelectDVBTH.ShoulderAtten)
            {
                // CheckSpanValue may raise the span. When it does, the shoulder calculation is
                // skipped for this pass, so the shoulder results and traces keep their previous
                // values until a trace taken at the new span is processed.
                bool spanAdjusted = this.CheckSpanValue();
                if (!spanAdjusted)
                {
                    // Fills the shoulder results and the four float segments read just below. If
                    // that method returns early, the segments still hold their earlier contents
                    // and are published again.
                    this.CalculateShoulderAttenuationForDVBTH(this.m_traceArraySegment, this.CenterFrequency.Value, this.Span.Value, this.m_DVBTHUsefulSignalBW.Value, this.m_DVBTHShoulderOffsetStartFreq.Value, this.m_DVBTHShoulderOffsetStopFreq.Value, length);
                    this.m_DVBTHLeftShoulderTraceDataObjects[0].Value = ListValueUtil.GetSAListValue<float>(this.m_lowerSpecArraySegment);
                    this.m_DVBTHLeftShoulderTraceDataObjects[1].Value = ListValueUtil.GetSAListValue<float>(this.m_lowerAssistantLineArraySegment);
                    this.m_DVBTHRightShoulderTraceDataObjects[0].Value = ListValueUtil.GetSAListValue<float>(this.m_upperSpecArraySegment);
                    this.m_DVBTHRightShoulderTraceDataObjects[1].Value = ListValueUtil.GetSAListValue<float>(this.m_upperAssistantLineArraySegment);
                    // Shoulder attenuation has no limit test, so pass/fail and the limit-fail flag
                    // are both cleared after the traces are published.
                    this.m_activatePassFail.Value = false;
                    if (climitsFail != null)
                    {
                        climitsFail.Value = false;
                    }
                }
            }
            else
            {
                // Any other view produces no mask or shoulder output here. Only the pass/fail
                // state is cleared.
                this.m_activatePassFail.Value = false;
                if (climitsFail != null)
                {
                    climitsFail.Value = false;
                }
            }
        }

        /// <summary>
        /// Enforces a minimum span for each radio bandwidth and returns true only if it had to
        /// raise Span. For example, with BW_8 and a span of 5 MHz, Span becomes 7 610 000 Hz and
        /// the method returns true. A span already at or above the floor is left unchanged and the
        /// method returns false.
        /// </summary>
        private bool CheckSpanValue()
        {
            bool result = false;
            switch (((BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW) this.m_DVBTHRadioBW.Value))
            {
                case BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_5:
                    if (this.Span.Value < 4750000.0)
                    {
                        this.Span.Value = 4750000.0;
                        result = true;
                    }
                    break;

                case BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_6:
                    if (this.Span.Value < 5710000.0)
                    {
                        this.Span.Value = 5710000.0;
                        result = true;
                    }
                    break;

                case BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7:
                    if (this.Span.Value < 6660000.0)
                    {
                        this.Span.Value = 6660000.0;
                        result = true;
                    }
                    break;

                case BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8:
                    if (this.Span.Value < 7610000.0)
                    {
                        this.Span.Value = 7610000.0;
                        result = true;
                    }
                    break;

                case BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_1_7:
                    if (this.Span.Value < 1540000.0)
                    {
                        this.Span.Value = 1540000.0;
                        result = true;
                    }
                    break;

                case BriroDor.Measurements.StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_10:
                    if (this.Span.Value < 9510000.0)
                    {
                        this.Span.Value = 9510000.0;
                        result = true;
                    }
                    break;

                // Any bandwidth without its own case uses the same floor as BW_8.
                default:
                    if (this.Span.Value < 7610000.0)
                    {
                        this.Span.Value = 7610000.0;
                        result = true;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Computes lower and upper shoulder attenuation from a single trace. The trace is treated
        /// as evenly spaced across the span and centred on centerFreq. Each shoulder is the band
        /// between centerFreq ± offsetStartFreq and centerFreq ± offsetStopFreq, so offsetStart is
        /// expected to be at most offsetStop. Example: 1001 points over 10 MHz gives freqStep 10
        /// kHz and centerPoint 500. With signalBW 7.6 MHz the in-band region is indices 120 to 880,
        /// and offsets of 4.2 and 4.5 MHz give lower shoulder indices 50 to 80 and upper shoulder
        /// indices 920 to 950.
        /// </summary>
        private void CalculateShoulderAttenuationForDVBTH(ArraySegmentEx<float> signalSpecTraceArray, double centerFreq, double span, double signalBW, double offsetStartFreq, double offsetStopFreq, int numDataPoints)
        {
            // Needs at least two points; one point would divide the span by zero.
            double freqStep = span / ((double) (numDataPoints - 1));
            double centerPoint = (numDataPoints - 1) / 2.0;
            // The centre index is rounded up, so with an even point count it is the upper of the
            // two middle points.
            int centerIndex = (int) Math.Ceiling(centerPoint);
            double halfBandwidthPoints = (double) signalBW / 2.0 / freqStep;
            double lowerBandPoint = centerPoint - halfBandwidthPoints;
            double upperBandPoint = centerPoint + halfBandwidthPoints;
            int lowerBandIndex = (int) Math.Ceiling(lowerBandPoint);
            int upperBandIndex = (int) Math.Ceiling(upperBandPoint);
            double offsetStartPoints = offsetStartFreq / freqStep;
            double offsetStopPoints = offsetStopFreq / freqStep;
            // These two shoulder start frequencies are written before the range checks below, so
            // they are updated even when the method returns early.
            this.m_lowerShoulderStart.Value = centerFreq - offsetStopFreq;
            this.m_upperShoulderStart.Value = centerFreq + offsetStartFreq;
            double lowerShoulderStartPoint = (numDataPoints - 1) / 2.0 - offsetStopPoints;
            double lowerShoulderStopPoint = (numDataPoints - 1) / 2.0 - offsetStartPoints;
            int lowerShoulderStartIndex = (int) Math.Ceiling(lowerShoulderStartPoint);
            int lowerShoulderStopIndex = (int) Math.Ceiling(lowerShoulderStopPoint);
            int lowerShoulderCount = lowerShoulderStopIndex - lowerShoulderStartIndex + 1;
            // A lower shoulder that starts before index 0, or that has start and stop in the wrong
            // order, ends the method with all other results unchanged.
            if ((lowerShoulderStartIndex < 0) || (lowerShoulderCount < 1))
            {
                return;
            }
            else
            {
                double upperShoulderStartPoint = (numDataPoints - 1) / 2.0 + offsetStartPoints;
                double upperShoulderStopPoint = (numDataPoints - 1) / 2.0 + offsetStopPoints;
                int upperShoulderStartIndex = (int) Math.Ceiling(upperShoulderStartPoint);
                int upperShoulderStopIndex = (int) Math.Ceiling(upperShoulderStopPoint);
                int upperShoulderCount = upperShoulderStopIndex - upperShoulderStartIndex + 1;
                // In the same way, an upper shoulder that runs past the last index, or whose
                // offsets are reversed, ends the method with earlier results unchanged.
                if ((upperShoulderStopIndex > (numDataPoints - 1)) || (upperShoulderCount < 1))
                {
                    return;
                }
                else
                {
                    // The edge indices pull the band edge in by REDUNDANCY from half the signal
                    // bandwidth. They set only how much of the trace is copied into the two spec
                    // segments at the end of the method.
                    double lowerEdgePoint = ((numDataPoints - 1) / 2.0) - (((signalBW / 2.0) - REDUNDANCY) / freqStep);
                    double upperEdgePoint = ((numDataPoints - 1) / 2.0) + (((signalBW / 2.0) - REDUNDANCY) / freqStep);
                    int lowerEdgeIndex = (int) Math.Ceiling(lowerEdgePoint);
                    int upperEdgeIndex = (int) Math.Ceiling(upperEdgePoint);
                    // Equal offsets make each shoulder a single point, since the start and stop
                    // indices match and the count is 1. The line fit would then divide by count −
                    // 1 = 0. Instead, the assistant lines are emptied and every begin, end, mid
                    // and maximum value is read straight from the trace.
                    if ((offsetStartFreq == offsetStopFreq))
                    {
                        this.m_lowerAssistantLineArraySegment.Resize(0);
                        this.m_upperAssistantLineArraySegment.Resize(0);
                        this.m_lowerParallelLineBeginFreq.Value = centerFreq - offsetStopFreq;
                        this.m_lowerParallelLineBeginPower.Value = signalSpecTraceArray[lowerShoulderStartIndex];
                        this.m_lowerParallelLineEndFreq.Value = centerFreq - offsetStartFreq;
                        this.m_lowerParallelLineEndPower.Value = signalSpecTraceArray[lowerShoulderStopIndex];
                        this.m_lowerParallelLineMidFreq.Value = centerFreq - ((offsetStartFreq + offsetStopFreq) / 2.0);
                        this.m_lowerParallelLineMidPower.Value = signalSpecTraceArray[(lowerShoulderStartIndex + lowerShoulderStopIndex) / 2];
                        this.m_lowerMaxShouFreqResult.Value = centerFreq - ((offsetStartFreq + offsetStopFreq) / 2.0);
                        this.m_lowerMaxShouPowerResult.Value = signalSpecTraceArray[(lowerShoulderStartIndex + lowerShoulderStopIndex) / 2];
                        this.m_upperParallelLineBeginFreq.Value = centerFreq + offsetStartFreq;
                        this.m_upperParallelLineBeginPower.Value = signalSpecTraceArray[upperShoulderStartIndex];
                        this.m_upperParallelLineEndFreq.Value = centerFreq + offsetStopFreq;
                        this.m_upperParallelLineEndPower.Value = signalSpecTraceArray[upperShoulderStopIndex];
                        this.m_upperParallelLineMidFreq.Value = centerFreq + ((offsetStartFreq + offsetStopFreq) / 2.0);
                        this.m_upperParallelLineMidPower.Value = signalSpecTraceArray[(upperShoulderStartIndex + upperShoulderStopIndex) / 2];
                        this.m_upperMaxShouFreqResult.Value = centerFreq + ((offsetStartFreq + offsetStopFreq) / 2.0);
                        this.m_upperMaxShouPowerResult.Value = signalSpecTraceArray[(upperShoulderStartIndex + upperShoulderStopIndex) / 2];
                    }
                    else
                    {
                        // The assistant line is a straight line between the trace values at the
                        // shoulder's first and last index. The slope is measured in dB per trace
                        // point.
                        double lowerLineStart = signalSpecTraceArray[lowerShoulderStartIndex];
                        double lowerLineStop = signalSpecTraceArray[lowerShoulderStopIndex];
                        double lowerSlope = (lowerLineStop - lowerLineStart) / ((double) (lowerShoulderCount - 1));
                        if ((this.m_lowerAssistantLineArraySegment == null) || (this.m_lowerAssistantLineArraySegment.Length != lowerShoulderCount))
                        {
                            this.m_lowerAssistantLineArraySegment.Resize(lowerShoulderCount);
                        }
                        // The assistant line covers shoulder indices start through stop inclusive.
                        for (int i = 0; i < lowerShoulderCount; i++)
                        {
                            // With count 31, i runs from 0 to 30, so the line reaches
                            // lowerLineStop exactly at the last point.
                            double linePower = lowerLineStart + (i * lowerSlope);
                            this.m_lowerAssistantLineArraySegment[i] = (float) linePower;
                        }
                        double upperLineStart = signalSpecTraceArray[upperShoulderStartIndex];
                        double upperLineStop = signalSpecTraceArray[upperShoulderStopIndex];
                        double upperSlope = (upperLineStop - upperLineStart) / ((double) (upperShoulderCount - 1));
                        if ((this.m_upperAssistantLineArraySegment == null) || (this.m_upperAssistantLineArraySegment.Length != upperShoulderCount))
                        {
                            this.m_upperAssistantLineArraySegment.Resize(upperShoulderCount);
                        }
                        for (int j = 0; j < upperShoulderCount; j++)
                        {
                            double linePower = upperLineStart + (j * upperSlope);
                            this.m_upperAssistantLineArraySegment[j] = (float) linePower;
                        }
                        float lowerMaxValue;
                        int lowerMaxIndex;
                        if ((this.m_lowerMixMaxArraySegment == null) || (this.m_lowerMixMaxArraySegment.Length != lowerShoulderCount))
                        {
                            this.m_lowerMixMaxArraySegment.Resize(lowerShoulderCount);
                        }
                        // The element-wise maximum of the trace and the assistant line. Because
                        // the line's endpoints equal the trace endpoints, this never falls below
                        // either endpoint.
                        for (int k = 0; k < lowerShoulderCount; k++)
                        {
                            if (signalSpecTraceArray[lowerShoulderStartIndex + k] >= this.m_lowerAssistantLineArraySegment[k])
                            {
                                this.m_lowerMixMaxArraySegment[k] = signalSpecTraceArray[lowerShoulderStartIndex + k];
                            }
                            else
                            {
                                this.m_lowerMixMaxArraySegment[k] = this.m_lowerAssistantLineArraySegment[k];
                            }
                        }
                        lowerMaxValue = this.m_lowerMixMaxArraySegment[0];
                        // The "<=" comparison lets later equal values replace earlier ones. The
                        // index search below also keeps the last match, so a tie resolves to the
                        // highest-frequency point in the shoulder.
                        for (int l = 0; l < lowerShoulderCount; l++)
                        {
                            if (lowerMaxValue <= this.m_lowerMixMaxArraySegment[l])
                            {
                                lowerMaxValue = this.m_lowerMixMaxArraySegment[l];
                            }
                        }
                        lowerMaxIndex = 0;
                        for (int m = 0; m < lowerShoulderCount; m++)
                        {
                            if (this.m_lowerMixMaxArraySegment[m] == lowerMaxValue)
                            {
                                lowerMaxIndex = m;
                            }
                        }
                        int lowerBeginIndex = 0;
                        int lowerEndIndex = lowerShoulderCount - 1;
                        // The mid index rounds up. For example, count 31 gives 15 and count 4
                        // gives 2.
                        int lowerMidIndex = (int) Math.Ceiling((double) ((lowerShoulderCount - 1) / 2.0));
                        this.m_lowerParallelLineBeginFreq.Value = centerFreq - offsetStopFreq;
                        // The parallel line has the assistant line's slope but passes through the
                        // maximum point. Its power at index n is lowerMaxValue + slope × (n −
                        // lowerMaxIndex). For example, a max of −40 dB at index 10 with slope −0.1
                        // gives −39 at index 0 and −42 at index 30.
                        this.m_lowerParallelLineBeginPower.Value = lowerMaxValue + (lowerSlope * (lowerBeginIndex - lowerMaxIndex));
                        this.m_lowerParallelLineEndFreq.Value = centerFreq - offsetStartFreq;
                        this.m_lowerParallelLineEndPower.Value = lowerMaxValue + (lowerSlope * (lowerEndIndex - lowerMaxIndex));
                        this.m_lowerParallelLineMidFreq.Value = centerFreq - ((offsetStartFreq + offsetStopFreq) / 2.0);
                        this.m_lowerParallelLineMidPower.Value = lowerMaxValue + (lowerSlope * (lowerMidIndex - lowerMaxIndex));
                        // Converts the maximum's trace index back to a frequency relative to the
                        // centre index. For example, index 50 + 10 = 60 with centre 500 and a 10
                        // kHz step gives centerFreq − 4.4 MHz.
                        this.m_lowerMaxShouFreqResult.Value = centerFreq - (freqStep * (centerIndex - (lowerShoulderStartIndex + lowerMaxIndex)));
                        this.m_lowerMaxShouPowerResult.Value = lowerMaxValue;
                        if ((this.m_upperMixMaxArraySegment == null) || (this.m_upperMixMaxArraySegment.Length != upperShoulderCount))
                        {
                            this.m_upperMixMaxArraySegment.Resize(upperShoulderCount);
                        }
                        // The upper shoulder repeats the lower-shoulder steps on indices
                        // upperShoulderStartIndex onward. Its frequency is measured upward from
                        // the centre.
                        for (int i = 0; i < upperShoulderCount; i++)
                        {
                            if (signalSpecTraceArray[upperShoulderStartIndex + i] >= this.m_upperAssistantLineArraySegment[i])
                            {
                                this.m_upperMixMaxArraySegment[i] = signalSpecTraceArray[upperShoulderStartIndex + i];
                            }
                            else
                            {
                                this.m_upperMixMaxArraySegment[i] = this.m_upperAssistantLineArraySegment[i];
                            }
                        }
                        float upperMaxValue = this.m_upperMixMaxArraySegment[0];
                        for (int j = 0; j < upperShoulderCount; j++)
                        {
                            if (upperMaxValue <= this.m_upperMixMaxArraySegment[j])
                            {
                                upperMaxValue = this.m_upperMixMaxArraySegment[j];
                            }
                        }
                        int upperMaxIndex = 0;
                        for (int k = 0; k < upperShoulderCount; k++)
                        {
                            if (this.m_upperMixMaxArraySegment[k] == upperMaxValue)
                            {
                                upperMaxIndex = k;
                            }
                        }
                        int upperBeginIndex = 0;
                        int upperEndIndex = upperShoulderCount - 1;
                        int upperMidIndex = (int) Math.Ceiling((double) ((upperShoulderCount - 1) / 2.0));
                        this.m_upperParallelLineBeginFreq.Value = centerFreq + offsetStartFreq;
                        this.m_upperParallelLineBeginPower.Value = upperMaxValue + (upperSlope * (upperBeginIndex - upperMaxIndex));
                        this.m_upperParallelLineEndFreq.Value = centerFreq + offsetStopFreq;
                        this.m_upperParallelLineEndPower.Value = upperMaxValue + (upperSlope * (upperEndIndex - upperMaxIndex));
                        this.m_upperParallelLineMidFreq.Value = centerFreq + ((offsetStartFreq + offsetStopFreq) / 2.0);
                        this.m_upperParallelLineMidPower.Value = upperMaxValue + (upperSlope * (upperMidIndex - upperMaxIndex));
                        this.m_upperMaxShouFreqResult.Value = centerFreq + freqStep * (upperShoulderStartIndex + upperMaxIndex - centerIndex);
                        this.m_upperMaxShouPowerResult.Value = upperMaxValue;
                    }
                    // The reference power is the largest trace value over the full in-band
                    // indices, lowerBandIndex to upperBandIndex inclusive. Unlike the reported
                    // edge frequencies, this range is not reduced by REDUNDANCY. Both edge power
                    // results take this same value.
                    float edgeMaxPower = signalSpecTraceArray[lowerBandIndex];
                    for (int i = lowerBandIndex; i <= upperBandIndex; i++)
                    {
                        if (edgeMaxPower < signalSpecTraceArray[i])
                        {
                            edgeMaxPower = signalSpecTraceArray[i];
                        }
                    }
                    this.m_lowerEdgeFreqResult.Value = centerFreq - ((signalBW / 2.0) - REDUNDANCY);
                    this.m_upperEdgeFreqResult.Value = centerFreq + ((signalBW / 2.0) - REDUNDANCY);
                    this.m_lowerEdgePowerResult.Value = edgeMaxPower;
                    this.m_upperEdgePowerResult.Value = edgeMaxPower;
                    // Each shoulder attenuation is the in-band peak minus that shoulder's
                    // parallel-line power at the mid frequency. A larger number means a deeper
                    // shoulder.
                    double lowerAtten = edgeMaxPower - this.m_lowerParallelLineMidPower.Value;
                    double upperAtten = edgeMaxPower - this.m_upperParallelLineMidPower.Value;
                    this.m_lowerShouAttenResult.Value = lowerAtten;
                    this.m_upperShouAttenResult.Value = upperAtten;
                    // The overall result is the smaller of the two attenuations. A tie takes the
                    // upper value, which is then the same number.
                    if (this.m_lowerShouAttenResult.Value >= this.m_upperShouAttenResult.Value)
                    {
                        this.m_overallShouAttenResult.Value = this.m_upperShouAttenResult.Value;
                    }
                    else
                    {
                        this.m_overallShouAttenResult.Value = this.m_lowerShouAttenResult.Value;
                    }
                    // Copies trace indices 0 through lowerEdgeIndex inclusive, the part of the
                    // spectrum below the in-band edge, for the left shoulder display.
                    int lowerSpecLength = lowerEdgeIndex + 1;
                    if ((this.m_lowerSpecArraySegment == null) || (this.m_lowerSpecArraySegment.Length != lowerSpecLength))
                    {
                        this.m_lowerSpecArraySegment.Resize(lowerSpecLength);
                    }
                    for (int i = 0; i < lowerSpecLength; i++)
                    {
                        this.m_lowerSpecArraySegment[i] = signalSpecTraceArray[i];
                    }
                    // This simplifies to numDataPoints − upperEdgeIndex, so indices upperEdgeIndex
                    // through the last point are copied. For example, 1001 points with an edge
                    // index of 880 gives 121 values.
                    int upperSpecLength = numDataPoints - 1 - (upperEdgeIndex - 1);
                    if ((this.m_upperSpecArraySegment == null) || (this.m_upperSpecArraySegment.Length != upperSpecLength))
                    {
                        this.m_upperSpecArraySegment.Resize(upperSpecLength);
                    }
                    for (int i = 0; i < upperSpecLength; i++)
                    {
                        this.m_upperSpecArraySegment[i] = signalSpecTraceArray[upperEdgeIndex + i];
                    }
                }
            }
        }

        /// <summary>
        /// Publishes the mask line and, after a failed test, the engine's fail points. The mask
        /// engine must already have run PerformSpectrumMask for this trace. The traceLength
        /// argument is not read here.
        /// </summary>
        private void GetResultsForMaskViewInDigitalVideo(int traceLength)
        {
            // The engine's double mask array is copied into the float m_maskArraySegment and
            // published as the second spectrum-mask trace.
            this.m_DVBTHSpecMaskTraceDataObjects[1].Value = ListValueUtil.CopyAndGetSAListValue<double, float>(this.m_chpMaskLineEngine.SpectrumMaskArray, this.m_maskArraySegment);

            // On a pass, the fail-point outputs get the same single placeholder values used when
            // the mask test is skipped.
            if (this.m_passFailStatus.Value)
            {
                this.m_NumOfFailedPoints.Value = 0;
                this.m_SpecMaskFailPointsDataObjects[0].Value = new SAListValue<double>(new double[] { -9.99E+08 });
                this.m_SpecMaskFailPointsDataObjects[1].Value = new SAListValue<double>(new double[] { -999.0 });
                this.m_SpecMaskFailPointsDataObjects[2].Value = new SAListValue<double>(new double[] { -999.0 });
            }
            else
            {
                this.m_NumOfFailedPoints.Value = this.m_chpMaskLineEngine.NumOfFailPoints;
                // Each of the three local arrays is reallocated only when its length differs from
                // the fail count, so repeated failures with the same count reuse the arrays. When
                // an engine array is null, the copy is skipped and the local array keeps its
                // earlier or zeroed contents.
                if ((this.m_failedPointsFreqArray == null) || (this.m_failedPointsFreqArray.Length != this.m_NumOfFailedPoints.Value))
                {
                    this.m_failedPointsFreqArray = new double[this.m_NumOfFailedPoints.Value];
                }
                if (this.m_chpMaskLineEngine.FailedPointsFreqArray != null)
                {
                    for (int i = 0; i < this.m_NumOfFailedPoints.Value; i++)
                    {
                        // Reads the first m_NumOfFailedPoints entries of each engine array, so the
                        // count is taken to be no larger than those arrays.
                        this.m_failedPointsFreqArray[i] = this.m_chpMaskLineEngine.FailedPointsFreqArray[i];
                    }
                }
                this.m_SpecMaskFailPointsDataObjects[0].Value = new SAListValue<double>(this.m_failedPointsFreqArray);
                if ((this.m_failedPointsPWRArray == null) || (this.m_failedPointsPWRArray.Length != this.m_NumOfFailedPoints.Value))
                {
                    this.m_failedPointsPWRArray = new double[this.m_NumOfFailedPoints.Value];
                }
                if (this.m_chpMaskLineEngine.FailedPointsPowerArray != null)
                {
                    for (int j = 0; j < this.m_NumOfFailedPoints.Value; j++)
                    {
                        this.m_failedPointsPWRArray[j] = this.m_chpMaskLineEngine.FailedPointsPowerArray[j];
                    }
                }
                this.m_SpecMaskFailPointsDataObjects[1].Value = new SAListValue<double>(this.m_failedPointsPWRArray);
                if ((this.m_failedPointsRelPWRArray == null) || (this.m_failedPointsRelPWRArray.Length != this.m_NumOfFailedPoints.Value))
                {
                    this.m_failedPointsRelPWRArray = new double[this.m_NumOfFailedPoints.Value];
                }
                if (this.m_chpMaskLineEngine.FailedPointsRelPWRArray != null)
                {
                    for (int k = 0; k < this.m_NumOfFailedPoints.Value; k++)
                    {
                        this.m_failedPointsRelPWRArray[k] = this.m_chpMaskLineEngine.FailedPointsRelPWRArray[k];
                    }
                }
                this.m_SpecMaskFailPointsDataObjects[2].Value = new SAListValue<double>(this.m_failedPointsRelPWRArray);
            }
        }

        /// <summary>
        /// Reapplies the radio-standard settings after the base preset has finished, so settings
        /// that depend on the standard follow the preset values.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            this.RadioStandard_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Resets this measurement's own parameters after the base class has done its preset
        /// preparation.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);
            this.ResetSpecialMeasurementParameterForDVBTH();
        }

        /// <summary>
        /// Drops the engine's mask array reference before the base class releases its resources.
        /// </summary>
        public override void ReleaseResources()
        {
            this.m_chpMaskLineEngine.SpectrumMaskArray = null;
            base.ReleaseResources();
        }

        /// <summary>
        /// Sizes each float segment from the sweep-point parameter's MaxValue, then sets its length
        /// to zero. Nothing is published from these segments before the first calculation resizes
        /// and fills them.
        /// </summary>
        public override void PrepareResources()
	    {
            base.PrepareResources();
            base.AllocSegment<float>(this.m_lowerSpecArraySegment, this.m_SweepPoints.MaxValue);
            this.m_lowerSpecArraySegment.Resize(0);
            base.AllocSegment<float>(this.m_lowerAssistantLineArraySegment, this.m_SweepPoints.MaxValue);
            this.m_lowerAssistantLineArraySegment.Resize(0);
            base.AllocSegment<float>(this.m_lowerMixMaxArraySegment, this.m_SweepPoints.MaxValue);
            this.m_lowerMixMaxArraySegment.Resize(0);
            base.AllocSegment<float>(this.m_upperSpecArraySegment, this.m_SweepPoints.MaxValue);
            this.m_upperSpecArraySegment.Resize(0);
            base.AllocSegment<float>(this.m_upperAssistantLineArraySegment, this.m_SweepPoints.MaxValue);
            this.m_upperAssistantLineArraySegment.Resize(0);
            base.AllocSegment<float>(this.m_upperMixMaxArraySegment, this.m_SweepPoints.MaxValue);
            this.m_upperMixMaxArraySegment.Resize(0);
            base.AllocSegment<float>(this.m_maskArraySegment, this.m_SweepPoints.MaxValue);
            this.m_maskArraySegment.Resize(0);
	        // When the y-axis unit parameter exists, its display format gets the name of its
	        // current amplitude unit appended.
	        if (base.DataDictionary.Contains("UnitConversionForYAxisUnit"))
	        {
                IAmplitudeParameter yAxisUnitParameter = base.DataDictionary.SafeGet<IAmplitudeParameter>("UnitConversionForYAxisUnit");
                yAxisUnitParameter.FormatString = "{0:A4}" + yAxisUnitParameter.AmplitudeUnit.ToString();
	        }
	    }
    }
}
