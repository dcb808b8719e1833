/*
 * Derives automatic x-axis scale values from a trace's point count alone; the sample values are
 * never read.
 */
using Keysight.SA.Data;

using Agilent.Common.MemoryManager;
namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class XScaleUtil
    {
        /// <summary>
        /// Spans index 0 to length - 1 across numOfDivs. A one-point trace yields 0, and a
        /// numOfDivs of 0 yields an infinite or NaN double rather than an exception.
        /// </summary>
        public static double GetXScaleDivValue(ArraySegmentEx<float> trace, double numOfDivs)
        {
            int traceLength = trace.Length;

            double left = 0;
            double right = traceLength - 1;

            return (right - left) / numOfDivs;
        }

        public static double GetXScaleRefValue(ArraySegmentEx<float> trace, IEnumParameter xScaleRefPos)
        {
            int traceLength = trace.Length;
            double xScaleRef = 0;

            if ((XRefPosition)xScaleRefPos.Value == XRefPosition.Left)
            {
                xScaleRef = 0;
            }
            else if ((XRefPosition)xScaleRefPos.Value == XRefPosition.Center)
            {
                // Center uses length / 2.0, so 101 points give 50.5. A position other than the
                // three checked leaves 0.
                xScaleRef = traceLength / 2.0;
            }
            else if ((XRefPosition)xScaleRefPos.Value == XRefPosition.Right)
            {
                xScaleRef = traceLength - 1;
            }
            return xScaleRef;
        }
    }
}
