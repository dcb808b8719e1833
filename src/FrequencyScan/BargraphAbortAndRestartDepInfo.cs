/*
 * Runs the bargraph's abort-and-restart step, but only when the scan is stopped or paused and both
 * FM and remeasure are stopped. It then looks at which dependency started the current resolution
 * to decide whether to reset the max hold time, set the meter dirty marker and call the base
 * Adjust. The constructor caches the measurement and its status parameters from the data
 * dictionary, and Adjust reads their current values on each call.
 */
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

#pragma warning disable 1591 // disabling warnings about missing document comments
namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// reset max hold counter
    /// </summary>
    public class BargraphAbortAndRestartDepInfo : GeneralAbortAndRestartDepInfo
    {
        public BargraphAbortAndRestartDepInfo(Application.IMeasurement meas, string[] superiors)
            : base(meas, superiors)
        {
            m_meas = (FreqScanMeasurement)meas;
            m_isScanStopped = meas.DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            m_isScanPaused = meas.DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsScanPaused);
            m_isFMStopped = meas.DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            m_isRemeasStopped = meas.DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
            _centFreq = meas.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            // This flag is read once at construction, so Adjust acts on the FPGA state at that
            // moment, not when it runs.
            _isT2Enabled = FpgaUtil.TimeDomainScanFpgaIsLoaded;
            _resetMaxHoldOnFreqChange = meas.DataDictionary.SafeGet<IBooleanParameter>(Names.ResetMaxHoldOnFreqChange);
        }

        public override void Adjust()
        {
            // If any of these conditions fails, Adjust does nothing: no max hold reset, no dirty
            // marker and no base Adjust.
            if ((m_isScanStopped.Value || m_isScanPaused.Value)
                && m_isFMStopped.Value
                && m_isRemeasStopped.Value)
            {
                DependencyInfo inst = _dependencyResolver.Instigator;

                // With no instigator, the max hold is kept, but the dirty marker and base Adjust
                // still run below.
                if (inst != null)
                {
                    if (inst.Name == typeof(EMICenterFrequencyUIDepInfo).Name)
                    {
                        if (_resetMaxHoldOnFreqChange.Value)
                            m_meas.ResetMaxHoldTime();
                        // The returns skip base Adjust. With the flag set, they also skip the
                        // dirty marker when the new center frequency gives the same band lock as
                        // the preselector. Without the flag, while RPG processing is active, the
                        // marker is set and base Adjust is skipped.
                        if (_isT2Enabled)
                        {
                            // move the dirty marker only if frequency change causes band cross
                            if (m_meas.MonSpecEngine.RFPresel_BandLock ==
                                StateMachine.FftBucketProviderEmcTime.GetBandLock(_centFreq.Value))
                                return;
                        }
                        else if (m_meas.IsProcessingRPG)
                        {
                            m_meas.TurnOnMeterDirtyMarker();
                            return;
                        }
                    }
                    else if (inst.Name != typeof(BargraphContinuousDepInfo).Name)
                        m_meas.ResetMaxHoldTime();
                }
                // This line is reached with no instigator, for a center frequency change that
                // crosses bands or happens outside RPG processing, and for any other instigator.
                // Only BargraphContinuousDepInfo keeps its max hold.
                m_meas.TurnOnMeterDirtyMarker();
                base.Adjust();
            }
        }
        private FreqScanMeasurement m_meas;
        private IBooleanParameter m_isScanStopped;
        private IBooleanParameter m_isScanPaused;
        private IBooleanParameter m_isFMStopped;
        private IBooleanParameter m_isRemeasStopped;
        private IFrequencyParameter _centFreq;
        private bool _isT2Enabled;
        private IBooleanParameter _resetMaxHoldOnFreqChange;
    }//end BargraphAbortAndRestartDepInfo class

}
#pragma warning restore 1591 // restoring warnings about missing document comments
