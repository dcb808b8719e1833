/*
 * Enables the fixed loss-before-DUT value only while the loss-before-DUT mode enum is Fixed, and
 * disables it otherwise. Both parameters are fetched once in the constructor with as casts and
 * kept in fields.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;



namespace BriroDor.Measurements.NoiseFigure
{  // LossCompBeforeFixedValueDepInfo
    public class LossCompBeforeFixedValueDepInfo : DataObjDepInfo
    {
        #region privates
        private IEnumParameter m_LossCompMode;
        private IDoubleParameter m_LossCompBeforeFixedValue;
        #endregion

        public LossCompBeforeFixedValueDepInfo(IDataDictionary info)
            : base(info[NameStrings.LossBeforeDUTFixedValue], info, sups)
        {
            m_LossCompMode = info["Loss Before DUT Mode"] as IEnumParameter;
            m_LossCompBeforeFixedValue = info[NameStrings.LossBeforeDUTFixedValue] as IDoubleParameter;
        }
        public override void Adjust()
        {
            // choose fixed first
            if ((LossCompMode)m_LossCompMode.Value == LossCompMode.Fixed)
            {
                // Example: mode Fixed enables the value; mode None disables it but leaves the
                // stored number untouched.
                m_LossCompBeforeFixedValue.Enabled = true;
            }
            else
            {
                m_LossCompBeforeFixedValue.Enabled = false;
            }
        }

        #region ---- Statics ----
        /// <summary>
        /// Names LossCompModeBeforeDepInfo, which can reset the mode to None.
        /// </summary>
        static Type[] sups = {   
			typeof(LossCompModeBeforeDepInfo)
        };
        #endregion
    }
}
