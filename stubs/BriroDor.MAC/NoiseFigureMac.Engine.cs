// Stand-in for the host platform's noise figure engine (BriroDor.MAC): each Execute is a Y-factor measurement
// at the centre frequency in the resolution bandwidth with the noise source straight at the input (no device
// under test): the cold power is the simulated input's noise floor at the cold temperature (plus the carrier
// where it falls in the band), the hot power adds the noise source's excess noise (its ENR). It fills the result
// row: cold temperature, the corrected (the analyzer's own noise taken out) and uncorrected noise figure, noise
// factor, gain, Y factor, effective temperature and hot and cold powers (dBm).
namespace BriroDor.MAC
{
    public partial class NoiseFigureMac
    {
        private const double T0 = 290.0;

        public override void Execute()
        {
            double rbw = ResolutionBW > 0 ? ResolutionBW : 4e6;
            double tCold = MeasTcold > 0 ? MeasTcold : T0;
            double analyzerTe = T0 * (System.Math.Pow(10, SimulatedInput.NoiseFigureDb / 10) - 1);
            // The noise floor's power in the band at T0, and the same per kelvin.
            double floorMw = System.Math.Pow(10, SimulatedInput.NoiseDbm(rbw) / 10), perKelvin = floorMw / (T0 + analyzerTe);
            double carrierMw = System.Math.Abs(SimulatedInput.CarrierHz - CenterFrequency) <= rbw / 2 ? System.Math.Pow(10, SimulatedInput.CarrierDbm / 10) : 0;
            double tHot = T0 * (System.Math.Pow(10, MeasENRValue / 10.0) + 1);
            double coldMw = perKelvin * (tCold + analyzerTe) + carrierMw, hotMw = perKelvin * (tHot + analyzerTe) + carrierMw;
            double y = hotMw / coldMw;
            double te = (tHot - y * tCold) / (y - 1), correctedTe = te - analyzerTe;
            var row = new double[15];
            row[0] = tCold;
            Fill(row, 1, 1 + correctedTe / T0, 1, y, correctedTe, hotMw, coldMw);
            Fill(row, 8, 1 + te / T0, 1, y, te, hotMw, coldMw);
            ResultArray = row;
            NoisePower = 10 * System.Math.Log10(coldMw);
            ResultsValid = true;
            OnCompleted();
        }

        // Noise figure, noise factor, gain, Y factor, effective temperature, hot and cold powers from the given slot.
        private static void Fill(double[] row, int at, double factor, double gain, double y, double te, double hotMw, double coldMw)
        {
            double[] values = { 10 * System.Math.Log10(factor), factor, 10 * System.Math.Log10(gain), 10 * System.Math.Log10(y), te, 10 * System.Math.Log10(hotMw), 10 * System.Math.Log10(coldMw) };
            System.Array.Copy(values, 0, row, at, values.Length);
        }
    }
}
