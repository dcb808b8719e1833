/*
 * Keeps one frequency-scan range's scan time and per-point measurement time consistent with that
 * range's span, RBW, points and detector settings. RangeScanTimeDepInfo is bound to the scan time
 * at one range index. In Adjust, when scan time is auto and the scan type is swept, it sets scan
 * time to the longest swept-acquisition time over detectors whose trace update is on, and derives
 * the per-point measurement time from it. In every other case it replaces the bound value with a
 * quantized sweep time. When more than one EMI detector type is selected, totals above 2400 s are
 * clipped, and parameters that are disabled are briefly enabled for each write and then disabled
 * again. RangeScanTimeModeDepInfo copies the scan-time auto mode into the measurement-time mode.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using JetBrains.Annotations;
using BriroDor.GpsaTypes;
using Keysight.NativeMemory.Arrays;
using System;
using BriroDor.MacUtilities;
using Agilent.SAPhysics;
using Agilent.SAPhysics.ExternalMixing;
using Keysight.Ccl.Api;
using Keysight.Physics;
using Keysight.SA.Data;
using Agilent.Physics;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Time info
    /// </summary>
    public class RangeScanTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Time, frequency, points and auto-mode parameters below are taken at this instance's
        /// range index, so each instance serves exactly one range.
        /// </summary>
        private ITimeParameter                          m_rangeMeasTime;
        private ITimeParameter                          m_rangeScanTime;
        private IBooleanParameter                       m_rangeMeasTimeAuto;
        private IBooleanParameter                       m_rangeScanTimeAuto;
        private IFrequencyParameter                     m_rangeStartFreq;        
        private IFrequencyParameter                     m_rangeStopFreq;
        private IFrequencyParameter                     m_rangeRbwx;        
        private IIntParameter                           m_rangeScanPoints;  
        /// <summary>
        /// Detector and trace update are whole arrays shared across ranges; element j of one pairs
        /// with element j of the other.
        /// </summary>
        private IEnumParameterArray                     m_detArray;
        private IBooleanParameterArray                  m_traceUpdateArray;        
        private SweepTimeRule                           m_sweepTimeRule;
        private IMessageService                         m_messageService;
        private IEnumParameter                          m_scanType;
        private ISAResourceManager                      m_resources;
        private ISAResourceManagerFactory               factory;
        /// <summary>
        /// Number of distinct EMI detector types (0 to 3) selected, recomputed by
        /// CheckNumberOfEMIDetectors before each limit check.
        /// </summary>
        private int                                     m_numEMIDetectors;
        private IBooleanParameter                       m_rfpreselState;
        private IEnumParameter                          m_rfPreselBandLock;
        private IEnumParameter                          m_rfSignalInput;
        private IEnumParameter                          m_rfInputPort;
        /// <summary>
        /// Mixer setup passed unchanged into every swept-acquisition time calculation.
        /// </summary>
        private MixerSetup                              ms;
        private FreqScanMeasurement                     m_meas;

        /// <summary>
        /// The base receives the scan time at this index as the object being adjusted (read back as
        /// _externalObj in Adjust), plus dependency names that carry this range's "[index]" suffix
        /// so only this range's changes trigger it.
        /// </summary>
        public RangeScanTimeDepInfo([NotNull] IDataDictionary info, int index, IMeasurement meas) :
            base(((ITimeParameterArray) info[NameStrings.RangeScanTime])[index],
                new[]
                {
                    NameStrings.RangeScanTimeMode      + "[" + index + "]",
                    NameStrings.RangeCentFreq          + "[" + index + "]",
                    NameStrings.RangeSpan              + "[" + index + "]",
                    NameStrings.RangeRBW               + "[" + index + "]",
                    NameStrings.RangeRBWX              + "[" + index + "]",
                    NameStrings.ScanType               + "[" + index + "]",                   
                    typeof(DetectorDepInfo).Name,
                    typeof(RangeStartFreqDepInfo).Name,
                    typeof(RangeStopFreqDepInfo).Name,
                    typeof(RangeScanPointsDepInfo).Name,
                    typeof(RangeRBWDepInfo).Name,
                    typeof(RangeStateArrayDepInfo).Name
                },
                NameStrings.RangeScanTime + "[" + index + "]"
            )
        {
            m_rangeScanTime = ((ITimeParameterArray) info[NameStrings.RangeScanTime])[index];
            m_rangeMeasTime = ((ITimeParameterArray) info[NameStrings.RangeMeasTime])[index]; 
            m_rangeScanTimeAuto = ((IBooleanParameterArray)info[NameStrings.RangeScanTimeMode])[index];
            m_rangeMeasTimeAuto = ((IBooleanParameterArray)info[NameStrings.RangeMeasTimeMode])[index];
            m_rangeStartFreq = ((IFrequencyParameterArray) info[NameStrings.RangeStartFreq])[index];
            m_rangeStopFreq = ((IFrequencyParameterArray) info[NameStrings.RangeStopFreq])[index];
            m_rangeRbwx = ((IFrequencyParameterArray)info[NameStrings.RangeRBWX])[index];
            m_rangeScanPoints = ((IIntParameterArray) info[NameStrings.RangeScanPoints])[index];            
            // Fetched without an index because CalculateCoupledSweepTime and
            // CheckNumberOfEMIDetectors walk all detector entries.
            m_detArray = (IEnumParameterArray) info["Detector"];
            m_traceUpdateArray = (IBooleanParameterArray) info["Trace Update"];     
            m_scanType = (IEnumParameter)info[NameStrings.ScanType];
            m_rfpreselState = (IBooleanParameter)info["EMIPreselectorState"];
            m_rfPreselBandLock = (IEnumParameter)info["RF Presel Band Lock"];
            m_rfSignalInput = (IEnumParameter)info["RF Signal Input"];
            // Unlike the other RF settings, the input port is per range.
            m_rfInputPort = ((IEnumParameterArray)info[NameStrings.RangeInput])[index];
            ms = (MixerSetup)info["MixerSetup"];
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            m_meas = (FreqScanMeasurement)meas;

            IPhysicsRequestFactories physicsRequestFactoryies = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            Agilent.Physics.PhysicsRequestFactory physicsFactory = (Agilent.Physics.PhysicsRequestFactory)physicsRequestFactoryies.SAPhysicsRequestFactory;
            // Computes both the coupled swept-acquisition time and the quantized manual sweep time
            // used in Adjust.
            m_sweepTimeRule = new SweepTimeRule(physicsFactory, Utils.DataSource.LocationType.Hardware, false);

            _data = info;

            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // Supplies the message text posted when a time is clipped to 2400 s.
            m_resources = factory.GetResourceManager("EMIReceiver");
        }

        public override void FirstChange()
        {
            // Raises scan time first so the measurement time derived below is never under its
            // minimum. Example: 1 ms over 1001 points gives 1 µs per point; with a 10 µs minimum
            // the scan time becomes 10 ms.
            SetsScanTimeFloor();

            // A swept scan switches scan time auto off and forces measurement time auto off too,
            // enabling that flag only for the write if it was disabled.
            if ((ScanType)m_scanType.Value == ScanType.Swept)
            {
                m_rangeScanTimeAuto.Value = false;               
                if (!m_rangeMeasTimeAuto.Enabled)
                {
                    m_rangeMeasTimeAuto.Enabled = true;
                    m_rangeMeasTimeAuto.Value = false;
                    m_rangeMeasTimeAuto.Enabled = false;
                }
            }

            CheckNumberOfEMIDetectors();
            // Passing true posts the clipping message whenever scan time is above 2400 s here,
            // unlike Adjust, which posts it only if the old value was already over.
            CheckScanTimeLimit(true);

            // Measurement time is scan time divided by the number of point intervals, e.g. 10 s
            // over 1001 points gives 10 ms per point.
            if (!m_rangeMeasTime.Enabled)
            {   
                m_rangeMeasTime.Enabled = true;
                m_rangeMeasTime.Value = m_rangeScanTime.Value / (m_rangeScanPoints.Value - 1);
                m_rangeMeasTime.Enabled = false;   
            }
            else
            {
                m_rangeMeasTime.Value = m_rangeScanTime.Value / (m_rangeScanPoints.Value - 1);
            }

            m_meas.CheckIfMeasUncalOrSweepRateUnavailable();
        }

        public override void Adjust()
        {
            double sweepTimeCalc          = 0.0;
            SwpTimeAutoRule swpTimeAutoRule = SwpTimeAutoRule.Normal;
            // The detector count is refreshed on every pass because detector changes are among
            // this object's dependencies.
            CheckNumberOfEMIDetectors();

            // A zero or negative span returns before any time or the uncal/sweep-rate check is
            // touched.
            if (m_rangeStopFreq.Value - m_rangeStartFreq.Value <= 0.0)
            {
                return;
            }

            // Calculate the sweeptime
            sweepTimeCalc = CalculateCoupledSweepTime(swpTimeAutoRule);              
            
            // If the scantime is auto coupled , calculate the Sweeptime
            if (m_rangeScanTimeAuto.Value && (ScanType)m_scanType.Value == ScanType.Swept)
            {                
                if (!m_rangeScanTime.Enabled) 
                {
                    // set coupled Scantime 
                    m_rangeScanTime.Enabled = true;
                    // The over-limit state is captured from the previous value, so a message is
                    // posted only if the old value was already over 2400 s. Example: old 100 s,
                    // new 3000 s with two EMI detectors is clipped to 2400 s silently.
                    bool overLimit = m_rangeScanTime.Value > 2400.0;
                    m_rangeScanTime.Value = sweepTimeCalc;
                    CheckScanTimeLimit(overLimit);
                    m_rangeScanTime.Enabled = false;
                }
                else
                {
                    // set coupled Scantime 
                    bool overLimit = m_rangeScanTime.Value > 2400.0;
                    m_rangeScanTime.Value = sweepTimeCalc;
                    CheckScanTimeLimit(overLimit);
                }

                // Number of point intervals; a single-point scan uses 1 so the division below
                // stays defined. Example: 501 points gives 500.
                int pts = m_rangeScanPoints.Value == 1 ? m_rangeScanPoints.Value : m_rangeScanPoints.Value - 1;

                if (!m_rangeMeasTime.Enabled)
                {
                    // The total is capped at 4000 s before dividing, e.g. 5000 s over 500
                    // intervals gives 8 s per point. CheckMeasTimeLimit may then cut it to 4.8 s
                    // if more than one EMI detector type is in use.
                    double newVal = sweepTimeCalc > 4000.0 ? 4000.0 : sweepTimeCalc;
                    m_rangeMeasTime.Enabled = true;
                    bool overLimit = m_rangeMeasTime.Value*pts > 2400.0;
                    m_rangeMeasTime.Value = newVal / pts;
                    CheckMeasTimeLimit(pts, overLimit);
                    m_rangeMeasTime.Enabled = false;
                }
                else
                {
                    double newVal = sweepTimeCalc > 4000.0 ? 4000.0 : sweepTimeCalc;
                    bool overLimit = m_rangeMeasTime.Value*pts > 2400.0;
                    m_rangeMeasTime.Value = newVal / pts;
                    CheckMeasTimeLimit(pts, overLimit);
                }
                    
            }

            // Else the scantime is manual , calculate the quantized Sweeptime
            else
            {
                // Manual scan time or a non-swept scan: the current scan time is quantized for
                // this span and point count, and written back only if it changed.
                double span = m_rangeStopFreq.Value - m_rangeStartFreq.Value;
                double qSweepTime = SweepTimeRule.CalcQuantizedSweepTime(
                                                m_rangeScanTime.Value,
                                                m_rangeScanPoints.Value,
                                                span
                                                 );

                AssignIfDifferent((ITimeParameter)_externalObj, qSweepTime);
            }

            m_meas.CheckIfMeasUncalOrSweepRateUnavailable();
        }

        /// <summary>
        /// Clamps only from above to the parameter's maximum, and skips the write when the value
        /// already matches, so an unchanged value is not reassigned.
        /// </summary>
        private static void AssignIfDifferent(ITimeParameter parm, double newValue)
        {
            newValue = Math.Min(parm.MaxValue, newValue);
            if (parm.Value != newValue)
                parm.Value = newValue;
        }

        /// <summary>
        /// Returns the largest acquisition time over entries whose trace update is on, or 0.0 when
        /// none is on. RBWX is passed in two arguments, once as is and once times ten.
        /// </summary>
        private double CalculateCoupledSweepTime(SwpTimeAutoRule sweepTimeAutoRuleValue)
        {
            double sweepTime = 0.0;

            // Uses the detector array's size to index the trace update array, so both arrays must
            // hold at least that many elements.
            for (int j = 0; j < m_detArray.Size; j++)
            {
                if (m_traceUpdateArray[j].Value)
                {
                    double sweepTimeCalc = m_sweepTimeRule.CalcSweptAcqSweepTime(
                                                                    m_rangeStartFreq.Value,
                                                                    m_rangeStopFreq.Value,
                                                                    m_rangeRbwx.Value,
                                                                    (10.0 * m_rangeRbwx.Value),
                                                                    m_rangeScanPoints.Value,
                                                                    (Detector)m_detArray[j].Value,
                                                                    sweepTimeAutoRuleValue,                                                                    
                                                                    GateMethod.None, 
                                                                    false,
                                                                    0.0, 
                                                                    GateControl.Edge, 
                                                                    Agilent.Physics.LOMode.Wide,
                                                                    m_rfpreselState.Value,
                                                                    (RFPreselBandLock)m_rfPreselBandLock.Value,
                                                                    (RFSignalInput)m_rfSignalInput.Value,
                                                                    (RfInputPort)m_rfInputPort.Value,
                                                                    ms,
                                                                    true,
                                                                    (ChirpSweepParams)null,
                                                                    default(ImageProtectMode),
                                                                    false,
                                                                    false);


                    sweepTime = Math.Max(sweepTime, sweepTimeCalc);
                }
            }
           
            return sweepTime;               
        }

        /// <summary>
        /// Examines only the first three detector entries and counts each EMI type once. Example:
        /// QPeak, QPeak, Average gives 2, which turns on the 2400 s limits.
        /// </summary>
        private void CheckNumberOfEMIDetectors()
        {
            m_numEMIDetectors = 0;
            var detectorArray = new[] { Detector.QPeak, Detector.Average, Detector.RmsAverage };
            bool[] isEMIDet = new bool[] { false, false, false };

            for (int pth = 0; pth < 3; pth++)
            {
                for (int det = 0; det < 3; det++)
                {
                    if ((Detector)m_detArray[pth].Value == detectorArray[det])
                    {
                        isEMIDet[det] = true;
                    }
                }
            }

            foreach (var det in isEMIDet)
            {
                if (det)
                    m_numEMIDetectors++;
            }
        }

        /// <summary>
        /// Limits the total (per-point time times intervals) to 2400 s, e.g. 6 s over 500 intervals
        /// is 3000 s and becomes 4.8 s per point. The message is posted only when the caller
        /// reports the old total as over.
        /// </summary>
        private void CheckMeasTimeLimit(int sweepPoint, bool overLimit)
        {
            // limit to 2400 if two or more EMI detectors are used.
            if (m_numEMIDetectors > 1 && (m_rangeMeasTime.Value * sweepPoint) > 2400.0)
            {
                m_rangeMeasTime.Value = 2400.0 / sweepPoint;
                if (overLimit)
                {                    
                    m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.SweepTimeClipped"));
                }
            }
        }

        /// <summary>
        /// Clips scan time itself to 2400 s under the same detector condition; the message depends
        /// on the caller's overLimit flag.
        /// </summary>
        private void CheckScanTimeLimit(bool overLimit)
        {
            // limit to 2400 if two or more EMI detectors are used.
            if (m_numEMIDetectors > 1 && m_rangeScanTime.Value > 2400.0)
            {
                m_rangeScanTime.Value = 2400.0;
                if (overLimit)
                {   
                    m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.SweepTimeClipped"));
                }
            }
        }
        /// <summary>
        /// Floor is the minimum measurement time times the number of point intervals; the scan time
        /// parameter is enabled only for the write if it was disabled.
        /// </summary>
        private void SetsScanTimeFloor()
        {             
            if (!m_rangeScanTime.Enabled)
            {
                m_rangeScanTime.Enabled = true;
                if ((m_rangeScanTime.Value / (m_rangeScanPoints.Value - 1))< m_rangeMeasTime.MinValue)
                {
                    m_rangeScanTime.Value = m_rangeMeasTime.MinValue * (m_rangeScanPoints.Value - 1);
                }
                m_rangeScanTime.Enabled = false;
            }
            else
            {
                if ((m_rangeScanTime.Value / (m_rangeScanPoints.Value - 1)) < m_rangeMeasTime.MinValue)
                {
                    m_rangeScanTime.Value = m_rangeMeasTime.MinValue * (m_rangeScanPoints.Value - 1);
                }
            }
        }
    }    

    /// <summary>
    /// Has no dependency names, so it reacts only to changes of the scan-time mode at its own
    /// index.
    /// </summary>
    public class RangeScanTimeModeDepInfo : DataObjDepInfo
    {
        private IBooleanParameter                       m_rangeScanTimeMode;
        private IBooleanParameter                       m_rangeMeasTimeMode;
        private int _index;

        public RangeScanTimeModeDepInfo([NotNull] IDataDictionary info, int index) : 
            base(((IBooleanParameterArray)info[NameStrings.RangeScanTimeMode])[index], 
            new string[] {},
             NameStrings.RangeScanTimeMode + "[" + index + "]")        
        {
            _data = info;
            _index = index;

            m_rangeScanTimeMode = ((IBooleanParameterArray) info[NameStrings.RangeScanTimeMode])[index];
            m_rangeMeasTimeMode = ((IBooleanParameterArray)info[NameStrings.RangeMeasTimeMode])[index];
        }

        public override void FirstChange()
        {            
            // Range settings are stored and enabled before the write and restored after it; the
            // copy must sit between these two calls.
            RangeUtilities.StoreAndEnableRangeSettingsEnabled(_data, _index);

            //Set the MeasTime mode to the ScanTime mode
            m_rangeMeasTimeMode.Value = m_rangeScanTimeMode.Value;              
            
            RangeUtilities.RestoreRangeSettingsEnabled(_data, _index);
        }
    }
}
