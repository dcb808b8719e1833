// Stand-in for the host platform's services: XYList (BriroDor.GPSA), a list of x/y points
// (a limit line or a correction table) with the value that holds where it has no point.
using System.Collections.Generic;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    public class XYList
    {
        private readonly List<double> _x = new List<double>();
        private readonly List<double> _y = new List<double>();

        public XYList(double defaultValue)
        {
            DefaultValue = defaultValue;
        }

        public double DefaultValue { get; set; }

        public XYPair this[int index] => new XYPair(_x[index], _y[index]) { X = _x[index], Y = _y[index] };

        public int Length => _x.Count;

        public double LastX => _x.Count == 0 ? 0.0 : _x[_x.Count - 1];

        public void Add(XYPair point)
        {
            _x.Add(point.X);
            _y.Add(point.Y);
        }

        public void Copy(XYList other)
        {
            _x.Clear();
            _y.Clear();
            _x.AddRange(other._x);
            _y.AddRange(other._y);
            DefaultValue = other.DefaultValue;
        }

        public void toArray(out double[] x, out double[] y)
        {
            x = _x.ToArray();
            y = _y.ToArray();
        }

        /// <summary>
        /// Replaces the points with the trace's points.
        /// </summary>
        public void Build(IXYData data, bool upper)
        {
            _x.Clear();
            _y.Clear();
            if (data == null)
            {
                return;
            }
            double[] x = data.X;
            double[] y = data.Y;
            for (int i = 0; i < data.NumPoints && i < x.Length && i < y.Length; i++)
            {
                _x.Add(x[i]);
                _y.Add(y[i]);
            }
        }

        /// <summary>
        /// Replaces the points with the trace's points, keeping one point in every step: the
        /// highest for an upper line, the lowest for a lower one.
        /// </summary>
        public void Build(IXYData data, bool upper, int step, double refLevel)
        {
            Build(data, upper);
            if (step <= 1 || _x.Count == 0)
            {
                return;
            }
            var x = new List<double>();
            var y = new List<double>();
            for (int start = 0; start < _x.Count; start += step)
            {
                int best = start;
                for (int i = start + 1; i < start + step && i < _x.Count; i++)
                {
                    if (upper ? _y[i] > _y[best] : _y[i] < _y[best])
                    {
                        best = i;
                    }
                }
                x.Add(_x[best]);
                y.Add(_y[best]);
            }
            _x.Clear();
            _y.Clear();
            _x.AddRange(x);
            _y.AddRange(y);
        }
    }
}
