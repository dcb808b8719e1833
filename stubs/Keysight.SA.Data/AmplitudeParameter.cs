// Stand-in for the host platform's data model: AmplitudeParameter (Keysight.SA.Data). The value is
// kept in its internal unit; GetValue gives it in another unit through the impedance.
using System;
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class AmplitudeParameter : DoubleParameter, IAmplitudeParameter
    {
        public IAmplitudeUnitParameter AmplitudeUnit { get; set; }
        public IImpedanceParameter Impedance { get; set; }
        public AntennaAmplitudeUnit InternalUnit { get; set; }
        public double Reference { get; set; }

        protected override DoubleDataElement CreateDataElement() { return new SAAmplitudeDataElement(); }
        protected override SANumericUIAdapter CreateUIAdapter(DoubleDataElement element) { return new SAQuantityUIAdapter(element); }
        public new SAAmplitudeDataElement DataElement { get { return DataElementCore as SAAmplitudeDataElement; } }
        public new SAQuantityUIAdapter FormattingUIAdapter { get { return (SAQuantityUIAdapter)base.FormattingUIAdapter; } }
        public SAQuantityUIAdapter ParsingUIAdapter { get { return _parsingUIAdapter ?? FormattingUIAdapter; } set { _parsingUIAdapter = value; } }
        private SAQuantityUIAdapter _parsingUIAdapter;

        public void SetEnabledUnits(AntennaAmplitudeUnit[] units)
        {
            if (AmplitudeUnit == null) return;
            foreach (EnumMemberInfo m in AmplitudeUnit.Members.Values)
                m.Enabled = Array.IndexOf(units, m.EnumValue) >= 0;
        }

        public double GetValue(AntennaAmplitudeUnit unit)
        {
            if (unit.Equals(InternalUnit)) return Value;
            double z = Impedance?.Value ?? 50.0;
            double watts = ToWatts(Value, InternalUnit.ToString(), z);
            return FromWatts(watts, unit.ToString(), z);
        }

        public void SetValue(AntennaAmplitudeUnit unit, double value)
        {
            if (unit.Equals(InternalUnit)) { Value = value; return; }
            double z = Impedance?.Value ?? 50.0;
            Value = FromWatts(ToWatts(value, unit.ToString(), z), InternalUnit.ToString(), z);
        }

        private static double ToWatts(double v, string unit, double z)
        {
            switch (unit)
            {
                case "W": return v;
                case "mW": return v / 1e3;
                case "V": return v * v / z;
                case "mV": return Math.Pow(v / 1e3, 2) / z;
                case "uV": return Math.Pow(v / 1e6, 2) / z;
                case "dBmV": return Math.Pow(Math.Pow(10, v / 20) / 1e3, 2) / z;
                case "dBuV": return Math.Pow(Math.Pow(10, v / 20) / 1e6, 2) / z;
                case "dBuA": return Math.Pow(Math.Pow(10, v / 20) / 1e6, 2) * z;
                case "A": return v * v * z;
                default: return Math.Pow(10, (v - 30) / 10);
            }
        }

        private static double FromWatts(double p, string unit, double z)
        {
            switch (unit)
            {
                case "W": return p;
                case "mW": return p * 1e3;
                case "V": return Math.Sqrt(p * z);
                case "mV": return Math.Sqrt(p * z) * 1e3;
                case "uV": return Math.Sqrt(p * z) * 1e6;
                case "dBmV": return 20 * Math.Log10(Math.Sqrt(p * z) * 1e3);
                case "dBuV": return 20 * Math.Log10(Math.Sqrt(p * z) * 1e6);
                case "dBuA": return 20 * Math.Log10(Math.Sqrt(p / z) * 1e6);
                case "A": return Math.Sqrt(p / z);
                default: return 10 * Math.Log10(p) + 30;
            }
        }
    }
}
