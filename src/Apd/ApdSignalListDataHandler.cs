/*
 * Keeps the APD measurement's signal list: it adds entries from a marker or from the center
 * frequency, fills an entry's level and probability from a limit trace, marks, comments on,
 * deletes and sorts entries. Each change is written first into the base class's parallel unsorted
 * arrays at a zero-based slot. PerformSorting then either sorts the record array and copies it
 * back, or copies the unsorted arrays straight to the sorted ones, and saves the power-on
 * persistents. Initialize must run after construction, because every parameter handle it binds by
 * name stays null until then. Signal and marker numbers given by callers are 1-based, and the code
 * subtracts one to get the array slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Data;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Apd;
using BriroDor.UI;
using BriroDor.Utility;
using BriroDor.InstConfiguration;
using InstConfigConst = BriroDor.Platform.Database.Constants;
using BriroDor.MAC;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Adds APD-specific columns (distribution level, probability, their deltas, limit-line state,
    /// APD method, RBW) to the generic signal list, and sorts, marks and deletes entries using the
    /// APD arrays.
    /// </summary>
    public class ApdSignalListDataHandler : SignalListDataHandler
    {
        /// <summary>
        /// The owning measurement, cast from the constructor argument; UpdateLimitDelta uses its
        /// LimitHandler.
        /// </summary>
        private ApdMeasurement m_apdMeas;
        /// <summary>
        /// The service factory, kept after the constructor uses it to get the "EMIReceiver"
        /// resource manager.
        /// </summary>
        private ISAResourceManagerFactory factory;

        private IEnumParameter m_sortSignalBy;							// Sort Signal By
        private IEnumParameter m_apdSortOrder;							// APD Sort Order
        private IBooleanParameter m_autoSort;							// Auto Sort
        private IBooleanParameterArray m_markerStateArray;				// Marker State
        private IDoubleParameterArray m_markerXNormalArray;				// Marker X Normal Array
        private IDoubleParameterArray m_markerYArray;					// Marker Y value Array
        private IEnumParameterArray m_markerTraceArray;					// Marker Trace Array
        private IFrequencyParameter m_centFreqUI;							// Center Frequency
        /// <summary>
        /// Only element 0 is read, and it chooses the search direction in UpdateMeasureResult.
        /// </summary>
        private IEnumParameterArray m_apdMethod;
        /// <summary>
        /// Element 0 is the distribution level that UpdateMeasureResult looks up on the limit trace
        /// when the method is DistLevel.
        /// </summary>
        private IDoubleParameterArray m_distLevAtPrbltyValue;
        /// <summary>
        /// Element 0 is the probability that UpdateMeasureResult looks up on the X axis when the
        /// method is not DistLevel.
        /// </summary>
        private IDoubleParameterArray m_prbltyAtDistLev;
        /// <summary>
        /// Element 0 holds a 1-based trace number, so the code subtracts one before indexing
        /// m_traceArray.
        /// </summary>
        private IEnumParameterArray m_limitTrace;
        /// <summary>
        /// The X values shared by all traces; each entry is cast to double before it is compared or
        /// interpolated.
        /// </summary>
        private IListParameter m_traceXArray;
        /// <summary>
        /// One list of doubles per trace, indexed the same way as m_traceXArray.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        private IFrequencyParameter _rbw;

        /// <summary>
        /// Passes the measurement's data dictionary and parent application to the base class, with
        /// null as the third argument.
        /// </summary>
        public ApdSignalListDataHandler(IMeasurement theMeas, IMacEngine macMeas)
            : base(theMeas.DataDictionary, (ApplicationBase)theMeas.ParentApplication, null, macMeas)
        {
            // The cast fails with an exception if theMeas is not an ApdMeasurement.
            m_apdMeas = (ApdMeasurement)theMeas;
            m_data = theMeas.DataDictionary;
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            m_msgService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// Binds every parameter handle by its data dictionary name. Call this before any method
        /// that reads the handles, or they are still null.
        /// </summary>
        public void Initialize()
        {
            m_sortSignalBy = m_data.SafeGet<IEnumParameter>("Sort Signal By");
            m_apdSortOrder = m_data.SafeGet<IEnumParameter>("Sort Order");
            m_autoSort = m_data.SafeGet<IBooleanParameter>("Auto Sort");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerXNormalArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXNormal);
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_centFreqUI = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            m_apdMethod = m_data.SafeGet<IEnumParameterArray>("APD Method");
            m_distLevAtPrbltyValue = m_data.SafeGet<IDoubleParameterArray>("Dist Level At Prblty Value");
            m_prbltyAtDistLev = m_data.SafeGet<IDoubleParameterArray>("Prblty At Dist Level");
            m_limitTrace = m_data.SafeGet<IEnumParameterArray>("Limit Trace Type");
            m_traceXArray = m_data.SafeGet<IListParameter>(NameStrings.TraceXArray);
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            _rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
        }

        /// <summary>
        ///  Performs the mark to List action
        /// </summary>
        /// <param name="selectedMarker"></param>
        public void DoMarkerToList(int selectedMarker)
        {
            // When the list already holds SIGNALLIST_SIZE entries, the whole list is cleared first
            // so the new marker entry has room. The list never wraps around.
            if (m_numberOfSignals.Value == ApdMeasurement.SIGNALLIST_SIZE)
            {
                this.DeleteAll(true);
            }

            // Marker numbers start at 1, so marker 1 is array slot 0. The marker's trace enum is
            // also 1-based and becomes a 0-based trace index.
            int whichMarker = selectedMarker - 1;
            int whichTrace = (int)m_markerTraceArray[whichMarker].Value - 1;

            // If the selected marker is off, turn on the marker
            if (!m_markerStateArray[whichMarker].Value)
            {
                // Turns on a marker that is off, so the list entry refers to a marker that is
                // shown.
                m_markerStateArray[whichMarker].Value = true;
            }

            // Clears the current selection so that only the new entry ends up selected.
            UnselectSignalList(this.m_selectedSignal.Value);

            // Creating a New Object
            if ((m_markerXNormalArray != null) && (m_markerYArray != null))
            {
                // Appends one entry: the center frequency as its frequency, the marker's
                // normalized X as the distribution level and the marker's Y as the probability.
                // The count goes up by one inside this call.
                UpdateFreqAmpListDisplay(whichTrace, m_centFreqUI.Value, m_markerXNormalArray[whichMarker].Value, m_markerYArray[whichMarker].Value);
            }

            // Setting it to select always
            m_unsortedSelectList[m_numberOfUnsortedSignals.Value - 1].Value = true;

            // Sorts or copies to the sorted view, then saves persistents.
            PerformSorting();
        }

        /// <summary>
        /// Calls DoFreqToSignal(int selected) with the ignalsSelected = m_selectedSignal.Value
        /// </summary>
        public void DoFreqToSignal()
        {
            // Overwrites the currently selected entry rather than adding a new one.
            DoFreqToSignal(m_selectedSignal.Value);
        }

        /// <summary>
        ///  Takes the center frequency and loads it into the selected amplitude level
        /// </summary>
        public void DoFreqToSignal(int selected)
        {
            // Verifies if signal selected is within boundaries
            if (selected > m_numberOfSignals.Value)
            {
                // A selected number past the end of the list only prompts, and the list is left
                // unchanged.
                PromptSignalNotInListMsg();
                return;
            }

            // Attempts to delete when signals list is empty
            if (m_numberOfSignals.Value == 0)
            {
                // An empty list only prompts, and the list is left unchanged.
                PromptSignalListIsEmptyMsg();
                return;
            }

            // Unselecting the selected signal
            UnselectSignalList(m_selectedSignal.Value);

            // Updating selected signal
            int whichIndex = selected - 1;

            // Updating same freq index
            int sameFreqIndex = 0;
            // Counts existing entries that already hold the center frequency. For example, with
            // two such entries the new entry gets 2 as its same-frequency index.
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                if (m_unsortedFreqList.Value[i] == m_centFreqUI.Value)
                {
                    // Frequencies are compared with exact double equality, so only identical
                    // values count.
                    sameFreqIndex++;
                }
            }

            // Update signal lists
            m_unsortedFreqList.Value[whichIndex] = m_centFreqUI.Value; // center frequency
            // A count of zero leaves the slot's previous same-frequency index in place.
            if (sameFreqIndex != 0)
            {
                m_unsortedSameFreqIndexList.Value[whichIndex] = sameFreqIndex;
            }
            this.m_unsortedSelectList[whichIndex].Value = true; // selecting the index

            // Resets the measured columns to "no result" values (trace -1, NaN levels and deltas,
            // not on the limit line). A later UpdateMeasureResult fills them for this entry.
            m_apdSignalListUnsortedTrace.Value[whichIndex] = -1;
            m_apdSignalListUnsortedDistLevel.Value[whichIndex] = double.NaN; // amlitude
            m_apdSignalListUnsortedProbability.Value[whichIndex] = double.NaN;
            // The entry's method is always set to DistLevel here, whatever m_apdMethod holds.
            m_apdSignalListUnsortedAPDMethod.Value[whichIndex] = APDMethod.DistLevel;
            m_apdSignalListUnsortedDistLevelDelta.Value[whichIndex] = double.NaN; // amplitude
            m_apdSignalListUnsortedProbabilityDelta.Value[whichIndex] = double.NaN;
            m_apdSignalListUnsortedOnLimitLine.Value[whichIndex] = false;
            m_apdSignalListUnsortedRbw.Value[whichIndex] = double.NaN;
            // Stores the time as an HHMMSS integer, so 14:05:09 becomes 140509. DateTime.Now is
            // read once per part, so the parts could cross a second boundary.
            m_apdSignalListUnsortedTime.Value[whichIndex] = DateTime.Now.TimeOfDay.Hours * 10000 + DateTime.Now.TimeOfDay.Minutes * 100 + DateTime.Now.TimeOfDay.Seconds;
            // Stores the date as a yyyymmdd integer, built the same way as the time.
            m_apdSignalListUnsortedDate.Value[whichIndex] = DateTime.Now.Date.Year * 10000 + DateTime.Now.Date.Month * 100 + DateTime.Now.Date.Day;
            // Copies the APD time and date into the base class's generic columns so that time
            // sorting and display see the same stamp.
            this.m_unsortedSignalListTime.Value[whichIndex] = m_apdSignalListUnsortedTime.Value[whichIndex];
            this.m_unsortedSignalListDate.Value[whichIndex] = m_apdSignalListUnsortedDate.Value[whichIndex];

            // Amplitude List
            this.m_unsortedAmptdList.Value[whichIndex] = double.NaN;
            this.m_unsortedSignalOnTrace.Value[whichIndex] = false;
            this.m_unsortedDet1AmptdList.Value[whichIndex] = double.NaN;
            this.m_unsortedDet2AmptdList.Value[whichIndex] = double.NaN;
            this.m_unsortedDet3AmptdList.Value[whichIndex] = double.NaN;
            this.m_unsortedDet1DeltaList.Value[whichIndex] = double.NaN;
            this.m_unsortedDet2DeltaList.Value[whichIndex] = double.NaN;
            this.m_unsortedDet3DeltaList.Value[whichIndex] = double.NaN;
            this.m_unsortedDetAmptdUseAntUnitList.Value[whichIndex] = false;
            this.m_unsortedDet1LISN.Value[whichIndex] = "";
            this.m_unsortedDet2LISN.Value[whichIndex] = "";
            this.m_unsortedDet3LISN.Value[whichIndex] = "";
            this.m_unsortedTraceList.Value[whichIndex] = -1;
            this.m_unsortedRbwList.Value[whichIndex] = double.NaN;
            this.m_unsortedRbwxList.Value[whichIndex] = double.NaN;
            // The RBW type is reset to the CISPR setting.
            this.m_unsortedRbwTypeList.Value[whichIndex] = SignalListEMCStd.CISPR;

            // Sorts or copies to the sorted view, then saves persistents.
            PerformSorting();
        }

        /// <summary>
        ///  Takes the center frequency and puts it into the signal list
        /// </summary>
        public void DoFreqToList()
        {
            // When the count reaches its parameter's maximum, the list is cleared first and the
            // new entry becomes slot 0.
            if (m_numberOfUnsortedSignals.Value == m_numberOfUnsortedSignals.MaxValue)
            {
                // Uses the same clear call as DoMarkerToList.
                this.DeleteAll(true);
            }
            // Unselecting the selected signal
            this.UnselectSignalList(m_selectedSignal.Value);

            // Updating same freq index
            int whichIndex = m_numberOfUnsortedSignals.Value;
            // The count is raised before the frequency scan. The scan is bounded by
            // m_numberOfSignals, not by this count.
            m_numberOfUnsortedSignals.Value = m_numberOfUnsortedSignals.Value + 1;

            int sameFreqIndex = 0;
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                if (m_unsortedFreqList.Value[i] == m_centFreqUI.Value)
                {
                    sameFreqIndex++;
                }
            }

            // Only the frequency, same-frequency index, mark, selection and time stamps are set
            // here. The level and probability columns of the new slot keep whatever they held
            // before.
            m_unsortedFreqList.Value[whichIndex] = m_centFreqUI.Value; // center frequency
            if (sameFreqIndex != 0)
            {
                m_unsortedSameFreqIndexList.Value[whichIndex] = sameFreqIndex;
            }
            m_apdSignalListUnsortedMark.Value[whichIndex] = false;
            m_unsortedSelectList[whichIndex].Value = true; // selecting the index

            // Uses the same HHMMSS time and yyyymmdd date packing as DoFreqToSignal.
            m_apdSignalListUnsortedTime.Value[whichIndex] = DateTime.Now.TimeOfDay.Hours * 10000 + DateTime.Now.TimeOfDay.Minutes * 100 + DateTime.Now.TimeOfDay.Seconds;
            m_apdSignalListUnsortedDate.Value[whichIndex] = DateTime.Now.Date.Year * 10000 + DateTime.Now.Date.Month * 100 + DateTime.Now.Date.Day;
            this.m_unsortedMarkList.Value[whichIndex] = false;
            this.m_unsortedSignalListTime.Value[whichIndex] = m_apdSignalListUnsortedTime.Value[whichIndex];
            this.m_unsortedSignalListDate.Value[whichIndex] = m_apdSignalListUnsortedDate.Value[whichIndex];

            // Sorts or copies to the sorted view, then saves persistents.
            PerformSorting();
        }

        /// <summary>
        ///  Update the measure result for viewing
        /// </summary>
        public void UpdateMeasureResult()
        {
            // traceFreqMeas starts as NaN and traceDistLevMeas as 0. One of them is overwritten by
            // the chosen branch; if the loop ends without a match, that result stays at its
            // starting value.
            double traceFreqMeas = double.NaN, traceDistLevMeas = 0;
            double dbValue, traceValue1, traceValue2, traceFreqValue1, traceFreqValue2, dbFreqValue;

            // Method: Distribution Limit
            if ((APDMethod)m_apdMethod[0].Value == APDMethod.DistLevel)
            {
                // Distribution limit, desired traceDistLev value
                traceDistLevMeas = m_distLevAtPrbltyValue[0].Value;

                // Iterates through all the traces and find a matching level
                for (int i = 0; i < ApdMeasurement.TRACE_SIZE; i++)
                {
                    // Level is below the lowest listed Level
                    if (traceDistLevMeas > m_traceArray[(int)m_limitTrace[0].Value - 1].Value[0])
                    {
                        // A wanted level above sample 0 gives NaN. The scan treats sample 0 as the
                        // highest level and walks toward lower levels as the index rises.
                        traceFreqMeas = double.NaN;
                        break;
                    }

                    // Level is exactly in the listed level??
                    if (traceDistLevMeas == m_traceArray[(int)m_limitTrace[0].Value - 1].Value[i])
                    {
                        // An exact sample match takes that sample's X value with no interpolation.
                        traceFreqMeas = (double)m_traceXArray.Value[i];
                        break;
                    }

                    // The middle of 2 traceDistLev value while initializing
                    if (traceDistLevMeas > m_traceArray[(int)m_limitTrace[0].Value - 1].Value[i])
                    {
                        // Finding the best match of the traceDistLev value from trace
                        traceValue1 = m_traceArray[(int)m_limitTrace[0].Value - 1].Value[i - 1];
                        // The first sample below the wanted level, with the one before it,
                        // brackets the crossing. Index i-1 is safe because at i = 0 the earlier
                        // check has already exited.
                        traceValue2 = m_traceArray[(int)m_limitTrace[0].Value - 1].Value[i];
                        traceFreqValue1 = (double)m_traceXArray.Value[i - 1];
                        traceFreqValue2 = (double)m_traceXArray.Value[i];
                        dbValue = traceDistLevMeas;

                        // Lineary Interpolation
                        traceFreqMeas = (dbValue - (traceFreqValue1 * traceValue2 - traceFreqValue2 * traceValue1) / (traceFreqValue1 - traceFreqValue2)) / ((traceValue2 - traceValue1) / (traceFreqValue2 - traceFreqValue1));
                        // Solves the line through (f1, v1) and (f2, v2) for X at the wanted level.
                        // Slope m = (v2-v1)/(f2-f1) and intercept b = (f1·v2 - f2·v1)/(f1 - f2).
                        // For example, (1, 10) and (2, 6) give m = -4 and b = 14, so level 8
                        // yields (8 - 14) / -4 = 1.5.
                        break;
                    }
                }
            }
                // Method: Probability
            else
            {
                // Probability limit, desired prbltyMeas value
                traceFreqMeas = this.m_prbltyAtDistLev[0].Value;

                // Iterates through all the traces and find a matching level
                for (int i = ApdMeasurement.TRACE_SIZE - 1; i >= 0; i--)
                {
                    // Level is below the lowest listed Level
                    if (traceFreqMeas > (double)m_traceXArray.Value[ApdMeasurement.TRACE_SIZE - 1] || traceFreqMeas < (double)m_traceXArray.Value[0])
                    {
                        // A wanted X outside the first-to-last X range gives NaN for the level.
                        traceDistLevMeas = Double.NaN;
                        break;
                    }

                    // Level is exactly in the listed level??
                    if (traceFreqMeas == (double)m_traceXArray.Value[i])
                    {
                        // An exact X match takes the trace sample at that index.
                        traceDistLevMeas = m_traceArray[(int)m_limitTrace[0].Value - 1].Value[i];
                        break;
                    }

                    // The midsection of 2 traceFreqMeas value while initializing
                    if (traceFreqMeas > (double)m_traceXArray.Value[i])
                    {
                        // Finding the best match of the traceFreqMeas value from trace
                        traceValue1 = m_traceArray[(int)m_limitTrace[0].Value - 1].Value[i];
                        // The first X below the wanted value, with the sample after it, brackets
                        // it. Index i+1 stays in range because a wanted X above the last sample
                        // has already exited.
                        traceValue2 = m_traceArray[(int)m_limitTrace[0].Value - 1].Value[i + 1];
                        traceFreqValue1 = (double)m_traceXArray.Value[i];
                        traceFreqValue2 = (double)m_traceXArray.Value[i + 1];
                        dbFreqValue = traceFreqMeas;

                        // Extrapolation
                        traceDistLevMeas = ((traceValue2 - traceValue1) / (traceFreqValue2 - traceFreqValue1)) * dbFreqValue + (traceFreqValue1 * traceValue2 - traceFreqValue2 * traceValue1) / (traceFreqValue1 - traceFreqValue2);
                        break;
                    }
                }
            }

            // Results go to the currently selected entry, a 1-based number converted to a slot.
            // traceFreqMeas is stored in the DistLevel column and traceDistLevMeas in the
            // Probability column, whichever branch filled them.
            m_apdSignalListUnsortedDistLevel.Value[m_selectedSignal.Value - 1] = traceFreqMeas;
            m_apdSignalListUnsortedProbability.Value[m_selectedSignal.Value - 1] = traceDistLevMeas;
            // Records the RBW at the time of this update with the entry.
            m_apdSignalListUnsortedRbw.Value[m_selectedSignal.Value - 1] = _rbw.Value;

            // Passes the same two values, in the same order, to the limit check for this slot at
            // the center frequency.
            UpdateLimitDelta(m_selectedSignal.Value - 1, m_centFreqUI.Value, traceFreqMeas, traceDistLevMeas);

            PerformSorting();
        }

        /// <summary>
        /// This function will update the result delta, and the on line state
        /// </summary>
        /// <param name="i">Signal container index in the trace</param>
        /// <param name="freq">Frequency to search</param>
        /// <param name="Emeas">The dist level at p, data already allocated in the right index</param>
        public void UpdateLimitDelta(int i, double freq, double Emeas, double Pmeas)
        {
            // Variable Declaration
            string limitState;

            // If either value is NaN, the deltas and limit state are cleared and the limit handler
            // is not called.
            if (double.IsNaN(Emeas) || double.IsNaN(Pmeas))
            {
                m_apdSignalListUnsortedDistLevelDelta.Value[i] = double.NaN;
                m_apdSignalListUnsortedProbabilityDelta.Value[i] = double.NaN;
                m_apdSignalListUnsortedOnLimitLine.Value[i] = false;
                m_apdSignalListUnsortedComment.Value[i] = "";
                return;
            }

            // The handler returns a state string and, as the later reads show, leaves DistDelta
            // and PrbltyDelta on itself. Those properties are read only after this call.
            limitState = m_apdMeas.LimitHandler.CalculateLimitDeltaValue(freq, Emeas, Pmeas, 0);

            if (limitState == "OFF")
            {
                // With the limit off, no deltas are stored and the comment says so.
                m_apdSignalListUnsortedDistLevelDelta.Value[i] = double.NaN;
                m_apdSignalListUnsortedProbabilityDelta.Value[i] = double.NaN;
                m_apdSignalListUnsortedOnLimitLine.Value[i] = false;
                m_apdSignalListUnsortedComment.Value[i] = "Limit 1 is turned off";
            }
            else if (limitState == "FNotSame")
            {
                // With no limit defined at this frequency, no deltas are stored.
                m_apdSignalListUnsortedDistLevelDelta.Value[i] = double.NaN;
                m_apdSignalListUnsortedProbabilityDelta.Value[i] = double.NaN;
                m_apdSignalListUnsortedOnLimitLine.Value[i] = false;
                m_apdSignalListUnsortedComment.Value[i] = "No limit defined for this freq";
            }
            else if (limitState == "PNotSame")
            {
                // When the probabilities differ, both deltas are still stored, but the entry is
                // not on the limit line.
                m_apdSignalListUnsortedDistLevelDelta.Value[i] = m_apdMeas.LimitHandler.DistDelta;
                m_apdSignalListUnsortedProbabilityDelta.Value[i] = m_apdMeas.LimitHandler.PrbltyDelta;
                m_apdSignalListUnsortedOnLimitLine.Value[i] = false;
                m_apdSignalListUnsortedComment.Value[i] = "ρ meas diff from ρ limit";
            }
            else if (limitState == "ENotSame")
            {
                // When the levels differ, both deltas are still stored, but the entry is not on
                // the limit line.
                m_apdSignalListUnsortedDistLevelDelta.Value[i] = m_apdMeas.LimitHandler.DistDelta;
                m_apdSignalListUnsortedProbabilityDelta.Value[i] = m_apdMeas.LimitHandler.PrbltyDelta;
                m_apdSignalListUnsortedOnLimitLine.Value[i] = false;
                m_apdSignalListUnsortedComment.Value[i] = "E meas diff from E limit";
            }
            else
            {
                // Any other state string, not only a specific success value, marks the entry on
                // the limit line and clears its comment.
                m_apdSignalListUnsortedDistLevelDelta.Value[i] = m_apdMeas.LimitHandler.DistDelta;
                m_apdSignalListUnsortedProbabilityDelta.Value[i] = m_apdMeas.LimitHandler.PrbltyDelta;
                m_apdSignalListUnsortedOnLimitLine.Value[i] = true;
                m_apdSignalListUnsortedComment.Value[i] = "";
            }
        }

        /// <summary>
        /// Appends a new entry at the end of the unsorted list. Callers must sort or copy it to the
        /// sorted view afterwards, because this method does not do that.
        /// </summary>
        public void UpdateFreqAmpListDisplay(int whichTrace, double freq, double distLevel, double prblty)
        {
            if (m_numberOfUnsortedSignals.Value >= ApdMeasurement.SIGNALLIST_SIZE)
            {
                // A full list only prompts; the count stays the same and nothing is written.
                PromptSignalListIsFullMsg();
                return;
            }

            int whichIndex = m_numberOfUnsortedSignals.Value;
            // Claims the slot first by raising the count, then fills it.
            m_numberOfUnsortedSignals.Value = m_numberOfUnsortedSignals.Value + 1;

            m_apdSignalListUnsortedMark.Value[whichIndex] = false;
            m_apdSignalListUnsortedTrace.Value[whichIndex] = whichTrace;
            m_unsortedFreqList.Value[whichIndex] = freq; // Freq Value Calculation

            // Updating same freq index
            int sameFreqIndex = 0;
            // Counts matches with exact equality over the first m_numberOfSignals entries. A zero
            // count leaves the slot's old same-frequency index as it was.
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                if (m_unsortedFreqList.Value[i] == freq)
                {
                    sameFreqIndex++;
                }
            }
            if (sameFreqIndex != 0)
            {
                m_unsortedSameFreqIndexList.Value[whichIndex] = sameFreqIndex;
            }

            m_apdSignalListUnsortedDistLevel.Value[whichIndex] = distLevel;
            m_apdSignalListUnsortedProbability.Value[whichIndex] = prblty;
            m_apdSignalListUnsortedRbw.Value[whichIndex] = _rbw.Value;
            // Uses the same HHMMSS time and yyyymmdd date packing as DoFreqToSignal.
            m_apdSignalListUnsortedTime.Value[whichIndex] = DateTime.Now.TimeOfDay.Hours * 10000 + DateTime.Now.TimeOfDay.Minutes * 100 + DateTime.Now.TimeOfDay.Seconds;
            m_apdSignalListUnsortedDate.Value[whichIndex] = DateTime.Now.Date.Year * 10000 + DateTime.Now.Date.Month * 100 + DateTime.Now.Date.Day;
            this.m_unsortedMarkList.Value[whichIndex] = false;
            this.m_unsortedSignalListTime.Value[whichIndex] = m_apdSignalListUnsortedTime.Value[whichIndex];
            this.m_unsortedSignalListDate.Value[whichIndex] = m_apdSignalListUnsortedDate.Value[whichIndex];
        }

        /// <summary>
        /// UpdateFreqAmpRecord brings m_signalListRecord up to date from the unsorted arrays, so
        /// the sort works on current values.
        /// </summary>
        public void SortSignlListRecord()
        {
            // update changes in m_signalListRecord before trying to sort
            UpdateFreqAmpRecord();
            // A sort-by value outside these four cases skips the sort, but the record is still
            // copied back below.
            switch ((SortSignalBy)m_sortSignalBy.Value)
            {
                case SortSignalBy.Frequency:
                    // Each field has its own comparer, and the ascending flag is true only for
                    // SortOrder.Ascending.
                    SortObjects(new CompareClass(CompareField.Frequency), (SortOrder)m_apdSortOrder.Value == SortOrder.Ascending);
                    break;
                case SortSignalBy.DistLevel:
                    SortObjects(new CompareClass(CompareField.APDDistLevel), (SortOrder)m_apdSortOrder.Value == SortOrder.Ascending); // instead of amplitude
                    break;
                case SortSignalBy.Probability:
                    SortObjects(new CompareClass(CompareField.APDPrblty), (SortOrder)m_apdSortOrder.Value == SortOrder.Ascending); // instead deltalimit
                    break;
                case SortSignalBy.Time:
                    SortObjects(new CompareClass(CompareField.TimeStamp), (SortOrder)m_apdSortOrder.Value == SortOrder.Ascending);
                    break;
            }

            // Extract and repopulate the list to SignalListRecord variable and resume the display
            CopySignalListRecordToUnsorted();
            CopyUnsortedToSortedList();
        }

        /// <summary>
        /// Mark selected signal
        /// </summary>
        public void MarkSelected()
        {
            // Converts the 1-based selected signal to a slot and marks it.
            ToggleMark(m_selectedSignal.Value - 1, (true));
        }
        /// <summary>
        /// Unmark selected signal
        /// </summary>
        public void UnmarkSelected()
        {
            ToggleMark(m_selectedSignal.Value - 1, (false));
        }
        /// <summary>
        /// Mark signal given index
        /// </summary>
        /// <param name="selectedSignal">Index of the signal</param>
        public void MarkSelected(int selectedSignal)
        {
            ToggleMark(selectedSignal - 1, (true));
        }
        /// <summary>
        /// Unmark signal given index
        /// </summary>
        /// <param name="selectedSignal">Index of the signal</param>
        public void UnmarkSelected(int selectedSignal)
        {
            ToggleMark(selectedSignal - 1, (false));
        }
        /// <summary>
        /// Mark all signals
        /// </summary>
        public void MarkAll()
        {
            // An index of -1 tells ToggleMark to mark every entry.
            ToggleMark(-1, (true));
        }
        /// <summary>
        /// Unmark all signals
        /// </summary>
        public void UnmarkAll()
        {
            // An index of -1 tells ToggleMark to unmark every entry.
            ToggleMark(-1, (false));
        }
        /// <summary>
        /// Toggle the state of mark given a signal index
        /// </summary>
        /// <param name="index">Index of signal</param>
        public void ToggleSignalMarkingAtIndex(int index)
        {
            // Takes a 0-based slot with no range or empty-list check. It flips the unsorted and
            // sorted mark arrays, each from its own current value.
            m_apdSignalListUnsortedMark.Value[index] = !m_apdSignalListUnsortedMark.Value[index];
            this.m_apdSignalListMark.Value[index] = !this.m_apdSignalListMark.Value[index];

            // Saves persistents so the mark survives a power cycle.
            this.m_app.SavePowerOnPersistents();
        }

        /// <summary>
        /// Modify comment given a signal index
        /// </summary>
        /// <param name="index">Index of the signal</param>
        /// <param name="comment">Command to assisgn in the comment list</param>
        public void ModifyComment(int index, string comment)
        {
            // An out-of-range index gives a prompt and nothing is written.
            if (index > this.m_numberOfSignals.Value || index < 1)
            {
                this.PromptSignalSelectedNotInList();
                return;
            }
            // Writes the comment to both the unsorted and sorted lists at the same 1-based
            // position, so the two agree at that slot.
            m_apdSignalListUnsortedComment.Value[index - 1] = comment;
            this.m_apdSignalListComment.Value[index - 1] = comment;

            this.m_app.SavePowerOnPersistents();
        }
        /// <summary>
        /// Returns the comment given a signal index
        /// </summary>
        /// <param name="index">Index of the signal</param>
        public string GetComment(int index)
        {
            // Uses the same 1-based range check as ModifyComment, but returns an empty string
            // instead of writing.
            if (index > this.m_numberOfSignals.Value || index < 1)
            {
                this.PromptSignalSelectedNotInList();
                return string.Empty;
            }
            // Reads the sorted comment list.
            return m_apdSignalListComment.Value[index - 1];
        }

        /// <summary>
        /// Every list change ends here. With Auto Sort on, the full sort runs; otherwise the
        /// unsorted order is copied to the sorted view unchanged. Both paths save persistents.
        /// </summary>
        public override void PerformSorting()
        {
            if (m_autoSort.Value)
            {
                SortSignlListRecord();
            }
            else
            {
                CopyUnsortedToSortedList();
            }

            this.m_app.SavePowerOnPersistents();
        }

        #region Private Methods

        /// <summary>
        /// Deletes the marked or unmarked signals
        /// </summary>
        /// <param name="isMark"> True or false for wether is marked</param>
        protected override void DeleteSignal(bool isMark)
        {
            // Finds the marked signals
            bool deleted = false;
            // Collects the slots whose mark in the sorted mark array equals isMark. Scanning from
            // the end means the slots are gathered in descending order.
            ArrayList deletingMark = new ArrayList();

            for (int index = m_numberOfSignals.Value - 1; index >= 0; index--)
            {
                if (this.m_apdSignalListMark.Value[index] == isMark)
                {
                    deletingMark.Add(index);
                    deleted = true;
                }
            }

            // Called even when nothing matched, with an empty list.
            DeleteSignalAtIndex(deletingMark);

            // Prompt signal deleted check
            if (deleted)
            {
                // Persistents are saved only when at least one entry matched.
                m_app.SavePowerOnPersistents();
                PromptSignalDeletedMsg();
            }
            else
            {
                if (isMark)
                {
                    // The prompt tells the user that no entry had the requested mark state.
                    PromptNoMarkedSignalMsg();
                }
                else
                {
                    PromptNoUnmarkedSignalMsg();
                }
            }
        }

        /// <summary>
        /// Toggle the marking of an index
        /// </summary>
        /// <param name="index">Given index</param>
        /// <param name="isMark">True or false weather is mark</param>
        protected override void ToggleMark(int index, bool isMark)
        {
            // An empty list only prompts, for single and all-entries requests alike.
            if (m_numberOfSignals.Value == 0)
            {
                PromptSignalListIsEmptyMsg();
                return;
            }
            if (index == -1)
            {
                // Sets both mark arrays for every entry from the last down to the first.
                for (int i = m_numberOfSignals.Value; i > 0; i--)
                {
                    this.m_apdSignalListUnsortedMark.Value[i - 1] = isMark;
                    this.m_apdSignalListMark.Value[i - 1] = isMark;
                }
            }
            else
            {
                // A single 0-based slot, with no upper-bound check.
                this.m_apdSignalListUnsortedMark.Value[index] = isMark;
                this.m_apdSignalListMark.Value[index] = isMark;
            }

            this.m_app.SavePowerOnPersistents();
        }

        /// <summary>
        /// Sorts the signals for APD
        /// </summary>
        /// <param name="pSortBy">Comparer for the field to sort by</param>
        /// <param name="pSortAscending">Ascending order</param>
        private void SortObjects(CompareClass pSortBy, bool pSortAscending)
        {
            // Array.Sort with a comparer always gives ascending order, and it is not stable, so
            // entries with equal keys may change places.
            Array.Sort(this.m_signalListRecord, pSortBy);

            // if not ascending, reverse the array
            if (!pSortAscending)
            {
                // Descending order comes from reversing the ascending result, which also reverses
                // the order of entries with equal keys.
                Array.Reverse(m_signalListRecord);
            }
        }
        #endregion
    }
}
