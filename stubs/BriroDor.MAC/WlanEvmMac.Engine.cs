// Stand-in for the host platform's WLAN modulation analysis engine (BriroDor.MAC), a plain stand-in: a run
// acquires the simulated input at its centre frequency across its IF bandwidth (the IQ samples) and fills the
// outputs of an ideal signal: the scalar table holds the noise of the band as the EVM, the carrier's offset as
// the frequency error, the band's power as the burst power and no impairment; its traces and bit vectors are
// empty (no symbols were demodulated). Then it raises Completed.
namespace BriroDor.MAC
{
    public partial class WlanEvmMac
    {
        private const int ScalarResults = 40;

        public override void Execute()
        {
            double band = IFBW > 0 ? IFBW : 20e6, rate = 1.25 * band;
            int points = (int)System.Math.Min(System.Math.Max(AcquisitionTime * rate, 1024), 1000000);
            var iq = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            iq.CopyFrom(SimulatedIq.Samples(CenterFrequency, rate, points));
            IqRawDataVr = iq;
            // Every other trace and bit vector: empty.
            foreach (var property in GetType().GetProperties())
                if (property.CanWrite && property.GetValue(this) == null)
                {
                    if (property.PropertyType == typeof(Agilent.Common.MemoryManager.ArraySegmentEx<float>)) property.SetValue(this, new Agilent.Common.MemoryManager.ArraySegmentEx<float>());
                    else if (property.PropertyType == typeof(float[])) property.SetValue(this, new float[0]);
                }
            double residual = SimulatedIq.NoiseToSignal(CenterFrequency, band);
            double power = SimulatedIq.BandDbm(CenterFrequency, band);
            var table = new double[ScalarResults];
            table[ModRmsEvm] = table[ModPeakEvm] = table[ModDataEvm] = table[ModPilotEvm] = 10 * System.Math.Log10(residual);
            table[ModRmsEvmByPercent] = table[ModPeakEvmByPercent] = table[ModDataEvmByPercent] = table[ModPilotEvmByPercent] = 100 * System.Math.Sqrt(residual);
            table[ModFreqError] = SimulatedIq.OffsetHz(CenterFrequency, band);
            table[ModIqOffset] = table[CarrierSuppression] = 10 * System.Math.Log10(residual);
            table[ModAvgBurstPower] = table[ModPeakBurstPower] = power;
            ModScalerReslutsTable = table;
            ModScalerReslutsTableSegm2 = (double[])table.Clone();
            Actual_SampleInterval = 1 / rate;
            AcquisitionPoints = points;
            CaptureSuccess = true;
            OnCompleted();
        }
    }
}
