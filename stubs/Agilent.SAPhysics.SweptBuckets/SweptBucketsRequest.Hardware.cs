// Stand-in for the host platform's swept acquisition hardware: SweptBucketsRequest (Agilent.SAPhysics.SweptBuckets)
// sweeps the simulated input across its span at its resolution bandwidth and hands out the buckets it measured.
namespace Agilent.SAPhysics.SweptBuckets
{
    public partial class SweptBucketsRequest
    {
        /// <summary>
        /// Process fills 1001 simulated spectrum buckets, then raises NewData, BaseComplete and
        /// Complete unless Abort ran meanwhile; DataRead copies what remains after offset.
        /// </summary>
        private const int Buckets = 1001;
        private double[] _data = new double[0];
        private volatile bool _aborted;

        public void Process() => Process(false);

        public void Process(bool asap)
        {
            _aborted = false;
            _data = BriroDor.MAC.SimulatedInput.SpectrumDbm(CenterFrequency, Span, ResolutionBW, Buckets);
            if (_aborted) return;
            NewData?.Invoke(this, System.EventArgs.Empty);
            BaseComplete?.Invoke(this, System.EventArgs.Empty);
            Complete?.Invoke(this, System.EventArgs.Empty);
        }

        public void Abort()
        {
            _aborted = true;
            AbortComplete?.Invoke(this, System.EventArgs.Empty);
        }

        public int DataReadLength() => _data.Length;

        public double[] DataRead(int channel, int offset, int length, System.Guid resourceHandle)
        {
            int n = System.Math.Max(0, System.Math.Min(length, _data.Length - offset));
            var result = new double[n];
            if (n > 0) System.Array.Copy(_data, offset, result, 0, n);
            return result;
        }

        public float[] DataReadFloat(int channel, int offset, int length, System.Guid resourceHandle)
        {
            return System.Array.ConvertAll(DataRead(channel, offset, length, resourceHandle), v => (float)v);
        }
    }
}
