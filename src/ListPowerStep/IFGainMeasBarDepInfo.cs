using System;
using BriroDor.InstInterfaces;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// Derives the boolean IF gain value for the meas bar from auto mode, the selected gain and the
    /// hardware flag.
    /// </summary>
    public class IFGainMeasBarDepInfo : DRCL.DataObjDepInfo
    {
        public IFGainMeasBarDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IBooleanParameter>("IFGain"),
            data, m_superiors)
        {
            m_IFGainMeasBar= data.SafeGet<IBooleanParameter>("IFGain");
            m_IFGainAuto = data.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IFGainHW = data.SafeGet<IBooleanParameter>("LPS_IFGainHW");
            m_IFGain = data.SafeGet<IEnumParameter>("LPS_IFGain");
        }

        public override void Adjust()
        {
            // In auto mode or Low gain the bar mirrors the hardware flag. In this code that flag
            // is true only for Low, so auto mode with Autorange shows false.
            if (m_IFGainAuto.Value || ((eIFGain)m_IFGain.Value == eIFGain.Low))
            {
                m_IFGainMeasBar.Value = m_IFGainHW.Value;
                return;
            }
            // High shows true; any other fixed gain falls through to false.
            if ((eIFGain)m_IFGain.Value == eIFGain.High)
            {
                m_IFGainMeasBar.Value = true;
                return;
            }
            m_IFGainMeasBar.Value = false;
        }

        #region FIELDS

        private static Type[] m_superiors = new Type[] 
        {
            typeof(IFGainDepInfo),
            typeof(IFGainHWDepInfo),
            typeof(IFGainAutoDepInfo)
        };

        private IBooleanParameter m_IFGainMeasBar;
        private IBooleanParameter m_IFGainAuto;
        private IBooleanParameter m_IFGainHW;
        private IEnumParameter m_IFGain;
        #endregion
    }
}
