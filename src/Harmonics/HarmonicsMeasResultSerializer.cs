using Keysight.SA.Data;

using BriroDor.Application;
using Agilent.SAPhysics;
using Agilent.Physics;


namespace BriroDor.Measurements.Harmonics
{
    /// <summary>
    /// Packs the Harmonics results from the data dictionary into one double array for remote
    /// output.
    /// </summary>
    public class HarmonicsMeasResultSerializer : MeasResultSerializerBase
    {
        /// Constructor initializes Harmonics measurement result serializer
        public HarmonicsMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        { }

        /// This function must be defined in all derived classes provides results using
        /// the AddMeasResult function that is defined in the base class.
        protected override void AddResults() 
        {
            /// assembling the binding data (values) into a double array
            /// The Harmonics Measurement has 2 or more harmonics, here we extract all into an
            /// array.

            HarmonicsResults hr = _dataDictionary.SafeGet<HarmonicsResults>("Metrics");
            // Order of the array: index 0 is THD in percent, index 1 is THD in dBc, and indices 2
            // to 11 are the amplitudes of tones 0 to 9. Tone has to hold at least 10 entries, or
            // building this array throws.
            double[] results = new double[] {
                hr.ThdPercent,
                hr.ThdDbc,
                hr.Tone[0].Amplitude,
                hr.Tone[1].Amplitude,
                hr.Tone[2].Amplitude,
                hr.Tone[3].Amplitude,
                hr.Tone[4].Amplitude,
                hr.Tone[5].Amplitude,
                hr.Tone[6].Amplitude,
                hr.Tone[7].Amplitude,
                hr.Tone[8].Amplitude,		
                hr.Tone[9].Amplitude};

            // The whole array goes out as one result with id 1. Readers rely on the element order
            // shown above.
            AddMeasResult(1, results);
        }
    }
}
