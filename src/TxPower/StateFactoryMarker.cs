/*
 * Configures twelve Tx Power markers on the RF envelope trace through the common marker factory.
 * Each marker's X position gets step and knob providers that read the capture time and time step
 * from the shared data dictionary at the moment of each change. The class also creates three
 * immediate actions, marker to maximum, marker to minimum and all markers off, whose callbacks go
 * to the marker data handler. It binds them to SCPI under the measurement's name and publishes two
 * of them in the dictionary. When the SCPI name is "TXPower", older BPOWer marker commands are
 * registered as well.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics;
using BriroDor.MAC;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TxPower
{
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryMarker : CommonMarkerStateFactory
    {
        /// <summary>
        /// The two delegate shapes match the handler methods: MarkerAllOff takes no argument, while
        /// DoMarkerMax and DoMarkerMin take a marker index.
        /// </summary>
        private delegate void MarkerImmDel();
        private delegate void MarkerImmDelIndex(int indexOne);
        private ImmediateAction m_MarkerMax;
        private ImmediateAction m_MarkerMin;
        private ImmediateAction m_MarkerAllOff;

        /// <summary>
        /// Steps move the marker by a tenth of the capture time in use. For example, with a capture
        /// time of 1e-3 s and a stepCount of 2, the marker moves from curVal to curVal + 2e-4 s.
        /// </summary>
        [System.ComponentModel.DesignerCategory("")]
        public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            protected IDataDictionary m_data;
            protected int m_markerIndex;

            public MarkerXStepProvider(IDataDictionary state)
            {
                m_data = state;
            }

            public virtual double GetNextValue(double curVal, int stepCount)
            {
                double nextValue = 0.0;
                int slectMarker = ((IIntParameter)m_data["SelectedMarker"]).Value;
                int arrIndex = slectMarker - 1;
                if (arrIndex < 0 || arrIndex > 12)
                    arrIndex = 0;

                // The capture time is read on every call, so the step size follows the current
                // capture; the key must hold an IDoubleParameter or the cast throws.
                double capTime = ((IDoubleParameter)m_data["TXP_Used_CaptureTime"]).Value;

                // Dividing by 10 means ten steps cover the whole capture span.
                var xRange = 10;

                nextValue = curVal + stepCount * (capTime / xRange);

                return nextValue;
            }
        }

        /// <summary>
        /// Each knob tick adds the value stored under "TXP_DeltaTime". With a delta of 1e-6 s, 5
        /// ticks move the marker by 5e-6 s, and negative tick counts move it back.
        /// </summary>
        [System.ComponentModel.DesignerCategory("")]
        public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            protected IDataDictionary m_data;
            protected int m_markerIndex;

            public MarkerXRpgProvider(IDataDictionary state)
            {
                m_data = state;
            }

            public virtual double GetNextValue(double curVal, int rpgTicks)
            {
                double nextValue = 0.0;
                int slectMarker = ((IIntParameter)m_data["SelectedMarker"]).Value;
                int arrIndex = slectMarker - 1;
                if (arrIndex < 0 || arrIndex > 12)
                    arrIndex = 0;

                double deltaTime = ((IDoubleParameter)m_data["TXP_DeltaTime"]).Value;

                nextValue = curVal + rpgTicks * deltaTime;

                return nextValue;
            }
        }

        /// <summary>
        /// The base receives 12 markers, amplitude parameter arrays for Y, time parameter arrays
        /// for X, and the RF envelope trace type.
        /// </summary>
        public StateFactoryMarker(
            string scpiName,
            TxpMarkerDataHandler markerDataHandler,
            IDataDictionary parentData
            )
            : base(scpiName, 12, typeof(ExtendedAmplitudeParameterArray), typeof(ExtendedTimeParameterArray), MarkerTraceType.Rfenvelope, markerDataHandler, parentData)
        {
            // The loop bound of 12 must match the marker count passed to the base, or indexing
            // into the marker arrays would go out of range. Every marker gets its own provider
            // instances, but they all read the same parentData.
            for (int index = 0; index < 12; ++index)
            {
                // Marker X position uses 160 ticks per revolution, much finer than the 24 ticks
                // used for the IF bandwidth.
                m_markerXArray[index].RpgTicksPerRevolution = 160;
                m_markerXArray[index].RpgProvider = new StateFactoryMarker.MarkerXRpgProvider(parentData);
                m_markerXArray[index].StepProvider = new StateFactoryMarker.MarkerXStepProvider(parentData);
                m_markerXArray[index].FormatString = "{0:A15}s";

                // These messages are shown when the Max Hold or Min Hold trace choice is disabled
                // for a marker.
                m_markerTraceArray[index].Members[MarkerTraceType.Maxhold].DisabledErrorMessage = SoftpanelResources.TxpMaxHoldMessage;
                m_markerTraceArray[index].Members[MarkerTraceType.Minhold].DisabledErrorMessage = SoftpanelResources.TxpMinHoldMessage;
            }

            m_MarkerMax = new ImmediateAction();
            m_MarkerMax.CustomerVisible = true;
            m_MarkerMax.DisabledErrorMessage = "";
            // Max and Min are array actions because each acts on one marker index; All Off is not
            // an array action since it takes no index.
            m_MarkerMax.IsArray = true;

            m_MarkerMin = new ImmediateAction();
            m_MarkerMin.CustomerVisible = true;
            m_MarkerMin.DisabledErrorMessage = "";
            m_MarkerMin.IsArray = true;

            m_MarkerAllOff = new ImmediateAction();
            m_MarkerAllOff.CustomerVisible = true;
            m_MarkerAllOff.DisabledErrorMessage = "";
            m_MarkerAllOff.IsArray = false;
            // Each callback wraps a handler method in a delegate whose signature must match it, so
            // the handler performs the actual marker moves.
            m_MarkerAllOff.CallbackDelegate = new MarkerImmDel(markerDataHandler.MarkerAllOff);
            m_MarkerMax.CallbackDelegate = new MarkerImmDelIndex(markerDataHandler.DoMarkerMax);
            m_MarkerMin.CallbackDelegate = new MarkerImmDelIndex(markerDataHandler.DoMarkerMin);




            string measName = scpiName;
            // The max/min path carries the marker count, 12, inside the brackets, while the
            // all-off path leaves the brackets empty because it acts on no single marker.
            string toMarkerCmdName = ":CALCulate:" + measName + ":MARKer" + "<" + 12 + ">";
            string markerOffCmdName = ":CALCulate:" + measName + ":MARKer" + "<" + ">";

            SetScpiCommand(m_MarkerMax, toMarkerCmdName + ":MAXimum");
            SetScpiCommand(m_MarkerMin, toMarkerCmdName + ":MINimum");
            SetScpiCommand(m_MarkerAllOff, markerOffCmdName + ":AOFF");

            // Only the maximum and all-off actions are published in the dictionary, under
            // "PeakSearchAction" and "AllOffAction"; the minimum action is reachable only through
            // SCPI.
            this.DataDictionary.Add("PeakSearchAction", m_MarkerMax);
            this.DataDictionary.Add("AllOffAction", m_MarkerAllOff);

            // The comparison is ordinal and case-sensitive, so only the exact name "TXPower"
            // registers the BPOWer commands.
            if (measName == "TXPower")
            {
                string toMarkerCmdName_OBSOLETED = ":CALCulate:BPOWer:MARKer" + "<" + 12 + ">";
                string markerOffCmdName_OBSOLETED = ":CALCulate:BPOWer:MARKer" + "<" + ">";

                SetScpiCommandAlias(m_markerXArray, toMarkerCmdName_OBSOLETED + ":X", true, true, false);
                SetScpiCommandAlias(m_markerXIndexArray, toMarkerCmdName_OBSOLETED + ":X" + ":POSition", true, true, false);
                SetScpiCommandAlias(m_markerYArray, toMarkerCmdName_OBSOLETED + ":Y", true, true, false);
                // The Y array gets two BPOWer aliases, ":Y" and ":FUNCtion:RESult", both reading
                // the same marker value.
                SetScpiCommandAlias(m_markerYArray, toMarkerCmdName_OBSOLETED + ":FUNCtion" + ":RESult", true, true, false);
                SetScpiCommandAlias(m_markerTypeArray, toMarkerCmdName_OBSOLETED + ":MODE", true, true, false);
                SetScpiCommandAlias(m_markerTraceArray, toMarkerCmdName_OBSOLETED + ":TRACe", true, true, false);
                SetScpiCommandAlias(m_markerRefArray, toMarkerCmdName_OBSOLETED + ":REFerence", true, true, false);
                SetScpiCommandAlias(m_markerStateArray, toMarkerCmdName_OBSOLETED + ":STATe", true, true, false);
                SetScpiCommandAlias(m_markerCoupling, markerOffCmdName_OBSOLETED + ":COUPle" + "[:STATe]", true, true);
                // All Off gets a second full command here rather than an alias, so both the
                // measurement path and the BPOWer path trigger MarkerAllOff.
                SetScpiCommand(m_MarkerAllOff, markerOffCmdName_OBSOLETED + ":AOFF");
            }

        }
    }
}
