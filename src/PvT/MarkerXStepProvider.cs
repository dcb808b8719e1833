/*
 * Moves a marker X value up or down by one tenth of the capture time held in the shared data
 * dictionary. The capture time is read on every call, so later changes to it change the step size.
 */
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT
{
    [DesignerCategory("")]
    public class MarkerXStepProvider : INumericStepProvider<double>
    {

        #region INumericStepProvider<double> Members
        protected IDataDictionary m_data = null;
        protected int m_markerIndex;

        public MarkerXStepProvider(IDataDictionary state)
        {
            this.m_data = state;
        }

        public virtual double GetNextValue(double curVal, int stepCount)
        {
            double sethVal = 0.0;

            double captureTime = 
                (DicUtil.SafeBind(m_data, "PVT_CaptureTime", typeof(ITimeParameter))
                 as ITimeParameter).Value;
            // For example, a capture time of 0.01 gives a step of 0.001.
            double oneStepVal = captureTime/10.0;

            double stepSize = oneStepVal;
            // Only the sign of stepCount is used, so a count of 5 moves one step just like 1, and
            // zero moves down.
            if (stepCount > 0)
            {
                sethVal = curVal + stepSize;
            }
            else
            {
                sethVal = curVal - stepSize;
            }
            return sethVal;
        }
        #endregion
    }
}
