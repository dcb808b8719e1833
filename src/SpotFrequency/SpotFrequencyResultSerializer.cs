/*
 * Wraps a spot frequency measurement for result serialization, adding five key-to-name pairs to
 * the inherited conversion table and, when results are added, fetching four numbered result sets
 * from the measurement.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpotFrequency
{
    public class SpotFrequencyResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// Set once by the constructor and read by AddResults to fetch data.
        /// </summary>
        private SpotFrequencyMeasurement m_meas;

        public SpotFrequencyResultSerializer(object measSyncObject, string[] keys, DataDictionary dic,
            string appName, string measName, SpotFrequencyMeasurement meas) :
            base(measSyncObject, keys, dic, appName, measName)
        {
            m_meas = meas;

            NameConversionTable.Add("Center Frequency", "Carrier Frequency");
            NameConversionTable.Add(NameStrings.VbwRbwRatio, "Vbw Rbw Ratio");
            NameConversionTable.Add(NameStrings.SpotOffset, "Spot Offset");
            NameConversionTable.Add(NameStrings.MeasType, "Meas Type");
            NameConversionTable.Add(NameStrings.RbwSpotOffsetRatio, "Rbw Spot Offset Ratio");
        }

        protected override void AddResults()
        {
            // Each index is fetched and added under the same number, one through four in order.
            AddMeasResult(1, m_meas.UpdateMeasReadFetchData(1));
            AddMeasResult(2, m_meas.UpdateMeasReadFetchData(2));
            AddMeasResult(3, m_meas.UpdateMeasReadFetchData(3));
            AddMeasResult(4, m_meas.UpdateMeasReadFetchData(4));
        }
    }
}
