using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// defines the relationship of the fixed IFGaindefault value with IFGAinAuto
    /// </summary>
    public class IFGainHWDepInfo : DRCL.DataObjDepInfo
    {
        /// <summary>
        /// Sets LPS_IFGainHW true only for Low gain, and false for High, Autorange and every other
        /// value.
        /// </summary>
        public IFGainHWDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IBooleanParameter>("LPS_IFGainHW"),
            data, 
            m_superiors)
        {
            m_IFGainHW = data.SafeGet<IBooleanParameter>("LPS_IFGainHW");
            m_IFGain = data.SafeGet<IEnumParameter>("LPS_IFGain");
        }

        public override void Adjust()
        {
            if((eIFGain)m_IFGain.Value == eIFGain.Low)
            {
                m_IFGainHW.Value = true;
            }
            else
            {
                m_IFGainHW.Value = false;
            }
        }

        #region FIELDS

        private static Type[] m_superiors = new Type[] 
        {
            typeof(IFGainDepInfo)
        };

        private IBooleanParameter m_IFGainHW;
        private IEnumParameter m_IFGain;

        #endregion
    }
}
