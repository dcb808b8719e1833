/*
 * Runs a measurement at the selected marker or at a signal-list entry during a frequency scan.
 * Execute calls Preexecute, ExecuteMAM and PostExecute in that order: the scan is stopped or
 * paused, the EMC standard and RBW filter settings are saved, a frequency goes to the owning
 * measurement's DoMAMarker, and then the settings are restored and the scan restarts or resumes.
 * The constructor caches data-dictionary parameters so the GetMarker lookups can resolve settings
 * per frequency. Each lookup searches the enabled scan ranges and falls back to a global
 * parameter. SetupParameter and SetupAllParameter copy those results into the MAM parameters and
 * the measurement's MAMEngine. GetAutoRBW and SetRbwToRbwx derive bandwidths from the EMC standard
 * and platform tables.
 */
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
namespace BriroDor.Measurements.FrequencyScan
{
    using System;
    using System.Linq;
    using BriroDor.MAC.PhysicsEnums;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.GPSA;
    using Keysight.SA.Data;
    using Names = BriroDor.Names;
    using BriroDor.MAC;


    /// <summary>
    /// Holds state across one measure-at-marker cycle. Preexecute writes the saved standard and
    /// filter fields. The setup methods may change the live standard and compare it with those
    /// saved fields. PostExecuteWithoutClearMsg writes the saved values back. The setup methods
    /// therefore assume Preexecute has already run in the same cycle.
    /// </summary>
    public class MAMarker
    {
        /// <summary>
        /// Owning measurement that supplies the data dictionary, marker handler, MAMEngine,
        /// FinalResult and scan control calls used throughout.
        /// </summary>
        private FreqScanMeasurement m_freqScanMeas;

        public MAMarker(BriroDor.Application.IMeasurement theMeas)
        {
            // The as-cast gives null for any measurement that is not a FreqScanMeasurement, and
            // the next line would then throw. Callers must pass a FreqScanMeasurement.
            m_freqScanMeas = theMeas as FreqScanMeasurement;
            m_data = m_freqScanMeas.DataDictionary;
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            //  get all the states
            m_rangeState = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
            // The range arrays are parallel and indexed by range number, from 0 to
            // RangeParameterStateFactory.numberOfRanges minus 1. Entry i of each array describes
            // the same range, and m_rangeState[i] says whether that range takes part in any
            // lookup.
            m_rangeStartFreq = m_data.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>(NameStrings.RangeStartFreq);
            m_rangeStopFreq = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
            m_rangeRbw = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBW);
            m_rangeRbwMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeRBWMode);
            m_rangeMAMRbw = m_data.SafeGet<IFrequencyParameterArray>(NameStrings.RangeMAMRBW);
            m_rangeAtten = m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.RangeAtten);
            m_rangePreampMode = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState);
            m_rangePreampBand = m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            m_rangeRFInputPort = m_data.SafeGet<IEnumParameterArray>(NameStrings.RangeInput);
            m_rangeAutorange = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutorange);
            m_rangeAutoPreamp = m_data.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutoPreamp);
            // These single-valued parameters are the global fallbacks that the GetMarker lookups
            // return when no enabled range settles the frequency.
            m_rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_rbwMode = m_data.SafeGet<IBooleanParameter>("RbwMode");
            m_atten = m_data.SafeGet<IRelativeAmplitudeParameter>(Names.MechanicalAtten);
            m_autoRange = m_data.SafeGet<IBooleanParameter>(Names.AutoRange);
            m_intPrempMode = m_data.SafeGet<IBooleanParameter>(Names.InternalPreamp);
            m_intPrempBand = m_data.SafeGet<IEnumParameter>(Names.InternalPreampBand);
            m_autoPreamp = m_data.SafeGet<IBooleanParameter>(Names.AutoPreamp);
            m_RFInputPort = m_data.SafeGet<IEnumParameter>(Names.RFInputPort);
            m_preselAdjust = m_data.SafeGet<IFrequencyParameter>(Names.PreselectorAdjust);

            // The MAM parameters are outputs that the setup methods fill for display. The
            // exception is m_mamDetector, which holds one detector choice per slot. SetupParameter
            // reads the slot given by its index, and SetupAllParameter reads slots 0 to 2.
            m_mamDetector = m_data.SafeGet<IEnumParameterArray>(Names.MAMDetector);
            m_mamRbw = m_data.SafeGet<IFrequencyParameter>(NameStrings.MAMRbw);
            m_mamRbwx = m_data.SafeGet<IFrequencyParameter>(NameStrings.MAMRbwx);
            m_mamRbwType = m_data.SafeGet<IEnumParameter>(NameStrings.MAMRbwType);
            m_mamAtten = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.MAMAttenuation);
            m_mamPreampState = m_data.SafeGet<IBooleanParameter>(NameStrings.MAMIntPreampState);
            m_mamPreampBand = m_data.SafeGet<IEnumParameter>(NameStrings.MAMIntPreampBand);
            m_mamPreampMode = m_data.SafeGet<IEnumParameter>(NameStrings.MAMIntPreampMode);
            m_mamFrequency = m_data.SafeGet<IFrequencyParameter>(Names.MAMFrequency);
            m_mamAmplitude = m_data.SafeGet<IAmplitudeParameter>(NameStrings.MAMAmplitude);
            m_mamMarkerPosition = m_data.SafeGet<IDoubleParameter>(NameStrings.MAMMarkerPosition);
            m_mamMarkerTrace = m_data.SafeGet<IEnumParameter>(NameStrings.MAMMarkerTrace);
            m_mamActive = m_data.SafeGet<IBooleanParameter>(Names.MAMActive);
            m_mamCenterPresel = m_data.SafeGet<IBooleanParameter>(Names.MAMCenterPresel);

            // The EMC standard and RBW filter bandwidth are changed temporarily during setup.
            // Their values are saved in Preexecute and put back in PostExecuteWithoutClearMsg.
            m_emcStandard = m_data.SafeGet<IEnumParameter>(Names.EmcStandard);
            rbwFiltBw = m_data.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");


            // Scratch parameters that the RBW lookups reuse on every call. A caller that keeps a
            // returned m_autoRBWX or m_autoRBW object will see its value replaced by the next
            // lookup, so read .Value right away.
            m_autoRBW = new FrequencyParameter();
            m_autoRBWX = new FrequencyParameter();
        }

        private IDataDictionary m_data;
        private IMessageService m_messageService;

        private IEnumParameterArray m_mamDetector;
        private IFrequencyParameter m_mamRbw;
        private IFrequencyParameter m_mamRbwx;
        private IEnumParameter m_mamRbwType;
        private IRelativeAmplitudeParameter m_mamAtten;
        private IBooleanParameter m_mamPreampState;
        private IEnumParameter m_mamPreampBand;
        private IEnumParameter m_mamPreampMode;
        private IBooleanParameter m_mamActive;
        private IBooleanParameter m_mamCenterPresel;

        private IBooleanParameterArray m_rangeState;
        private IFrequencyParameterArray m_rangeStartFreq;
        private IFrequencyParameterArray m_rangeStopFreq;
        private IFrequencyParameterArray m_rangeRbw;
        private IBooleanParameterArray m_rangeRbwMode;
        private IFrequencyParameterArray m_rangeMAMRbw;
        private IRelativeAmplitudeParameterArray m_rangeAtten;
        private IBooleanParameterArray m_rangePreampMode;
        private IEnumParameterArray m_rangePreampBand;
        private IEnumParameterArray m_rangeRFInputPort;
        private IBooleanParameterArray m_rangeAutorange;
        private IBooleanParameterArray m_rangeAutoPreamp;

        private IFrequencyParameter m_rbw;
        private IBooleanParameter m_rbwMode;
        private IEnumParameter m_RFInputPort;
        private IFrequencyParameter m_preselAdjust;

        private IRelativeAmplitudeParameter m_atten;
        private IBooleanParameter m_autoRange;
        private IBooleanParameter m_intPrempMode;
        private IEnumParameter m_intPrempBand;
        private IBooleanParameter m_autoPreamp;

        private IFrequencyParameter m_mamFrequency;
        private IAmplitudeParameter m_mamAmplitude;
        private IDoubleParameter m_mamMarkerPosition;
        private IEnumParameter m_mamMarkerTrace;

        /// <summary>
        /// Snapshot of the EMC standard taken in Preexecute. SetupParameter compares against it and
        /// PostExecuteWithoutClearMsg restores it.
        /// </summary>
        private EmcStandard m_oldEmcStandard;

        private IEnumParameter m_emcStandard;
        private RbwFilterBw m_oldRbwFiltBw;
        private IEnumParameter rbwFiltBw;

        private FrequencyParameter m_autoRBW;
        private FrequencyParameter m_autoRBWX;

        public delegate void DoMeasureAtMarkerDelegate();


        /// <summary>
        /// set marker type to signal type if not already
        /// </summary>
        public void SetMarker()
        {
            // SelectedMarker is 1-based and the marker arrays are 0-based, so marker 1 maps to
            // array index 0. MarkerMax below is given the 1-based value.
            IIntParameter idx = m_data.SafeGet<IIntParameter>("SelectedMarker");
            int nSelectedMarker = idx.Value - 1;
            IEnumParameterArray MarkerType = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            // A marker that is already of signal type is left where it is. Only a marker of
            // another type is switched to signal type and moved to the maximum.
            if (m_freqScanMeas.MarkerDataHandler.GetMarkerType(nSelectedMarker) != BriroDor.Measurements.MarkerDepInfos.MarkerType.SIGNAL)
            {
                MarkerType[nSelectedMarker].Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.SIGNAL;
                m_freqScanMeas.MarkerDataHandler.MarkerMax(idx.Value);
            }
        }

        /// <summary>
        /// SetMarker runs first so the marker's frequency, amplitude, position and trace are in
        /// place before ExecuteMAM reads them.
        /// </summary>
        public void PerformMAM()
        {
            this.SetMarker();
            this.Execute();
        }

        /// <summary>
        /// Passes true to both ends, so the scan is aborted instead of paused. Afterwards it is
        /// restarted only when continuous bargraph mode is on.
        /// </summary>
        public void Execute()
        {
            this.Preexecute(true);
            this.ExecuteMAM();
            this.PostExecute(true);
        }

        public void Preexecute(bool calledFromMeasAtMrk)
        {
            // Pairs with RestoreRFInputPortSetting at the end of PostExecuteWithoutClearMsg. Both
            // setup methods rewrite the RF input port parameter in between.
            m_freqScanMeas.SweepControlStateFactory.SaveRFInputPortSetting();

            if (calledFromMeasAtMrk)
            {
                // SkipInitiate is undone by DisableSkipInitiate in PostExecuteWithoutClearMsg, but
                // only when BargraphCont is true. Otherwise the skip stays set after the cycle
                // ends.
                m_freqScanMeas.SkipInitiate();

                m_freqScanMeas.Abort();
                // Blocks until the abort has finished, so the parameter changes below do not
                // overlap a sweep that is still stopping.
                m_freqScanMeas.WaitAbortDone();
            }
            else
            {
                // Called from outside the measure-at-marker path, the scan is paused instead.
                // PostExecuteWithoutClearMsg resumes it with the same flag set to false.
                m_freqScanMeas.Pause();
            }

            // The snapshots must be taken before any setup call. SetupParameter and
            // SetupAllParameter may switch the standard to Emi, and restoring the settings depends
            // on these saved values.
            m_oldEmcStandard = (EmcStandard)m_emcStandard.Value;
            m_oldRbwFiltBw = (RbwFilterBw)rbwFiltBw.Value;

            if (m_mamCenterPresel.Value == true)
            {
                // Preselector centering runs only when enabled. A missing action or a null
                // callback is skipped without error, and the callback is invoked with no
                // arguments.
                ImmediateAction value = m_data.SafeGet<ImmediateAction>(Names.PreselectorCenter);
                if (value != null)
                {
                    if (value.CallbackDelegate != null)
                    {
                        value.CallbackDelegate.DynamicInvoke();
                    }
                }
            }
        }

        public void ExecuteMAM()
        {
            // With the marker path active, the selected marker's x value, y value, position and
            // trace are copied into the MAM display parameters. GetSelectedMarker is 1-based, so
            // marker 2 reads array entry 1.
            if (m_mamActive.Value == true)
            {
                IDoubleParameterArray mFreq = m_data.SafeGet<IDoubleParameterArray>(Names.MarkerAbsX);
                m_mamFrequency.Value = mFreq[m_freqScanMeas.MarkerDataHandler.GetSelectedMarker() - 1].Value;

                IDoubleParameterArray mAmpl = m_data.SafeGet<IDoubleParameterArray>(Names.MarkerYValue);
                m_mamAmplitude.Value = mAmpl[m_freqScanMeas.MarkerDataHandler.GetSelectedMarker() - 1].Value;

                IDoubleParameterArray mPos = m_data.SafeGet<IDoubleParameterArray>(Names.MarkerXPosition);
                m_mamMarkerPosition.Value = mPos[m_freqScanMeas.MarkerDataHandler.GetSelectedMarker() - 1].Value;

                IEnumParameterArray mTrace = m_data.SafeGet<IEnumParameterArray>(Names.MarkerTraceEnum);
                m_mamMarkerTrace.Value = mTrace[m_freqScanMeas.MarkerDataHandler.GetSelectedMarker() - 1].Value;

#pragma warning disable CS0618 // Type or member is obsolete
                // NaN is passed in place of a signal-list index because the frequency came from
                // the marker and not from a list row.
                m_freqScanMeas.DoMAMarker(double.NaN);
#pragma warning restore CS0618 // Type or member is obsolete
            }
            else
            {
                // Otherwise the last unsorted signal is measured. A count of 5 gives index 4, the
                // final entry of the frequency list.
                IIntParameter lastSignal = m_data.SafeGet<IIntParameter>("Signal List Number Of Unsorted Signals");
                SAListParameter<double> freq = m_data.SafeGet<SAListParameter<double>>(Names.SignalListFrequency);
                // If the signal list is empty, the index becomes -1 and nothing is measured.
                int index = lastSignal.Value - 1;
                if (index < 0)
                {
                    return;
                }
                m_mamFrequency.Value = freq.Value[index];
                m_freqScanMeas.DoMAMarker(index);
            }
        }

        public void ExecuteMAMRemeas()
        {
            // SelectedSignal is 1-based, so selection 3 measures list row 2. A selection from 1 to
            // the list length is a precondition, because this path has no empty-list guard like
            // the one in ExecuteMAM.
            IIntParameter selectedSignal = m_data.SafeGet<IIntParameter>(Names.SelectedSignal);
            SAListParameter<double> freq = m_data.SafeGet<SAListParameter<double>>(Names.SignalListFrequency);
            int index = selectedSignal.Value - 1;
            m_mamFrequency.Value = freq.Value[index];
            m_freqScanMeas.DoMAMarker(index);
        }

        public void PostExecute(bool calledFromMeasAtMrk)
        {
            // The message line is cleared only when no span-per-point warning is set, so that
            // warning stays visible after the measurement.
            if (!m_freqScanMeas.SpanPerPointTooLargeMsgSet)
            {
                m_messageService.ClearMsgLine();
            }

            PostExecuteWithoutClearMsg(calledFromMeasAtMrk);
        }

        public void PostExecuteWithoutClearMsg(bool calledFromMeasAtMrk)
        {
            // update parameters for display
            m_emcStandard.Value = m_oldEmcStandard;
            // The filter bandwidth is restored together with the standard because SetupParameter
            // may have changed both.
            rbwFiltBw.Value = m_oldRbwFiltBw;

            IBooleanParameter mamReady = m_data.SafeGet<IBooleanParameter>(NameStrings.MAMReady);
            // Signals that a measure-at-marker result is available.
            mamReady.Value = true;

            if (calledFromMeasAtMrk)
            {
                // After an abort, the scan restarts only in continuous bargraph mode. Otherwise it
                // stays stopped until something else initiates it.
                if (m_data.SafeGet<IBooleanParameter>(NameStrings.BargraphCont).Value)
                {
                    m_freqScanMeas.SignalInitiateMeas();
                    m_freqScanMeas.DisableSkipInitiate();
                }
            }
            else
            {
                m_freqScanMeas.Resume();
            }

            // Clearing the flag means the next ExecuteMAM uses the signal-list path unless the
            // flag is set again.
            m_mamActive.Value = false;

            // Restoring last undoes the RF port writes made by the setup methods during this
            // cycle.
            m_freqScanMeas.SweepControlStateFactory.RestoreRFInputPortSetting();
        }


        /// <summary>
        /// Returns the live attenuation parameter of the first enabled range that contains freq,
        /// bounds included. numRangeMatch records the first enabled range and iLastRangeMatch the
        /// last. Example with enabled ranges 0 (10 kHz to 150 kHz) and 2 (150 kHz to 30 MHz): 5 kHz
        /// is below range 0's start and gets range 0's value, 1 GHz is above range 2's stop and
        /// gets range 2's value. A frequency in a gap between them, or any frequency when no range
        /// is enabled, gets the global attenuation.
        /// </summary>
        public IRelativeAmplitudeParameter GetMarkerAtten(double freq)
        {
            int numRangeMatch = -1;
            int iLastRangeMatch = -1;
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                if (m_rangeState[i].Value)
                {
                    if (freq >= m_rangeStartFreq[i].Value && freq <= m_rangeStopFreq[i].Value)
                    {
                        return m_rangeAtten[i];
                    }
                    if (numRangeMatch == -1)
                    {
                        numRangeMatch = i;
                    }
                    iLastRangeMatch = i;
                }
            }

            if (numRangeMatch == -1)
            {
                return m_atten;
            }
            else
            {
                if (freq < m_rangeStartFreq[numRangeMatch].Value)
                {
                    return m_rangeAtten[numRangeMatch];
                }
                if (freq > m_rangeStopFreq[iLastRangeMatch].Value)
                {
                    return m_rangeAtten[iLastRangeMatch];
                }
            }

            return m_atten;
        }


        /// <summary>
        /// Same first-contained, then below-first or above-last, then global fallback rule as
        /// GetMarkerAtten, applied to the range preamp states.
        /// </summary>
        public IBooleanParameter GetMarkerPreampState(double freq)
        {
            int numRangeMatch = -1;
            int iLastRangeMatch = -1;
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                if (m_rangeState[i].Value)
                {
                    if (freq >= m_rangeStartFreq[i].Value && freq <= m_rangeStopFreq[i].Value)
                    {
                        return m_rangePreampMode[i];
                    }
                    if (numRangeMatch == -1)
                    {
                        numRangeMatch = i;
                    }
                    iLastRangeMatch = i;
                }
            }

            if (numRangeMatch == -1)
            {
                return m_intPrempMode;
            }
            else
            {
                if (freq < m_rangeStartFreq[numRangeMatch].Value)
                {
                    return m_rangePreampMode[numRangeMatch];
                }
                if (freq > m_rangeStopFreq[iLastRangeMatch].Value)
                {
                    return m_rangePreampMode[iLastRangeMatch];
                }
            }

            return m_intPrempMode;
        }


        /// <summary>
        /// Same range search as GetMarkerAtten, returning the preamp band of the chosen range or
        /// the global band.
        /// </summary>
        public IEnumParameter GetMarkerPreampBand(double freq)
        {
            int numRangeMatch = -1;
            int iLastRangeMatch = -1;
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                if (m_rangeState[i].Value)
                {
                    if (freq >= m_rangeStartFreq[i].Value && freq <= m_rangeStopFreq[i].Value)
                    {
                        return m_rangePreampBand[i];
                    }
                    if (numRangeMatch == -1)
                    {
                        numRangeMatch = i;
                    }
                    iLastRangeMatch = i;
                }
            }

            if (numRangeMatch == -1)
            {
                return m_intPrempBand;
            }
            else
            {
                if (freq < m_rangeStartFreq[numRangeMatch].Value)
                {
                    return m_rangePreampBand[numRangeMatch];
                }
                if (freq > m_rangeStopFreq[iLastRangeMatch].Value)
                {
                    return m_rangePreampBand[iLastRangeMatch];
                }
            }

            return m_intPrempBand;
        }

        /// <summary>
        /// Only containment counts here. A frequency outside every enabled range gets the global
        /// auto-range flag, not the nearest range's value.
        /// </summary>
        public IBooleanParameter GetMarkerAutorange(double freq)
        {
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                if (m_rangeState[i].Value)
                {
                    if (freq >= m_rangeStartFreq[i].Value && freq <= m_rangeStopFreq[i].Value)
                    {
                        return m_rangeAutorange[i];
                    }
                }
            }

            return m_autoRange;
        }


        /// <summary>
        /// Containment only, like GetMarkerAutorange. An uncovered frequency gets the global
        /// auto-preamp flag.
        /// </summary>
        public IBooleanParameter GetMarkerAutoPreamp(double freq)
        {
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                if (m_rangeState[i].Value)
                {
                    if (freq >= m_rangeStartFreq[i].Value && freq <= m_rangeStopFreq[i].Value)
                    {
                        return m_rangeAutoPreamp[i];
                    }
                }
            }

            return m_autoPreamp;
        }


        /// <summary>
        /// The loop does not stop at a match, so when enabled ranges overlap, the last containing
        /// range's RBW wins. A result of zero, from no match or a range RBW of 0, falls back to
        /// GetAutoRBW. The value is then mapped through SetRbwToRbwx with the default detector
        /// index of -1.
        /// </summary>
        public IFrequencyParameter GetMarkerFrequencyMAMRBWX(double freq)
        {
            double rbw = 0;
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                if (m_rangeState[i].Value)
                {
                    if (freq >= m_rangeStartFreq[i].Value && freq <= m_rangeStopFreq[i].Value)
                    {
                        rbw = m_rangeRbw[i].Value;
                    }
                }
            }

            if (rbw == 0)
            {
                rbw = GetAutoRBW(freq);
            }

            m_autoRBWX.Value = this.SetRbwToRbwx(rbw);
            return m_autoRBWX;
        }


        /// <summary>
        /// Returns the first containing range's own parameter object. Only when no range contains
        /// freq is the auto RBW written into the scratch m_autoRBW.
        /// </summary>
        public IFrequencyParameter GetMarkerFrequencyMAMRBW(double freq)
        {
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                if (m_rangeState[i].Value)
                {
                    if (freq >= m_rangeStartFreq[i].Value && freq <= m_rangeStopFreq[i].Value)
                    {
                        return m_rangeMAMRbw[i];
                    }
                }
            }
            m_autoRBW.Value = GetAutoRBW(freq);
            return m_autoRBW;
        }

        /// <summary>
        /// Same search and zero fallback as GetMarkerFrequencyMAMRBWX, but detIndex is passed on.
        /// In Emi mode it selects the per-detector CISPR table.
        /// </summary>
        public IFrequencyParameter GetMarkerFrequencyRBWX(double freq, int detIndex)
        {
            double rbw = 0;
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                if (m_rangeState[i].Value)
                {
                    if (freq >= m_rangeStartFreq[i].Value && freq <= m_rangeStopFreq[i].Value)
                    {
                        rbw = m_rangeRbw[i].Value;
                    }
                }
            }

            if (rbw == 0)
            {
                rbw = GetAutoRBW(freq);
            }

            m_autoRBWX.Value = this.SetRbwToRbwx(rbw, detIndex);
            return m_autoRBWX;
        }

        /// <summary>
        /// Returns the first containing range's RBW mode, or the global mode. SetupParameter and
        /// SetupAllParameter switch to the Emi standard only when this is true.
        /// </summary>
        public IBooleanParameter GetMarkerFrequencyRBWMode(double freq)
        {
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                if (m_rangeState[i].Value)
                {
                    if (freq >= m_rangeStartFreq[i].Value && freq <= m_rangeStopFreq[i].Value)
                    {
                        return m_rangeRbwMode[i];
                    }
                }
            }

            return m_rbwMode;
        }

        /// <summary>
        /// Returns the first containing range's input selection, or the global port. The setup
        /// methods turn this value into a 50 or 300 ohm port.
        /// </summary>
        public IEnumParameter GetMarkerFrequencyRFInputPort(double freq)
        {
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                if (m_rangeState[i].Value)
                {
                    if (freq >= m_rangeStartFreq[i].Value && freq <= m_rangeStopFreq[i].Value)
                    {
                        return m_rangeRFInputPort[i];
                    }
                }
            }

            return m_RFInputPort;
        }


        /// <summary>
        /// Prepares MAMEngine for a single detector slot. The standard must be settled first,
        /// because the RBW lookups below read m_emcStandard through GetAutoRBW and SetRbwToRbwx.
        /// </summary>
        public void SetupParameter(double freq, int index, double atten, bool preampState, PreampBand preampBand, double dwellTime)
        {
            DetectorMAM mamDetector = (DetectorMAM)m_mamDetector[index].Value;
            Detector detector = ConvertDetector(mamDetector);
            // An EMI detector switches to the Emi standard only when the range RBW mode is on. A
            // non-EMI detector undoes any earlier switch by restoring both saved values, so
            // consecutive slots do not inherit each other's standard.
            if (StateHelpersBase.IsDetectorEmi(detector))
            {
                if (this.GetMarkerFrequencyRBWMode(freq).Value)
                {
                    m_emcStandard.Value = EmcStandard.Emi;
                }
            }
            else
            {
                if (((EmcStandard)m_emcStandard.Value) != m_oldEmcStandard)
                {
                    m_emcStandard.Value = m_oldEmcStandard;
                    rbwFiltBw.Value = m_oldRbwFiltBw;
                }
            }

            // Only slot 0 writes the displayed RBW, RBWX and RBW type, so the display reflects the
            // first detector.
            if (index == 0)
            {
                m_mamRbw.Value = this.GetMarkerFrequencyMAMRBW(freq).Value;
                m_mamRbwx.Value = this.GetMarkerFrequencyRBWX(freq, index).Value;
                m_mamRbwType.Value = EmiUtilities.GetSigListEmcStd((EmcStandard)m_emcStandard.Value, (RbwFilterBw)rbwFiltBw.Value);
            }

            m_mamAtten.Value = atten;

            m_mamPreampState.Value = preampState;
            m_mamPreampBand.Value = preampBand;
            // Preamp mode follows state and band. When off, the mode is Off whatever the band;
            // when on, a Full band gives Full and any other band gives Low.
            if (m_mamPreampState.Value)
            {
                if (((PreampBand)m_mamPreampBand.Value) == PreampBand.Full)
                {
                    m_mamPreampMode.Value = PreampMode.Full;
                }
                else
                {
                    m_mamPreampMode.Value = PreampMode.Low;
                }
            }
            else
            {
                m_mamPreampMode.Value = PreampMode.Off;
            }

            IEnumParameter rfInputPort = m_data.SafeGet<IEnumParameter>(Names.RFInputPort);
            bool rfRestore = false;
            // The port parameter is enabled only for the write and then disabled again, so its
            // enabled state is left as it was found.
            if (!rfInputPort.Enabled)
            {
                rfRestore = true;
                rfInputPort.Enabled = true;
            }
            // Input1 selects the 50 ohm port. Every other input value selects the 300 ohm port.
            if (((RFInput)this.GetMarkerFrequencyRFInputPort(freq).Value) == RFInput.Input1)
            {
                rfInputPort.Value = RfInputPort.RF_50_OHM;
            }
            else
            {
                rfInputPort.Value = RfInputPort.RF_INPUT_300_OHM;
            }
            if (rfRestore)
            {
                rfInputPort.Enabled = false;
            }

            // setup MAM engine properties
            this.m_freqScanMeas.MAMEngine.DataSourceLocationType = LocationType.InstrumentData;
            this.m_freqScanMeas.MAMEngine.DataSourceSimulationType = SimulationType.Normal;
            // Zero span at freq makes the engine measure at the single frequency instead of
            // sweeping.
            this.m_freqScanMeas.MAMEngine.Span = 0;
            this.m_freqScanMeas.MAMEngine.CenterFrequency = freq;
            this.m_freqScanMeas.MAMEngine.ResolutionBW = this.GetMarkerFrequencyRBWX(freq, index).Value;
            // Video bandwidth is ten times the RBWX. For example, 120 kHz gives 1.2 MHz.
            this.m_freqScanMeas.MAMEngine.VideoBW = 10 * this.GetMarkerFrequencyRBWX(freq, index).Value;
            this.m_freqScanMeas.MAMEngine.SAInputOutputs.RFInputPort = (RfInputPort)rfInputPort.Value;
            this.m_freqScanMeas.MAMEngine.MechanicalAttenuation = atten;
            if (preampState)
            {
                if (preampBand == PreampBand.Full)
                {
                    this.m_freqScanMeas.MAMEngine.PreAmpMode = PreAmpMode.Full;
                }
                else
                {
                    this.m_freqScanMeas.MAMEngine.PreAmpMode = PreAmpMode.Low;
                }
            }
            else
            {
                this.m_freqScanMeas.MAMEngine.PreAmpMode = PreAmpMode.Off;
            }

            this.m_freqScanMeas.MAMEngine.DetectorMode = SetDetectorType(mamDetector);
            this.m_freqScanMeas.MAMEngine.VbwAvgType = this.GetMAMAverageType((DetectorMAM)m_mamDetector[index].Value);
            // DataAmount steps with dwell time and both thresholds are strict. A dwell of 2 s
            // gives 1000, 0.5 s gives 100, and exactly 0.1 s or less gives 1.
            if (dwellTime > 1)
            {
                this.m_freqScanMeas.MAMEngine.DataAmount = 1000;
            }
            else
            {
                if (dwellTime > 0.1)
                {
                    this.m_freqScanMeas.MAMEngine.DataAmount = 100;
                }
                else
                {
                    this.m_freqScanMeas.MAMEngine.DataAmount = 1;
                }
            }
            this.m_freqScanMeas.MAMEngine.SweepTime = dwellTime;
            this.m_freqScanMeas.MAMEngine.SimultaneousTraces = 1;
            this.m_freqScanMeas.MAMEngine.PreSelectorOffset = this.m_preselAdjust.Value;

            // set initial values of results values to invalid
            if ((PhysicsEnums.DetectorMode)m_freqScanMeas.MAMEngine.DetectorMode == PhysicsEnums.DetectorMode.CisprQuasiPeak)
            {
                // Only result slot 0 is seeded here. SetupAllParameter seeds up to three slots.
                m_freqScanMeas.FinalResult[0] = 999.0;
            }
            else
            {
                m_freqScanMeas.FinalResult[0] = -999.0;
            }
        }

        /// <summary>
        /// Prepares MAMEngine to run up to three detectors at once, with numDetector simultaneous
        /// traces.
        /// </summary>
        public void SetupAllParameter(double freq, double atten, bool preampState, PreampBand preampBand, double dwellTime, int numDetector)
        {
            bool isDetectorEmi = false;
            // Detector slots 0 to 2 are scanned, skipping Off. One EMI detector is enough to
            // select Emi, provided range RBW mode is on. Unlike SetupParameter, there is no branch
            // that restores the saved standard.
            for (int i = 0; i <= 2; i++)
            {
                if ((DetectorMAM)m_mamDetector[i].Value != DetectorMAM.Off)
                {
                    DetectorMAM mamDetector = (DetectorMAM)m_mamDetector[i].Value;
                    Detector detector = ConvertDetector(mamDetector);
                    if (StateHelpersBase.IsDetectorEmi(detector))
                    {
                        isDetectorEmi = true;
                    }
                }
            }

            if (isDetectorEmi)
            {
                if (this.GetMarkerFrequencyRBWMode(freq).Value)
                {
                    m_emcStandard.Value = EmcStandard.Emi;
                }
            }

            // The MAM RBW and RBWX are written after the standard is settled because both lookups
            // depend on it. The RBWX uses the default detector index.
            m_mamRbw.Value = this.GetMarkerFrequencyMAMRBW(freq).Value;
            m_mamRbwx.Value = this.GetMarkerFrequencyMAMRBWX(freq).Value;
            m_mamRbwType.Value = EmiUtilities.GetSigListEmcStd((EmcStandard)m_emcStandard.Value, (RbwFilterBw)rbwFiltBw.Value);

            m_mamAtten.Value = atten;

            m_mamPreampState.Value = preampState;
            m_mamPreampBand.Value = preampBand;
            if (m_mamPreampState.Value)
            {
                if (((PreampBand)m_mamPreampBand.Value) == PreampBand.Full)
                {
                    m_mamPreampMode.Value = PreampMode.Full;
                }
                else
                {
                    m_mamPreampMode.Value = PreampMode.Low;
                }
            }
            else
            {
                m_mamPreampMode.Value = PreampMode.Off;
            }

            IEnumParameter rfInputPort = m_data.SafeGet<IEnumParameter>(Names.RFInputPort);
            bool rfRestore = false;
            if (!rfInputPort.Enabled)
            {
                rfRestore = true;
                rfInputPort.Enabled = true;
            }
            if (((RFInput)this.GetMarkerFrequencyRFInputPort(freq).Value) == RFInput.Input1)
            {
                rfInputPort.Value = RfInputPort.RF_50_OHM;
            }
            else
            {
                rfInputPort.Value = RfInputPort.RF_INPUT_300_OHM;
            }
            if (rfRestore)
            {
                rfInputPort.Enabled = false;
            }

            // setup MAM engine properties
            this.m_freqScanMeas.MAMEngine.DataSourceLocationType = LocationType.InstrumentData;
            this.m_freqScanMeas.MAMEngine.DataSourceSimulationType = SimulationType.Normal;
            // The engine receives the standard so it matches the RBW tables used for the RBWX.
            this.m_freqScanMeas.MAMEngine.EmcStandard = (EmcStandard)m_emcStandard.Value;
            this.m_freqScanMeas.MAMEngine.Span = 0;
            this.m_freqScanMeas.MAMEngine.CenterFrequency = freq;
            // The uncompensated RBW comes from the MAM RBW lookup, while ResolutionBW and the
            // three VBWs use the mapped RBWX. Each VBW is ten times that value.
            this.m_freqScanMeas.MAMEngine.UncompensatedRBW = this.GetMarkerFrequencyMAMRBW(freq).Value;
            this.m_freqScanMeas.MAMEngine.ResolutionBW = this.GetMarkerFrequencyMAMRBWX(freq).Value;
            this.m_freqScanMeas.MAMEngine.VideoBW = 10 * this.GetMarkerFrequencyMAMRBWX(freq).Value;
            this.m_freqScanMeas.MAMEngine.VideoBW2 = 10 * this.GetMarkerFrequencyMAMRBWX(freq).Value;
            this.m_freqScanMeas.MAMEngine.VideoBW3 = 10 * this.GetMarkerFrequencyMAMRBWX(freq).Value;

            this.m_freqScanMeas.MAMEngine.SAInputOutputs.RFInputPort = (RfInputPort)rfInputPort.Value;
            this.m_freqScanMeas.MAMEngine.MechanicalAttenuation = atten;
            if (preampState)
            {
                if (preampBand == PreampBand.Full)
                {
                    this.m_freqScanMeas.MAMEngine.PreAmpMode = PreAmpMode.Full;
                }
                else
                {
                    this.m_freqScanMeas.MAMEngine.PreAmpMode = PreAmpMode.Low;
                }
            }
            else
            {
                this.m_freqScanMeas.MAMEngine.PreAmpMode = PreAmpMode.Off;
            }

            // Detector modes are read from the measurement's MAMDetector list, not from
            // m_mamDetector. SetDetectorType checks the same list for SPeak.
            this.m_freqScanMeas.MAMEngine.DetectorMode = SetDetectorType(m_freqScanMeas.MAMDetector[0]);
            this.m_freqScanMeas.MAMEngine.Detector2Mode = SetDetectorType(m_freqScanMeas.MAMDetector[1]);
            this.m_freqScanMeas.MAMEngine.Detector3Mode = SetDetectorType(m_freqScanMeas.MAMDetector[2]);
            this.m_freqScanMeas.MAMEngine.VbwAvgType = this.GetMAMAverageType(m_freqScanMeas.MAMDetector[0]);
            this.m_freqScanMeas.MAMEngine.VbwAvgType2 = this.GetMAMAverageType(m_freqScanMeas.MAMDetector[1]);
            this.m_freqScanMeas.MAMEngine.VbwAvgType3 = this.GetMAMAverageType(m_freqScanMeas.MAMDetector[2]);
            if (dwellTime > 1)
            {
                this.m_freqScanMeas.MAMEngine.DataAmount = 1000;
            }
            else
            {
                if (dwellTime > 0.1)
                {
                    this.m_freqScanMeas.MAMEngine.DataAmount = 100;
                }
                else
                {
                    this.m_freqScanMeas.MAMEngine.DataAmount = 1;
                }
            }
            this.m_freqScanMeas.MAMEngine.SweepTime = dwellTime;
            // The trace count follows numDetector. The seeding below fills only as many result
            // slots as there are detectors.
            this.m_freqScanMeas.MAMEngine.SimultaneousTraces = numDetector;
            this.m_freqScanMeas.MAMEngine.PreSelectorOffset = this.m_preselAdjust.Value;

            // set initial values of results values to invalid
            if ((PhysicsEnums.DetectorMode)m_freqScanMeas.MAMEngine.DetectorMode == PhysicsEnums.DetectorMode.CisprQuasiPeak)
            {
                m_freqScanMeas.FinalResult[0] = 999.0;
            }
            else
            {
                m_freqScanMeas.FinalResult[0] = -999.0;
            }

            // Slots 1 and 2 are seeded only when numDetector is above 1 or 2. For example,
            // numDetector 2 seeds results 0 and 1 and leaves 2 untouched.
            if (numDetector > 1)
            {
                if ((PhysicsEnums.DetectorMode)m_freqScanMeas.MAMEngine.Detector2Mode == PhysicsEnums.DetectorMode.CisprQuasiPeak)
                {
                    m_freqScanMeas.FinalResult[1] = 999.0;
                }
                else
                {
                    m_freqScanMeas.FinalResult[1] = -999.0;
                }
            }
            if (numDetector > 2)
            {
                if ((PhysicsEnums.DetectorMode)m_freqScanMeas.MAMEngine.Detector3Mode == PhysicsEnums.DetectorMode.CisprQuasiPeak)
                {
                    m_freqScanMeas.FinalResult[2] = 999.0;
                }
                else
                {
                    m_freqScanMeas.FinalResult[2] = -999.0;
                }
            }
        }

        #region Supporting Methods
        /// <summary>
        /// Band edges are lower-inclusive. In Emi, 50 MHz gives 120 kHz, exactly 30 MHz also gives
        /// 120 kHz, and 1 GHz or above gives 1 MHz. In Mil, 5 kHz gives 100 Hz.
        /// </summary>
        private double GetAutoRBW(double freq)
        {
            if (m_emcStandard.Value == EmcStandard.Emi)
            {
                if (freq < 150e3)
                {
                    return 200;
                }
                else if (freq >= 150e3 && freq < 30e6)
                {
                    return 9e3;
                }
                else if (freq >= 30e6 && freq < 1e9)
                {
                    return 120e3;
                }
                else
                {
                    return 1e6;
                }
            }
            else if (m_emcStandard.Value == EmcStandard.Mil)
            {
                if (freq < 1e3)
                {
                    return 10;
                }
                else if (freq >= 1e3 && freq < 10e3)
                {
                    return 100;
                }
                else if (freq >= 10e3 && freq < 150e3)
                {
                    return 1e3;
                }
                else if (freq >= 150e3 && freq < 30e6)
                {
                    return 10e3;
                }
                else if (freq >= 30e6 && freq < 1e9)
                {
                    return 100e3;
                }
                else
                {
                    return 1e6;
                }
            }
            else
            {
                // With any other standard, the range RBWs decide. After the loop, rangeMin holds
                // the largest enabled RBW and rangeMax the smallest.
                int numRangeMatch = -1;
                int iLastRangeMatch = -1;
                double rangeMin = double.MinValue;
                double rangeMax = double.MaxValue;
                for (int i = 0; i <= RangeParameterStateFactory.numberOfRanges - 1; i++)
                {
                    if (m_rangeState[i].Value)
                    {
                        if (numRangeMatch == -1)
                        {
                            numRangeMatch = i;
                        }
                        iLastRangeMatch = i;
                        if (rangeMin < m_rangeRbw[i].Value)
                        {
                            rangeMin = m_rangeRbw[i].Value;
                        }
                        if (rangeMax > m_rangeRbw[i].Value)
                        {
                            rangeMax = m_rangeRbw[i].Value;
                        }
                    }
                }

                if (numRangeMatch == -1)
                {
                    return m_rbw.Value;
                }
                else
                {
                    // With enabled RBWs of 9 kHz and 120 kHz, a frequency below the first enabled
                    // start gets 9 kHz and one above the last enabled stop gets 120 kHz. Anything
                    // else, including no enabled range, gets the global RBW.
                    if (freq < m_rangeStartFreq[numRangeMatch].Value)
                    {
                        return rangeMax;
                    }
                    if (freq > m_rangeStopFreq[iLastRangeMatch].Value)
                    {
                        return rangeMin;
                    }
                }

                return m_rbw.Value;
            }
        }

        /// <summary>
        /// Locates rbw in one platform table and returns the entry at the same index in a paired
        /// RBWX table. Emi pairs the CISPR table with a per-detector 3 dB table, and Mil pairs its
        /// two tables. Other standards use the 6 dB table for RBWX and pick the lookup table by
        /// filter type, keeping the ten-percent table when no filter type matches.
        /// </summary>
        private double SetRbwToRbwx(double rbw, int detIndex = -1)
        {
            System.Collections.Hashtable PlatformDatabase = m_data.SafeGet<System.Collections.Hashtable>(Names.PlatformDatabase);
            double[] rbwxTable;
            double[] rbwTable = PlatformDatabase.SafeGet<double[]>(Names.RbwSetTenPercent);
            if (m_emcStandard.Value == EmcStandard.Emi)
            {
                rbwxTable = GetRBWXTable(rbw, detIndex);
                rbwTable = PlatformDatabase.SafeGet<double[]>(Names.RbwCisprTable);
            }
            else if (m_emcStandard.Value == EmcStandard.Mil)
            {
                rbwxTable = PlatformDatabase.SafeGet<double[]>(Names.RbwMil3dbTable);
                rbwTable = PlatformDatabase.SafeGet<double[]>(Names.RbwMilTable);
            }
            else
            {
                rbwxTable = (double[])PlatformDatabase[Names.RbwSixdBTable];
                if (((RbwFilterBw)rbwFiltBw.Value) == RbwFilterBw.Const_10_Percent)
                {
                    rbwTable = PlatformDatabase.SafeGet<double[]>(Names.RbwSetTenPercent);
                }
                else if (((RbwFilterBw)rbwFiltBw.Value) == RbwFilterBw.Const_6dB)
                {
                    rbwTable = PlatformDatabase.SafeGet<double[]>(Names.RbwSixdBTable);
                }
                else if (((RbwFilterBw)rbwFiltBw.Value) == RbwFilterBw.Noise)
                {
                    rbwTable = PlatformDatabase.SafeGet<double[]>(Names.RbwNoiseTable);
                }
                else if (((RbwFilterBw)rbwFiltBw.Value) == RbwFilterBw.Impulse)
                {
                    rbwTable = PlatformDatabase.SafeGet<double[]>(Names.RbwImpulseTable);
                }
            }

            // The index is clamped into the RBWX table. A result of 7 with a 5-entry table reads
            // entry 4, and a negative result reads entry 0.
            int index = RbwStepProvider.GetIndexOfRbwTable(rbwTable, rbw);
            if (index >= (rbwxTable.Length - 1))
            {
                index = rbwxTable.Length - 1;
            }
            else if (index < 0)
            {
                index = 0;
            }

            return rbwxTable[index];
        }

        /// <summary>
        /// Matching uses exact equality, so the automatic values 200 Hz and 9 kHz select the band
        /// A/B table and 120 kHz the band C/D table. Any other RBW gets the general 3 dB table for
        /// the detector index.
        /// </summary>
        private double[] GetRBWXTable(double rbw, int detIndex)
        {
            if (rbw == 200 || rbw == 9e3)
            {
                return ScanTableMAMStateHelpers.GetCispr3dbBandABRbwTable(m_data, detIndex);
            }
            else if (rbw == 120e3)
            {
                return ScanTableMAMStateHelpers.GetCispr3dbBandCDRbwTable(m_data, detIndex);
            }
            return ScanTableMAMStateHelpers.GetCispr3dbRbwTable(m_data, detIndex);
        }

        /// <summary>
        /// Every detector value returns Log here, CisRms included.
        /// </summary>
        private AverageType GetMAMAverageType(DetectorMAM obj)
        {
            switch (obj)
            {
                case DetectorMAM.CisRms:
                    return AverageType.Log;
                default:
                    return AverageType.Log;
            }
        }

        /// <summary>
        /// Maps the MAM detector onto the Detector type used by StateHelpersBase.IsDetectorEmi.
        /// Values without a case, such as Off, map to Ppeak.
        /// </summary>
        private static Detector ConvertDetector(DetectorMAM mamDetector)
        {
            Detector detector = Detector.Ppeak;
            switch (mamDetector)
            {
                case DetectorMAM.PPeak:
                    detector = Detector.Ppeak;
                    break;
                case DetectorMAM.SPeak:
                    detector = Detector.Speak;
                    break;
                case DetectorMAM.NPeak:
                    detector = Detector.Npeak;
                    break;
                case DetectorMAM.CisQp:
                    detector = Detector.Cisqp;
                    break;
                case DetectorMAM.CisAvg:
                    detector = Detector.Cisav;
                    break;
                case DetectorMAM.CisRms:
                    detector = Detector.Cisrms;
                    break;
                case DetectorMAM.CisCav:
                    detector = Detector.Ciscav;
                    break;
                default:
                    break;
            }

            return detector;
        }

        private DetectorMode SetDetectorType(DetectorMAM obj)
        {
            // If any detector in the measurement's list is SPeak, the NPeak and CisQp mappings
            // change. For example, CisQp becomes CisprQuasiPeak without an SPeak detector and
            // CisprQuasiPeakFromRms with one.
            bool hasClearWrite = m_freqScanMeas.MAMDetector.Any(t => t == DetectorMAM.SPeak);

            switch (obj)
            {
                case DetectorMAM.NPeak:
                    {
                        if (!hasClearWrite)
                        {
                            return DetectorMode.CisprAverage;
                        }
                        else
                        {
                            return DetectorMode.Rms;
                        }
                    }
                case DetectorMAM.CisQp:
                    {
                        if (!hasClearWrite)
                        {
                            return DetectorMode.CisprQuasiPeak;
                        }
                        else
                        {
                            return DetectorMode.CisprQuasiPeakFromRms;
                        }
                    }
                // The remaining cases map to fixed modes whatever hasClearWrite is, and values
                // without a case map to Rms.
                case DetectorMAM.Average:
                    return DetectorMode.Full;
                case DetectorMAM.SPeak:
                    return DetectorMode.Fft;
                case DetectorMAM.CisRms:
                    return DetectorMode.SPeak;
                case DetectorMAM.CisCav:
                    return DetectorMode.MilPeak;
                case DetectorMAM.CisAvg:
                    return DetectorMode.CisprCispr;
                default:
                    return DetectorMode.Rms;
            }
        }
        #endregion
    }
}
