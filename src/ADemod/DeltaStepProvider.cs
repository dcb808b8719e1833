/*
 * Steps a parameter by a fraction of the gap between two other parameters, reading both at every
 * call so the step follows their current values.
 */
using System;
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


namespace BriroDor.Measurements.ADemod
{
    [DesignerCategory("")]
    public class DeltaStepProvider : INumericStepProvider
    {
        IDataDictionary m_data;
        IDoubleParameter m_minuend;
        IDoubleParameter m_subtrahend;
        double m_multiple;

        public DeltaStepProvider(IDataDictionary data, IDoubleParameter minuend, IDoubleParameter subtrahend, double multiple)
        {
            m_data = data;
            m_minuend = minuend;
            m_subtrahend = subtrahend;
            m_multiple = multiple;
        }
        #region INumericStepProvider Members

        public double GetNextValue(double curValue, int count)
        {
            
            double m = m_multiple * count;
            // When the multiple is above 0.2 in magnitude, only the sign of count matters. Smaller
            // multiples scale with count. For example, with 0.05, count 2, stop 20000 and start 0,
            // the value rises by 2000. A count of zero returns curValue unchanged.
            if (Math.Abs(m_multiple) > .2) {
                m = m_multiple * Math.Sign(count); 
            }
            return curValue + m * (m_minuend.Value - m_subtrahend.Value);		
        }

        #endregion
    }
}
