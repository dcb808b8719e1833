/*
 * Enables the fixed loss-after-DUT value only while the loss-after-DUT mode enum is Fixed, and
 * disables it for every other mode. Both parameters are looked up once in the constructor with as
 * casts and reused on each Adjust.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;



namespace BriroDor.Measurements.NoiseFigure
{  // LossCompAfterFixedValueDepInfo

    public class LossCompAfterFixedValueDepInfo : DataObjDepInfo
    {
        #region privates
        private IEnumParameter m_LossCompMode;
        private IDoubleParameter m_LossCompAfterFixedValue;
        #endregion

        public LossCompAfterFixedValueDepInfo(IDataDictionary info)
            : base(info[NameStrings.LossAfterDUTFixedValue], info, sups)
        {
            m_LossCompMode = info["Loss After DUT Mode"] as IEnumParameter;
            m_LossCompAfterFixedValue = info[NameStrings.LossAfterDUTFixedValue] as IDoubleParameter;
        }
        public override void Adjust()
        {
            // The enum value is cast to LossCompMode; None and any other non-Fixed mode disable
            // the value.
            if ((LossCompMode)m_LossCompMode.Value == LossCompMode.Fixed)
            {
                m_LossCompAfterFixedValue.Enabled = true;
            }
            else
            {
                // choose none
                m_LossCompAfterFixedValue.Enabled = false;
            }
        }

        #region ---- Statics ----
        /// <summary>
        /// Names LossCompModeAfterDepInfo, the info that resets this mode to None.
        /// </summary>
        static Type[] sups = {   
			typeof(LossCompModeAfterDepInfo)
        };
        #endregion
    }
}
