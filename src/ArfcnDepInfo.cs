/*
 * Keeps the ARFCN integer parameter in step with the center frequency. The base class gets the
 * ARFCN parameter and the center frequency, radio device and BMT frequency dependency types as
 * superiors. On Adjust, when the instigator is a DataObjDepInfo and the input port is RF, an
 * ArfcnManager built from the same dictionary converts the center frequency to an ARFCN.
 */
using Common;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements
{
    using Keysight.SA.Data;

    /// <summary>
    /// This class listens to:
    /// - GsmCenterFrequency
    /// - GsmRadioDevice
    /// - BmtFrequencies
    /// evaluates:
    /// - ARFCN
    /// </summary>
    public class ArfcnDepInfo : DataObjDepInfo
    {
        IEnumParameter m_signalInput;
        IIntParameter m_arfcn;
        IFrequencyParameter m_centerFrequency;
        ArfcnManager m_arfcnManager;

        public ArfcnDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IIntParameter>("ARFCN"), typeof(GsmCenterFrequencyDepInfo), typeof(GsmRadioDeviceDepInfo),
            typeof(BmtFrequenciesDepInfo))
        {
            m_signalInput = dict.SafeGet<IEnumParameter>("Input Port");
            m_arfcn = dict.SafeGet<IIntParameter>("ARFCN");
            m_centerFrequency = dict.SafeGet<IFrequencyParameter>("Center Frequency");
            m_arfcnManager = new ArfcnManager(dict);
            ConnectDataTouchedEvent(); // Needed for first change to occur
        }

        public override void Adjust()
        {
            // An instigator of any other kind, or any input other than RF, leaves ARFCN unchanged.
            if (_dependencyResolver.Instigator is DataObjDepInfo && (SignalInput)m_signalInput.Value == SignalInput.RF)
            {
                m_arfcn.Value = m_arfcnManager.FrequencyToArfcn(m_centerFrequency.Value);
            }
        }
    }
}
