/*
 * Moves the display line value by exactly one step per call, in the direction given by the sign of
 * stepCount. The step is one YScalePerDiv in log Y scale and 1 in linear scale.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class DisplayLineStepProvider : INumericStepProvider
    {
        IDataDictionary m_data;

        public DisplayLineStepProvider(IDataDictionary state)
        {
            m_data = state;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            // Only the sign of stepCount is used, so a count of 5 moves one step, the same as 1. A
            // count of 0 moves up.
            if (stepCount < 0)
            {
                return curVal - StepSize();
            }
            else
            {
                return curVal + StepSize();
            }
        }

        private double StepSize()
        {
            // This reads the entry with a direct cast rather than SafeGet, so an entry of any
            // other type throws InvalidCastException.
            ScaleTypeEnumParam scaleTypeParam = (ScaleTypeEnumParam) m_data["Y Scale Type"]; 
            if (scaleTypeParam.Value == ScaleType.Log)
            {
                return (double)m_data.SafeGet<IDataObject>("YScalePerDiv").Value;
            }
            else
            {
                return 1D;
            }
        }
    }
}
