/*
 * Moves a marker X value by a whole number of sample intervals, read from the "PVT_SampleInterval"
 * entry of the shared data dictionary given to the constructor.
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
    public class MarkerXRpgProvider : INumericStepProvider<double>
    {
        #region INumericStepProvider<double> Members
        protected IDataDictionary m_data;
        protected int m_markerIndex;

        public MarkerXRpgProvider(IDataDictionary state)
        {
            this.m_data = state;
        }
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            double sethVal = 0.0;
            double tmp = 0.0;

            // The as cast gives null when the entry is not an ITimeParameter, and then a fixed
            // interval of 0.01 is used instead.
            ITimeParameter hitemp = m_data["PVT_SampleInterval"] as ITimeParameter;
            if (hitemp != null)
            {
                tmp = hitemp.Value;
            }
            else
            {
                tmp = 0.01;
            }

            // The step count scales the interval, so curVal 1.0, interval 0.001 and stepCount -3
            // give 0.997.
            sethVal = curVal + tmp*stepCount;
            return sethVal;
        }
        #endregion
    }
}
