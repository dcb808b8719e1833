/*
 * Adds rows to the frequency-scan signal list and keeps their limit deltas current. Each row is
 * stored at one shared index across many parallel "unsorted" arrays inherited from the base class,
 * which hold frequency, amplitudes and deltas for three detector columns, the ampcor correction,
 * RBW, mark and selection state, and a packed time and date. Rows come either from a sweep result
 * (UpdateFreqAmpListDisplay) or from the mechanical antenna measurement parameters (AddMAMToList).
 * InitializeDataObjects must run before UpdateDeltaLimits, UpdateFreqAmpListDisplay or
 * CoupleSelectedMarkerToCF, because those methods read the parameter fields it fills. Limit values
 * come from the measurement's LimitHandler.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.MAC;
using Dsp = BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Graph;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// EMI signal list data handler class.
    /// This class encapsulates the signal list feature and contains methods to handle 
    /// all signal list related functionalities.
    /// </summary>
    public class FreqScanSignalListDataHandler : SignalListDataHandler
    {
        /// <summary>
        /// Detector type for each of the three detector columns. Index 0..2 lines up with the
        /// Det1..Det3 unsorted arrays and is compared by name with a trace's detector.
        /// </summary>
        private IEnumParameterArray m_detTypeList;
        private FreqScanMeasurement m_freqScanMeas;
        private IBooleanParameter m_coupleMetersToMarker;
        private IFrequencyParameter m_centFreqUI;
        /// <summary>
        /// One-based marker number, so it is reduced by 1 before indexing the marker arrays.
        /// </summary>
        private IIntParameter m_selectedMarker;
        private IDoubleParameterArray m_markerXDataArray;
        private IBooleanParameterArray m_markerStateArray;
        /// <summary>
        /// One-based limit line number for each detector column, reduced by 1 before indexing
        /// LimitHandler. For example, a value of 2 in element 0 makes detector 1 use
        /// LimitHandler[1].
        /// </summary>
        private IIntParameterArray m_mamDetLLine;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dic"></param>
        public FreqScanSignalListDataHandler(Application.IMeasurement theMeas, IDataDictionary dic, IMacEngine macMeas)
            : base(dic, (ApplicationBase)theMeas.ParentApplication, ((theMeas as FreqScanMeasurement).FreqScanEngine as MacSweptMeasBase).AmpcorHandler, macMeas)
        {
            // The base constructor call already dereferences this same cast, so a measurement that
            // is not a FreqScanMeasurement throws there and never reaches this line.
            m_freqScanMeas = theMeas as FreqScanMeasurement;
        }

        /// <summary>
        /// Initialize data objects.
        /// </summary>
        public void InitializeDataObjects()
        {
            // Each parameter is looked up by its data-dictionary name once and cached, so the
            // other methods can reach it without repeated lookups.
            m_coupleMetersToMarker = m_data.SafeGet<IBooleanParameter>("Emi Couple Meters To Selected Marker");
            m_detTypeList = m_data.SafeGet<IEnumParameterArray>("Signal List Det Type");
            m_centFreqUI = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerXDataArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_mamDetLLine = m_data.SafeGet<IIntParameterArray>("MAM Limit For Delta");        // limit lines for peak, avg and QP
        }

        /// <summary>
        /// Update the delta to limit.
        /// </summary>
        public void UpdateDeltaLimits()
        {
            // Runs over m_numberOfSignals rows. A detector's delta is computed only when its
            // assigned limit line is on and the detector has an amplitude; otherwise the delta
            // becomes NaN, which clears any stale delta left from a limit line that has since been
            // turned off.
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                m_unsortedDet1DeltaList.Value[i] =
                    m_freqScanMeas.LimitHandler[m_mamDetLLine[0].Value - 1].On && double.IsNaN(m_unsortedDet1AmptdList.Value[i]) == false ?
                    GetDetLimitDelta(m_unsortedFreqList.Value[i], m_unsortedDet1AmptdList.Value[i], m_mamDetLLine[0].Value - 1) : double.NaN;

                m_unsortedDet2DeltaList.Value[i] =
                    m_freqScanMeas.LimitHandler[m_mamDetLLine[1].Value - 1].On && double.IsNaN(m_unsortedDet2AmptdList.Value[i]) == false ?
                    GetDetLimitDelta(m_unsortedFreqList.Value[i], m_unsortedDet2AmptdList.Value[i], m_mamDetLLine[1].Value - 1) : double.NaN;

                m_unsortedDet3DeltaList.Value[i] =
                    m_freqScanMeas.LimitHandler[m_mamDetLLine[2].Value - 1].On && double.IsNaN(m_unsortedDet3AmptdList.Value[i]) == false ?
                    GetDetLimitDelta(m_unsortedFreqList.Value[i], m_unsortedDet3AmptdList.Value[i], m_mamDetLLine[2].Value - 1) : double.NaN;
            }

            // The sort settings are read fresh on each call, so a change of sort key takes effect
            // on the next delta update.
            var sortBy = m_data.SafeGet<IEnumParameter>("Sort Signals");
            var sortOrder = m_data.SafeGet<IEnumParameter>("Sort Order");
            // New deltas change the order only when the list is sorted by detector delta, so only
            // that case re-sorts. The argument is true for descending order.
            if ((SortSignals)sortBy.Value == SortSignals.DetectorDelta)
            {
                if ((SortOrder)sortOrder.Value == SortOrder.Descending)
                {
                    SortSignlListRecord(true);
                }
                else
                {
                    SortSignlListRecord(false);
                }
                // The re-sort has already rebuilt the sorted view, so the plain copy below is
                // skipped.
                return;
            }

            // Under any other sort key the row order is unchanged, and copying the unsorted arrays
            // is enough to bring the new delta values into the sorted view.
            m_freqScanMeas.SignalListDataHandler.CopyUnsortedToSortedList();
        }

        /// <summary>
        /// Get the delta of the amplitude to the selected limit line.
        /// </summary>
        /// <param name="freq"></param>
        /// <param name="amptd"></param>
        /// <param name="limitNum"></param>
        public double GetDetLimitDelta(double freq, double amptd, int limitNum)
        {
            FreqScanLimitHandler peak_Limits = m_freqScanMeas.LimitHandler;
            // Reads the limit line's value at the signal's exact frequency.
            double limitAmptd = peak_Limits[limitNum].GetFixedFrequencyLimit(freq);
            // A limit value of 1000.0 or more returns -999.0 instead of a difference. Elsewhere in
            // this class -999.0 is the value that gets turned into NaN.
            if (limitAmptd >= 1000.0)
            {
                return -999.0;
            }
            else
            {
                // A positive result means the amplitude is above the limit. For example, an
                // amplitude of 45 against a limit of 40 gives 5, and 38 against 40 gives -2.
                return amptd - limitAmptd;
            }
        }

        /// <summary>
        /// Toggle signal marking at a signal's index.
        /// </summary>
        /// <param name="index"></param>
        public void ToggleSignalMarkingAtIndex(int index)
        {
            try
            {
                // Flips the mark in both the unsorted and the sorted list at the same index. If
                // the index is out of range, the exception below swallows it and the call does
                // nothing else.
                m_unsortedMarkList.Value[index] = !m_unsortedMarkList.Value[index];
                m_markList.Value[index] = !m_markList.Value[index];
            }
            catch (ArgumentOutOfRangeException)
            {
                // ignore out of range exception if the signal is sorted out of space. 
            }
        }

        /// <summary>
        /// To add a mechanical antenna measurement (MAM) trace data to the signal list. 
        /// </summary>
        public void AddMAMToList()
        {
            // When the list is already at its maximum, all rows are deleted first, so the MAM row
            // always has a free slot at index 0.
            if (m_numberOfSignals.Value == m_numberOfSignals.MaxValue)
            {
                DeleteAll(true);
            }

            // The new row goes just past the current signal count, at the first free slot.
            int index = m_numberOfSignals.Value;

            // unselect signal list selection first.
            int curSelSignalIndex = m_data.SafeGet<IIntParameter>("Selected Signal").Value;
            // Clears the current selection first, because the new MAM row is added in the selected
            // state further down.
            m_freqScanMeas.SignalListDataHandler.UnselectSignalList(curSelSignalIndex);

            // get the variables for the MAM signal
            IFrequencyParameter mamFreq = m_data.SafeGet<IFrequencyParameter>("MAMFrequency");
            IFrequencyParameter mamRbw = m_data.SafeGet<IFrequencyParameter>(NameStrings.MAMRbw);
            IFrequencyParameter mamRbwx = m_data.SafeGet<IFrequencyParameter>(NameStrings.MAMRbwx);
            IEnumParameter mamRbwType = m_data.SafeGet<IEnumParameter>(NameStrings.MAMRbwType);
            IAmplitudeParameter mamAmptd =
                m_data.SafeGet<IAmplitudeParameter>(NameStrings.MAMAmplitude);
            IDoubleParameter mamXPos = m_data.SafeGet<IDoubleParameter>(NameStrings.MAMMarkerPosition);
            IEnumParameter mamTrace = m_data.SafeGet<IEnumParameter>(NameStrings.MAMMarkerTrace);
            IAmplitudeParameterArray mamDetAmptd =
                m_data.SafeGet<IAmplitudeParameterArray>("MAMDetValue");
            IRelativeAmplitudeParameterArray mamDetDelta =
                m_data.SafeGet<IRelativeAmplitudeParameterArray>("MAM Detector Delta");

            // add MAM information to unsorted list
            m_numberOfUnsortedSignals.Value += 1;
            // The trace enum value is one-based, and the list stores a zero-based trace index.
            m_unsortedTraceList.Value[index] = (int)mamTrace.Value - 1;
            m_unsortedSignalIndexList.Value[index] = mamXPos.Value;

            // freuqency
            int count = 0;
            // Counts earlier rows whose frequency exactly equals the new one. For example, two
            // earlier rows at the same frequency give a count of 2, which is stored as the new
            // row's duplicate ordinal. With a count of 0 that slot is left as it was.
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                if (m_unsortedFreqList.Value[i] == mamFreq.Value)
                    count++;
            }
            m_unsortedFreqList.Value[index] = mamFreq.Value;
            if (count != 0)
            {
                m_unsortedSameFreqIndexList.Value[index] = count;
            }

            // amplitude
            m_unsortedAmptdList.Value[index] = mamAmptd.Value;
            m_unsortedSignalOnTrace.Value[index] = true;
            m_unsortedMarkList.Value[index] = false;
            // A value of -999.0 from the MAM detector and delta arrays is stored as NaN, so a
            // missing reading shows as empty and is skipped by UpdateDeltaLimits.
            m_unsortedDet1AmptdList.Value[index] = mamDetAmptd[0].Value != -999.0 ? mamDetAmptd[0].Value : double.NaN;
            m_unsortedDet2AmptdList.Value[index] = mamDetAmptd[1].Value != -999.0 ? mamDetAmptd[1].Value : double.NaN;
            m_unsortedDet3AmptdList.Value[index] = mamDetAmptd[2].Value != -999.0 ? mamDetAmptd[2].Value : double.NaN;
            m_unsortedDet1DeltaList.Value[index] = mamDetDelta[0].Value != -999.0 ? mamDetDelta[0].Value : double.NaN;
            m_unsortedDet2DeltaList.Value[index] = mamDetDelta[1].Value != -999.0 ? mamDetDelta[1].Value : double.NaN;
            m_unsortedDet3DeltaList.Value[index] = mamDetDelta[2].Value != -999.0 ? mamDetDelta[2].Value : double.NaN;
            m_unsortedDetAmptdUseAntUnitList.Value[index] =
                EmiUtilities.IsAntennaUnit(m_yAxisUnit);

            // LISN
            m_unsortedDet1LISN.Value[index] =
            m_unsortedDet2LISN.Value[index] =
            m_unsortedDet3LISN.Value[index] = "";

            // RBW
            m_ampcorHandler.SetCenterFreqAll(mamFreq.Value);
            // Zero span places every ampcor at the single MAM frequency.
            m_ampcorHandler.SetSpanAll(0);
            // force update to all ampcors, so that AmpCorHandler.GetCorrectionValues()
            // will return proper values. Old data may be returned if forceBuildFromXY()
            // is not called before GetCorrectionValues
            for (int i = 0; i < m_ampcorHandler.Length; i++)
            {
                // Each ampcor is rebuilt before the composite correction is read. Without the
                // rebuild, GetCorrectionValue can return data computed for the previous center
                // frequency.
                m_ampcorHandler[i].BuildFromXY();
            }
            // the ampcor are all set before this function gets called during sweep, so now
            // we can read the comp ampcor correctly.
            m_unsortedCompositeAmpcorList.Value[index] =
                m_ampcorHandler.GetCorrectionValue(mamFreq.Value);

            // The MAM row keeps its own RBW, RBW-x and standard type, which may differ from the
            // sweep settings.
            m_unsortedRbwList.Value[index] = mamRbw.Value;
            m_unsortedRbwxList.Value[index] = mamRbwx.Value;
            m_unsortedRbwTypeList.Value[index] = (SignalListEMCStd)mamRbwType.Value;

            // some are default for EMI now
            m_unsortedSelectList[index].Value = true;
            // The time is packed as hhmmss. For example, 14:05:09 is stored as 140509.
            m_unsortedSignalListTime.Value[index] = DateTime.Now.TimeOfDay.Hours * 10000 +
                                                    DateTime.Now.TimeOfDay.Minutes * 100 +
                                                    DateTime.Now.TimeOfDay.Seconds;
            // The date is packed as yyyymmdd: year times 10000, plus month times 100, plus day.
            m_unsortedSignalListDate.Value[index] = DateTime.Now.Date.Year * 10000 +
                                                    DateTime.Now.Date.Month * 100 +
                                                    DateTime.Now.Date.Day;
            m_unsortedSignalListComment.Value[index] = "";

            // With the APD license present, the APD arrays get the same mark, time and date, so
            // their rows stay lined up with the main list.
            if (m_apdLicense)
            {
                m_apdSignalListUnsortedMark.Value[index] = false;
                m_apdSignalListUnsortedTime.Value[index] = m_unsortedSignalListTime.Value[index];
                m_apdSignalListUnsortedDate.Value[index] = m_unsortedSignalListDate.Value[index];
            }

            // Sorting here places the new MAM row in the sorted view straight away.
            // UpdateFreqAmpListDisplay does not sort for its caller.
            PerformSorting();
        }

        /// <summary>
        /// To block the signal list change when the list is still being populated.
        /// </summary>
        public void WaitTillSignalListRecallComplete()
        {
            // Waits one fixed second only when the list is not empty. It does not check again
            // afterwards whether the recall has finished.
            if (m_numberOfSignals.Value != 0)
            {
                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Method to update the unsorted signal list items which correspond to the frequency and 
        /// amplitude for both meters.
        /// </summary>
        /// <param name="freq">Frequency for signal list item</param>
        /// <param name="amptd">Amplitude for signal list item</param>
        public void UpdateFreqAmpListDisplay(double freq, double amptd, int whichTrace, double rbw, double rbwx, SignalListEMCStd rbwType, bool useAntennaUnit)
        {
            // Stays NaN when the trace state or the ampcor handler gives no correction to read.
            double correction = double.NaN;

            // Unlike AddMAMToList, the row index here comes from the unsorted count, and the list
            // is not cleared when it is full.
            int index = m_numberOfUnsortedSignals.Value;

            // error state - the signal list is full,
            // so don't update the signal list.
            if (index >= m_numberOfUnsortedSignals.MaxValue)
            {
                var resultManager = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                var errorMessages = resultManager.GetResourceManager("EMIReceiver");
                var messaging = InstrumentServiceProvider.GetService<IMessageService>();

                // -200 is cast through short with overflow checking off, to build the status
                // number for the error.
                var err = (ScpiStatusNumber)unchecked((short)(-200));
                messaging.PostErrorMsg(err, errorMessages.GetMessage("EMIReceiver.SignalListFull"));
                return;
            }

            m_numberOfUnsortedSignals.Value += 1;
            m_unsortedTraceList.Value[index] = whichTrace;

            int count = 0;
            // Same duplicate-frequency count as in AddMAMToList. Only rows below m_numberOfSignals
            // are compared.
            for (int i = 0; i < m_numberOfSignals.Value; i++)
            {
                if (m_unsortedFreqList.Value[i] == freq)
                    count++;
            }

            m_unsortedFreqList.Value[index] = freq;
            if (count != 0)
            {
                m_unsortedSameFreqIndexList.Value[index] = count;
            }

            m_unsortedAmptdList.Value[index] = amptd;
            m_unsortedSignalOnTrace.Value[index] = true;
            m_unsortedMarkList.Value[index] = false;

            // Added When Unit Switching implemented
            m_unsortedDetAmptdUseAntUnitList.Value[index] = useAntennaUnit;

            // update detector amplitude and delta
            if (m_freqScanMeas.ResultTraceHolder.TraceDetector != null)
            {
                // The amplitude goes into each detector column whose configured detector name
                // equals the trace's detector name, and every column that does not match gets NaN.
                // Unlike UpdateDeltaLimits, the delta here is computed without checking the
                // amplitude for NaN.
                if (m_freqScanMeas.ResultTraceHolder.TraceDetector[whichTrace].ToString() == m_detTypeList[0].Value.ToString())
                {
                    m_unsortedDet1AmptdList.Value[index] = amptd;
                    m_unsortedDet1DeltaList.Value[index] =
                    m_freqScanMeas.LimitHandler[m_mamDetLLine[0].Value - 1].On ?
                    GetDetLimitDelta(m_unsortedFreqList.Value[index], m_unsortedDet1AmptdList.Value[index], m_mamDetLLine[0].Value - 1) : double.NaN;
                }
                else
                {
                    m_unsortedDet1AmptdList.Value[index] = double.NaN;
                    m_unsortedDet1DeltaList.Value[index] = double.NaN;
                }

                if (m_freqScanMeas.ResultTraceHolder.TraceDetector[whichTrace].ToString() == m_detTypeList[1].Value.ToString())
                {
                    m_unsortedDet2AmptdList.Value[index] = amptd;
                    m_unsortedDet2DeltaList.Value[index] =
                    m_freqScanMeas.LimitHandler[m_mamDetLLine[1].Value - 1].On ?
                    GetDetLimitDelta(m_unsortedFreqList.Value[index], m_unsortedDet2AmptdList.Value[index], m_mamDetLLine[1].Value - 1) : double.NaN;
                }
                else
                {
                    m_unsortedDet2AmptdList.Value[index] = double.NaN;
                    m_unsortedDet2DeltaList.Value[index] = double.NaN;
                }

                if (m_freqScanMeas.ResultTraceHolder.TraceDetector[whichTrace].ToString() == m_detTypeList[2].Value.ToString())
                {
                    m_unsortedDet3AmptdList.Value[index] = amptd;
                    m_unsortedDet3DeltaList.Value[index] =
                    m_freqScanMeas.LimitHandler[m_mamDetLLine[2].Value - 1].On ?
                    GetDetLimitDelta(m_unsortedFreqList.Value[index], m_unsortedDet3AmptdList.Value[index], m_mamDetLLine[2].Value - 1) : double.NaN;
                }
                else
                {
                    m_unsortedDet3AmptdList.Value[index] = double.NaN;
                    m_unsortedDet3DeltaList.Value[index] = double.NaN;
                }

                // The LISN text for all three detectors starts out empty.
                m_unsortedDet1LISN.Value[index] = m_unsortedDet2LISN.Value[index] = m_unsortedDet3LISN.Value[index] = "";

                // since we have the x value now, we can read out the composite ampcor
                // based on center freq
                // composite ampcor
                if (m_freqScanMeas.ResultTraceHolder.TraceState != null)
                {
                    // force update to all ampcors, so that AmpCorHandler.GetCorrectionValues()
                    // will return proper values. Old data may be returned if forceBuildFromXY()
                    // is not called before GetCorrectionValues
                    m_freqScanMeas.ResultTraceHolder.AmpcorHandler.SetCenterFreqAll(freq);
                    // Each handler entry is rebuilt in turn, and the correction is read again
                    // after each rebuild. The value kept is the one read after the last rebuild.
                    // With zero entries it stays NaN.
                    for (int i = 0; i < m_freqScanMeas.ResultTraceHolder.AmpcorHandler.Length; i++)
                    {
                        m_freqScanMeas.ResultTraceHolder.AmpcorHandler[i].BuildFromXY();
                        correction = m_freqScanMeas.ResultTraceHolder.AmpcorHandler.GetCorrectionValue(freq);
                    }
                }
                // When no trace detector is available, this whole block is skipped, and the row's
                // detector, correction and RBW slots keep whatever values they held before.
                m_unsortedCompositeAmpcorList.Value[index] = correction;

                m_unsortedRbwList.Value[index] = rbw;
                m_unsortedRbwxList.Value[index] = rbwx;

                m_unsortedRbwTypeList.Value[index] = rbwType;
            }
            // Sweep rows start out unselected, while MAM rows start out selected.
            m_unsortedSelectList[index].Value = false;   // unselected in color
            m_unsortedSignalListTime.Value[index] = DateTime.Now.TimeOfDay.Hours * 10000 +
                                                    DateTime.Now.TimeOfDay.Minutes * 100 +
                                                    DateTime.Now.TimeOfDay.Seconds;
            m_unsortedSignalListDate.Value[index] = DateTime.Now.Date.Year * 10000 +
                                                    DateTime.Now.Date.Month * 100 +
                                                    DateTime.Now.Date.Day;
            m_unsortedSignalListComment.Value[index] = "";

            // The APD arrays are updated only under the license, which keeps them in step with the
            // row just added.
            if (m_apdLicense)
            {
                m_apdSignalListUnsortedMark.Value[index] = false;
                m_apdSignalListUnsortedTime.Value[index] = m_unsortedSignalListTime.Value[index];
                m_apdSignalListUnsortedDate.Value[index] = m_unsortedSignalListDate.Value[index];
            }
        }

        /// <summary>
        /// Couples the selected marker to CF.
        /// </summary>
        public void CoupleSelectedMarkerToCF()
        {
            // Acts only when coupling is on and the selected marker is enabled. The one-based
            // marker number is reduced by 1 to index the state array.
            if (m_coupleMetersToMarker.Value && m_markerStateArray[m_selectedMarker.Value - 1].Value)
            {
                // The selected-signal index may not go below 1 while the meters follow the marker.
                m_selectedSignal.MinValue = 1;
                // Moves the center frequency to the selected marker's X value.
                m_centFreqUI.Value = m_markerXDataArray[m_selectedMarker.Value - 1].Value;
                // Clears the flag for the selected frequency matching the meters.
                m_selectedFreqMatchMeters.Value = false;
            }
        }
    }
}
