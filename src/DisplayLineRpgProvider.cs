/*
 * Works out the next display line value from rotary knob ticks. In log Y scale it sets the knob
 * rate to 192 ticks per revolution and steps by 1% of YScalePerDiv. In linear scale it uses 24
 * ticks per revolution and steps by a fixed 0.1. The result is curVal plus numTicks times the
 * step.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class DisplayLineRpgProvider : INumericStepProvider
    {
        private const int RPG_LIN_RATE = 24;
        private const int RPG_LOG_RATE = 192;

        IDataDictionary m_data;

        public DisplayLineRpgProvider(IDataDictionary state)
        {
            m_data = state;
        }

        public double GetNextValue(double curVal, int numTicks)
        {
            double stepSize;
            IAmplitudeParameter dispLineVal = m_data.SafeGet<IAmplitudeParameter>("DisplayLineValue");
            if ((ScaleType)m_data.SafeGet<IDataObject>("Y Scale Type").Value == ScaleType.Log)
            {
                dispLineVal.RpgTicksPerRevolution = RPG_LOG_RATE;
                stepSize = (double)m_data.SafeGet<IDataObject>("YScalePerDiv").Value / 100.0;    // 1% of YScalePerDiv
                // The step has a floor of 0.01. For example, YScalePerDiv 10 gives 0.1 per tick,
                // while 0.5 gives 0.005, which is raised to 0.01, so 3 ticks add 0.03.
                if (stepSize < 0.01)
                {
                    stepSize = 0.01;
                }
            }
            else
            {
                dispLineVal.RpgTicksPerRevolution = RPG_LIN_RATE;
                stepSize = 0.1;  // hardcode .1 dB
            }
            return curVal + (numTicks * stepSize);
        }
    }
}
