/*
 * Rejects the EDGE Evo burst types while Edge Evo Enable is off: on the first change, an
 * EdgeEvoMix or EdgeEvoMod value is reverted to the burst type's previous value.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements{
    public class GsmBurstTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_burstType = null;
        private IBooleanParameter m_edgeEvoEnable = null;//for EdgeEvo EvoMod and EvoMix burst types

        public GsmBurstTypeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("BurstType"))
        {
            m_burstType = dict.SafeGet<IEnumParameter>("BurstType");
            m_edgeEvoEnable = dict.SafeGet<IBooleanParameter>("Edge Evo Enable");
        }
        public override void FirstChange()
        {

            // Edge Evo Enable is read without a null check, so that parameter must exist in the
            // dictionary.
            if (!m_edgeEvoEnable.Value)
            {
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.EdgeEvoMix || (GsmBurstType)m_burstType.Value == GsmBurstType.EdgeEvoMod)
                {
                    m_burstType.Value = m_burstType.PreviousValue;
                }
            }
        }
    }
}
