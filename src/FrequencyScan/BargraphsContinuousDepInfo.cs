/*
 * Keeps the measurement's "Continuous Mode" in line with whichever setting governs it:
 * BargraphContinuousDepInfo copies the bargraph setting while the detector bar is on and visible,
 * and ScanContinuousDepInfo copies the scan setting otherwise. Both name DetecterBarStateDepInfo
 * as their superior, because the bar's on and visible flags decide which class acts. FirstChange
 * also drives the measurement: the bargraph side sets the dirty marker, aborts and restarts, and
 * signals an initiate, while the scan side may arrange a switch to single after the current scan
 * or restart the sweep in back-to-back sequence. Adjust only copies the value across.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Types;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This dependency class supports satisfying the setting that sets the bargraph's continuous
    /// mode to singular when the bargraph's continous mode is set to continuous but the continous mode of
    /// the measurement is set to singular.
    /// </summary>
    public class BargraphContinuousDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for this class
        /// </summary>
        public BargraphContinuousDepInfo(Application.IMeasurement meas, IDataDictionary data)
            : base(data.SafeGet<IParameter>(NameStrings.BargraphCont), m_sups)
        {
            m_contMode = data.SafeGet<IBooleanParameter>("Continuous Mode");
            m_barContMode = data.SafeGet<IBooleanParameter>(NameStrings.BargraphCont);
            m_detectorBarOn = data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn);
            m_detectorBarVisible = data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarVisible);
            m_avgNumber = data.SafeGet<IIntParameter>("Average Number");
            m_freqScanMeas = (FreqScanMeasurement)meas;
            // This flag is read once here, so later changes to the FPGA state are not seen by
            // FirstChange.
            m_isT2Enabled = Utils.FpgaUtil.TimeDomainScanFpgaIsLoaded;
         }

        public override void FirstChange()
        {
            if (m_detectorBarOn.Value
                && m_detectorBarVisible.Value)
            {
                bool changedToSingle;
                // Without the flag, a restart happens only when the measurement was continuous and
                // the bargraph is now single (true and false gives true). With the flag, the new
                // bargraph value is used directly, so switching the bargraph to continuous
                // triggers the restart instead.
                if (!m_isT2Enabled)
                    changedToSingle = m_contMode.Value && !m_barContMode.Value;
                else
                    changedToSingle = m_barContMode.Value;
                m_contMode.Value = m_barContMode.Value;
                // Average Number is forced to 1 on every bargraph change handled here, whether the
                // mode becomes continuous or single.
                m_avgNumber.Value = 1;
                if (changedToSingle)
                {
                    m_freqScanMeas.TurnOnMeterDirtyMarker();
                    m_freqScanMeas.AbortAndRestart();
                }
                // When the bargraph is continuous, the marker is set again even if the restart
                // branch already set it; the initiate signal follows in every case inside this
                // block.
                if (m_barContMode.Value)
                    m_freqScanMeas.TurnOnMeterDirtyMarker();
                m_freqScanMeas.SignalInitiateMeas();
            }
        }

        public override void Adjust()
        {
            if (m_detectorBarOn.Value
                && m_detectorBarVisible.Value)
            {
                // Adjust copies the mode without any restart, marker or initiate, so only
                // FirstChange drives the measurement.
                m_contMode.Value = m_barContMode.Value;  
            }
        }
        private IBooleanParameter m_contMode;
        private IBooleanParameter m_barContMode;
        private IBooleanParameter m_detectorBarOn;
        private IBooleanParameter m_detectorBarVisible;
        private IIntParameter m_avgNumber;
        private bool m_isT2Enabled;
        private FreqScanMeasurement m_freqScanMeas;
        /// <summary>
        /// Superiors
        /// </summary>
        private static string[] m_sups = 
        {
            typeof(DetecterBarStateDepInfo).Name
        };

    }// end BargraphContinuousDepInfo class
    /// <summary>
    /// This dependency class couples the scan continuous setting to the measurement's continuous mode.
    /// </summary>
    public class ScanContinuousDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for this class
        /// </summary>
        public ScanContinuousDepInfo(Application.IMeasurement meas, IDataDictionary data)
            : base(data.SafeGet<IParameter>(NameStrings.ScanCont), m_sups)
        {
            m_contMode = data.SafeGet<IBooleanParameter>("Continuous Mode");
            m_scanContMode = data.SafeGet<IBooleanParameter>(NameStrings.ScanCont);
            m_detectorBarOn = data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn);
            m_detectorBarVisible = data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarVisible);
            m_scanSequence = data.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
            m_isScanStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            m_isRemeasStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
            m_isFMStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            m_seqTriggerByStart = data.SafeGet<IBooleanParameter>(NameStrings.SeqTriggerByStart);
            _dirtyMarker = data.SafeGet<IBooleanParameter>("DirtyMarker");
            _data = data;
            m_freqScanMeas = (FreqScanMeasurement)meas;
        }

        public override void FirstChange()
        {
            if (!m_detectorBarOn.Value || !m_detectorBarVisible.Value)
            {
                // When the measurement is still continuous but the scan was set to single,
                // Continuous Mode is left true and only SetScanSingleWhenDone is set. For example,
                // cont=true and scan=false sets the flag only, while cont=false and scan=true
                // clears the flag and copies true.
                if (m_contMode.Value && !m_scanContMode.Value)
                {
                    m_freqScanMeas.SetScanSingleWhenDone = true;
                }
                else
                {
                    if (m_scanContMode.Value)
                        m_freqScanMeas.SetScanSingleWhenDone = false;
                    m_contMode.Value = m_scanContMode.Value;
                }
            }
            // The restart path needs scan, remeasure and FM all stopped, and it applies only to
            // the BackToBackMeasurement sequence; other sequences stop here.
            if (m_isScanStopped.Value && m_isRemeasStopped.Value && m_isFMStopped.Value)
            {
                //Handling the case where we are in back to back measurement mode, single
                //sweep occurs and dirty marker is not turned on. So we don't want to reset trace
                if ((ScanSequence)m_scanSequence.Value == ScanSequence.BackToBackMeasurement)
                {
                    // Besides the finished single scan and the clear dirty marker, the scan
                    // setting must now be continuous for the trace reset to be skipped.
                    if (m_scanContMode.Value && m_freqScanMeas.SingleScanCompleted && !_dirtyMarker.Value)
                    {
                        m_freqScanMeas.SkipTraceReset = true;
                    }
                    // SeqTriggerByStart is set before the abort and restart is requested.
                    m_seqTriggerByStart.Value = true;
                    m_freqScanMeas.SweepControlStateFactory.DoAbortAndRestart(true);
                }
            }
        }

        public override void Adjust()
        {
            // Adjust follows the same non-bar rule as FirstChange but leaves SetScanSingleWhenDone
            // and the restart logic alone.
            if (!m_detectorBarOn.Value || !m_detectorBarVisible.Value)            
                m_contMode.Value = m_scanContMode.Value;   
        }
        private IBooleanParameter m_contMode;
        private IBooleanParameter m_scanContMode;
        private IBooleanParameter m_detectorBarOn;
        private IBooleanParameter m_detectorBarVisible;
        private IEnumParameter m_scanSequence;
        private IBooleanParameter m_isScanStopped;
        private IBooleanParameter m_isRemeasStopped;
        private IBooleanParameter m_isFMStopped;
        private IBooleanParameter _dirtyMarker;
        private FreqScanMeasurement m_freqScanMeas;
        private IBooleanParameter m_seqTriggerByStart;
        private static string[] m_sups = 
        {
            typeof(DetecterBarStateDepInfo).Name
        };

    }// end ScanContinuousDepInfo class
}
