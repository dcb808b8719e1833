/*
 * Registers the SCPI-bound actions that copy a frequency-scan marker into the signal list or into
 * the center frequency, move a marker to the center frequency, or add the MAM result to the signal
 * list. The constructor creates these actions and binds each one to a :CALCulate command built
 * from the measurement node. It then publishes itself in the shared data dictionary. The
 * per-marker methods take a 1-based marker number, switch that marker on if it is off, and read or
 * write parameters looked up by key in the same dictionary at call time. The Selected variants
 * first get the marker number from the measurement's marker handler.
 */
namespace BriroDor.Measurements.FrequencyScan
{
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Instrument.Shared.Utils;
    using Keysight.Ccl.Api;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.SA.Data;
    using System.ComponentModel;

    [DesignerCategory("")]
    public class MarkerToStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Written into the SCPI suffix of each marker command, giving for example
        /// ":CALCulate:&lt;node&gt;:MARKer&lt;12&gt;[:SET]:SLISt".
        /// </summary>
        private const int NumMarkers = 12;

        /// <summary>
        /// Shared parameter dictionary; every marker, trace and signal-list value is fetched from
        /// it by key when a method runs, not cached here.
        /// </summary>
        private IDataDictionary m_data;
        private FreqScanMeasurement m_freqScanMeas;
        private ImmediateAction m_markerToList;
        private ImmediateAction m_mamToList;
        private ImmediateAction m_markerToMeters;
        private ImmediateAction m_metersToMarker;
        private string m_measNode;
        private ISAResourceManagerFactory factory;
        /// <summary>
        /// Resource manager for "EMIReceiver", used only to look up the error message texts posted
        /// through m_msgService.
        /// </summary>
        private ISAResourceManager m_resources;
        private IMessageService m_msgService;

        /// <summary>
        /// The state-factory name is prefixed with measNode, so each measurement node gets its own
        /// instance name.
        /// </summary>
        public MarkerToStateFactory (IMeasurement theMeas, IDataDictionary data, string measNode)
            : base(measNode + "MarkerToStateFactory")
        {
            m_data = data;
            m_measNode = measNode;
            // A direct cast, so passing any other IMeasurement throws InvalidCastException here.
            m_freqScanMeas = (FreqScanMeasurement)theMeas;

            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();

            m_resources = factory.GetResourceManager("EMIReceiver");
            m_msgService = InstrumentServiceProvider.GetService<IMessageService>();

            m_markerToList = new ImmediateAction();
            data.Add(NameStrings.MarkerToList, m_markerToList);
            // The SCPI command is bound to the action returned by ImmediateActionArray for
            // AddMarkerToList, which receives the marker number; the same pattern follows for the
            // meter actions.
            m_markerToList = HppCclUtil.ImmediateActionArray(AddMarkerToList);
            SetScpiCommand(
                m_markerToList,
                ":CALCulate:" + m_measNode + ":MARKer<" + NumMarkers + ">[:SET]:SLISt");

            m_mamToList = new ImmediateAction();
            m_data.Add(NameStrings.MAMToList, m_mamToList);
            // Unlike the marker actions, the MAM action takes no marker number and calls
            // DoMAMToList directly.
            m_mamToList.CallbackDelegate = new ImmediateActionDelegate(DoMAMToList);
            SetScpiCommand(m_mamToList, ":CALCulate:" + m_measNode + ":MAMarker[:SET]:SLISt");

            m_markerToMeters = new ImmediateAction();
            data.Add(NameStrings.MarkerToMeters, m_markerToMeters);
            m_markerToMeters = HppCclUtil.ImmediateActionArray(AddMarkerToMeters);
            SetScpiCommand(
                m_markerToMeters,
                ":CALCulate:" + m_measNode + ":MARKer<" + NumMarkers + ">:TO:METer");

            m_metersToMarker = new ImmediateAction();
            data.Add(NameStrings.MetersToMarker, m_metersToMarker);
            m_metersToMarker = HppCclUtil.ImmediateActionArray(AddMetersToMarker);
            SetScpiCommand(
                m_metersToMarker,
                ":CALCulate:" + m_measNode + ":MARKer<" + NumMarkers + ">[:SET]:METer");

            // Set data dictionary item
            m_data.Add(NameStrings.MarkerToParamFactory, this);
        }

        public delegate void ImmediateActionDelegate();

        public delegate void ImmediateActionIntDelegate(int num);

        // MarkerTo and AMrkerTo
        public void AddSelectedMarkerToList()
        {
            // The returned value is used as a 1-based marker number by AddMarkerToList.
            AddMarkerToList(m_freqScanMeas.MarkerDataHandler.GetSelectedMarker());
        }

        // 'Marker->' data button
        public void AddSelectedMarkerToMeters()
        {
            AddMarkerToMeters(m_freqScanMeas.MarkerDataHandler.GetSelectedMarker());
        }

        public void AddMetersToSelectedMarker()
        {
            AddMetersToMarker(m_freqScanMeas.MarkerDataHandler.GetSelectedMarker());
        }

        public void AddMarkerToList(int selectedMarker)
        {
            IIntParameter signalListNumberOfSignal =
                m_data.SafeGet<IIntParameter>("Signal List Number Of Signal");
            // When the signal list count is exactly 2000, the whole list is deleted before the new
            // entry is added.
            if (signalListNumberOfSignal.Value == 2000)
            {
                m_freqScanMeas.SignalListDataHandler.DeleteAll(true);
            }

            // Marker numbers are 1-based and the parameter arrays are 0-based, so marker 1 maps to
            // index 0.
            var selectedMarkerIndex = selectedMarker - 1;
            var markerState = m_data["MarkerState"] as IBooleanParameterArray;
            // The as-cast yields null if the entry is missing or of another type; in that case the
            // switch-on step is skipped.
            if (markerState != null && markerState[selectedMarkerIndex].Value == false)
            {
                markerState[selectedMarkerIndex].Value = true;
            }

            var markerAbsX = m_data["MarkerAbsX"] as IDoubleParameterArray;
            double markerAbsY = m_freqScanMeas.MarkerDataHandler.GetMarkerAbsYPosition(selectedMarkerIndex);

            var markerPosition = m_data["MarkerXPosition"] as IDoubleParameterArray;
            var markerXRbw = m_data[NameStrings.MarkerXRbw] as IDoubleParameterArray;
            var markerXRbwx = m_data[NameStrings.MarkerXRbwx] as IDoubleParameterArray;
            var markerAtten = m_data[NameStrings.MarkerXAtten] as IRelativeAmplitudeParameterArray;
            var markerPreamp = m_data[NameStrings.MarkerXPreampMode] as IEnumParameterArray;
            var markerTrace = m_data["MarkerTraceEnum"] as IEnumParameterArray;
            // The trace enum is converted to a 0-based trace index, so enum value 1 gives traceIdx
            // 0.
            int traceIdx = (int)markerTrace[selectedMarkerIndex].Value - 1;

            // The currently selected signal is unselected before the new entry is added.
            m_freqScanMeas.SignalListDataHandler.UnselectSignalList(
                m_data.SafeGet<IIntParameter>("Selected Signal").Value);
            // The list entry is added only when the MarkerAbsX array is present. Amplitude, RBW,
            // EMC standard and antenna-unit settings are passed along with the frequency.
            if (markerAbsX != null)
            {
                m_freqScanMeas.SignalListDataHandler.UpdateFreqAmpListDisplay(
                                                 markerAbsX[selectedMarkerIndex].Value, 
                                                 markerAbsY, 
                                                 traceIdx, 
                                                 markerXRbw[selectedMarkerIndex].Value, 
                                                 markerXRbwx[selectedMarkerIndex].Value,
                                                 m_freqScanMeas.ResultTraceHolder.EMCStandard,
                                                 m_freqScanMeas.ResultTraceHolder.UseAntennaUnit);
            }

            // Marks the newly added entry and re-sorts the list.
            PerformSorting();
        }

        public void AddMarkerToMeters(int selectedMarker)
        {
            var selectedMarkerIndex = selectedMarker - 1;
            var markerState = m_data["MarkerState"] as IBooleanParameterArray;
            if (markerState != null && markerState[selectedMarkerIndex].Value == false)
            {
                markerState[selectedMarkerIndex].Value = true;
            }

            var markerAbsX = m_data["MarkerAbsX"] as IDoubleParameterArray;
            var csfParam = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            // Copies the marker's absolute X frequency into the UI center frequency.
            csfParam.Value = markerAbsX[selectedMarkerIndex].Value;
        }

        public void AddMetersToMarker(int selectedMarker)
        {
            var selectedMarkerIndex = selectedMarker - 1;
            var markerState = m_data["MarkerState"] as IBooleanParameterArray;
            if (markerState != null && markerState[selectedMarkerIndex].Value == false)
            {
                markerState[selectedMarkerIndex].Value = true;
            }

            var markerAbsX = m_data["MarkerAbsX"] as IDoubleParameterArray;
            var csfParam = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            var traceX = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            // The center frequency must lie between the first and last trace X points. For
            // example, with a trace of 30 MHz–1 GHz and a center of 2 GHz, an execution error is
            // posted and the marker is left unchanged.
            if (csfParam.Value < (double)traceX.Value[0]
                || csfParam.Value > (double)traceX.Value[traceX.Value.Length-1])
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError,
                                                      m_resources.GetMessage("EMIReceiver.NoMarkerOutofSpan"));
                return;
            }
            markerAbsX[selectedMarkerIndex].Value = csfParam.Value;
        }

        public void DoMAMToList()
        {
            IBooleanParameter mamReady = m_data.SafeGet<IBooleanParameter>(NameStrings.MAMReady);
            // MAM results are added only when MAMReady is true; otherwise an execution error is
            // posted and the list is left as it was.
            if (mamReady.Value)
            {
                m_freqScanMeas.SignalListDataHandler.AddMAMToList();
            }
            else
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError,
                                                     m_resources.GetMessage("EMIReceiver.MAMNotReady"));
            }
        }

        private void PerformSorting()
        {
            IIntParameter numUnsortedSignals =
                m_data.SafeGet<IIntParameter>("Signal List Number Of Unsorted Signals");
            IBooleanParameterArray unsortedSelect =
                m_data.SafeGet<IBooleanParameterArray>("Signal List Unsorted Select");
            // Selects the last unsorted entry, at index count−1 (five unsorted signals give index
            // 4). This relies on at least one unsorted signal, which AddMarkerToList has just
            // added.
            unsortedSelect[numUnsortedSignals.Value - 1].Value = true;
            m_freqScanMeas.SignalListDataHandler.PerformSortingNotSelect();
        }
    }
}
