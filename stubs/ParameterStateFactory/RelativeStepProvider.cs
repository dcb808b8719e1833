// Stand-in for the host platform's services: RelativeStepProvider (ParameterStateFactory), a step of a multiple of
// another parameter's value (or of the value stepped, when that parameter is not in the dictionary).
using Keysight.Ccl.Api.UI;

namespace ParameterStateFactory
{
    public class RelativeStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private readonly double _multiplier;
        private readonly string _relativeTo;
        private readonly global::BriroDor.InstInterfaces.IDataDictionary _data;

        public RelativeStepProvider(double multiplier, string relativeTo, global::BriroDor.InstInterfaces.IDataDictionary data)
        {
            _multiplier = multiplier; _relativeTo = relativeTo; _data = data;
        }
        public RelativeStepProvider() { }

        public double GetNextValue(double currentValue, int stepCount)
        {
            var relative = _relativeTo == null ? null : _data?.SafeGet(_relativeTo) as global::Keysight.SA.Data.IDoubleParameter;
            double basis = relative != null ? relative.Value : currentValue;
            return currentValue + basis * _multiplier * stepCount;
        }
    }
}
