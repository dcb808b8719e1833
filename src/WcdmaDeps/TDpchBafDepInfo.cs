/*
 * Pins the TDpch parameter to its measured result whenever its auto flag is off.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class TDpchBafDepInfo:DataObjDepInfo
    {
        public TDpchBafDepInfo(IIntParameter tDpch, IBooleanParameter tDpchAuto, IIntParameter tDpchResult)
            : base((IParameter)tDpch, typeof(TDpchBafAutoDepInfo))
        {
            m_tDpch = tDpch;
            m_tDpchAuto = tDpchAuto;
            m_tDpchResult = tDpchResult;
        }
        public override void Adjust()
        {
            // Unlike the preamble signature node, this copies on every Adjust regardless of
            // instigator; with auto on the parameter keeps its value.
            if(!m_tDpchAuto.Value)
            {
                m_tDpch.Value = m_tDpchResult.Value;
            }
        }
        IIntParameter m_tDpch;
        IBooleanParameter m_tDpchAuto;
        IIntParameter m_tDpchResult;

    }
}
