/*
 * Keeps the SCPI enum PVT_IFGainForScpi and the boolean IFGain in step. FirstChange maps the enum
 * onto IFGain and turns IFGainAuto off. Adjust runs against the IfGainStateDepInfo superior and
 * writes the enum back from IFGain.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;
using global::Common.DR;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.PvT
{
    public class IFGainForScpiDepInfo : DataObjDepInfo
    {
        public IFGainForScpiDepInfo(IDataDictionary data)
            : base(data.SafeBind("PVT_IFGainForScpi", typeof(IEnumParameter)) as IEnumParameter,
                   new Type[] { typeof(IfGainStateDepInfo) })
        {
            // Bound again so this class has its own typed reference to the enum handed to the
            // base.
            this.m_IFGainForScpi = data.SafeBind("PVT_IFGainForScpi", typeof(IEnumParameter)) as IEnumParameter;
            this.m_IFGain = data.SafeBind("IFGain", typeof(IBooleanParameter)) as IBooleanParameter;
            this.m_IFGainAuto = data.SafeBind("IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
        }

        #region DataObjDepInfo Members

        public override void FirstChange()
        {
            // An explicit gain choice switches automatic gain off, even before the enum value is
            // checked.
            m_IFGainAuto.Value = false;

            IFGain ifgainStatus = (IFGain)m_IFGainForScpi.Value;
            // LowGain maps to false and HighGain to true; any other enum value leaves IFGain
            // unchanged, though auto has already been turned off.
            switch (ifgainStatus)
            {
                case IFGain.LowGain:
                    m_IFGain.Value = false;
                    break;
                case IFGain.HighGain:
                    m_IFGain.Value = true;
                    break;

            }
        }

        public override void Adjust()
        {
            // True gives HighGain and false gives LowGain, so after Adjust the enum always holds
            // one of those two.
            if (m_IFGain.Value)
            {
                m_IFGainForScpi.Value = IFGain.HighGain;
            }
            else
            {
                m_IFGainForScpi.Value = IFGain.LowGain;
            }
        }


        #endregion

        #region Private Member Variables
        private readonly IEnumParameter m_IFGainForScpi;

        private readonly IBooleanParameter m_IFGain;

        private readonly IBooleanParameter m_IFGainAuto;
        #endregion
    }
}
