/*
 * Keeps pulse limit pairs in order and wraps single entries of per-result parameter arrays as
 * dependency objects. PulseDepInfo looks up its own parameter by key and hands it, with its
 * superior keys, to DataObjDepInfo. The upper and lower subclasses each name the opposite bound as
 * their superior, and in Adjust they clamp their own double value against it. ScalingDepInfoBase
 * instead takes one element of a parameter array by result index and names the dependency by
 * adding that index to the key, so each result gets its own entry.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Pulse
{
    public abstract class PulseDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The key names both the watched parameter and the dependency, and the superior keys pass
        /// through unchanged.
        /// </summary>
        public PulseDepInfo(IDataDictionary data, string key, params string[] superiors)
            : base(data.SafeGet<IParameter>(key), data, superiors, key) 
        {
        }

        protected IParameter GetParameter(string key)
        {
            return _data.SafeGet<IParameter>(key);
        }
    }

    public class UpperValueDepInfo : PulseDepInfo
    {
        private IDoubleParameter _lowerParameter;

        /// <summary>
        /// The lower key is passed as the single superior, so this dependency is tied to the lower
        /// bound.
        /// </summary>
        public UpperValueDepInfo(IDataDictionary data, string upperKey, string lowerKey)
            : base(data, upperKey, lowerKey)
        {
            _lowerParameter = data.SafeGet<IDoubleParameter>(lowerKey);
        }

        /// <summary>
        /// Raises the upper value to the lower one when it falls below, e.g. upper 3 and lower 5
        /// give upper 5; an upper value at or above the lower stays as it is.
        /// </summary>
        public override void Adjust()
        {
            IDoubleParameter upperValue = (IDoubleParameter)_externalObj;

            if (upperValue.Value < _lowerParameter.Value)
            {
                upperValue.Value = _lowerParameter.Value;
            }
        }
    }

    public class LowerValueDepInfo : PulseDepInfo
    {
        private IDoubleParameter _upperParameter;

        /// <summary>
        /// Arguments are swapped compared with UpperValueDepInfo: this registers under lowerKey and
        /// uses upperKey as the superior.
        /// </summary>
        public LowerValueDepInfo(IDataDictionary data, string upperKey, string lowerKey)
            : base(data, lowerKey, upperKey)
        {
            _upperParameter = data.SafeGet<IDoubleParameter>(upperKey);
        }

        /// <summary>
        /// Lowers the lower value to the upper one when it exceeds it, e.g. lower 7 and upper 5
        /// give lower 5.
        /// </summary>
        public override void Adjust()
        {
            IDoubleParameter lowerValue = (IDoubleParameter)_externalObj;

            if (lowerValue.Value > _upperParameter.Value)
            {
                lowerValue.Value = _upperParameter.Value;
            }
        }
    }

    abstract class ScalingDepInfoBase : DataObjDepInfo
    {
        protected int ResultIndex { get; private set; }

        /// <summary>
        /// GetParameter and GetName are static because they run inside the base constructor call,
        /// before ResultIndex is set.
        /// </summary>
        public ScalingDepInfoBase(IDataDictionary data, int resultIndex, string key, string[] superiors)
            : base(GetParameter(data, resultIndex, key), data, superiors, GetName(resultIndex, key))
        {
            ResultIndex = resultIndex;
        }

        private static IParameter GetParameter(IDataDictionary data, int resultIndex, string key)
        {
            return data.SafeGet<IParameterArray>(key)[resultIndex];
        }

        private static string GetName(int resultIndex, string key)
        {
            // For example, key "WindowResultSelection" and index 2 give "WindowResultSelection2".
            return key + resultIndex.ToString();
        }

        protected object GetValue(string key)
        {
            return _data.SafeGet<IParameterArray>(key)[ResultIndex].Value;
        }

        /// <summary>
        /// Reads the slot at the scatter index rather than ResultIndex; a negative scatter index
        /// falls back to PulseNumber without touching the array.
        /// </summary>
        protected TableMetric GetScatterMetric(ResultData result, string key)
        {
            int scatterIndex = PulseMeasurement.GetScatterIndex(result);
            if (scatterIndex >= 0)
            {
                return (TableMetric)_data.SafeGet<IParameterArray>(key)[scatterIndex].Value;
            }
            else
            {
                return TableMetric.PulseNumber;
            }
        }
    }

    class WindowResultSelectionDepInfo : ScalingDepInfoBase
    {
        /// <summary>
        /// Passes null superiors.
        /// </summary>
        public WindowResultSelectionDepInfo(IDataDictionary data, int resultIndex)
            : base(data, resultIndex, "WindowResultSelection", null)
        { }
    }
}
