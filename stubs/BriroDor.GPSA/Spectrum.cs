// Stand-in for the host platform's services: Spectrum (BriroDor.GPSA), a trace of NumPoints
// points spread evenly over the span around the center frequency (over the sweep time in zero
// span). X follows the axis settings; Y holds the values it is given.
namespace BriroDor.GPSA
{
    public class Spectrum : global::Keysight.SA.Data.SpectrumCollection, ISpectrum
    {
        private double[] _y;

        public Spectrum(int numPoints)
        {
            _y = new double[numPoints];
            NumValidPoints = numPoints;
        }

        public Spectrum(IXYData source) : this(source == null ? 0 : source.NumPoints)
        {
            ISpectrum spectrum = source as ISpectrum;
            if (spectrum != null)
            {
                Copy(spectrum, 0, spectrum.NumPoints, true);
            }
            else if (source != null)
            {
                System.Array.Copy(source.Y, _y, System.Math.Min(_y.Length, source.Y.Length));
            }
        }

        public bool AlwaysReallocOnResize { get; set; }
        public double CenterFreq { get; set; }
        public double Span { get; set; }
        public double SweepTime { get; set; }
        public double Rbw { get; set; }
        public bool ForceTimeDomain { get; set; }
        public int NumValidPoints { get; set; }
        public SpectrumMetaData MetaData { get; set; }

        // Setting the point count resizes the trace, keeping the points it already holds.
        public int NumPoints { get => _y.Length; set { if (value != _y.Length) System.Array.Resize(ref _y, value); } }
        // Setting one edge keeps the other where it is.
        public double StartFreq
        {
            get => CenterFreq - Span / 2.0;
            set { double stop = StopFreq; CenterFreq = (value + stop) / 2.0; Span = stop - value; }
        }
        public double StopFreq
        {
            get => CenterFreq + Span / 2.0;
            set { double start = StartFreq; CenterFreq = (start + value) / 2.0; Span = value - start; }
        }
        public bool FreqLogType { get; set; }
        public double Vbw { get; set; }
        public BriroDor.Types.AverageType AverageType { get; set; }

        public void SetCFSpan(double centerFreq, double span)
        {
            CenterFreq = centerFreq;
            Span = span;
        }
        public bool IsFreqDomain => !ForceTimeDomain && Span > 0.0;
        public double XStart => IsFreqDomain ? StartFreq : 0.0;
        public double XStop => XStart + XRange;
        public int MaxStorageWidth { get; set; }

        public double MinY()
        {
            double min = double.PositiveInfinity;
            for (int i = 0; i < _y.Length; i++) if (_y[i] < min) min = _y[i];
            return min;
        }

        // The first bucket whose value reaches val, or -1.
        public int FindIFromVal(double val)
        {
            for (int i = 0; i < _y.Length; i++) if (_y[i] >= val) return i;
            return -1;
        }
        public double XRange => IsFreqDomain ? Span : SweepTime;
        public double BucketSize => NumPoints > 1 ? XRange / (NumPoints - 1) : 0.0;
        public double[] Y { get => _y; set => _y = value ?? new double[0]; }

        public double[] X
        {
            get
            {
                var x = new double[NumPoints];
                for (int i = 0; i < x.Length; i++)
                {
                    x[i] = XStart + i * BucketSize;
                }
                return x;
            }
        }

        public double FindX(double bucket) => XStart + bucket * BucketSize;

        public double FindBucket(double x) => BucketSize == 0.0 ? 0.0 : (x - XStart) / BucketSize;

        public void Resize(int numPoints)
        {
            if (numPoints == _y.Length && !AlwaysReallocOnResize)
            {
                return;
            }
            var y = new double[numPoints];
            System.Array.Copy(_y, y, System.Math.Min(numPoints, _y.Length));
            _y = y;
            NumValidPoints = System.Math.Min(NumValidPoints, numPoints);
        }

        // Copies the points first to last (inclusive) and the source's axis.
        public void Copy(ISpectrum source, int first, int last) => Copy(source, first, last - first + 1, true);

        public void Copy(ISpectrum source, int first, int count, bool copyAxis)
        {
            if (copyAxis)
            {
                CenterFreq = source.CenterFreq;
                Span = source.Span;
                SweepTime = source.SweepTime;
                Rbw = source.Rbw;
                MetaData = source.MetaData;
                ForceTimeDomain = !source.IsFreqDomain;
            }
            if (_y.Length < first + count)
            {
                Resize(first + count);
            }
            System.Array.Copy(source.Y, first, _y, first, count);
            NumValidPoints = System.Math.Max(NumValidPoints, first + count);
        }
    }
}
