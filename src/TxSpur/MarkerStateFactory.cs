/*
 * Sets up 12 markers through the common marker base class and changes the step sizes of each
 * marker X parameter. It creates all-off, peak-search and minimum-search actions that call into
 * the marker data handler. Only all-off and peak search are added to the data dictionary. All
 * three actions are bound to SCPI commands under ":CALCulate:" plus the measurement node, and
 * again under the alias node when one is given.
 */
using System.ComponentModel;
using BriroDor.Device;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;


namespace BriroDor.Measurements.TxSpur
{
    /// <summary>
    /// MarkerStateFactory
    /// </summary>
    [DesignerCategory("")]
    public class MarkerStateFactory : CommonMarkerStateFactory
    {
        private ImmediateAction markerPeakSearch;
        private ImmediateAction markerPeakMinSearch;
        private TxSpurMarkerDataHandler _dataHandler;
        private TxSpurMeasurement _meas;

        /// <summary>
        /// MarkerStateFactory
        /// </summary>
        /// <param name="scpiNode"></param>
        /// <param name="dataHandler"></param>
        /// <param name="measNodeAlias"></param>
        public MarkerStateFactory(TxSpurMeasurement meas, string scpiNode, TxSpurMarkerDataHandler dataHandler, string measNodeAlias = null):base(scpiNode, 12, typeof(ExtendedDoubleParameterArray), typeof(ExtendedFrequencyParameterArray), MarkerTraces.Spectrum, dataHandler)
        {
            _dataHandler = dataHandler;
            _meas = meas;

            // The count 12 matches the marker count passed to the base, which creates
            // m_markerXArray. Each X parameter gets a step of 1000000 and an Rpg step of 1000.
            for (int i = 0; i < 12; i++)
            {
                ((INumericParameter)m_markerXArray[i]).RpgProvider = new ConstantStepProvider(1000);
                ((INumericParameter)m_markerXArray[i]).StepProvider = new ConstantStepProvider(1000000);
            }

            // Must run before SetLocalMarkerScpiCommands, which passes the three action fields;
            // without this call those fields would still be null.
            CreateDataObjects();
            SetLocalMarkerScpiCommands(scpiNode);

            if (measNodeAlias != null)
            {
                SetLocalMarkerScpiCommands(measNodeAlias);
                SetScpiCommands(measNodeAlias, 12); // this base class function needs a node alias to mimic only the appliation level commands
            }
        }

       
        /// <summary>
        /// The delegates bind methods of _dataHandler, so the constructor assigns that field before
        /// calling this.
        /// </summary>
        private void CreateDataObjects()
        {
            // Create marker all off action
            m_markerAOff = new ImmediateAction { CallbackDelegate = new System.Action(_dataHandler.MarkerAllOff) };
            DataDictionary.Add("AllOffAction", m_markerAOff);

            //create peak search (RSC) immediate action
            markerPeakSearch = new ImmediateAction { CustomerVisible = true, DisabledErrorMessage = "", IsArray = true, MethodParameters = null, ScpiParameters = null, CallbackDelegate = new MarkerPeakSearchDelegate(_dataHandler.MaxSearch) };
            DataDictionary.Add("PeakSearchAction", markerPeakSearch);

            // The minimum-search action is not added to DataDictionary, so it is reachable only
            // through the SCPI command bound to it.
            markerPeakMinSearch = new ImmediateAction { CustomerVisible = true, DisabledErrorMessage = "", IsArray = true, MethodParameters = null, ScpiParameters = null, CallbackDelegate = new MarkerPeakSearchDelegate(_dataHandler.MinSearch) };
        }

        private void SetLocalMarkerScpiCommands(string scpiNode)
        {
            // Note: cmdNode shouldn't ended with "MARKER1". It should only the SCPI node of this measurement

            string markerCmdNode = string.Format(":CALCulate:{0}:MARKer<{1}>", scpiNode, 12.ToString());

            // For scpiNode "X" the commands become ":CALCulate:X:MARKer<12>:MAXimum",
            // ":CALCulate:X:MARKer<12>:MINimum" and ":CALCulate:X:MARKer<>:AOFF".
            string markerAllOffCmdNode = string.Format(":CALCulate:{0}:MARKer<>:AOFF", scpiNode);

            // Uses the measurement's ScpiExtender, so _meas must be set before this runs; the
            // constructor assigns it first.
            _meas.ScpiExtender.SetImmediateActionCommand(m_markerAOff, markerAllOffCmdNode);
            _meas.ScpiExtender.SetImmediateActionCommand(markerPeakSearch, markerCmdNode + ":MAXimum");
            _meas.ScpiExtender.SetImmediateActionCommand(markerPeakMinSearch, markerCmdNode + ":MINimum");

           
            
        } 


        /// <summary>
        /// MaxSearch and MinSearch must have this signature, taking the marker number and returning
        /// nothing.
        /// </summary>
        private delegate void MarkerPeakSearchDelegate(int markerNum);
    }
}
