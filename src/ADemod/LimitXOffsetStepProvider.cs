/*
 * Supplies step-key and knob increments for limit-line time points; each step is a fixed fraction
 * of the sweep time, read from the data dictionary on every call, so steps track sweep-time
 * changes.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ADemod
{
	[System.ComponentModel.DesignerCategory("")]
	public class LimitXOffsetStepProvider : INumericStepProvider, INumericStepProvider<double>
	{
		public LimitXOffsetStepProvider(IDataDictionary data, int limitIndex, double multiplier)
		{
            m_data = data;
			m_limitIndex = limitIndex;
            m_multiplier = multiplier;
		}

       public double GetNextValue(double curVal, int count)
        {
            if(Double.IsNaN(curVal))
                return curVal;

            // With multiplier 0.1 and 2 ms sweep time, count 3 adds 0.6 ms and count -1 subtracts
            // 0.2 ms.
            double timeInc = m_multiplier * (m_data.SafeGet<ITimeParameter>("Sweep Time")).Value;            
            return curVal + (timeInc * count);
        }

        ////////////////////////////////////
        ////            PRIVATE FIELDS          ////
        ///////////////////////////////////

        private IDataDictionary m_data;
		private int m_limitIndex;
        private double m_multiplier;
	}
}
