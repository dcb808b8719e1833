// Stand-in for the host platform's command (SCPI) and UI layer: DVBAmpcorHandler (Keysight.Ccl.Api.UI).
using System.Collections.Generic;

namespace Keysight.Ccl.Api.UI
{
    // The amplitude corrections of a digital video measurement: one correction table per index, each with its state and span.
    public class DVBAmpcorHandler
    {
        public class Correction
        {
            public bool On { get; set; }
            public int NumPoints { get; set; }
            public double CenterFreq { get; set; }
            public double Span { get; set; }
            public bool LogFreq { get; set; }
            public BriroDor.GPSA.XYList XY { get; set; }
        }

        private readonly Dictionary<int, Correction> _corrections = new Dictionary<int, Correction>();
        public bool ApplyCorrections { get; set; }

        public Correction this[int index]
        {
            get
            {
                if (!_corrections.TryGetValue(index, out var correction)) _corrections[index] = correction = new Correction();
                return correction;
            }
        }
    }
}
