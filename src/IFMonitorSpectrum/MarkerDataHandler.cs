/*
 * Marker handling for the monitor spectrum measurement. It turns marker frequencies into trace
 * point indices and amplitudes, reports SCPI X/Y values, runs peak searches and can copy the
 * selected marker's frequency into the center frequency. Each marker reads one of two data sets,
 * chosen by its trace enum: values up to Trace3 use the TraceX axis with the DataTrace array, and
 * higher values use the FSTraceX axis with the FSSpectrumTraceArray. Peak searches either scan the
 * raw trace, or fill the shared m_paramPeakSearch peak list and then pick from it. Public
 * peak-search entry points take 1-based marker numbers, while the getters take 0-based indices.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using EventHandler = System.EventHandler;
using System.Collections.Generic;
using System.Linq;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// A class that handles the marker interactions for the measurement
    /// </summary>
    public class MarkerDataHandler : MarkerDataHandlerBase
    {
        #region private members
        /// <summary>
        /// Cast from the constructor's IMeasurement; it supplies trace lengths through
        /// SyncAndGetTraceXLength and GetTraceYLength.
        /// </summary>
        private MonitorSpectrumMeasurement m_meas;
        private ISAResourceManager m_resources;
        private ArrayManager<double> m_arrayManagerDouble;
        /// <summary>
        /// Peak list shared between BuildPeakList in PeakSearchWithExcursionThreshold and the
        /// list-based GetPeakIndex overload, so the list must be rebuilt before each search reads
        /// it.
        /// </summary>
        private ParamPeakSearch m_paramPeakSearch;
        private IMessageService m_msgService;
        /// <summary>
        /// Fetched in InitializeLocal; when true, marker and selection changes push the selected
        /// marker's absolute X into m_centerFrequencyUI.
        /// </summary>
        private IBooleanParameter m_coupleMetersToMarker;
        /// <summary>
        /// Center frequency parameter written by MarkerToCF, OnMarkerToCFClick and
        /// CoupleSelectedMarkerToCF.
        /// </summary>
        private IFrequencyParameter m_centerFrequencyUI;
        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theMeas"></param>
        /// <param name="dic"></param>
        /// <param name="arrayManagerDouble"></param>
        public MarkerDataHandler(IMeasurement theMeas, IDataDictionary dic, ArrayManager<double> arrayManagerDouble)
            : base(MonitorSpectrumMeasurement.MARKER_NUM, dic)
        {
            // A direct cast, so passing any measurement other than MonitorSpectrumMeasurement
            // throws InvalidCastException here.
            m_meas = ((MonitorSpectrumMeasurement)(theMeas));

            // Resources and services come from the instrument service provider and are not looked
            // up again later.
            ISAResourceManagerFactory resourceFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = resourceFactory.GetResourceManager("EMIReceiver");

            m_arrayManagerDouble = arrayManagerDouble;

            // One instance is reused by every excursion/threshold search; its peak list is
            // overwritten on each call.
            m_paramPeakSearch = new ParamPeakSearch();

            // May be null; every use below checks for null before posting or clearing advisories.
            m_msgService = InstrumentServiceProvider.GetService<IMessageService>();
        }
        #endregion

        #region protected methods

        /// <summary>
        /// Initializing Paramters from Data Dictionary
        /// </summary>
        protected override void InitializeLocal()
        {
            // The base class runs first so its own parameters exist before the two local ones are
            // fetched.
            base.InitializeLocal();

            // These fields stay null until this runs, and InitializeEvents subscribes to
            // m_coupleMetersToMarker, so this must come before event setup.
            m_coupleMetersToMarker = _dataDictionary.SafeGet<IBooleanParameter>("Emi Couple Meters To Selected Marker");
            m_centerFrequencyUI = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");           
        }

        /// <summary>
        /// Attaching all local events
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // Both toggling coupling and changing the selected marker re-run the coupling, so the
            // center frequency follows the new selection at once.
            _eventConnectionManager.Add(m_coupleMetersToMarker,
                new EventHandler(OnCoupleMetersToMarkerChanged));

            _eventConnectionManager.Add(SelectedMarker,
                new EventHandler(OnCoupleMetersToMarkerChanged));
        }
        #endregion

        #region publc method

        /// <summary>
        /// Getting Marker SCPI X
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override double GetMarkerScpiX(int index)
        {
            // Position markers report absolute X, delta markers report X relative to their
            // reference, and fixed-delta or any other type reports NaN.
            MarkerType type = GetMarkerType(index);

            switch (type)
            {
                case MarkerType.Position:
                    return GetMarkerAbsXPosition(index);
                case MarkerType.Delta:
                    // GetMarkerReference returns a 1-based marker number, hence the minus one; for
                    // example a marker at 150 MHz referencing marker 1 at 100 MHz reports 50 MHz.
                    return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(GetMarkerReference(index) - 1);
                case MarkerType.FixedDelta:
                    return double.NaN;
                default:
                    return double.NaN;
            }
        }

        /// <summary>
        /// Get Marker X Index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override double GetMarkerXIndex(int index)
        {
            // An off marker reports NaN; otherwise the nearest trace point index from
            // GetMarkerAbsXArrayIndex is returned as a double.
            bool markerState = GetMarkerState(index);

            // marker index is only supported when the marker is ON
            if (markerState == false)
            {
                return double.NaN;
            }

            return GetMarkerAbsXArrayIndex(index);
        }


        /// <summary>
        /// Get Marker SCPI Y
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override double GetMarkerScpiY(int index)
        {
            // Position markers return raw amplitude; delta markers return a difference or a ratio
            // depending on the Y unit; all other types give NaN.
            MarkerType type = GetMarkerType(index);

            switch (type)
            {
                case MarkerType.Position:
                    return GetMarkerAbsYPosition(index);
                case MarkerType.Delta:
                    // Read on every call, so a unit change takes effect on the next query.
                    IAmplitudeUnitParameter yUnitParam
                        = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");

                    // Both the marker and its reference must sit inside the current X axis;
                    // otherwise the delta is NaN.
                    int referenceMarkerIndex = GetMarkerReference(index) - 1;
                    if (IsInTraceRange(index) && IsInTraceRange(referenceMarkerIndex))
                    {
                        // Despite the variable name this is an amplitude difference in log units,
                        // marker minus reference.
                        double freqDelta = GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(referenceMarkerIndex);
                        if (EmiUtilities.GetYUnitType(yUnitParam) == YUnitType.EmiVolt
                            || EmiUtilities.GetYUnitType(yUnitParam) == YUnitType.ToDBuV)
                        {
                            // Voltage-type units turn the dB difference into a voltage ratio: a
                            // difference of 6 gives 10^(6/20), about 1.995.
                            return Math.Pow(10, freqDelta / 20);
                        }
                        else if (EmiUtilities.GetYUnitType(yUnitParam) == YUnitType.ToRef)
                        {
                            // ToRef units are treated as a power ratio: a difference of 3 gives
                            // 10^(3/10), about 1.995.
                            return Math.Pow(10, freqDelta / 10);
                        }
                        else
                        {
                            return freqDelta;
                        }
                    }
                    else
                    {
                        return double.NaN;
                    }
                case MarkerType.FixedDelta:
                    return double.NaN;
                default:
                    return double.NaN;
            }
        }


        /// <summary>
        /// Get Marker Absolute Y Position
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override double GetMarkerAbsYPosition(int index)
        {
            SAListParameterArray<float> dataTrace;
            SAListParameter<double> fftFrequency;
            // The enum value picks the data set: up to Trace3 uses DataTrace/TraceX, anything
            // above uses the FS spectrum arrays.
            MarkerTraceEnum trace = (MarkerTraceEnum)MarkerTraceDataArray[index].Value;
            if (trace <= MarkerTraceEnum.Trace3)
            {
                dataTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
                fftFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            }
            else
            {
                dataTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.FSSpectrumTraceArray);
                fftFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);
            }

            if (dataTrace == null)
            {
                return double.NaN;
            }

            // The trace ordinal minus one, modulo three, gives the slot 0–2 in whichever array was
            // chosen; for example an enum value of 5 gives (5 − 1) % 3 = 1, the second slot.
            ListValue trcData = dataTrace[(GetMarkerTrace(index) - 1) % 3].Value;

            // Off markers and empty traces return NaN before any index is computed.
            if (GetMarkerState(index) == false || trcData.Length == 0)
            {
                return double.NaN;
            }

            // The X axis must be non-empty and have real values at both ends, because
            // GetMarkerAbsXArrayIndex interpolates between those ends.
            if ((fftFrequency != null) && fftFrequency.Value.Length > 0 && !double.IsNaN(fftFrequency.Value[0]) &&
                !double.IsNaN(fftFrequency.Value[fftFrequency.Value.Length - 1]))
            {

                // The index from GetMarkerAbsXArrayIndex is clamped to the X axis length, not to
                // trcData, so the two arrays are expected to have matching lengths.
                return (float)trcData[GetMarkerAbsXArrayIndex(index)];
            }
            else
            {
                return double.NaN;
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Getting Marker Absolute X position from Index
        /// </summary>
        /// <param name="markerIndex"></param>
        /// <param name="xIndex"></param>
        /// <returns></returns>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            SAListParameter<double> fftFreq;
            // Converts a point index back to a frequency on the marker's X axis; used after peak
            // searches to place non-delta markers.
            MarkerTraceEnum trace = (MarkerTraceEnum)MarkerTraceDataArray[markerIndex].Value;
            if (trace <= MarkerTraceEnum.Trace3)
            {
                fftFreq = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            }
            else
            {
                fftFreq = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);
            }

            // An empty axis gives 0 rather than NaN.
            if (fftFreq.Value.Length != 0)
            {
                // Indices past the end are clamped to the last frequency; for example xIndex 150
                // on a 101-point axis returns point 100.
                if (xIndex > fftFreq.Value.Length - 1)
                {
                    return (double)fftFreq.Value[fftFreq.Value.Length - 1];
                }
                // The cast truncates, so 3.7 reads point 3.
                return (double)fftFreq.Value[(int)xIndex];
            }
            // Reached only when the axis has no points.
            return 0;
        }

        /// <summary>
        /// Getting Marker Value by Default
        /// </summary>
        /// <returns></returns>
        protected override double MarkerDefaultPosition()
        {
            // Converts the 1-based selected marker number into an array index.
            int markerInUse = SelectedMarker.Value - 1;

            IIntParameter signalListNumberOfSignal
                = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");

            IIntParameter selectedSignal
                = _dataDictionary.SafeGet<IIntParameter>
                ("Selected Signal");

            SAListParameter<double> signalListNFrequency
                = _dataDictionary.SafeGet<SAListParameter<double>>
                ("Signal List NFrequency");

            // A selected signal of 0 or less falls back to the first list entry; otherwise 1-based
            // becomes 0-based.
            int index = (selectedSignal.Value <= 0) ? 0 : (selectedSignal.Value - 1);

            // When the signal list has entries, a new marker goes to the selected signal's
            // frequency instead of the trace middle.
            if (signalListNumberOfSignal.Value != 0)
            {
                return signalListNFrequency.Value[index];
            }
            else
            {
                double markerPosition = 0.0;

                SAListParameter<double> FFTFrequency;
                MarkerTraceEnum trace = (MarkerTraceEnum)MarkerTraceDataArray[markerInUse].Value;
                if (trace <= MarkerTraceEnum.Trace3)
                {
                    FFTFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
                }
                else
                {
                    FFTFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);
                }

                // Despite their names these helpers return the first and last X frequencies, so
                // this is the center of the span; for example 100 and 200 MHz give 150 MHz.
                double middlePosition = (GetTraceDataStartIndex() + GetTraceDataStopIndex()) / 2;

                // Takes the first axis point at or above the midpoint; for axis 0, 10, 20, 30 with
                // midpoint 15 the marker lands on 20. If no point qualifies the result stays 0.
                for (int i = 0; i < FFTFrequency.Value.Length; i++)
                {
                    if (!(middlePosition > FFTFrequency.Value[i]))
                    {
                        markerPosition = (double)FFTFrequency.Value[i];
                        break;
                    }
                }

                return markerPosition;
            }
        }

        /// <summary>
        /// Marker to CF is required in Monitor Spectrum
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            // The base update runs first so the coupling sees the new on/off state.
            base.MarkerStateValueChanged(sender, args);

            CoupleSelectedMarkerToCF();
        }

        /// <summary>
        /// Need to change the logic when marker is added and changed in EMI_applications
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            // The base update runs first so the new X value is in MarkerAbsXArray before it is
            // copied to the center frequency.
            base.MarkerXDataTouchedOrChanged(sender, args);

            CoupleSelectedMarkerToCF();
        }

        /// <summary>
        /// Initializing X and Marker
        /// </summary>
        /// <param name="index"></param>
        public void InitializeXArrayFromMarkerTrace(int index)
        {
            // Reads the "Center Frequency" parameter, not the UI parameter that the CF coupling
            // writes.
            double centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            MarkerXDataArray[index].Value = centerFrequency;
        }

        /// <summary>
        /// Getting Marker AbsX Array Index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetMarkerAbsXArrayIndex(int index)
        {
            IEnumParameter markerEnumData = MarkerTraceDataArray[index];
            MarkerTraceEnum marker = (MarkerTraceEnum)markerEnumData.Value;
            // Both axes are fetched up front; only the one that matches the marker's trace is
            // used.
            SAListParameter<double> fTrace = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            SAListParameter<double> fftTrace = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);
            int dataLength;
            double posValue;
            if (marker <= MarkerTraceEnum.Trace3)
            {
                // For the first three traces the point count comes from the measurement after it
                // syncs, not from the fTrace list itself.
                dataLength = m_meas.SyncAndGetTraceXLength();
                posValue = GetMarkerAbsXPosition(index);

                if (dataLength != 0)
                {
                    double start = fTrace.Value[0];
                    double end = fTrace.Value[dataLength - 1];
                    if ((posValue >= start) && (posValue <= end))
                    {
                        // Linear interpolation from frequency to point index, rounded with halves
                        // going up: span 100–200 MHz over 101 points puts 150.4 MHz at 50.4,
                        // giving 50, and 150.5 MHz at 50.5, giving 51.
                        double value = (((posValue - start) / (end - start)) * (dataLength - 1));
                        return (int)Math.Round(value, MidpointRounding.AwayFromZero);
                    }
                    else if (posValue > end)
                    {
                        // Frequencies above the span clamp to the last point, frequencies below it
                        // clamp to point 0.
                        return fTrace.Value.Length - 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                // The FS axis uses its own list length directly.
                dataLength = fftTrace.Value.Length;
                posValue = GetMarkerAbsXPosition(index);

                if (dataLength != 0)
                {
                    double start = fftTrace.Value[0];
                    double end = fftTrace.Value[dataLength - 1];
                    if ((posValue >= start) && (posValue <= end))
                    {
                        double value;
                        // Both scale-type branches run the same linear formula, so the result does
                        // not depend on the scale setting.
                        if (_dataDictionary.SafeGet<IEnumParameter>
                            (EMINameStrings.ScaleType).Value.Equals(ScaleTypeEnum.Lin))
                        {
                            value = (((posValue - start) / (end - start)) * (dataLength - 1));
                        }
                        else
                        {
                            value = (((posValue - start) / (end - start)) * (dataLength - 1));
                        }
                        // Rounds the same way as the trace branch: a fractional index of .5 moves
                        // to the next point.
                        return (int)Math.Round(value, MidpointRounding.AwayFromZero);
                    }
                    else if (posValue > end)
                    {
                        return fftTrace.Value.Length - 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Getting Marker X Data
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public double GetMarkerXData(int index)
        {
            return MarkerXDataArray[index].Value;
        }

        /// <summary>
        /// Getting Marker X Resolution Bandwidth
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public double GetMarkerXRbwx(int index)
        {
            // An off marker gives NaN and an on marker gives 0; no bandwidth value is read.
            bool markerState = GetMarkerState(index);

            if (markerState == false)
            {
                return double.NaN;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Get Marker Y List
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ListValue GetMarkerYList(int index)
        {
            // Position markers get their own amplitude, delta markers get the difference from
            // their reference, and other types get a two-element NaN list.
            MarkerType t = GetMarkerType(index);
            if (t.Equals(MarkerType.Position))
            {
                return GetMarkerAbsYPosList(index);
            }
            else if (t.Equals(MarkerType.Delta))
            {
                return GetMarkerDeltaYPosList(index);
            }
            else
            {
                // Unlike the one-element lists returned in the other branches, this fallback has
                // two elements.
                return new ListValue(new float[] { float.NaN, float.NaN });
            }
        }

        /// <summary>
        /// Getting Marker Absolute Y Position List
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ListValue GetMarkerAbsYPosList(int index)
        {
            IEnumParameter markerEnumData = MarkerTraceDataArray[index];
            MarkerTraceEnum trace = (MarkerTraceEnum)(markerEnumData.Value);
            // One point index is computed and then read from whichever of the six traces the
            // marker follows.
            int currentXArrayIndex = GetMarkerAbsXArrayIndex(index);

            SAListParameterArray<float> dataTrace
                = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);

            SAListParameterArray<float> spectrumTrace
                = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.FSSpectrumTraceArray);

            float[] dataArray;

            // Trace1–Trace3 read DataTrace slots 0–2 and FSTrace1–FSTrace3 read the spectrum slots
            // 0–2; any other value falls back to DataTrace slot 0.
            switch (trace)
            {
                case MarkerTraceEnum.Trace1:
                    dataArray = CheckTraceLengthAndGetData(dataTrace[0].Value, currentXArrayIndex);
                    break;
                case MarkerTraceEnum.Trace2:
                    dataArray = CheckTraceLengthAndGetData(dataTrace[1].Value, currentXArrayIndex);
                    break;
                case MarkerTraceEnum.Trace3:
                    dataArray = CheckTraceLengthAndGetData(dataTrace[2].Value, currentXArrayIndex);
                    break;
                case MarkerTraceEnum.FSTrace1:
                    dataArray = CheckTraceLengthAndGetData(spectrumTrace[0].Value, currentXArrayIndex);
                    break;
                case MarkerTraceEnum.FSTrace2:
                    dataArray = CheckTraceLengthAndGetData(spectrumTrace[1].Value, currentXArrayIndex);
                    break;
                case MarkerTraceEnum.FSTrace3:
                    dataArray = CheckTraceLengthAndGetData(spectrumTrace[2].Value, currentXArrayIndex);
                    break;
                // Each branch returns a one-element array holding NaN when the index lies outside
                // that trace.
                default:
                    dataArray = CheckTraceLengthAndGetData(dataTrace[0].Value, currentXArrayIndex);
                    break;
            }

            return new ListValue(dataArray);
        }

        /// <summary>
        /// Getting Marker Delta Y Position List
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ListValue GetMarkerDeltaYPosList(int index)
        {
            // The reference is 1-based, hence the minus one; both markers' trace settings are read
            // for the validity check.
            int referenceMarkerIndex = GetMarkerReference(index) - 1;
            IEnumParameter markerEnumData = MarkerTraceDataArray[index];
            IEnumParameter referenceMarkerEnumData = MarkerTraceDataArray[referenceMarkerIndex];
            MarkerTraceEnum trace = (MarkerTraceEnum)(markerEnumData.Value);
            MarkerTraceEnum referenceMarkerTrace = (MarkerTraceEnum)(referenceMarkerEnumData.Value);
            // CheckYDiffMarkerValid returns true for every trace pair, so this branch is always
            // taken.
            if (CheckYDiffMarkerValid(trace, referenceMarkerTrace))
            {
                ListValue y0 = GetMarkerAbsYPosList(index);
                ListValue y1 = GetMarkerAbsYPosList(referenceMarkerIndex);
                // Sized from the marker's own list; both lists come from GetMarkerAbsYPosList and
                // have one element, so the loop runs once and NaN in either side gives NaN.
                float[] yDelta = new float[y0.Length];
                for (int i = 0; i < yDelta.Length; i++)
                {
                    yDelta[i] = (float)y0[i] - (float)y1[i];
                }
                return new ListValue(yDelta);
            }
            else
            {
                // Two-element NaN list, matching the non-position, non-delta case of
                // GetMarkerYList.
                return new ListValue(new float[] { float.NaN, float.NaN });
            }
        }

        /// <summary>
        /// Getting Trace Data Start Index
        /// </summary>
        /// <returns></returns>
        public double GetTraceDataStartIndex()
        {
            SAListParameter<double> FFTFrequency;
            // Uses the selected marker's trace to choose the axis, so the result follows the
            // selection rather than a given marker.
            MarkerTraceEnum markerTraceEnum = (MarkerTraceEnum)MarkerTraceDataArray[SelectedMarker.Value - 1].Value;
            if (markerTraceEnum <= MarkerTraceEnum.Trace3)
            {
                FFTFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            }
            else
            {
                FFTFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);
            }

            // Returns the first frequency on the axis, or 0 when the axis is empty.
            if (FFTFrequency.Value.Length != 0)
            {
                return (double)FFTFrequency.Value[0];
            }
            return 0;
        }

        /// <summary>
        /// Getting Trace Data Stop Index
        /// </summary>
        /// <returns></returns>
        public double GetTraceDataStopIndex()
        {
            SAListParameter<double> FFTFrequency;
            // Same axis choice as GetTraceDataStartIndex; returns the last frequency, or 0 when
            // empty.
            MarkerTraceEnum markerTraceEnum = (MarkerTraceEnum)MarkerTraceDataArray[SelectedMarker.Value - 1].Value;
            if (markerTraceEnum <= MarkerTraceEnum.Trace3)
            {
                FFTFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            }
            else
            {
                FFTFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);
            }

            if (FFTFrequency.Value.Length != 0)
            {
                return (double)FFTFrequency.Value[FFTFrequency.Value.Length - 1];
            }
            return 0;
        }

        /// <summary>
        /// Peak Search Max method
        /// </summary>
        /// <param name="markNum"></param>
        public void PeakSearchMax(int markNum)
        {
            // A search first turns the marker on, which also fires the state-change handler and
            // may re-couple CF before the search moves the marker.
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            int markPos = 0;

            // HighestPeak scans the raw trace for its largest point; any other criterion searches
            // the excursion/threshold peak list instead.
            if (_dataDictionary.SafeGet<IEnumParameter>("PeakSearchCriteria").Value.Equals(PeakSearchCriteria.HighestPeak))
            {
                PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMax);
            }
            else
            {
                // The start position 0 is converted to index 0, which AllMax ignores when picking
                // the peak.
                PeakSearchWithExcursionThreshold(markNum, markPos, MarkerNextPeakSearchMode.AllMax);
            }
        }

        /// <summary>
        /// For Marker Delta peak search
        /// </summary>
        /// <param name="markNum"></param>
        public void PeakSearchDeltaMax(int markNum)
        {
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            // Delta variants switch the marker to Delta before searching, so the result is stored
            // as an offset from the reference marker.
            if (MarkerTypeDataArray[markNum - 1].Value.Equals(MarkerType.Delta) == false)
            {
                MarkerTypeDataArray[markNum - 1].Value = MarkerType.Delta;
            }

            int markPos = 0;

            if (_dataDictionary.SafeGet<IEnumParameter>("PeakSearchCriteria").Value.Equals(PeakSearchCriteria.HighestPeak))
            {
                PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMax);
            }
            else
            {
                PeakSearchWithExcursionThreshold(markNum, markPos, MarkerNextPeakSearchMode.AllMax);
            }
        }

        /// <summary>
        /// Peak Search Next method
        /// </summary>
        /// <param name="markNum"></param>
        public void PeakSearchNext(int markNum)
        {
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            // Next searches start from the marker's current absolute X; NaN means no usable
            // position, so the search is skipped with no message.
            double markPos = GetMarkerAbsXPosition(markNum - 1);

            if (double.IsNaN(markPos))
            {
                return;
            }

            // NextAll looks for the highest listed peak that is strictly lower than the current
            // marker amplitude.
            PeakSearchWithExcursionThreshold(markNum, markPos, MarkerNextPeakSearchMode.NextAll);
        }

        /// <summary>
        /// For Marker Delta peak search
        /// </summary>
        /// <param name="markNum"></param>
        public void PeakSearchDeltaNext(int markNum)
        {
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            if (MarkerTypeDataArray[markNum - 1].Value.Equals(MarkerType.Delta) == false)
            {
                MarkerTypeDataArray[markNum - 1].Value = MarkerType.Delta;
            }

            double markPos = GetMarkerAbsXPosition(markNum - 1);

            if (double.IsNaN(markPos))
            {
                return;
            }

            PeakSearchWithExcursionThreshold(markNum, markPos, MarkerNextPeakSearchMode.NextAll);
        }

        /// <summary>
        /// Peak search Next Right method
        /// </summary>
        /// <param name="markNum"></param>
        public void PeakSearchNextRight(int markNum)
        {
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            double markPos = GetMarkerAbsXPosition(markNum - 1);

            if (double.IsNaN(markPos))
            {
                return;
            }

            // NextRight takes the first listed peak whose index is greater than the current point.
            PeakSearchWithExcursionThreshold(markNum, markPos, MarkerNextPeakSearchMode.NextRight);
        }

        /// <summary>
        /// For Marker Delta peak search
        /// </summary>
        /// <param name="markNum"></param>
        public void PeakSearchDeltaNextRight(int markNum)
        {
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            if (MarkerTypeDataArray[markNum - 1].Value.Equals(MarkerType.Delta) == false)
            {
                MarkerTypeDataArray[markNum - 1].Value = MarkerType.Delta;
            }

            double markPos = GetMarkerAbsXPosition(markNum - 1);

            if (double.IsNaN(markPos))
            {
                return;
            }

            PeakSearchWithExcursionThreshold(markNum, markPos, MarkerNextPeakSearchMode.NextRight);
        }

        /// <summary>
        /// Peak Search Next Left method
        /// </summary>
        /// <param name="markNum"></param>
        public void PeakSearchNextLeft(int markNum)
        {
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            double markPos = GetMarkerAbsXPosition(markNum - 1);

            if (double.IsNaN(markPos))
            {
                return;
            }

            // NextLeft takes the last listed peak whose index is below the current point, walking
            // the list from its end.
            PeakSearchWithExcursionThreshold(markNum, markPos, MarkerNextPeakSearchMode.NextLeft);
        }

        /// <summary>
        /// For Marker Delta peak search
        /// </summary>
        /// <param name="markNum"></param>
        public void PeakSearchDeltaNextLeft(int markNum)
        {
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            if (MarkerTypeDataArray[markNum - 1].Value.Equals(MarkerType.Delta) == false)
            {
                MarkerTypeDataArray[markNum - 1].Value = MarkerType.Delta;
            }

            double markPos = GetMarkerAbsXPosition(markNum - 1);

            if (double.IsNaN(markPos))
            {
                return;
            }

            PeakSearchWithExcursionThreshold(markNum, markPos, MarkerNextPeakSearchMode.NextLeft);
        }

        /// <summary>
        /// Peak Search Min method
        /// </summary>
        /// <param name="markNum"></param>
        public void PeakSearchMin(int markNum)
        {
            // Minimum search always scans the raw trace, whatever PeakSearchCriteria is set to.
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            int markPos = 0;

            // AllMin takes the lowest value over the whole trace; on ties the first such point
            // wins.
            PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMin);
        }

        /// <summary>
        /// For Marker Delta peak search
        /// </summary>
        /// <param name="markNum"></param>
        public void PeakSearchDeltaMin(int markNum)
        {
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            // Switching to Delta here means the minimum is stored relative to the reference
            // marker.
            if (MarkerTypeDataArray[markNum - 1].Value.Equals(MarkerType.Delta) == false)
            {
                MarkerTypeDataArray[markNum - 1].Value = MarkerType.Delta;
            }

            int markPos = 0;

            PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMin);
        }

        /// <summary>
        /// Setting Marker to CF Value
        /// </summary>
        public void MarkerToCF(int markNum)
        {
            // Turns the marker on before copying its absolute X into the center frequency.
            MarkerStateDataArray[markNum - 1].Value = true;
            // markNum is 1-based; marker 1 reads MarkerAbsXArray[0].
            m_centerFrequencyUI.Value = MarkerAbsXArray[markNum - 1].Value;
        }

        /// <summary>
        /// Peak Search Method
        /// </summary>
        /// <param name="markrNum"></param>
        /// <param name="markPos"></param>
        /// <param name="searchMode"></param>
        private void PeakSearch(int markrNum, int markPos, MarkerNextPeakSearchMode searchMode)
        {
            SAListParameterArray<float> dataTrace;
            SAListParameter<double> fftFrequency;
            IEnumParameter markerEnumData = MarkerTraceDataArray[markrNum - 1];
            MarkerTraceEnum trace = (MarkerTraceEnum)markerEnumData.Value;
            if (trace <= MarkerTraceEnum.Trace3)
            {
                dataTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
                fftFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            }
            else
            {
                dataTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.FSSpectrumTraceArray);
                fftFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);
            }

            // Picks slot 0–2 from the enum ordinal the same way as GetMarkerAbsYPosition.
            ListValue trcData = dataTrace[((int)markerEnumData.Value - 1) % 3].Value;

            // Skips the search when the axis is empty or shorter than the trace, so every trace
            // index found below also has a frequency.
            if (fftFrequency.Value.Length == 0 || fftFrequency.Value.Length < trcData.Length)
            {
                return;
            }

            // Only AllMax and AllMin reach here, with markPos 0; if no point qualifies the index
            // stays 0.
            int peakIndex = GetPeakIndex(markPos, searchMode, trcData, fftFrequency);

            // This raw scan always finds some index, so any "No Peak Found" advisory left from an
            // earlier search is cleared.
            if (m_msgService != null)
            {
                m_msgService.ClearAdvisoryMsg("No Peak Found");
            }

            // Non-delta markers are first set to the frequency at the peak index.
            if (MarkerTypeDataArray[markrNum - 1].Value.Equals(MarkerType.Delta) == false)
            {
                MarkerXDataArray[markrNum - 1].Value = MarkerAbsXFromXIndex(markrNum - 1, peakIndex);
            }

            // Delta markers store peak frequency minus the reference marker's absolute X: a peak
            // at 150 MHz against a reference at 100 MHz gives 50 MHz.
            if (MarkerTypeDataArray[markrNum - 1].Value.Equals(MarkerType.Delta))
            {
                int referenceMarkerNum = GetMarkerReference(markrNum - 1);

                // GetMarkerReference is 1-based, hence the minus one on the reference's array
                // index.
                MarkerXDataArray[markrNum - 1].Value = ((double)fftFrequency.Value[peakIndex]) - MarkerAbsXArray[referenceMarkerNum - 1].Value;
            }
            else
            {
                // For non-delta markers X data is then written again from MarkerAbsXArray for the
                // same marker.
                MarkerXDataArray[markrNum - 1].Value = MarkerAbsXArray[markrNum - 1].Value;
            }
        }


        /// <summary>
        /// Peak Search With Excursion Threshold Method
        /// </summary>
        /// <param name="markNum"></param>
        /// <param name="markPos"></param>
        /// <param name="searchMode"></param>
        private void PeakSearchWithExcursionThreshold(int markNum, double markPos, MarkerNextPeakSearchMode searchMode)
        {
            // The marker's own trace decides both the axis used to locate the start point and the
            // data that is searched.
            MarkerTraceEnum trace = (MarkerTraceEnum)GetMarkerTrace(markNum - 1);
            // Converts the starting frequency to a point index; Max searches pass 0, which clamps
            // to point 0 when below the span.
            int currentIndex = TraceIndexFromAbsX(trace, markPos);

            SAListParameterArray<float> dataTrace;
            SAListParameter<double> fftFrequency;
            if (trace <= MarkerTraceEnum.Trace3)
            {
                dataTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
                fftFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            }
            else
            {
                dataTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.FSSpectrumTraceArray);
                fftFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);
            }

            // Same modulo-three slot choice as the other trace lookups.
            SAListValue<float> trcy = dataTrace[((int)trace - 1) % 3].Value;

            double excursion = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(
                "PeakExcursion").Value;
            double threshold;
            // When the threshold is off, the lowest possible double is passed so the threshold
            // sets no practical floor.
            if (_dataDictionary.SafeGet<IBooleanParameter>(
                "PeakThresholdOn").Value)
            {
                threshold = _dataDictionary.SafeGet<IAmplitudeParameter>(
                    "PeakThreshold").Value;
            }
            else
            {
                // double.MinValue here, not negative infinity.
                threshold = double.MinValue;
            }

            // Trace length comes from the measurement for the matching slot and limits how much of
            // trcy BuildPeakList scans.
            int traceLength = m_meas.GetTraceYLength(((int)trace - 1) % 3);

            // Rebuilds the shared peak list from the current trace, so the GetPeakIndex call below
            // reads only this trace's peaks.
            m_paramPeakSearch.BuildPeakList(trcy, excursion, threshold, traceLength);

            // -999 is the "no peak" sentinel, also returned by the list-based GetPeakIndex when
            // nothing matches.
            int peakIndex = -999;

            // A start point beyond the trace length skips the search, leaving the sentinel and
            // producing the advisory.
            if (traceLength > currentIndex)
            {
                peakIndex = GetPeakIndex(trcy, fftFrequency, currentIndex, searchMode);
            }

            // With no peak the marker does not move and a "No Peak Found" advisory is posted; a
            // later successful search clears it.
            if (peakIndex == -999)
            {
                if (m_msgService != null)
                {
                    m_msgService.PostAdvisoryMsg("No Peak Found");
                }
            }
            else
            {
                if (m_msgService != null)
                {
                    m_msgService.ClearAdvisoryMsg("No Peak Found");
                }

                // An empty axis leaves the marker where it is, after the advisory has already been
                // cleared.
                if (fftFrequency.Value.Length == 0)
                {
                    return;
                }

                // Writes the result the same way PeakSearch does: absolute frequency for normal
                // markers, offset from the reference for delta markers.
                SetPeakToMarkerArray(markNum, peakIndex, trace, fftFrequency);
            }
        }


        /// <summary>
        /// Trace Index From AbsX value
        /// </summary>
        /// <param name="trace"></param>
        /// <param name="absX"></param>
        /// <returns></returns>
        private int TraceIndexFromAbsX(MarkerTraceEnum trace, double absX)
        {
            SAListParameter<double> fftFrequency;
            if (trace <= MarkerTraceEnum.Trace3)
            {
                fftFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            }
            else
            {
                fftFrequency = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);
            }

            int currentLength = fftFrequency.Value.Length;

            // Needs at least two points so the span end minus start is a real interval; a
            // single-point or empty axis maps every frequency to 0.
            if (currentLength > 1)
            {
                double start = fftFrequency.Value[0];
                double end = fftFrequency.Value[currentLength - 1];
                if (absX >= start && absX <= end)
                {
                    // Same rounded interpolation as GetMarkerAbsXArrayIndex: 0–100 Hz over 11
                    // points puts 35 Hz at 3.5, giving 4.
                    double value = (((absX - start) / (end - start)) * (currentLength - 1));
                    return (int)Math.Round(value, MidpointRounding.AwayFromZero);
                }
                else if (absX > end)
                {
                    // Above the span clamps to the last point, below it to the first.
                    return fftFrequency.Value.Length - 1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// For Marker To CF Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnMarkerToCFClick(object sender, System.EventArgs e)
        {
            // Acts on the selected marker, converting its 1-based number to an index.
            int currMarkerIndex = SelectedMarker.Value - 1;
            if (!MarkerStateDataArray[currMarkerIndex].Value)
            {
                MarkerStateDataArray[currMarkerIndex].Value = true;
            }
            // Unlike CoupleSelectedMarkerToCF, this copies the frequency whether or not coupling
            // is enabled.
            m_centerFrequencyUI.Value = MarkerAbsXArray[currMarkerIndex].Value;
        }

        /// <summary>
        /// On Couple Meters to Marker Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnCoupleMetersToMarkerChanged(object sender, EventArgs args)
        {
            CoupleSelectedMarkerToCF();
        }

        /// <summary>
        /// Coupling Selected Marker to Center Frequency
        /// </summary>
        private void CoupleSelectedMarkerToCF()
        {
            // Only copies when coupling is enabled and the selected marker is on; an off marker
            // leaves the center frequency unchanged.
            if (m_coupleMetersToMarker.Value
            && MarkerStateDataArray[SelectedMarker.Value - 1].Value)
            {
                m_centerFrequencyUI.Value = MarkerAbsXArray[SelectedMarker.Value - 1].Value;
            }
        }

        /// <summary>
        /// Determining whether the index is within the trace range 
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal bool IsInTraceRange(int index)
        {
            SAListParameter<double> fftFreq;
            MarkerTraceEnum trace = (MarkerTraceEnum)MarkerTraceDataArray[index].Value;
            if (trace <= MarkerTraceEnum.Trace3)
            {
                fftFreq = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            }
            else
            {
                fftFreq = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);
            }

            // Requires a non-empty axis with real values at both ends before checking the marker's
            // stored X index.
            if ((fftFreq != null) && fftFreq.Value.Length > 0)
            {
                if (double.IsNaN(fftFreq.Value[0]))
                {
                    return false;
                }

                if (double.IsNaN(fftFreq.Value[fftFreq.Value.Length - 1]))
                {
                    return false;
                }

                // hidden markers cause >floatMax xIndex values, we need to return false, so the corresponding y value can be INVALID
                if ((MarkerXIndexDataArray[index].Value >= 0) && (MarkerXIndexDataArray[index].Value < fftFreq.Value.Length))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checking Whether the Y Difference Marker is Valid
        /// </summary>
        /// <param name="traceType"></param>
        /// <param name="refTraceType"></param>
        /// <returns></returns>
        private bool CheckYDiffMarkerValid(MarkerTraceEnum traceType, MarkerTraceEnum refTraceType)
        {
            // Accepts every trace pairing, so delta Y lists are computed for any marker and
            // reference combination.
            return true;
        }

        /// <summary>
        /// Check Trace Length And Get Data
        /// </summary>
        /// <param name="trace"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private float[] CheckTraceLengthAndGetData(ListValue trace, int index)
        {
            // Always returns a single-element array, so callers get one amplitude per marker.
            float[] dataArray = new float[1];
            // Negative or past-the-end indices give NaN instead of throwing.
            if (index >= trace.Length || index < 0)
            {
                dataArray[0] = float.NaN;
            }
            else
            {
                dataArray[0] = (float)trace[index];
            }

            return dataArray;
        }

        /// <summary>
        /// Getting Peak Index
        /// </summary>
        /// <param name="index"></param>
        /// <param name="mode"></param>
        /// <param name="trace"></param>
        /// <param name="traceX"></param>
        /// <returns></returns>
        private int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, ListValue trace, SAListParameter<double> traceX)
        {
            // Raw-trace search used by PeakSearch; a null or empty trace returns 0.
            if ((trace == null) || (trace.Length == 0))
            {
                return 0;
            }

            // An index at or beyond the end returns trace.Length, and a negative index returns 0,
            // both before any scan.
            if (index >= trace.Length)
            {
                return trace.Length;
            }
            else if (index < 0)
            {
                return 0;
            }

            // offsetIndex and offsetCriteria bound the scanned range [offsetIndex,
            // offsetCriteria); thresholdCheck is the exclusive upper limit for max-type searches.
            int offsetIndex = 0, offsetCriteria = 0;

            float criteria = 0.0f;
            float thresholdCheck = 0.0f;
            bool searchForMin = false;

            switch (mode)
            {
                // Whole-trace maximum; float.MaxValue as the limit lets every finite value
                // qualify.
                case MarkerNextPeakSearchMode.AllMax:
                    offsetIndex = 0;
                    offsetCriteria = trace.Length;
                    thresholdCheck = float.MaxValue;
                    break;
                // Whole-trace minimum; the threshold is not used by the minimum loop.
                case MarkerNextPeakSearchMode.AllMin:
                    searchForMin = true;
                    offsetIndex = 0;
                    offsetCriteria = trace.Length;
                    thresholdCheck = float.MaxValue;
                    break;
                // Whole trace, but only values strictly below the amplitude at the start index
                // count.
                case MarkerNextPeakSearchMode.NextAll:
                    offsetIndex = 0;
                    offsetCriteria = trace.Length;
                    thresholdCheck = (float)trace[index];
                    break;
                // Scans from just right of the start point to the end, below the start amplitude.
                case MarkerNextPeakSearchMode.NextRight:
                    offsetIndex = index + 1;
                    offsetCriteria = trace.Length;
                    thresholdCheck = (float)trace[index];
                    break;
                // Scans from 0 up to, but not including, the start point, below the start
                // amplitude.
                case MarkerNextPeakSearchMode.NextLeft:
                    offsetIndex = 0;
                    offsetCriteria = index;
                    thresholdCheck = (float)trace[index];
                    break;
                default:
                    break;
            }

            // Starts as the input index, so if nothing qualifies the start index itself is
            // returned.
            int peakIndex = index;
            // Strict less-than keeps the first of equal minima; the minimum loop does not skip
            // zero-frequency points.
            if (searchForMin)
            {
                criteria = float.MaxValue;
                for (int i = offsetIndex; i < offsetCriteria; i++)
                {
                    if ((float)trace[i] < criteria)
                    {
                        peakIndex = i;
                        criteria = (float)trace[i];
                    }
                }
            }
            else
            {
                criteria = float.MinValue;
                for (int i = offsetIndex; i < offsetCriteria; i++)
                {
                    // Points whose X value is exactly 0 are skipped in max-type searches.
                    if (traceX.Value[i] != 0)
                    {
                        // Strict greater-than keeps the first of equal maxima; for trace 5, 9, 7,
                        // 9 with limit float.MaxValue the result is index 1.
                        if (((float)trace[i] > criteria) && ((float)trace[i] < thresholdCheck))
                        {
                            peakIndex = i;
                            criteria = (float)trace[i];
                        }
                    }
                }
            }

            return peakIndex;
        }

        /// <summary>
        /// Getting Peak Index
        /// </summary>
        /// <param name="traceY"></param>
        /// <param name="traceX"></param>
        /// <param name="currentIndex"></param>
        /// <param name="searchMode"></param>
        /// <returns></returns>
        private int GetPeakIndex(SAListValue<float> traceY, SAListParameter<double> traceX, int currentIndex, MarkerNextPeakSearchMode searchMode)
        {
            // Peak-list search used by excursion/threshold searches; the result is always an entry
            // of m_paramPeakSearch.Peaks or -999.
            int retIndex = -999;
            double currentYValue = traceY[currentIndex];
            // The currentIndex read above assumes the caller has checked that it lies within the
            // trace, as PeakSearchWithExcursionThreshold does.
            double selected = double.MinValue;

            switch (searchMode)
            {
                // Highest listed peak; strict greater-than keeps the earliest entry among equal
                // amplitudes.
                case MarkerNextPeakSearchMode.AllMax:
                    for (int i = 0; i < m_paramPeakSearch.PeakLength; i++)
                    {
                        int index = m_paramPeakSearch.Peaks[i];

                        // A peak index past the end of the X axis is still accepted; within the
                        // axis, points at frequency 0 are skipped.
                        if ((traceX.Value.Length <= index) || (traceX.Value[index] != 0))
                        {
                            if (traceY[index] > selected)
                            {
                                retIndex = index;
                                selected = traceY[index];
                            }
                        }
                    }
                    break;
                // Highest listed peak strictly below the current amplitude, not at the current
                // point; >= lets later entries win ties.
                case MarkerNextPeakSearchMode.NextAll:
                    for (int i = 0; i < m_paramPeakSearch.PeakLength; i++)
                    {
                        int index = m_paramPeakSearch.Peaks[i];

                        if ((traceX.Value.Length <= index) || (traceX.Value[index] != 0))
                        {
                            // For a current level of -20 and listed peaks at -10, -25 and -30,
                            // only -25 and -30 qualify and -25 is chosen.
                            if ((traceY[index] < currentYValue)
                            && (traceY[index] >= selected)
                            && (index != currentIndex))
                            {
                                retIndex = index;
                                selected = traceY[index];
                            }
                        }
                    }
                    break;
                // Walks the peak list backwards and stops at the first entry left of the current
                // point.
                case MarkerNextPeakSearchMode.NextLeft:
                    for (int i = m_paramPeakSearch.PeakLength - 1; i >= 0; i--)
                    {
                        int index = m_paramPeakSearch.Peaks[i];

                        if ((traceX.Value.Length <= index) || (traceX.Value[index] != 0))
                        {
                            if (index < currentIndex)
                            {
                                retIndex = index;
                                break;
                            }
                        }
                    }
                    break;
                // Walks the peak list forwards and stops at the first entry right of the current
                // point.
                case MarkerNextPeakSearchMode.NextRight:
                    for (int i = 0; i < m_paramPeakSearch.PeakLength; i++)
                    {
                        int index = m_paramPeakSearch.Peaks[i];

                        if ((traceX.Value.Length <= index) || (traceX.Value[index] != 0))
                        {
                            if (index > currentIndex)
                            {
                                retIndex = index;
                                break;
                            }
                        }
                    }
                    break;
            }

            return retIndex;
        }

        /// <summary>
        /// Setting Peak To Marker Array
        /// </summary>
        /// <param name="markNum"></param>
        /// <param name="peakIndex"></param>
        /// <param name="traceEnum"></param>
        /// <param name="traceX"></param>
        private void SetPeakToMarkerArray(int markNum, int peakIndex,
            MarkerTraceEnum traceEnum, SAListParameter<double> traceX)
        {
            // The -999 sentinel leaves the marker unchanged.
            if (peakIndex != -999)
            {
                if (MarkerTypeDataArray[markNum - 1].Value.Equals(MarkerType.Delta) == false)
                {
                    MarkerXDataArray[markNum - 1].Value = MarkerAbsXFromXIndex(markNum - 1, peakIndex);
                }

                if (MarkerTypeDataArray[markNum - 1].Value.Equals(MarkerType.Delta))
                {
                    int referenceMarkerNum = GetMarkerReference(markNum - 1);

                    // Delta result is peak frequency minus the reference marker's absolute X; the
                    // reference number is 1-based, hence the minus one.
                    MarkerXDataArray[markNum - 1].Value = ((double)traceX.Value[peakIndex]) - MarkerAbsXArray[referenceMarkerNum - 1].Value;
                }
                else
                {
                    MarkerXDataArray[markNum - 1].Value = MarkerAbsXArray[markNum - 1].Value;
                }
            }
        }
        #endregion
    }
}
