using System;
using Common.DR;
using Keysight.SA.Data;
using Agilent.TMFramework;

namespace BriroDor.Measurements.PowerStep
{

	#region YAutoScalingPhaseDepInfo
	/// <summary>
	/// Y auto scaling rule for the phase view; it resets the reference and position and fits the
	/// scale to the maximum over five divisions.
	/// </summary>
	public class YAutoScalingPhaseDepInfo : AutoSwitchDepInfo
	{
		public YAutoScalingPhaseDepInfo
			(IDoubleParameter	   yRefValue,
			 IDoubleParameter	   yScaleDiv,
			 IEnumParameter		   yRefPos,
			 IBooleanParameter	   yAutoScaling,
             IDoubleParameter      yMax
			)
			: base
			(
			 yAutoScaling,
			  //WasChanged events for these classes will cause autoscale logic here to run
			  new Type[] { typeof(YScaleDivPhaseDepInfo), typeof(YRefValuePhaseDepInfo) } 
			)
		{
			m_yRefValue = yRefValue;
			m_yScaleDiv = yScaleDiv;
			m_yRefPos = yRefPos;
			m_yAutoScaling = yAutoScaling;
			m_yMax = yMax;
		}

		/// <summary>
		/// Called when this dependency is handled for the first time in a transaction. When in a nested paramter set
		/// this method is still called, only once per transaction.
		/// if yautoscale is true then adjust graph's y label setting based on max of output trace
		/// </summary>
		public override void FirstChange()
		{            
			if (m_yAutoScaling.Value)
			{
                double newYMax = m_yMax.Value;
                m_yRefValue.Value = m_yRefValue.DefaultValue;
                m_yRefPos.Value = m_yRefPos.DefaultValue;

                #region calculate yrefvalue and yscaldiv
                // The step is 0.3, 3 or 10 as the maximum per division is under 1, under 10, or
                // above. The scale is the next step multiple above it. For example, 12 / 5 = 2.4
                // gives a step of 3, and floor(0.8) + 1 = 1 gives 3. A maximum of 50 gives 10 / 10
                // = 1, so 2 steps, or 20.
                int numDiv = 5;
                double recYScale = 0.3;

                //to calculate a recommend scaldiv and 
                if (newYMax > 0)
                {
                    if ((newYMax / numDiv) < 1.0)
                    {
                        recYScale = 0.3;
                    }
                    else if ((newYMax / numDiv) < 10)
                    {
                        recYScale = 3.0;

                    }
                    else recYScale = 10.0;

                    m_yScaleDiv.Value = (Math.Floor((newYMax / (double)numDiv) / recYScale) + 1) * recYScale;
                }
                else
                {
                    // A maximum of zero or below has nothing to fit, so the smallest step is used.
                    m_yScaleDiv.Value = recYScale;
                }

                #endregion
			}

		}

		// declare field variables
		private readonly IDoubleParameter	m_yRefValue;
		private readonly IDoubleParameter	m_yScaleDiv;
		private readonly IEnumParameter	    m_yRefPos;
		private readonly IBooleanParameter	m_yAutoScaling;
		private readonly IDoubleParameter   m_yMax;
	}
	#endregion

}
