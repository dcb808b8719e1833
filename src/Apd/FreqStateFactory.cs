/*
 * Extends the shared EMI frequency settings for the APD measurement. It relabels the center
 * control as Frequency and adds two immediate actions, FreqToSignal and FreqToList, to the data
 * dictionary. Both forward to the measurement's SignalListDataHandler, and only FreqToList is
 * bound to a SCPI command in the constructor. ConnectScpi must be called afterwards with a tree
 * containing ":CALCulate:APD:SLISt". It adds a REPLace command that takes a signal number and
 * calls the numbered overload of DoFreqToSignal.
 */
using System.Collections;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Apd
{
    public class FreqStateFactory : EmiSharedFreqStateFactory
    {
        private delegate void Delegate_SelectedSignal(int signalNum);
        private delegate void ImmediateActionDelegate();

        private ApdMeasurement m_meas;

        private ImmediateAction m_freqToSignal;
        private ImmediateAction m_freqToList;


        public FreqStateFactory(IMeasurement meas, IApplication parent,
                                Hashtable ParmsToExclude)
            : base(((IDataContainer)meas).DataDictionary,
                   parent, ParmsToExclude)
        {
            // The measurement must be an ApdMeasurement, or this cast throws InvalidCastException.
            m_meas = (ApdMeasurement)meas;

            m_centerUI.DisplayNameGetMethod = delegate() { return SoftpanelResources.Frequency; } ;

            m_freqToSignal = new ImmediateAction();
            m_data.Add("FreqToSignal", m_freqToSignal);
            m_freqToSignal.CallbackDelegate = new ImmediateActionDelegate(DoFreqToSignal);

            m_freqToList = new ImmediateAction();
            m_data.Add("FreqToList", m_freqToList);
            m_freqToList.CallbackDelegate = new ImmediateActionDelegate(DoFreqList);
            SetScpiCommand(m_freqToList, ":CALCulate:APD:SLISt:APPend");

        }

        public void ConnectScpi(ScpiTree tree)
        {
            // The same element is passed to both the SCPI parameter and the action, so the parsed
            // number reaches DoFreqToSignal(int).
            IntDataElement signalNum = new IntDataElement(1, 1, ApdMeasurement.SIGNALLIST_SIZE);
            DecimalNumericParameter<int> signalNumParam = new DecimalNumericParameter<int>(signalNum);
            ScpiNode signalListNode = tree.FindNode(":CALCulate:APD:SLISt");

            // The Delegate_SelectedSignal type picks the int overload of DoFreqToSignal, while the
            // parameterless overload serves the FreqToSignal action.
            var action = new CommandUIAction(new Delegate_SelectedSignal(DoFreqToSignal), null, signalNum);
            var command = new ScpiCommand(new[] { signalNumParam }, action);
            signalListNode.AddChild("REPLace", command);
        }

        private void DoFreqToSignal()
        {
            m_meas.SignalListDataHandler.DoFreqToSignal();
        }

        private void DoFreqList()
        {
            m_meas.SignalListDataHandler.DoFreqToList();
        }

        private void DoFreqToSignal(int selected)
        {
            m_meas.SignalListDataHandler.DoFreqToSignal(selected);
        }
    }
}
