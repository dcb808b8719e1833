using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This class is to make that SampleRate match SampleInterval. And they change according to SweepTime (AcqLen)
    /// </summary>
    public class SampleRateDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// The sample interval from physics is the only superior, so the rate follows its changes.
        /// </summary>
        private static string[] s_sups = { "SampleIntervalfromPhysics" };
        //call physics to get actual  fft span value, based on sweep time(Capture length)
        protected IFrequencyParameter _sampleRate;
        protected ITimeParameter _sampleInterval;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public SampleRateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("SampleRate"), data, s_sups)
        {
            _sampleRate = _externalObj as IFrequencyParameter;
            _sampleInterval = data.SafeGet<ITimeParameter>("SampleIntervalfromPhysics");
            // Both the default and the current value are derived from the interval at
            // construction.
            _sampleRate.DefaultValue = CalculateSampleRate(_sampleRate.DefaultValue);
            _sampleRate.Value = _sampleRate.DefaultValue;
        }
        /// <summary>
        /// Update the value of SampleRate parameter
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            _sampleRate.Value = CalculateSampleRate(_sampleRate.Value);
            // Clearing Visited lets this object be adjusted again within the same dependency pass.
            Visited = false;
        }
        /// <summary>
        /// Calculate value of SampleRate according to SampleInterval
        /// </summary>
        /// <param name="currentSampleRate"> input SampleRate </param>
        /// <returns>double</returns>
        protected double CalculateSampleRate(double currentSampleRate)
        {
            const double epsilon = 0.0;
            // A zero, negative or NaN interval keeps the current rate rather than dividing by it.
            if (!(_sampleInterval.Value > epsilon))
            {
                return currentSampleRate;
            }
            // For example an interval of 0.5 microseconds gives a rate of 2 MHz.
            return (1 / _sampleInterval.Value);
        }
    }
}
