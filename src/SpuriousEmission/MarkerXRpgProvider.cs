namespace BriroDor.Measurements.SpuriousEmission
{
    using System.Diagnostics.CodeAnalysis;
    using BriroDor.InstInterfaces;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    /// <summary>
    ///     Marker X SCALE RPG Provider for Spurious measurement
    /// </summary>
    public class MarkerXRpgProvider : INumericStepProvider
    {
        private int m_index;
        private IDataDictionary m_data;
        private SpuriousEmissionMarkerDataHandler m_markerDataHandler;
        private IIntParameter m_points;
        /// <summary>
        ///     construct the marker RPG provider
        /// </summary>
        /// <param name="index"></param>
        /// <param name="markerDataHandler"></param>
        public MarkerXRpgProvider(int index, SpuriousEmissionMarkerDataHandler markerDataHandler, IDataDictionary data)
        {
            m_index = index;
            m_data = data;
            m_markerDataHandler = markerDataHandler; 
        }

        /// <summary>
        /// </summary>
        /// <param name="rawTicks"></param>
        public double GetNextValue( double curVal, int rawTicks )
        {
            // The points parameter is looked up the first time the knob is used, not in the
            // constructor, and is then cached for later calls.
            if (m_points == null)
            {
                var parray = m_data[SpuriousEmissionNameStrings.RangePointsArray] as IIntParameterArray;
                // If the range points array is missing, the marker stays where it is.
                if (parray == null)
                    return curVal;

                m_points = parray[m_index];
            }

            // A NaN marker position is returned unchanged instead of spreading through the
            // arithmetic.
            if (double.IsNaN(curVal))
                return curVal;

            double delta = 0.0;

            // calculate delta frequency based ob range span and sweep pts
            double dwnFreq = m_markerDataHandler.GetStartFrequency(m_index);
            double upFreq = m_markerDataHandler.GetStopFrequency(m_index);
            // Each tick moves the marker one trace point in this range. A zero span gives zero
            // delta and also avoids dividing into nothing. With a 1 MHz span and 101 points, a
            // tick is 10 kHz.
            if (dwnFreq != upFreq)
                delta = (upFreq - dwnFreq) / (m_points.Value - 1);

            return curVal + rawTicks * delta;
        }
    }
}
