using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// Clears IFGainAuto when the IF gain is changed through another dependency, so a manual gain
    /// choice turns auto off.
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
            // When no instigator is set, there is no dependency-driven gain change, and auto is
            // left unchanged.
            if (_dependencyResolver.Instigator == null)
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
