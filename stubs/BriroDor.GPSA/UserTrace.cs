// Stand-in for the host platform's services: UserTrace (BriroDor.GPSA), a trace the user sees:
// its result (sized like its source trace), how it is updated and shown, and its trace math.
using BriroDor.Utils;

namespace BriroDor.GPSA
{
    public class UserTrace
    {
        // Takes the points of a stored trace.
        public void Load(ISpectrum source)
        {
            if (source == null) return;
            if (Result.NumPoints != source.NumPoints) Result.Resize(source.NumPoints);
            System.Array.Copy(source.Y, Result.Y, source.NumPoints);
            Result.NumValidPoints = source.NumValidPoints;
        }
        // Takes the values of a recalled trace; the result keeps its axis.
        public void Load(double[] data)
        {
            if (data == null) return;
            if (Result.NumPoints != data.Length) Result.Resize(data.Length);
            System.Array.Copy(data, Result.Y, data.Length);
            Result.NumValidPoints = data.Length;
        }
        public bool IsResultValid() => Result.NumValidPoints > 0;
        public int StorageDepth { get; set; }
        public UserTrace(int number, ISpectrum source, bool update, TraceStorage storage, int storageTrace)
        {
            SourceTrace = source;
            Update = update;
            Result = source == null ? new Spectrum(0) : new Spectrum(source);
            // A trace kept in trace storage has its time plots there.
            if (storage != null) Output = new TimePlots(Result);
        }

        public ISpectrum SourceTrace { get; set; }
        public ISpectrum Result { get; }
        public TraceTypes Mode { get; set; }
        public bool Update { get; set; }
        public bool Display { get; set; }
        public object Transformer { get; set; }
        public TraceMathMode MathMode { get; set; }
        public double MathConst { get; set; }
        public ISpectrum MathOp1 { get; set; }
        public ISpectrum MathOp2 { get; set; }
        public ITimePlots Output { get; set; }

        /// <summary>
        /// Empties the result: no point is valid and every value is 0.
        /// </summary>
        public void Clear()
        {
            Result.NumValidPoints = 0;
            System.Array.Clear(Result.Y, 0, Result.Y.Length);
        }
    }
}
