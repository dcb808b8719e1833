namespace BriroDor.Measurements.SpuriousEmission
{
    using System.Diagnostics.CodeAnalysis;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    /// <summary>
    ///     Marker X SCALE STEP Provider for Spurious measurement
    /// </summary>
    public class MarkerXStepProvider : INumericStepProvider
    {
        private int m_index;
        private SpuriousEmissionMarkerDataHandler m_markerDataHandler;
        /// <summary>
        ///     construct the marker Step provider
        /// </summary>
        /// <param name="index"></param>
        /// <param name="markerDataHandler"></param>
        public MarkerXStepProvider(int index, SpuriousEmissionMarkerDataHandler markerDataHandler)
        {
            m_index = index;
            m_markerDataHandler = markerDataHandler;

        }

        /// <summary>
        /// </summary>
        /// <param name="curVal"></param>
        /// <param name="stepCount"></param>
        /// <returns></returns>
        public double GetNextValue( double curVal, int stepCount )
        {
            // A NaN marker position is returned unchanged.
            if (double.IsNaN(curVal))
                return curVal;

            double delta = 0.0;

            // calculate delta frequency based ob range span and sweep pts
            double dwnFreq = m_markerDataHandler.GetStartFrequency(m_index);
            double upFreq = m_markerDataHandler.GetStopFrequency(m_index);
            // Each step key press moves the marker one tenth of the range span, whatever the
            // count. A zero span leaves it in place.
            if (dwnFreq != upFreq)
                delta = (upFreq - dwnFreq) / 10;

            // Start or stop frequencies that are NaN make the delta NaN, so the marker is left
            // unchanged.
            if (double.IsNaN(delta))
                return curVal;

            // Only the sign of stepCount is used; one press moves exactly one delta.
            if (stepCount < 0)
                return curVal - delta;
            return curVal + delta;
        }
    }
}
