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
    /// One amplitude correction: its points (frequency, dB), in the order given; BuildFromXY
    /// sorts them by frequency for lookup, and GetValue interpolates between them.
    /// </summary>
    public class AmpcorTable
    {
        private readonly List<double[]> _points = new List<double[]>();
        private double[][] _built = new double[0][];

        public bool On { get; set; } = true;

        public void Add(double frequency, double db) { _points.Add(new double[] { frequency, db }); }
        public void Clear() { _points.Clear(); _built = new double[0][]; }

        public void BuildFromXY()
        {
            _built = _points.ToArray();
            System.Array.Sort(_built, (a, b) => a[0].CompareTo(b[0]));
        }

        public double GetValue(double frequency)
        {
            double[][] p = _built;
            if (!On || p.Length == 0) return 0;
            if (frequency <= p[0][0]) return p[0][1];
            for (int i = 1; i < p.Length; i++)
                if (frequency <= p[i][0])
                    return p[i][0] == p[i - 1][0] ? p[i][1] : p[i - 1][1] + (p[i][1] - p[i - 1][1]) * (frequency - p[i - 1][0]) / (p[i][0] - p[i - 1][0]);
            return p[p.Length - 1][1];
        }
    }

    /// <summary>
    /// The amplitude corrections of an engine: the corrections of all its tables add up.
    /// </summary>
    public class EngineAmpcorHandler : IAmpcorHandler, IMPAdapterAmpcorHandler
    {
        private readonly List<AmpcorTable> _tables = new List<AmpcorTable>();

        public EngineAmpcorHandler(int length)
        {
            for (int i = 0; i < length; i++) _tables.Add(new AmpcorTable());
        }

        public AmpcorTable this[int index] { get { return _tables[index]; } set { _tables[index] = value; } }
        public int Length { get { return _tables.Count; } }
        public bool ApplyCorrections { get; set; }
        public double CenterFrequency { get; private set; }
        public double Span { get; private set; }

        public void SetCenterFreqAll(double centerFrequency) { CenterFrequency = centerFrequency; }
        public void SetSpanAll(double span) { Span = span; }

        public void SetTo(IAmpcorHandler target)
        {
            if (target == null || ReferenceEquals(target, this)) return;
            for (int i = 0; i < System.Math.Min(Length, target.Length); i++) target[i] = _tables[i];
            target.ApplyCorrections = ApplyCorrections;
            target.SetCenterFreqAll(CenterFrequency);
            target.SetSpanAll(Span);
        }

        public double GetCorrectionValue(double frequency)
        {
            if (!ApplyCorrections) return 0;
            double sum = 0;
            foreach (AmpcorTable t in _tables) sum += t.GetValue(frequency);
            return sum;
        }
    }
}
