// Stand-in for the host platform's data model: AnalogOutConflictDepInfo (Keysight.SA.Data), the rule
// that rates each analog output mode against the measurement's settings. The measurement's
// ActionEngine fills the support table in its Adjust.
using System.Collections.Generic;
using BriroDor.Types;
using BriroDor.Utils;

namespace Keysight.SA.Data
{
    public class AnalogOutConflictDepInfo : global::Common.DR.DependencyInfo
    {
        public class ActionEngine
        {
            public class SupportEntry
            {
                public MeasEnumSupportLevel SupportLevel { get; set; }
            }

            public ActionEngine(global::BriroDor.InstInterfaces.IDataDictionary data)
            {
                Data = data;
                foreach (AnalogOutMode mode in System.Enum.GetValues(typeof(AnalogOutMode))) MeasSupportTable[mode] = new SupportEntry();
            }

            protected global::BriroDor.InstInterfaces.IDataDictionary Data { get; }
            public Dictionary<AnalogOutMode, SupportEntry> MeasSupportTable { get; } = new Dictionary<AnalogOutMode, SupportEntry>();
            public virtual void Adjust() { }

            // The detectors that share the hardware the analog output needs: quasi-peak and the
            // averaging (EMI, CISPR and plain average) detectors.
            public static bool PossibleDetectorConflict(Detector detector)
            {
                string name = detector.ToString();
                foreach (string part in new[] { "Qpeak", "QuasiPeak", "Emi", "CispR", "Aver", "Avg" })
                    if (name.IndexOf(part, System.StringComparison.OrdinalIgnoreCase) >= 0) return true;
                return false;
            }
        }

        public AnalogOutConflictDepInfo(global::BriroDor.Application.MeasurementBase measurement, ActionEngine engine, System.Type[] additionalSuperiors)
            : base((System.Collections.IEnumerable)additionalSuperiors, null)
        {
            _dic = _data = measurement?.DataDictionary;
            Engine = engine;
        }

        public ActionEngine Engine { get; }
        public override void Adjust() { Engine?.Adjust(); }
    }
}
