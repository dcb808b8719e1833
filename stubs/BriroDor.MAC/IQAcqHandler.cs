// Stand-in for the host platform's IQ acquisition engine: IQAcqHandler (BriroDor.MAC). Run through a sync
// engine, it captures the simulated input at baseband (the carrier at the centre frequency plus the noise
// of the IF bandwidth) with the settings found in its variables, and stores the samples in its variables.
namespace BriroDor.MAC
{
    public class IQAcqHandler : BriroDor.MAC.MacEngineBase
    {
        private readonly System.Random _noise = new System.Random();


        public bool Execute()
        {
            int points = Setting("AcquisitionPoints", 0);
            double ifbw = Setting("IFBW", 0.0);
            double interval = Setting("SampleTime", 0.0);
            if (interval <= 0) interval = ifbw > 0 ? 1.0 / (1.25 * ifbw) : 1e-6;
            if (points <= 0)
            {
                double time = Setting("AcquisitionTime", 0.0);
                points = time > 0 ? (int)System.Math.Ceiling(time / interval) : 1024;
            }
            if (ifbw <= 0) ifbw = 0.8 / interval;
            // Volts into 50 ohms: P(W) = (I^2 + Q^2) / 50.
            double carrier = System.Math.Sqrt(System.Math.Pow(10, SimulatedInput.CarrierDbm / 10) * 1e-3 * 50);
            double sigma = System.Math.Sqrt(System.Math.Pow(10, SimulatedInput.NoiseDbm(ifbw) / 10) * 1e-3 * 50 / 2);
            var data = new float[2 * points];
            for (int i = 0; i < points; i++)
            {
                data[2 * i] = (float)(carrier + sigma * Gaussian());
                data[2 * i + 1] = (float)(sigma * Gaussian());
            }
            Variables.Add("DataFloat", data);
            Variables.Add("ActualAcquisitionPoints", points);
            Variables.Add("SampleInterval", interval);
            // The simulated input neither overloads the ADC nor raises other errors or warnings.
            Variables.Add("ErrorsAndWarnings", new System.Collections.Hashtable());
            return true;
        }

        private double Gaussian()
        {
            double u1 = 1.0 - _noise.NextDouble(), u2 = _noise.NextDouble();
            return System.Math.Sqrt(-2.0 * System.Math.Log(u1)) * System.Math.Cos(2 * System.Math.PI * u2);
        }

        private T Setting<T>(string name, T fallback)
        {
            if (!Variables.Contains(name)) return fallback;
            object value = Variables[name].Value;
            try { return value == null ? fallback : (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture); }
            catch (System.Exception) { return fallback; }
        }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DataFloatEx2 { get; set; }
        public IQAcqHandler(object hostName) { }
        public IQAcqHandler() { }
    }
}
