/*
 * Restarts a sequential frequency scan after a change, but only while the selected trace is
 * updating. Adjust counts active ranges among the first ten range state flags. It then chooses a
 * path. With exactly one active range and a running sequential scan, it also redoes initialization
 * and swept setup before restarting. With any other count, it restarts, and unless a preamp gain
 * or reference level offset change caused this, it also restores the detector bar, live view and
 * continuous mode. Otherwise it may only mark the graph dirty. Each restart holds the scan-stopped
 * flag true around AbortAndRestart, inside a SkipInitiate and DisableSkipInitiate pair.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// SingleRangeAbortAndRestartDepInfo, if the dependent dataobj is a BooleanParameterArray range_State, 
    /// determine if all the ranges have been turned off
    /// (active range count=1), and if yes, perform abort and restart
    /// </summary>
    public class SingleRangeAbortAndRestartDepInfo : GeneralAbortAndRestartDepInfo
    {
        private IEnumParameter m_scanSequence;
        private IBooleanParameter m_isScanStopped;
        private IBooleanParameter m_detectorBarVisible;
        private IBooleanParameter m_detectorBarOn;
        private IBooleanParameter m_bargraphCont;
        private IEnumParameter m_viewMode;
        private FreqScanMeasurement m_meas;
        
        private IBooleanParameterArray m_rangeState;
        private IBooleanParameterArray _traceUpdateArray;
        private IIntParameter _selectedTrace;
        public SingleRangeAbortAndRestartDepInfo(IMeasurement meas, string[] superiors)
            : base(meas, superiors)
        {
            m_scanSequence = (IEnumParameter)meas.DataDictionary[NameStrings.ScanSequence];
            m_isScanStopped = (IBooleanParameter)meas.DataDictionary[NameStrings.IsScanStopped];
            m_detectorBarVisible = (IBooleanParameter)meas.DataDictionary[NameStrings.DetecteorBarVisible];
            m_detectorBarOn = (IBooleanParameter)meas.DataDictionary[NameStrings.DetecteorBarOn];
            m_viewMode = (IEnumParameter)meas.DataDictionary[NameStrings.ViewMode];
            m_bargraphCont = (IBooleanParameter)meas.DataDictionary[NameStrings.BargraphCont];
            m_meas = (FreqScanMeasurement)meas;
            m_rangeState = (IBooleanParameterArray)meas.DataDictionary[NameStrings.RangeState];
            _traceUpdateArray = meas.DataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");
            _selectedTrace = meas.DataDictionary.SafeGet<IIntParameter>("SelectedTrace");

        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            // SelectedTrace is 1-based, so trace 1 reads entry 0; when that trace is not updating,
            // nothing is restarted or marked.
            if(!_traceUpdateArray[_selectedTrace.Value-1].Value)
            {
                return;
            }
            
            DependencyInfo instigator = _dependencyResolver.Instigator;
            int activeRangeCount = 0;
            // Only ten range flags are counted; for example, ranges 1 and 3 on give a count of 2,
            // which takes the general restart path.
            for (int i = 0; i < 10; i++)
            {
                if (m_rangeState[i].Value)
                    activeRangeCount++;
            }
            if (activeRangeCount == 1 && !m_isScanStopped.Value &&
                m_scanSequence.Value == ScanSequence.Sequential)
            {
                // This path alone clears SkipInitialization before restarting.
                m_meas.SkipInitialization = false;                                 
                m_meas.TurnOnGraphDirtyMarker();
                // The stopped flag stays true through the abort and restart and is cleared before
                // SignalInitiateMeas, the same order every restart path below uses.
                m_isScanStopped.Value = true;
                
                m_meas.SkipInitiate();

                //  To avoid wrong wes settings with axt defaults when recalled.  The trigger state
                //    is stale because DataObjectInitialization is still waiting on the InitiateMeasurement
                //    task that is signaled after this update.  So set to the wes to axt defaults...
                SetupMacParam.Instance.SetupMacSweptParameters();

                m_meas.AbortAndRestart();    
                
                m_isScanStopped.Value = false;
                
                m_meas.SignalInitiateMeas();
                
                m_meas.DisableSkipInitiate();
            }
            else if (!m_isScanStopped.Value && m_scanSequence.Value == ScanSequence.Sequential)
            {
                if (instigator != null)
                {
                    // Instigators are matched by name; for these two the restart returns early,
                    // skipping the detector bar, view mode and continuous mode restoration further
                    // down.
                    if (instigator.Name == "ExtGainPreampDepInfo" || instigator.Name == "RefLevelOffsetDepInfo")
                    {
                        m_meas.TurnOnGraphDirtyMarker();
                        m_isScanStopped.Value = true;

                        m_meas.SkipInitiate();

                        m_meas.AbortAndRestart();

                        m_isScanStopped.Value = false;

                        m_meas.SignalInitiateMeas();

                        m_meas.DisableSkipInitiate();
                        return;
                    }
                }

                m_meas.TurnOnGraphDirtyMarker();
                m_isScanStopped.Value = true;
                
                m_meas.SkipInitiate();                
                m_meas.AbortAndRestart();
                
                // The detector bar is made visible again only when it is switched on; the view
                // returns to Live, and continuous mode copies the bargraph continuous setting
                // before initiation is signaled.
                if (m_detectorBarOn.Value)
                {
                    m_detectorBarVisible.Value = true;
                }
                m_viewMode.Value = ViewMode.Live;
                

                m_meas.ContinuousMode.Value = m_bargraphCont.Value;
                m_meas.SignalInitiateMeas();

                m_meas.DisableSkipInitiate();
            }
            else if (instigator != null && instigator.Name != "TraceUpdateDepInfo")  // Fast recovery from IF Out of Range
            {
                // Reached when the scan is stopped or not sequential; the graph is marked dirty
                // except for a null instigator or one named TraceUpdateDepInfo.
                m_meas.TurnOnGraphDirtyMarker();
            }
        }
    }
}
