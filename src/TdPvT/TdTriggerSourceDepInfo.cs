/*
 * Binds the "TriggerSource" enum parameter with an explicitly empty superiors list; the slot
 * number node and the restart node depend on it.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class TdTriggerSourceDepInfo : global::Common.DR.DataObjDepInfo
    {
        public TdTriggerSourceDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IEnumParameter>("TriggerSource"), data, m_superiors)
        {
        }

        private static System.Type[] m_superiors = new System.Type[] { };
    }
}
