/*
 * Estimates a carrier's peak power from a spectrum trace by fitting a parabola to a window of
 * points around the reference carrier, and sets up and runs the zero-span carrier power
 * acquisition. CalculateRefPower fills the reused m_xArray and m_yArray buffers and calls
 * ComputeParabolicRegressionCoefficients, which leaves its fit in the shared m_alpha0, m_alpha1
 * and m_alpha2 fields for the caller to read. SetupAndExecuteCarrierPowerMeas either reports an
 * already finished zero-span result or configures m_zeroSpanEngine and starts it. The
 * configuration maps the measurement's trigger, attenuation, gain and platform parameters onto the
 * engine, using the RF burst level helper and the PXI line helpers where needed. OnAbort stops
 * both acquisition engines and waits for the worker thread.
 */
using System;
using System.Threading;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.Misc;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
namespace BriroDor.Measurements.Orfs
{
    public partial class OrfsMeasurement : MeasurementBase
    {
        /// <summary>
        /// Returns the power at the vertex of a least-squares parabola fitted to the trace points
        /// in a 300 kHz wide window around the reference carrier. If the fit fails or its curvature
        /// is zero, the result stays 0.
        /// </summary>
        private double CalculateRefPower(double span, double refCarrierFreqOffset, ArraySegmentEx<double> spectrumTrace)
        {
            double refPower = 0;
            double refFrequency = 0;
            // http://en.wikipedia.org/wiki/Parabola#Regression_of_quadratic_polynomial
            double freqStep = span/(spectrumTrace.Length - 1);
            // Worked example: span 1.2 MHz over 801 points gives freqStep = 1.2e6 / 800 = 1500 Hz.
            // That makes the window 300000 / 1500 = 200 points, and an offset of 600 kHz becomes
            // 400 points.
            int dataLength = (int)(300 * 1000/freqStep);
            int offset = (int)(refCarrierFreqOffset/freqStep);
            // The buffers are kept between calls and reallocated only when the window length
            // changes, so repeated measurements with the same span reuse them.
            if (m_xArray == null || m_xArray.Length != dataLength)
                m_xArray = new double[dataLength];
            if (m_yArray == null || m_yArray.Length != dataLength)
                m_yArray = new double[dataLength];
            // The window starts half its length before the trace centre, shifted by the carrier
            // offset, then is clamped into the trace. With 801 points, a 200-point window and an
            // offset of 400, this gives 400 - 100 + 400 = 700, which is clamped to 800 - 200 =
            // 600.
            int position = (spectrumTrace.Length - 1)/2 - dataLength/2 + offset;
            if (position < 0)
                position = 0;
            if (position > spectrumTrace.Length - 1 - dataLength)
                position = spectrumTrace.Length - 1 - dataLength;
            for (int i = 0; i < dataLength; i++)
            {
                // The x values are frequency offsets in Hz centred on the window middle: for 200
                // points at 1500 Hz they run from -150000 to +148500. The fitted vertex is
                // therefore an offset from the window centre rather than an absolute frequency.
                m_xArray[i] = -freqStep*(dataLength/2) + i*freqStep;
                m_yArray[i] = m_spectrumTrace[position + i];
            }
            if (ComputeParabolicRegressionCoefficients(m_xArray, m_yArray))
            {
                if (m_alpha2 != 0)
                {
                    // The vertex of y = a0 + a1*x + a2*x^2 lies at x = -a1 / (2*a2), and the
                    // returned power is the parabola evaluated there. For a0 = 1, a1 = 0, a2 = -1
                    // the vertex is x = 0 with power 1.
                    refFrequency = -0.5*m_alpha1/m_alpha2;
                    refPower = m_alpha0 + m_alpha1*refFrequency + m_alpha2*refFrequency*refFrequency;
                }
            }
            return refPower;
        }
        /// <summary>
        /// Fits y = a0 + a1*x + a2*x^2 by solving the 3x3 least-squares normal equations with
        /// Cramer's rule. s1..s4 are the sums of x, x^2, x^3 and x^4, and t0..t2 are the sums of y,
        /// x*y and x^2*y. The coefficients are written to the m_alpha fields rather than returned,
        /// and false is returned only when the system is singular.
        /// </summary>
        private bool ComputeParabolicRegressionCoefficients(double[] xArray, double[] yArray)
        {
            double n = 0;
            double s1 = 0;
            double s2 = 0;
            double s3 = 0;
            double s4 = 0;
            double t0 = 0;
            double t1 = 0;
            double t2 = 0;
            if (xArray.Length == yArray.Length)
            {
                n = xArray.Length;
                // Sumation of xy, x2y, x3y etc.
                for (int i = 0; i < xArray.Length; i++)
                {
                    double xy = xArray[i];
                    double x2 = xArray[i]*xArray[i];
                    double y = yArray[i];
                    s1 += xy; // sum_x
                    s2 += x2;
                    s3 += x2*xy;
                    s4 += x2*x2;
                    t0 += y;
                    t1 += y*xy;
                    t2 += y*x2;
                }
                // Determinant of the normal-equation matrix [[n,s1,s2],[s1,s2,s3],[s2,s3,s4]]. It
                // is zero when the x values cannot fix a parabola, for example when fewer than
                // three distinct x values are given, and the method then leaves the m_alpha fields
                // untouched.
                double detD = n*s2*s4 + 2*s1*s2*s3 - s2*s2*s2 - s1*s1*s4 - s3*s3*n;
                if (detD == 0) return false;
                // Each coefficient is its column-replaced determinant divided by detD. Trace for x
                // = -1, 0, 1 and y = 0, 1, 0: n = 3, s2 = 2, s4 = 2, t0 = 1 and the other sums are
                // 0. That gives detD = 12 - 8 = 4, detD_0 = 4, detD_1 = 0 and detD_2 = -4, so a0 =
                // 1, a1 = 0, a2 = -1.
                double detD_0 = t0*(s2*s4 - s3*s3) + t1*(s2*s3 - s1*s4) + t2*(s1*s3 - s2*s2);
                m_alpha0 = 1/detD*detD_0;
                double detD_1 = t0*(s2*s3 - s1*s4) + t1*(n*s4 - s2*s2) + t2*(s1*s2 - n*s3);
                m_alpha1 = 1/detD*detD_1;
                double detD_2 = t0*(s1*s3 - s2*s2) + t1*(s2*s1 - n*s3) + t2*(n*s2 - s1*s1);
                m_alpha2 = 1/detD*detD_2;
            }
            return true;
        }
        /// <summary>
        /// Clears the data-ready flag before stopping the zero-span and MAC engines. It then blocks
        /// until the worker thread has finished, so the abort returns only after acquisition
        /// activity has ended.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            m_isDataReady.Value = false;
            m_zeroSpanEngine.Abort();
            m_macMeas.Abort();
            WaitForSubThreadTerminated();
        }
        /// <summary>
        /// When the zero-span carrier power result already exists, the completion handler is
        /// invoked directly and no new acquisition is configured or started. Otherwise the engine
        /// is fully set up first, because Execute runs with whatever settings the engine currently
        /// holds.
        /// </summary>
        private void SetupAndExecuteCarrierPowerMeas()
        {
            if (m_zeroSpanCarrierPowerMeasCompleted)
            {
                OnZeroSpanCarrierPowerMeasCompleted(this, EventArgs.Empty);
                return;
            }
            SetParametersToZeroSpanCarrierPowerMeas();
            m_zeroSpanEngine.Execute();
        }
        /// <summary>
        /// Copies every acquisition setting onto m_zeroSpanEngine, then runs the setup assistant
        /// and the engine's own Setup. Trigger source, level and delay are resolved from the
        /// per-source parameters in DataDictionary, and the timeslot delay is added on top of them.
        /// </summary>
        private void SetParametersToZeroSpanCarrierPowerMeas()
        {
            m_zeroSpanEngine.PhysicsSourceLocation = m_diagDataAcqEventHandlers.PhysicsSourceLocation;
            m_zeroSpanEngine.PhysicsLocationType = m_diagDataAcqEventHandlers.PhysicsSourceLocationType;
            m_zeroSpanEngine.PhysicsSimulationType = m_diagDataAcqEventHandlers.SimulationType;
            m_zeroSpanEngine.DetectorMode = PhysicsEnums.DetectorMode.Rms;
            IEnumParameter<BriroDor.Types.TriggerSource> triggerSource = m_triggerSource;
            m_zeroSpanEngine.PowerCalcThresh = -30;
            // The narrower 300 kHz resolution and video bandwidth is used only for the swept
            // switching case while its reference power is still unmeasured; every other case uses
            // 400 kHz.
            if (IsSweptAndSwitching() && !m_isRefPowerMeasuredForSweptSwitching)
            {
                m_zeroSpanEngine.ResolutionBandwidth = 300 * 1000;
                m_zeroSpanEngine.VideoBandwidth = 300 * 1000;
            }
            else
            {
                m_zeroSpanEngine.ResolutionBandwidth = 400 * 1000;
                m_zeroSpanEngine.VideoBandwidth = 400 * 1000;
            }
            // This sweep time is the same per-slot time unit that is multiplied by the slot number
            // for the timeslot delay below.
            m_zeroSpanEngine.SweepTime = 576.923076923077e-6;
            m_zeroSpanEngine.DataAmount = 801;
            // For multi-carrier configurations the engine is tuned to the selected reference
            // carrier: the centre frequency plus the centre offset plus that carrier's frequency
            // entry. m_zeroSpanMultiCarrierIndex is 1-based, so index 1 reads array element 0.
            bool isMultiCarrier = GsmDefs.IsMultiCarrier((BriroDor.Types.GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value);
            if (isMultiCarrier)
                m_zeroSpanEngine.CenterFrequency = m_centerFreq.Value + m_centerFrequencyOffset.Value +
                                                   m_refCarrierFreqArray[m_zeroSpanMultiCarrierIndex - 1].Value;
            else
                m_zeroSpanEngine.CenterFrequency = m_centerFreq.Value;
            m_zeroSpanEngine.ResolutionBandwidthType = PhysicsEnums.RBWType.NonHalf;
            m_zeroSpanEngine.MechAttenuation = m_mechAtten.Value;
            m_zeroSpanEngine.ElecAttenuation = m_elecAtten.Value;
            m_zeroSpanEngine.ElecAttenBypass = m_elecAttBypass.Value;
            m_zeroSpanEngine.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(DataDictionary, true);
            m_zeroSpanEngine.FeGain = m_FeGain.Value;
            m_zeroSpanEngine.FeGainMode = (BriroDor.Types.ManualAutoOff)m_FeGainMode.Value;
            m_zeroSpanEngine.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
            m_zeroSpanEngine.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
            m_zeroSpanEngine.AutoTrigger = false;
            double triggerDelay = 0;
            double timeSlotDelay = 0;
            bool triggerDelayState = false;
            // The timeslot delay grows linearly with the slot number; for slot 3 it is three times
            // the per-slot time. When the timeslot state is off, the delay stays 0.
            if (m_timeSlotStateOn.Value)
                timeSlotDelay = 576.923076923077e-6*m_timeSlot.Value;
            m_zeroSpanEngine.TrigGlitchMaskToFrameTrigSyncGlitchMask = true;
            // Each trigger source selects the engine's trigger source, sets a trigger level where
            // needed, and reads its own delay-state flag. When that flag is set, the case adds its
            // delay to triggerDelay.
            switch (triggerSource.Value)
            {
                // The external array trigger parameters are arrays, and this source reads element
                // 1 of each, while ExternalFrame below reads element 0.
                case BriroDor.Types.TriggerSource.ExternalArray_AmplSquelch:
                    m_zeroSpanEngine.TriggerSource = Types.TriggerSource.ExternalArray;
                    m_zeroSpanEngine.TriggerLevel =
                        ((IAmplitudeParameterArray)
                         DataDictionary.SafeGet("External Array Trigger Level"))[1].Value;
                    triggerDelayState =
                        ((IBooleanParameterArray)
                         DataDictionary.SafeGet("External Array Trigger Delay State"))[1].Value;
                    if (triggerDelayState)
                        triggerDelay +=
                            ((ITimeParameterArray)
                             DataDictionary.SafeGet("External Array Trigger Delay"))[1].Value;
                    break;
                case BriroDor.Types.TriggerSource.ExternalFrame:
                    m_zeroSpanEngine.TriggerSource = Types.TriggerSource.ExternalFrame;
                    m_zeroSpanEngine.TriggerLevel =
                        ((IAmplitudeParameterArray)
                         DataDictionary.SafeGet("External Array Trigger Level"))[0].Value;
                    triggerDelayState =
                        ((IBooleanParameterArray)
                         DataDictionary.SafeGet("External Array Trigger Delay State"))[0].Value;
                    if (triggerDelayState)
                        triggerDelay +=
                            ((ITimeParameterArray)
                             DataDictionary.SafeGet("External Array Trigger Delay"))[0].Value;
                    break;
                case BriroDor.Types.TriggerSource.Line:
                    m_zeroSpanEngine.TriggerSource = Types.TriggerSource.Line;
                    triggerDelayState = ((IBooleanParameter)DataDictionary.SafeGet("Line Trigger Delay State")).Value;
                    if (triggerDelayState)
                        triggerDelay += ((ITimeParameter)DataDictionary.SafeGet("Line Trigger Delay")).Value;
                    break;
                case BriroDor.Types.TriggerSource.PeriodicTimer:
                    m_zeroSpanEngine.TriggerSource = Types.TriggerSource.FrameTrigger;
                    // The periodic timer drives the engine's frame trigger, and this inner switch
                    // picks the frame sync source. Unlisted sync values fall back to Immediate,
                    // and only the external array and RF burst syncs set a trigger level.
                    switch ((BriroDor.Types.PeriodTrigSyncSource)m_periodicTimerSyncSource.Value)
                    {
                        case BriroDor.Types.PeriodTrigSyncSource.Immediate:
                            m_zeroSpanEngine.FrameTrigSync = Types.PeriodTrigSyncSource.Immediate;
                            break;
                        case BriroDor.Types.PeriodTrigSyncSource.ExternalArray_AmplSquelch_Slot2:
                            m_zeroSpanEngine.FrameTrigSync = Types.PeriodTrigSyncSource.ExternalArray_Gate_Frame;
                            m_zeroSpanEngine.TriggerLevel =
                                ((IAmplitudeParameterArray)
                                 DataDictionary.SafeGet("External Array Trigger Level"))[0].Value;
                            break;
                        case BriroDor.Types.PeriodTrigSyncSource.ExternalArray_AmplSquelch_Slot3:
                            m_zeroSpanEngine.FrameTrigSync = Types.PeriodTrigSyncSource.ExternalArray_Gate_Aux;
                            m_zeroSpanEngine.TriggerLevel =
                                ((IAmplitudeParameterArray)
                                 DataDictionary.SafeGet("External Array Trigger Level"))[1].Value;
                            break;
                        case BriroDor.Types.PeriodTrigSyncSource.RFBurst:
                            m_zeroSpanEngine.FrameTrigSync = Types.PeriodTrigSyncSource.Rfb;
                            m_zeroSpanEngine.TriggerLevel = GetRfbTriggerLevel();
                            break;
                        case BriroDor.Types.PeriodTrigSyncSource.Pxi:
                            m_zeroSpanEngine.FrameTrigSync = GetPeriodPxiTrigSource();
                            break;
                        default:
                            m_zeroSpanEngine.FrameTrigSync = Types.PeriodTrigSyncSource.Immediate;
                            break;
                    }
                    triggerDelayState = ((IBooleanParameter)DataDictionary.SafeGet("Periodic Timer Trigger Delay State")).Value;
                    if (triggerDelayState)
                        triggerDelay += ((ITimeParameter)DataDictionary.SafeGet("Periodic Timer Trigger Delay")).Value;
                    break;
                case BriroDor.Types.TriggerSource.RFBurst:
                    // Swept OFF-switching measurements and the AAS two-carrier class use the frame
                    // trigger synchronised to the RF burst. Every other RF burst case triggers on
                    // the burst directly, and both paths use the same burst level.
                    if (((MAC.Orfs.MeasMethod)m_measMethod.Value == MAC.Orfs.MeasMethod.Swept &&
                        (MAC.Orfs.MeasType)m_measType.Value == MAC.Orfs.MeasType.OFFSwitching) ||
                        (BriroDor.Types.GsmBtsClass)m_btsClass.Value == BriroDor.Types.GsmBtsClass.AAS_2Carrier)
                    {
                        m_zeroSpanEngine.TriggerSource = Types.TriggerSource.FrameTrigger;
                        m_zeroSpanEngine.FrameTrigSync = Types.PeriodTrigSyncSource.Rfb;
                    }
                    else
                    {
                        m_zeroSpanEngine.TriggerSource = Types.TriggerSource.Rfb;
                    }
                    m_zeroSpanEngine.TriggerLevel = GetRfbTriggerLevel();
                    triggerDelayState = ((IBooleanParameter)DataDictionary.SafeGet("RFBurst Trigger Delay State")).Value;
                    if (triggerDelayState)
                        triggerDelay += ((ITimeParameter)DataDictionary.SafeGet("RFBurst Trigger Delay")).Value;
                    break;
                case BriroDor.Types.TriggerSource.Immediate:
                    m_zeroSpanEngine.TriggerSource = Types.TriggerSource.Immediate;
                    break;
                // Free run and random triggering both map to the engine's video trigger and take
                // the video trigger delay settings.
                case BriroDor.Types.TriggerSource.Free_Run:
                case BriroDor.Types.TriggerSource.Random:
                    m_zeroSpanEngine.TriggerSource = Types.TriggerSource.Video;
                    triggerDelayState = ((IBooleanParameter)DataDictionary.SafeGet("Video Trigger Delay State")).Value;
                    if (triggerDelayState)
                        triggerDelay += ((ITimeParameter)DataDictionary.SafeGet("Video Trigger Delay")).Value;
                    break;
                case BriroDor.Types.TriggerSource.ProtocolFrameAligned:
                    m_zeroSpanEngine.TriggerSource = Types.TriggerSource.ProtocolFrameAligned;
                    if (triggerDelayState)
                        triggerDelay +=
                            ((ITimeParameter)
                             DataDictionary.SafeGet("Protocol FrameAligned Event Delay")).Value;
                    break;
                case BriroDor.Types.TriggerSource.PxiBackplane:
                    m_zeroSpanEngine.TriggerSource = TriggerUtils.ConvertTriggerSource(DataDictionary, triggerSource);
                    triggerDelayState = ((IBooleanParameter)DataDictionary.SafeGet("Pxi Backplane Trigger Delay State")).Value;
                    if (triggerDelayState)
                        triggerDelay +=
                            ((ITimeParameter)DataDictionary.SafeGet("Pxi Backplane Trigger Delay")).Value;
                    break;
                case BriroDor.Types.TriggerSource.AIQ_SW_Event:
                    m_zeroSpanEngine.TriggerSource = Types.TriggerSource.SwEvent;
                    triggerDelayState = ((IBooleanParameter)DataDictionary.SafeGet("Internal Trigger Delay State")).Value;
                    if (triggerDelayState)
                        triggerDelay += ((ITimeParameter)DataDictionary.SafeGet("Internal Trigger Delay")).Value;
                    break;
                // Unlisted trigger sources fall back to the external frame trigger with no level
                // or delay taken from the parameters.
                default:
                    m_zeroSpanEngine.TriggerSource = Types.TriggerSource.ExternalFrame;
                    break;
            }
            // Source delay and timeslot delay are summed, and the delay is enabled if either one
            // is active. Example: a source delay of 10e-6 s plus slot 1 gives 10e-6 s plus one
            // per-slot time.
            m_zeroSpanEngine.TriggerDelay = triggerDelay + timeSlotDelay;
            m_zeroSpanEngine.TriggerDelayState = triggerDelayState || m_timeSlotStateOn.Value;
            m_zeroSpanEngine.FrameTrigPeriod = ((ITimeParameter)DataDictionary.SafeGet("Periodic Timer Period")).Value;
            m_zeroSpanEngine.FrameTrigOffsetOnce = 0;
            m_zeroSpanEngine.TriggerHoldoffMode = ((IBooleanParameter)DataDictionary.SafeGet("Trigger Holdoff State")).Value;
            m_zeroSpanEngine.TriggerHoldoffType = (BriroDor.Types.TriggerHoldoffType)((IEnumParameter)DataDictionary.SafeGet("Trigger Holdoff Type")).Value;
            // The holdoff time is read only when holdoff is enabled; otherwise 0 is passed.
            m_zeroSpanEngine.TriggerHoldoff = m_zeroSpanEngine.TriggerHoldoffMode
                                                  ? ((ITimeParameter)DataDictionary.SafeGet("Trigger Holdoff")).Value
                                                  : 0;
            // Trigger slope
            switch ((BriroDor.Types.Slope)m_gatePolarity.Value)
            {
                case BriroDor.Types.Slope.NEGative:
                    m_zeroSpanEngine.TriggerSlope = PhysicsEnums.TriggerSlope.Negative;
                    break;
                case BriroDor.Types.Slope.POSitive:
                    m_zeroSpanEngine.TriggerSlope = PhysicsEnums.TriggerSlope.Positive;
                    break;
                default:
                    m_zeroSpanEngine.TriggerSlope = PhysicsEnums.TriggerSlope.Negative; // The default
                    break;
            }
            // Platform settings
            m_zeroSpanEngine.PlatformDatabase = m_platformDatabase;
            // The LO mode is derived from the legacy mode, the phase noise option and the slowest
            // acquisition technique, using the platform database.
            m_zeroSpanEngine.LOMode = Utilities.GetLoMode(PhysicsEnums.LOMode.Legacy, m_phaseNoiseOption.Value, 0,
                                                          BriroDor.Types.AcquisitionTech.Super_Slow, m_platformDatabase);
            m_zeroSpanEngine.PhaseNoiseOption = m_phaseNoiseOption.Value;
            // FFT sweeps are allowed only on the UXA and PXA product families and disabled on all
            // others.
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.UXA ||
                LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.PXA)
                m_zeroSpanEngine.SweepAllowFft = true;
            else
                m_zeroSpanEngine.SweepAllowFft = false;
            // The setup assistant runs after all engine properties have been assigned and before
            // the engine's Setup, so it sees the final configuration.
            m_setupAssistantZeroSpan.Run();
            m_zeroSpanEngine.Setup();
        }
        /// <summary>
        /// Returns the RF burst trigger level. In relative mode it reuses m_previousTriggerLevel
        /// once that field differs from -999, and otherwise reads the absolute level parameter.
        /// Outside relative mode it always reads the absolute level.
        /// </summary>
        private double GetRfbTriggerLevel()
        {
            double triggerLevel = -999;
            if (TriggerUtils.IsRfBurstRel(DataDictionary))
            {
                if (m_previousTriggerLevel == -999)
                    triggerLevel = ((IAmplitudeParameter)DataDictionary.SafeGet("RFBurst Trigger Level Abs")).Value;
                else
                    triggerLevel = m_previousTriggerLevel;
            }
            else
                triggerLevel = ((IAmplitudeParameter)DataDictionary.SafeGet("RFBurst Trigger Level Abs")).Value;
            return triggerLevel;
        }
        private Types.PeriodTrigSyncSource GetPeriodPxiTrigSource()
        {
            IIntParameter trigLine = DataDictionary.SafeGet("Pxi Backplane Trigger Line") as IIntParameter;
            int backEdgeTrig = trigLine != null ? trigLine.Value : -1;
            Types.PeriodTrigSyncSource rtnPxiSrc = Types.PeriodTrigSyncSource.Pxi0;
            switch (backEdgeTrig)
            {
                case 0:
                    rtnPxiSrc = Types.PeriodTrigSyncSource.Pxi0;
                    break;
                case 1:
                    rtnPxiSrc = Types.PeriodTrigSyncSource.Pxi1;
                    break;
                case 2:
                    rtnPxiSrc = Types.PeriodTrigSyncSource.Pxi2;
                    break;
                case 3:
                    rtnPxiSrc = Types.PeriodTrigSyncSource.Pxi3;
                    break;
                case 4:
                    rtnPxiSrc = Types.PeriodTrigSyncSource.Pxi4;
                    break;
                case 5:
                    rtnPxiSrc = Types.PeriodTrigSyncSource.Pxi5;
                    break;
                case 6:
                    rtnPxiSrc = Types.PeriodTrigSyncSource.Pxi6;
                    break;
                case 7:
                    rtnPxiSrc = Types.PeriodTrigSyncSource.Pxi7;
                    break;
            }
            return rtnPxiSrc;
        }
        private PhysicsEnums.GateSource GetGatePxiTrigSource()
        {
            IIntParameter trigLine = DataDictionary.SafeGet("Pxi Backplane Trigger Line") as IIntParameter;
            int backEdgeTrig = trigLine != null ? trigLine.Value : -1;
            PhysicsEnums.GateSource rtnPxiSrc = PhysicsEnums.GateSource.Pxi0;
            switch (backEdgeTrig)
            {
                case 0:
                    rtnPxiSrc = PhysicsEnums.GateSource.Pxi0;
                    break;
                case 1:
                    rtnPxiSrc = PhysicsEnums.GateSource.Pxi1;
                    break;
                case 2:
                    rtnPxiSrc = PhysicsEnums.GateSource.Pxi2;
                    break;
                case 3:
                    rtnPxiSrc = PhysicsEnums.GateSource.Pxi3;
                    break;
                case 4:
                    rtnPxiSrc = PhysicsEnums.GateSource.Pxi4;
                    break;
                case 5:
                    rtnPxiSrc = PhysicsEnums.GateSource.Pxi5;
                    break;
                case 6:
                    rtnPxiSrc = PhysicsEnums.GateSource.Pxi6;
                    break;
                case 7:
                    rtnPxiSrc = PhysicsEnums.GateSource.Pxi7;
                    break;
            }
            return rtnPxiSrc;
        }
    }
}
