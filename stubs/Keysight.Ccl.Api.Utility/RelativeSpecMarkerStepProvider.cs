// Stand-in for the host platform's command (SCPI) and UI layer: RelativeSpecMarkerStepProvider (Keysight.Ccl.Api.Utility).
using Keysight.Ccl.Api.UI;

namespace Keysight.Ccl.Api.Utility
{
    // Steps a marker by a fraction (multiplier) of another setting's value, e.g. of the span.
    public class RelativeSpecMarkerStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private readonly double _multiplier;
        private readonly string _relativeTo;
        private readonly global::BriroDor.InstInterfaces.IDataDictionary _data;

        public RelativeSpecMarkerStepProvider(double multiplier, string relativeTo, global::BriroDor.InstInterfaces.IDataDictionary data)
        {
            _multiplier = multiplier; _relativeTo = relativeTo; _data = data;
        }

        public double GetNextValue(double currentValue, int stepCount)
        {
            object reference = _relativeTo == null ? null : _data?[_relativeTo];
            double basis = reference is Keysight.SA.Data.IDoubleParameter p ? p.Value : currentValue;
            return currentValue + basis * _multiplier * stepCount;
        }
    }
}
