// Stand-in for the host platform's data model: INumericParameter (Keysight.SA.Data).
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public interface INumericParameter : IParameter
    {
        double MinValue { get; set; }
        double MaxValue { get; set; }
        string FormattedValueSuffix { get; set; }
        IStepProvider StepProvider { get; set; }
        IStepProvider RpgProvider { get; set; }
        INumericQuantizationProvider EntryQuantizer { get; set; }
        int RpgTicksPerRevolution { get; set; }
        void Step(int count);
        void RpgStep(int count);
        void StepUp();
        new double Value { get; set; }
    }

    public interface INumericParameter<T> : INumericParameter, IParameter<T>
    {
        new T MinValue { get; set; }
        new T MaxValue { get; set; }
        INumericParameter DynamicMin { get; set; }
        INumericParameter DynamicMax { get; set; }
        bool SetIfDifferent(T value);
        void SetMinMax(T min, T max);
        void SafeSetMinMaxValue(T min, T max);
        bool IsValid(T value);
        event System.EventHandler MinValueChanged;
        event System.EventHandler MaxValueChanged;
        new T Value { get; set; }
    }
}
