/*
 * Binds dependency information to the MAMDetDwell parameter array. At construction it gathers the
 * MAM detector, range RBW and range state arrays, an EMIReceiver resource manager and the message
 * service. No override is present here, so the behaviour comes from ParameterArrayDepInfo.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// To be used by non-constant array parameters. All new array parameters will need their own dependency information.
    /// </summary>
    public class MAMDetectorDwellDepInfo : ParameterArrayDepInfo
    {
        private ITimeParameterArray m_mamDwell;
        private IEnumParameterArray m_mamDetType;
        private IBooleanParameterArray m_rangeState;
        private IFrequencyParameterArray m_rangeRBW;
        private IMessageService m_messageService;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        public MAMDetectorDwellDepInfo(IDataDictionary info)
            : base((IParameterArray)info["MAMDetDwell"])
        {
            // These are direct casts. The dictionary must be a DataDictionary and each entry must
            // implement the named interface, otherwise an InvalidCastException is thrown during
            // construction.
            _data = (DataDictionary)info;
            m_mamDwell = (ITimeParameterArray)info["MAMDetDwell"];
            m_mamDetType = (IEnumParameterArray)info["MAMDetector"];
            m_rangeRBW = (IFrequencyParameterArray)info[NameStrings.RangeRBW];
            m_rangeState = (IBooleanParameterArray)info[NameStrings.RangeState];

            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }
    }
}
