/*
 * Applies a pending auto-scale result to the Y scale. When both the request flag and auto-scaling
 * are set, it copies the new reference value and, if the current per-division value is positive,
 * the new per-division value. It then clears the request flag, which is also the parameter given
 * to the base class.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    public class AutoScaleRequireValueChangeDepInfo : DataObjDepInfo
    {
        #region Private Data
        private IBooleanParameter m_needScaleChange;
        private IDoubleParameter m_yScaleRef;
        private IDoubleParameter m_newRefVal;
        private IDoubleParameter m_yScaleDiv;
        private IDoubleParameter m_newScaleDivVal;
        private IBooleanParameter m_isAutoScaling;
        #endregion

        #region constructor
        public AutoScaleRequireValueChangeDepInfo(IBooleanParameter needScaleChange,
            IDoubleParameter yScaleRefVal, IDoubleParameter newRefValue, IDoubleParameter yScaleDiv, IDoubleParameter newScaleDivValue,
            IBooleanParameter yAutoScaling)
            : base(needScaleChange)
        {
            m_needScaleChange = needScaleChange;
            m_yScaleRef = yScaleRefVal;
            m_newRefVal = newRefValue;

            m_yScaleDiv = yScaleDiv;
            m_newScaleDivVal = newScaleDivValue;

            m_isAutoScaling = yAutoScaling;
        }
        #endregion

        public override void FirstChange()
        {
            // If either flag is false, nothing is written and the request flag stays set for a
            // later call.
            if (m_needScaleChange.Value == true && m_isAutoScaling.Value == true)
            {
                m_yScaleRef.Value = m_newRefVal.Value;
                if (m_yScaleDiv.Value > 0)
                {
                    m_yScaleDiv.Value = m_newScaleDivVal.Value;
                }
                // Clearing the flag stops a later call from applying the same values again.
                m_needScaleChange.Value = false;
            }
        }
    }
}
