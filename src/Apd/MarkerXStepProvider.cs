/*
 * Steps a marker X value up or down by one X scale per division, reading that scale on every call
 * so it always matches the current setting.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Apd
{
    public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        IRelativeAmplitudeParameter m_xScalePerDiv;

        public MarkerXStepProvider(IDataDictionary data)
        {
            m_xScalePerDiv = data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.XScalePerDiv);
        }

        /// <summary>
        /// Only the sign of stepCount is used. For example, with curVal -30 and a scale of 10,
        /// stepCount 3 gives -20, while 0 or -1 gives -40.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            double xScalePerDiv = m_xScalePerDiv.Value;
            if (stepCount > 0)
            {
                return curVal + xScalePerDiv;
            }
            else
            {
                return curVal - xScalePerDiv;
            }
        }
    }
}
