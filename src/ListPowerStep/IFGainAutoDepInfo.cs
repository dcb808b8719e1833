using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// Clears IFGainAuto when the IF gain itself is changed, so a manual gain choice turns auto
    /// off.
    /// </summary>
    public class IFGainAutoDepInfo : DRCL.DataObjDepInfo
    {
        public IFGainAutoDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IBooleanParameter>("IFGainAuto"),
            data,m_superiors)
        {
            m_IFGainAuto = data.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IFGain = data.SafeGet<IEnumParameter>("LPS_IFGain");
        }

        public override void Adjust()
        {
            // Only a change of the IF gain itself (a manual gain choice) turns auto off; auto is
            // left unchanged when the gain follows auto or nothing instigated the pass.
            if (!(_dependencyResolver.Instigator is IFGainDepInfo))
                return;
            m_IFGainAuto.Value = false;
        }

        #region FIELDS

        private static Type[] m_superiors = new Type[] 
        {
            typeof(IFGainDepInfo)
        };

        private IBooleanParameter m_IFGainAuto;
        private IEnumParameter m_IFGain;


        #endregion
    }
}
