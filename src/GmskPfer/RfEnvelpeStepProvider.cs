using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.GmskPfer
{
    /// <summary>
    /// Step provider for the edit X value in time, returns a value delta time
    /// x-axis scale division from current value
    /// </summary>
    [DesignerCategory("")]
    public class RfEnvelpeStepProvider : INumericStepProvider
    {
        IDoubleParameter m_xScaleDiv;

        public RfEnvelpeStepProvider(IDataDictionary data)
        {
            // The step tracks the live scale division of the RF Envelope view, read on every step
            // rather than copied here.
            m_xScaleDiv = (IDoubleParameter)data.SafeGet("XScaleDiv_RF Envelope");
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            // Moves by whole divisions; with 2 µs per division, curVal 10 µs and stepCount -3
            // gives 4 µs. No range clamp is applied.
            double val = curVal + (stepCount * m_xScaleDiv.Value);
            return val;
        }
    }
}
