using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// To be used by non-constant array parameters. All new array parameters will need their own dependency information.
    /// </summary>
    public class SignalListLLineDepInfo : ParameterArrayDepInfo
    {
        private IIntParameterArray m_signalListDetLLine;
        private IIntParameterArray m_mamDetLLine;

        public SignalListLLineDepInfo(IDataDictionary info)
            : base((IParameterArray)info["Signal List Det LLine"])
        {
            // The base class gets the signal-list array as the object this info watches; the MAM
            // array is only written, never watched.
            _data = (DataDictionary)info;
            m_signalListDetLLine = (IIntParameterArray)info["Signal List Det LLine"];
            m_mamDetLLine = (IIntParameterArray)info["MAM Limit For Delta"];
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
             // Copies the edited signal-list limit line into the same index of the MAM delta limit
             // array, so both arrays stay equal element by element. The index must be valid in
             // both arrays.
             m_mamDetLLine[indexThatChanged].Value = m_signalListDetLLine[indexThatChanged].Value;
        }
    }
}
