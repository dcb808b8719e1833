/*
 * Adds to the shared EMI frequency settings two immediate actions and their SCPI hooks. The
 * actions copy meter readings into the measurement's signal list. The constructor gives the data
 * dictionary to the base class, keeps the measurement, registers both actions under their names
 * and binds the append command. ConnectScpi is called separately with a command tree. That tree
 * must already hold the SLISt node under this measurement's node. It adds a REPLace:METer command
 * that takes a signal index from 1 to 10000.
 */
using System.ComponentModel; //required for the DesignerCategory attribute
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Application.ResourceCatalog;
using Agilent.Physics;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine.Wpf;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Graph.DrawEngine;
using System.Collections;


namespace BriroDor.Measurements.IFMonitorSpectrum
{
    [DesignerCategory("")]  //Hide this designer and prevent anyone from loading it
    public class FrequencyStateFactory : EmiSharedFreqStateFactory    //define a state factory to house all of our states
    {
        MonitorSpectrumMeasurement m_meas;
        string m_measNode;
        private ImmediateAction m_metersToSignal;
        private ImmediateAction m_metersToList;

        public FrequencyStateFactory(IMeasurement meas, IApplication parent, Hashtable ParmsToExclude,string measNode)
            : base(meas.DataDictionary, parent, ParmsToExclude)
        {
            m_data = meas.DataDictionary;
            // The cast throws InvalidCastException if the measurement passed in is not a
            // MonitorSpectrumMeasurement.
            m_meas = (MonitorSpectrumMeasurement)meas;
            m_measNode = measNode;
            InitializeDataObjects();
            SetSCPIs();  // Call this function inside the constructor to set up any SCPI commands
        }

        private void InitializeDataObjects()
        {
            CenterUI.DisplayName = SoftpanelResources.CenterFreq;
            m_metersToSignal = new ImmediateAction();
            m_data.Add(NameStrings.MetersToSignal, m_metersToSignal);
            // Each action only forwards to the measurement's SignalListDataHandler; the list
            // itself is changed there.
            m_metersToSignal.CallbackDelegate = new ImmediateActionDelegate(DoMetersTosignal);

            m_metersToList = new ImmediateAction();
            m_data.Add(NameStrings.MetersToList, m_metersToList);
            m_metersToList.CallbackDelegate = new ImmediateActionDelegate(DoMetersList);
        }

        private void DoMetersTosignal()
        {
            m_meas.SignalListDataHandler.DoMetersToSignal();
        }

        private void DoMetersList()
        {
            m_meas.SignalListDataHandler.DoMetersToList();
        }
        private void SetSCPIs()
        {
            // Only the append action gets a fixed command here. The index-based replace command is
            // added in ConnectScpi.
            SetScpiCommand(m_metersToList, ":CALCulate:" + m_measNode + ":SLISt:APPend:METer");
        }
 
        private delegate void Delegate_SelectedSignal(int index);

        public delegate void ImmediateActionDelegate();

        public void ConnectScpi(ScpiTree tree)
        {
            // Integer element for the signal index, built with 1 and a 1 to 10000 constraint pair.
            var ndxParam = new IntDataElement(1, (NumericConstraint)1, (NumericConstraint)10000);
            var ndxuiParam = new DecimalNumericParameter<int>(ndxParam);
            // Casting to Delegate_SelectedSignal selects the DoMetersToSignal overload that takes
            // an int index. The index element is passed as the command's setting.
            var action = new CommandUIAction((Delegate_SelectedSignal)m_meas.SignalListDataHandler.DoMetersToSignal, (IScpiSetting)null, new IScpiSetting[] { ndxParam });
            var scpiSelect = new ScpiCommand(new ScpiParameter[] { ndxuiParam }, action);
            ScpiNode sendCmdNode = tree.FindNode(":CALCulate:" + m_measNode + ":SLISt");
            // REPLace must be added before the FindNode call below, or that lookup would have no
            // node to return.
            sendCmdNode.AddChild("REPLace");
            var confignode = tree.FindNode(":CALCulate:" + m_measNode + ":SLISt:REPLace");
            // The result is a command of the form :CALCulate:<measNode>:SLISt:REPLace:METer
            // <index>, which passes the index to DoMetersToSignal.
            confignode.AddChild("METer", scpiSelect);
        }
    }
}
