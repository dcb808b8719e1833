/*
 * Keeps one frequency-scan range's per-point measure time, and the scan time derived from it,
 * consistent with the range's scan type, frequencies, scan points and the detector settings shared
 * by all ranges. The constructor picks this range's elements out of the parameter arrays by index
 * and fetches the services it needs. FirstChange turns off automatic measure time for Swept and
 * TimeDomain scans. Adjust runs only when the stop frequency is above the start: it derives
 * measure time from a swept-acquisition sweep time, quantizes a manual value, or takes the
 * minimum. Both methods end by recomputing scan time as measure time times (points - 1), so the
 * two stay coupled.
 */
using System;
using System.Linq;
using Common.DR;
using Keysight.SA.Data;
using Agilent.SAPhysics;
using Agilent.SAPhysics.ExternalMixing;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.Physics;
using Keysight.Ccl.Api;
using Keysight.Physics;
using BriroDor.MAC.PhysicsEnums;
using LOMode = Agilent.Physics.LOMode;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeMeasTimeDepInfo : DataObjDepInfo
    {
        private ITimeParameter m_rangeScanTime, m_rangeMeasTime;
        private IBooleanParameter m_rangeMeasTimeAuto, m_rangeScanTimeAuto;
        private IFrequencyParameter m_rangeStartFreq, m_rangeStopFreq, m_rangeRbwx;
        private IIntParameter m_rangeScanPoints;
        private IEnumParameterArray m_detArray;
        private IEnumParameter m_scanType;
        private IBooleanParameterArray m_traceUpdateArray;
        private SweepTimeRule m_sweepTimeRule;
        private IMessageService m_messageService;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        /// <summary>
        /// Count of distinct EMI detectors found by CheckNumberOfEMIDetectors. Above 1, the cap on
        /// total measure time drops from 4000 to 2400, and clipping can post a message.
        /// </summary>
        private int m_numEMIDetectors;
        //added for calling calculate sweep time
        private IBooleanParameter m_rfpreselState;
        private IEnumParameter m_rfPreselBandLock;
        private Keysight.SA.Data.IEnumParameter m_rfSignalInput;
        private Keysight.SA.Data.IEnumParameter m_rfInputPort;
        private MixerSetup ms;
        private FreqScanMeasurement m_meas;

        /// <summary>
        /// Passes the base three things: this range's measure time parameter, a list of indexed
        /// parameter names and class names, and this object's own indexed name.
        /// </summary>
        public RangeMeasTimeDepInfo(BriroDor.InstInterfaces.IDataDictionary info, int index, Application.IMeasurement meas) :
            base((IParameter)((ITimeParameterArray)info[NameStrings.RangeMeasTime])[index],
              new string[] { NameStrings.RangeMeasTimeMode + "[" + index.ToString() + "]", 
                NameStrings.RangeCentFreq + "[" + index.ToString() + "]", 
                NameStrings.RangeSpan + "[" + index.ToString() + "]", 
                NameStrings.RangeRBW + "[" + index.ToString() + "]", 
                NameStrings.RangeRBWX + "[" + index.ToString() + "]", 
                NameStrings.RangeScanPoints + "[" + index.ToString() + "]", 
                NameStrings.ScanType + "[" + index.ToString() + "]",
                typeof(DetectorDepInfo).Name, 
                typeof(RangeStartFreqDepInfo).Name,
                typeof(RangeStopFreqDepInfo).Name, 
                typeof(RangeScanPointsDepInfo).Name, 
                typeof(RangeRBWDepInfo).Name, 
                typeof(RangeStepDepInfo).Name,
                typeof(RangeStateArrayDepInfo).Name },
              NameStrings.RangeMeasTime + "[" + index.ToString() + "]")
        {
            m_rangeMeasTime = ((ITimeParameterArray)info[NameStrings.RangeMeasTime])[index];
            m_rangeScanTime = ((ITimeParameterArray)info[NameStrings.RangeScanTime])[index];
            m_rangeMeasTimeAuto = ((IBooleanParameterArray)info[NameStrings.RangeMeasTimeMode])[index];
            m_rangeScanTimeAuto = ((IBooleanParameterArray)info[NameStrings.RangeScanTimeMode])[index];
            m_rangeStartFreq = ((IFrequencyParameterArray)info[NameStrings.RangeStartFreq])[index];
            m_rangeStopFreq = ((IFrequencyParameterArray)info[NameStrings.RangeStopFreq])[index];
            m_rangeRbwx = ((IFrequencyParameterArray)info[NameStrings.RangeRBWX])[index];
            m_rangeScanPoints = ((IIntParameterArray)info[NameStrings.RangeScanPoints])[index];
            // Detector, Trace Update, scan type, and the preselector and signal input settings are
            // read whole rather than per range, so every range shares them.
            m_detArray = (IEnumParameterArray)info["Detector"];
            m_traceUpdateArray = (IBooleanParameterArray)info["Trace Update"];
            m_scanType = (IEnumParameter)info[NameStrings.ScanType];
            m_rfpreselState = (IBooleanParameter)info["EMIPreselectorState"];
            m_rfPreselBandLock = (IEnumParameter)info["RF Presel Band Lock"];
            m_rfSignalInput = (IEnumParameter)info["RF Signal Input"];
            // The input port, unlike those, is this range's own element.
            m_rfInputPort = ((IEnumParameterArray)info[NameStrings.RangeInput])[index];
            ms = (MixerSetup)info["MixerSetup"];
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            IPhysicsRequestFactories pRF = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            PhysicsRequestFactory physicsFactory = (PhysicsRequestFactory)pRF.SAPhysicsRequestFactory;
            // Built once from the SA physics request factory and reused for every sweep time
            // calculation in this object.
            m_sweepTimeRule = new SweepTimeRule(physicsFactory, LocationType.Post, false);
            _data = info;
            m_meas = (FreqScanMeasurement)meas;
        }

        override public void FirstChange()
        {
            // For Swept scans, automatic measure time is switched off. Scan time auto is cleared
            // even when it is disabled: the write is done with it enabled, and it is disabled
            // again afterwards.
            if ((ScanType)m_scanType.Value == ScanType.Swept)
            {
                m_rangeMeasTimeAuto.Value = false;
                if (!m_rangeScanTimeAuto.Enabled)
                {
                    m_rangeScanTimeAuto.Enabled = true;
                    m_rangeScanTimeAuto.Value = false;
                    m_rangeScanTimeAuto.Enabled = false;
                }
                // The detector count must be current before CheckMeasTimeLimit reads it. Passing
                // true lets a clip above 2400 with several detectors post the conflict message.
                CheckNumberOfEMIDetectors();
                CheckMeasTimeLimit(true);
            }
            // TimeDomain makes the same mode changes but skips the detector count and the limit
            // check.
            if ((ScanType)m_scanType.Value == ScanType.TimeDomain)
            {
                m_rangeMeasTimeAuto.Value = false;
                if (!m_rangeScanTimeAuto.Enabled)
                {
                    m_rangeScanTimeAuto.Enabled = true;
                    m_rangeScanTimeAuto.Value = false;
                    m_rangeScanTimeAuto.Enabled = false;
                }
            }
            // Runs for every scan type, so scan time becomes measure time times (points - 1) here.
            SynchronizeScanTime();
            m_meas.CheckIfMeasUncalOrSweepRateUnavailable();
        }

        public override void Adjust()
        {
            double sweepTime;
            SwpTimeAutoRule sweepTimeAutoRuleValue = SwpTimeAutoRule.PointRatio;
            // Counted first, because both limit checks below depend on the count.
            CheckNumberOfEMIDetectors();
            // Nothing is changed when the stop frequency is not above the start.
            if (m_rangeStopFreq.Value - m_rangeStartFreq.Value > 0.0f)
            {
                // Sweep time is computed with the PointRatio rule whatever the branch, though only
                // the auto Swept branch uses it.
                sweepTime = CalculateCoupledSweepTime(sweepTimeAutoRuleValue);
                if (m_rangeMeasTimeAuto.Value && (ScanType)m_scanType.Value == ScanType.Swept)
                {
                    // A disabled measure time parameter is enabled for the write and disabled
                    // again afterwards; an enabled one is written directly below.
                    if (!m_rangeMeasTime.Enabled)
                    {
                        // The total is capped at 4000, then spread over the gaps between points: a
                        // 5000 sweep time over 1001 points gives 4000 / 1000 = 4 per point.
                        double time = (sweepTime > 4000 ? 4000 : sweepTime);
                        m_rangeMeasTime.Enabled = true;
                        // overLimit is read from the value before it is replaced, so the clipped
                        // message is posted only when the old total was already above 2400.
                        bool overLimit = (m_rangeMeasTime.Value * (m_rangeScanPoints.Value - 1) > 2400);
                        m_rangeMeasTime.Value = time / (m_rangeScanPoints.Value - 1);
                        CheckMeasTimeLimit(overLimit);
                        m_rangeMeasTime.Enabled = false;
                    }
                    else
                    {
                        double time = (sweepTime > 4000 ? 4000 : sweepTime);
                        bool overLimit = (m_rangeMeasTime.Value * (m_rangeScanPoints.Value - 1) > 2400);
                        m_rangeMeasTime.Value = time / (m_rangeScanPoints.Value - 1);
                        CheckMeasTimeLimit(overLimit);
                    }
                    if (!m_rangeScanTime.Enabled)
                    {
                        m_rangeScanTime.Enabled = true;
                        bool overLimit = (m_rangeScanTime.Value > 2400);
                        // Scan time takes the uncapped sweep time and is capped only when several
                        // detectors are in use. SynchronizeScanTime at the end then sets it from
                        // measure time.
                        m_rangeScanTime.Value = sweepTime;
                        CheckScanTimeLimit(overLimit);
                        m_rangeScanTime.Enabled = false;
                    }
                    else
                    {
                        bool overLimit = (m_rangeScanTime.Value > 2400);
                        m_rangeScanTime.Value = sweepTime;
                        CheckScanTimeLimit(overLimit);
                    }
                }
                else if (!m_rangeMeasTimeAuto.Value && (ScanType)m_scanType.Value == ScanType.Swept)
                {
                    // Manual Swept: the total time, meas * (points - 1), is quantized for the
                    // point count and span, then divided back into a per-point value.
                    double span;
                    double measTime;

                    span = m_rangeStopFreq.Value - m_rangeStartFreq.Value;
                    measTime = SweepTimeRule.CalcQuantizedSweepTime(m_rangeMeasTime.Value * (m_rangeScanPoints.Value - 1), m_rangeScanPoints.Value, span) / (m_rangeScanPoints.Value - 1);
                    // Written through the base's _externalObj as a time parameter, clamped to its
                    // maximum.
                    AssignIfDifferent((ITimeParameter)_externalObj, measTime);
                }
                else if (m_rangeMeasTimeAuto.Value && (ScanType)m_scanType.Value == ScanType.TimeDomain)
                {
                    // Auto TimeDomain: measure time is set to its minimum allowed value, with the
                    // same enable handling as above.
                    if (!m_rangeMeasTime.Enabled)
                    {
                        m_rangeMeasTime.Enabled = true;
                        m_rangeMeasTime.Value = m_rangeMeasTime.MinValue;
                        m_rangeMeasTime.Enabled = false;
                    }
                    else
                        m_rangeMeasTime.Value = m_rangeMeasTime.MinValue;
                }
                SynchronizeScanTime();
                // Runs last, after measure time and scan time are both set.
                m_meas.CheckIfMeasUncalOrSweepRateUnavailable();
            }
        }

        /// <summary>
        /// Clamps the new value to the parameter's MaxValue and writes it only when it differs from
        /// the current value, so an equal value causes no write.
        /// </summary>
        private static void AssignIfDifferent(ITimeParameter parm, double newValue)
        {
            newValue = Math.Min(parm.MaxValue, newValue);
            if (parm.Value != newValue)
            {
                parm.Value = newValue;
            }
        }

        /// <summary>
        /// Scan time is always derived here, never set on its own: measure time 0.005 over 401
        /// points gives 0.005 * 400 = 2.
        /// </summary>
        private void SynchronizeScanTime()
        {
            if (!m_rangeScanTime.Enabled)
            {
                m_rangeScanTime.Enabled = true;
                m_rangeScanTime.Value = m_rangeMeasTime.Value * (m_rangeScanPoints.Value - 1);
                m_rangeScanTime.Enabled = false;
            }
            else
            {
                m_rangeScanTime.Value = m_rangeMeasTime.Value * (m_rangeScanPoints.Value - 1);
            }
        }

        /// <summary>
        /// Returns the largest swept-acquisition sweep time over the detectors whose trace update
        /// flag is on, or 0 when none is on. It passes RBW X, then 10 times RBW X as the next
        /// argument, with gating off and fundamental LO mode.
        /// </summary>
        private double CalculateCoupledSweepTime(SwpTimeAutoRule sweepTimeAutoRuleValue)
        {
            double calcSweepTime = 0;
            for (int i = 0; i < m_detArray.Size; i++)
            {
                if (m_traceUpdateArray[i].Value)
                {
                    double sweepTime = m_sweepTimeRule.CalcSweptAcqSweepTime(m_rangeStartFreq.Value, m_rangeStopFreq.Value,
                                      m_rangeRbwx.Value, 10.0 * m_rangeRbwx.Value, m_rangeScanPoints.Value,
                                      (Detector)m_detArray[i].Value, sweepTimeAutoRuleValue,
                                      GateMethod.None, false, 0.0, GateControl.Edge, LOMode.Fundamental,
                                      m_rfpreselState.Value, (RFPreselBandLock)m_rfPreselBandLock.Value, (RFSignalInput)m_rfSignalInput.Value, (RfInputPort)m_rfInputPort.Value, ms,
                                      true, null, ImageProtectMode.AutoSegment, false, false);
                    // Keeping the maximum makes the result cover the slowest of the updated
                    // traces.
                    calcSweepTime = Math.Max(calcSweepTime, sweepTime);
                }
            }
            return calcSweepTime;
        }

        /// Figure out how many of the 3 possible EMI detectors are selected
        private void CheckNumberOfEMIDetectors()
        {
            // Only the first three detector entries are examined, and each kind is counted once:
            // Pos, Pos, Avg gives 2. Detectors other than Pos, Avg and QuasiPeak add nothing.
            m_numEMIDetectors = 0;
            Detector[] detectorArray = new Detector[] { Detector.Pos, Detector.Avg, Detector.QuasiPeak };
            bool[] detFound = new bool[] { false, false, false };
            for (int imeas = 0; imeas < 3; ++imeas)
            {
                for (int idet = 0; idet < 3; ++idet)
                {
                    if ((Detector)m_detArray[imeas].Value == detectorArray[idet])
                    {
                        detFound[idet] = true;
                    }
                }
            }

            foreach (bool found in detFound)
            {
                if (found)
                {
                    m_numEMIDetectors++;
                }
            }
        }

        /// <summary>
        /// With more than one EMI detector, the total meas * (points - 1) is capped at 2400, and
        /// SweepTimeClipped is posted only if overLimit. Otherwise the cap is 4000 with no message.
        /// Example: 601 points at 5 each is 3000, which becomes 2400 / 600 = 4.
        /// </summary>
        private void CheckMeasTimeLimit(bool overLimit)
        {
            if (m_numEMIDetectors > 1)
            {
                if (m_rangeMeasTime.Value * (m_rangeScanPoints.Value - 1) > 2400)
                {
                    m_rangeMeasTime.Value = 2400.0 / (m_rangeScanPoints.Value - 1);
                    if (overLimit)
                    {
                        m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.SweepTimeClipped"));
                    }
                }
            }
            else
            {
                if (m_rangeMeasTime.Value * (m_rangeScanPoints.Value - 1) > 4000)
                {
                    m_rangeMeasTime.Value = 4000.0 / (m_rangeScanPoints.Value - 1);
                }
            }
        }

        /// <summary>
        /// Caps scan time at 2400 only when more than one EMI detector is in use; with one
        /// detector, scan time is not capped here.
        /// </summary>
        private void CheckScanTimeLimit(bool overLimit)
        {
            if (m_numEMIDetectors > 1)
            {
                if (m_rangeScanTime.Value > 2400)
                {
                    m_rangeScanTime.Value = 2400.0;
                    if (overLimit)
                    {
                        m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.SweepTimeClipped"));
                    }
                }
            }
        }
    }
}
