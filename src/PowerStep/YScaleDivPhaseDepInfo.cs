/*
 * Chooses the phase graph's y scale per division from the current y maximum, but only when
 * autoscaling is on and the measurement-restarted flag is set; it then clears the flag. Each
 * qualifying call also resets the y reference value and position to their defaults. The scale is a
 * whole count of 0.3, 3 or 10, so five divisions always exceed a positive maximum.
 * YMaxPhaseDepInfo is named as its superior.
 */
using Keysight.SA.Data;
using Common.DR;
using System;


namespace BriroDor.Measurements.PowerStep
{
    #region YScaleDivPhaseDepInfo
    public class YScaleDivPhaseDepInfo : DataObjDepInfo
    {
        public YScaleDivPhaseDepInfo
                (IDoubleParameter yRefValue,
                 IDoubleParameter yScaleDiv,
                 IEnumParameter yRefPos,
                 IBooleanParameter yAutoScaling,
                 IDoubleParameter yMax,
                 IBooleanParameter measRestarted)

            : base(yScaleDiv, new System.Type[] { typeof(YMaxPhaseDepInfo) })
        {
            m_yRefValue = yRefValue;
            m_yRefPos = yRefPos;
            m_yAutoScaling = yAutoScaling;
            m_yScaleDiv = yScaleDiv;
            m_yMax = yMax;
            m_measRestarted = measRestarted;

        }


        //handle division line corresponding positon, separate with YAutoScalingPhaseDepInfo
        public override void FirstChange()
        {
        }

        public override void Adjust()
        {
            if (m_yAutoScaling.Value && m_measRestarted.Value)
            {
                double newYMax = m_yMax.Value;
                // Reference value and position go back to defaults on each qualifying call,
                // whatever was set before.
                m_yRefValue.Value = m_yRefValue.DefaultValue;
                m_yRefPos.Value = m_yRefPos.DefaultValue;

                #region calculate yrefvalue and yscaldiv
                int numDiv = 5;
                double recYScale = 0.3;

                //to calculate a recommend scaldiv and 
                if (newYMax > 0)
                {
                    // Step size depends on max/5: below 1 gives 0.3, below 10 gives 3, and
                    // anything else gives 10.
                    if ((newYMax / numDiv) < 1.0)
                    {
                        recYScale = 0.3;
                    }
                    else if ((newYMax / numDiv) < 10)
                    {
                        recYScale = 3.0;

                    }
                    else recYScale = 10.0;

                    // Rounds max/5 up to the next whole step, adding a full step even on an exact
                    // multiple. For example, max 2 gives 0.4/0.3 floored to 1, so 0.6; max 12
                    // gives 2.4/3 floored to 0, so 3; max 100 gives 20/10 = 2, so 30.
                    m_yScaleDiv.Value = (Math.Floor((newYMax / (double)numDiv) / recYScale) + 1) * recYScale;
                }
                else
                {
                    // A zero or negative maximum gets the smallest step, 0.3.
                    m_yScaleDiv.Value = recYScale;
                }


                #endregion
                // Cleared so that the next Adjust leaves the scale alone until the flag is set
                // again.
                m_measRestarted.Value = false;
            }
        }
        private readonly IDoubleParameter m_yRefValue;
        private readonly IEnumParameter m_yRefPos;
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly IBooleanParameter m_measRestarted;
        private readonly IDoubleParameter m_yMax;

    }
    #endregion
}
