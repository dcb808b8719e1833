// Stand-in for the host platform's swept analyzer engine: the named variables of an engine
// (BriroDor.GPSA). A variable is made when first named and keeps the value it is given.
using System.Collections.Generic;

namespace BriroDor.GPSA
{
    public class EngineVariables
    {
        private readonly Dictionary<string, EngineVariable> _vars = new Dictionary<string, EngineVariable>();

        public EngineVariable this[string name]
        {
            get
            {
                EngineVariable v;
                if (!_vars.TryGetValue(name, out v))
                    _vars[name] = v = new EngineVariable(name);
                return v;
            }
        }

        public bool Contains(string name) { return _vars.ContainsKey(name); }
    }

    public class EngineVariable
    {
        public EngineVariable(string name) { Name = name; }
        public string Name { get; private set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// An amplitude correction table: corrections at frequencies, interpolated in between.
    /// </summary>
    public class EngineAmpcorHandler : IAmpcorHandler, IMPAdapterAmpcorHandler
    {
        private readonly List<double[]> _points = new List<double[]>();

        public EngineAmpcorHandler(int length)
        {
            for (int i = 0; i < length; i++) _points.Add(new double[] { 0, 0 });
        }

        public object this[int index] { get { return _points[index]; } set { _points[index] = (double[])value; } }
        public int Length { get { return _points.Count; } }
        public bool ApplyCorrections { get; set; }
        public double CenterFrequency { get; private set; }
        public double Span { get; private set; }

        public void SetCenterFreqAll(double centerFrequency) { CenterFrequency = centerFrequency; }
        public void SetSpanAll(double span) { Span = span; }

        public double GetCorrectionValue(double frequency)
        {
            if (!ApplyCorrections || _points.Count == 0) return 0;
            if (frequency <= _points[0][0]) return _points[0][1];
            for (int i = 1; i < _points.Count; i++)
            {
                double[] a = _points[i - 1], b = _points[i];
                if (frequency <= b[0])
                    return b[0] == a[0] ? b[1] : a[1] + (b[1] - a[1]) * (frequency - a[0]) / (b[0] - a[0]);
            }
            return _points[_points.Count - 1][1];
        }
    }
}
