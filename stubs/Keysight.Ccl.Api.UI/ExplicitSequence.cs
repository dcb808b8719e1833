// Stand-in for the host platform's command (SCPI) and UI layer: ExplicitSequence (Keysight.Ccl.Api.UI).
using System;
using System.Linq;

namespace Keysight.Ccl.Api.UI
{
    // An ascending list of the values a setting may take.
    public class ExplicitSequence<T> where T : IComparable<T>
    {
        public ExplicitSequence(T[] values) { Values = values.OrderBy(v => v).ToArray(); }
        public T[] Values { get; }

        internal int NearestIndex(Func<T, double> toDouble, double value)
        {
            int best = 0;
            for (int i = 1; i < Values.Length; i++)
                if (Math.Abs(toDouble(Values[i]) - value) < Math.Abs(toDouble(Values[best]) - value)) best = i;
            return best;
        }
    }
    public class ExplicitSequence : ExplicitSequence<double>
    {
        public ExplicitSequence(double[] values) : base(values) { }
    }
}
