// Stand-in for the host platform's WLAN spectral flatness engine (BriroDor.MAC), a plain stand-in: its tables
// are the subcarrier segments of the 802.11 spectral flatness tests (per row: the highest subcarrier, and the
// pairs of first and last subcarriers of the inner segment A and the outer segment B); a run acquires the
// simulated input at its centre frequency across its IF bandwidth (the IQ samples) and fills the flatness of an
// ideal signal: every subcarrier at the mean level (0 dB), inside both segments' limits; then raises Completed.
namespace BriroDor.MAC
{
    public partial class SpectralFlatnessWlan
    {
        static SpectralFlatnessWlan()
        {
            // Rows: 20 MHz legacy, 20 MHz HT, 40 MHz, 80 MHz, 1 MHz S1G and 2 MHz S1G, 10 MHz (twice), 5 MHz,
            // 4 MHz and 8 MHz S1G, the TV white space rows (9), and the HE rows of 20, 40, 80 and 160 MHz.
            int[][] rows =
            {
                new[] { 26, 1, 16, 17, 26 }, new[] { 28, 1, 16, 17, 28 }, new[] { 58, 2, 42, 43, 58 }, new[] { 122, 2, 84, 85, 122 },
                new[] { 13, 1, 8, 9, 13 }, new[] { 28, 1, 16, 17, 28 }, new[] { 26, 1, 16, 17, 26 }, new[] { 26, 1, 16, 17, 26 },
                new[] { 26, 1, 16, 17, 26 }, new[] { 58, 2, 42, 43, 58 }, new[] { 122, 2, 84, 85, 122 },
                new[] { 58, 2, 42, 43, 58 }, new[] { 58, 2, 42, 43, 58 }, new[] { 58, 2, 42, 43, 58 }, new[] { 58, 2, 42, 43, 58 },
                new[] { 58, 2, 42, 43, 58 }, new[] { 58, 2, 42, 43, 58 }, new[] { 58, 2, 42, 43, 58 }, new[] { 58, 2, 42, 43, 58 },
                new[] { 58, 2, 42, 43, 58 },
                new[] { 122, 2, 84, 85, 122 }, new[] { 244, 3, 168, 169, 244 }, new[] { 500, 3, 344, 345, 500 }, new[] { 1012, 12, 696, 697, 1012 },
            };
            Max_Subcarr = new int[rows.Length];
            Segment1_subCarr = new int[rows.Length][];
            Segment2_subCarr = new int[rows.Length][];
            for (int i = 0; i < rows.Length; i++)
            {
                int[] r = rows[i];
                Max_Subcarr[i] = r[0];
                Segment1_subCarr[i] = new[] { -r[2], -r[1], r[1], r[2] };
                Segment2_subCarr[i] = new[] { -r[4], -r[3], r[3], r[4] };
            }
        }

        public double CenterFrequency { get; set; }

        public override void Execute()
        {
            double rate = 1.25 * (IFBW > 0 ? IFBW : 20e6);
            int points = (int)System.Math.Min(System.Math.Max(AcquisitionTime * rate, 1024), 100000);
            var iq = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            iq.CopyFrom(SimulatedIq.Samples(CenterFrequency, rate, points));
            IqRawDataVr = iq;
            // The flatness of an ideal signal, across the subcarriers of the 20 MHz HT row.
            var flatness = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            flatness.CopyFrom(new float[2 * Max_Subcarr[1] + 1]);
            SpectralFlatnessV = flatness;
            MaxValueInSegA = MinValueInSegA = MaxValueInSegB = MinValueInSegB = 0;
            MaxValueIndexSegA = MinValueIndexInSegA = MaxValueIndexSegB = MinValueIndexInSegB = 0;
            MaxDeltaToUpperInSegA = -LimitAUpper; MinDeltaToLowerInSegA = -LimitALower;
            MaxDeltaToUpperInSegB = -LimitBUpper; MinDeltaToLowerInSegB = -LimitBLower;
            PassFail = LimitAUpper >= 0 && LimitALower <= 0 && LimitBUpper >= 0 && LimitBLower <= 0;
            CaptureSuccess = true;
            OnCompleted();
        }
    }
}
