using System;
using BriroDor.InstInterfaces;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// While IFGainAuto is on, the IF gain is forced to Autorange on every adjust.
    /// </summary>
    public class IFGainDepInfo : DRCL.DataObjDepInfo
    {
        public IFGainDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IEnumParameter>("LPS_IFGain"),
            data, m_superiors)
        {
            m_IFGain = data.SafeGet<IEnumParameter>("LPS_IFGain");
            m_IFGainAuto = data.SafeGet<IBooleanParameter>("IFGainAuto");
        }

        public override void Adjust()
        {
            if (m_IFGainAuto.Value)
            {
                // This also fires IFGainAutoDepInfo, which leaves auto on, as the gain did not
                // instigate the pass.
                m_IFGain.Value = eIFGain.Autorange;
            }
        }

        #region FIELDS

        private static Type[] m_superiors = new Type[] 
        {
            typeof(IFGainAutoDepInfo)
        };

        private IEnumParameter m_IFGain;
        private IBooleanParameter m_IFGainAuto;

        #endregion
    }
}
