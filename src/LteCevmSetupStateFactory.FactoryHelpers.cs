/*
 * Builds the parameter objects used by the LTE CEVM setup state. Each helper creates a parameter
 * or parameter array, sets its key, display name, default value and current value, and marks it
 * for setup save/recall. The overloads without an enabled flag call the ones that take one,
 * passing true. The generic CreateParam is the shared base for the boolean, int, double and string
 * helpers, and the double and relative-amplitude helpers add a range on top of it. The file also
 * holds a quantizer that forces a moving average length to an odd number.
 */
using System;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI; //for INumericQuantizaitonProvider
using BriroDor.Application;
using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements
{ 
	public partial class LteCevmSetupStateFactory : BriroDor.Application.StateFactoryBase
	{
        /// <summary>
        /// One accuracy object, built once and shared by every element of each relative-amplitude
        /// array created here.
        /// </summary>
        private static FixedAccuracy m_FixedAccuracy3 = AccuracyFactory.Fixed(3);

        #region factory helper methods

        /// <summary>
        /// The new() constraint lets this construct any concrete parameter type. Because
        /// defaultValue is typed as object, the caller must pass a value that suits that type.
        /// </summary>
        public static TParameter CreateParam<TParameter>(string key, string dispKey, object defaultValue)
            where TParameter : IParameter, new()
        {
            TParameter param = new TParameter();

            param.Key = key;
            param.DisplayName = dispKey;
            param.DefaultValue = defaultValue;
            // Value is set to the default so a fresh parameter reads its default before anything
            // changes it.
            param.Value = defaultValue;
            param.SaveRecallType = SaveRecallType.Setup;

            return param;
        }

        public static IEnumParameter<TEnum> CreateEnumParam<TEnum>(string key, string dispKey, TEnum defaultValue)
            where TEnum : struct, IComparable, IFormattable
        {
            // Delegates to the full overload with enabled set to true.
            return CreateEnumParam(key, dispKey, defaultValue, true);
        }

        public static IEnumParameter<TEnum> CreateEnumParam<TEnum>(string key, string dispKey, TEnum defaultValue, bool enabled)
            where TEnum : struct, IComparable, IFormattable
        {
            // This is built directly rather than through CreateParam, because EnumParameter<TEnum>
            // is constructed with an argument and the new() constraint only allows a parameterless
            // constructor.
            IEnumParameter<TEnum> param = new EnumParameter<TEnum>(true);
            param.Key = key;
            param.DisplayName = dispKey;
            param.DefaultValue = defaultValue;
            param.Value = defaultValue;
            // The default enable state and the current enable state both take the flag, so they
            // start out equal.
            param.DefaultEnableState = enabled;
            param.Enabled = enabled;
            param.SaveRecallType = SaveRecallType.Setup;
            return param;
        }

        public static IBooleanParameter CreateBooleanParam(string key, string dispKey, bool defaultValue)
        {
            return CreateBooleanParam(key, dispKey, defaultValue, true);
        }

        public static IBooleanParameter CreateBooleanParam(string key, string dispKey, bool defaultValue, bool enabled)
        {
            // Goes through CreateParam, so the bool is boxed into the object default.
            IBooleanParameter param = CreateParam<BooleanParameter>(key, dispKey, defaultValue);
            param.DefaultEnableState = enabled;
            param.Enabled = enabled;
            return param;
        }

        public static IIntParameter CreateIntParam(string key, string dispKey, int minValue, int maxValue, int defaultValue, int stepRpg = 1)
        {
            return CreateIntParam(key, dispKey, minValue, maxValue, defaultValue, true, stepRpg);
        }

        /// <summary>
        /// stepRpg defaults to 1. A value of zero or less skips the step setup and leaves the
        /// providers as the type sets them.
        /// </summary>
        public static IIntParameter CreateIntParam(string key, string dispKey, int minValue, int maxValue, int defaultValue, bool enabled, int stepRpg = 1)
        {
            IIntParameter param = CreateParam<IntParameter>(key, dispKey, defaultValue);

            param.MaxValue = maxValue;
            param.MinValue = minValue;

            param.DefaultEnableState = enabled;
            param.Enabled = enabled;
            // For example, stepRpg = 5 gives knob and step increments of 5 and 5 ticks per
            // revolution.
            if (stepRpg > 0)
            {
              param.RpgProvider = new ConstantStepProvider(stepRpg);
              param.StepProvider = new ConstantStepProvider(stepRpg);
              param.RpgTicksPerRevolution = stepRpg;
            }
            return param;
        }

        /// <summary>
        /// Only a range is added here. No enable state is set, so it stays as the type's own.
        /// </summary>
        public static TDoubleParameter CreateDoubleParam<TDoubleParameter>(string key, string dispKey, double minValue, double maxValue, double defaultValue)
            where TDoubleParameter : IDoubleParameter, new()
        {
            TDoubleParameter param = CreateParam<TDoubleParameter>(key, dispKey, defaultValue);


            // The minimum and maximum are not checked against each other or against the default.
            param.MaxValue = maxValue;
            param.MinValue = minValue;

            return param;
        }

        public static IRelativeAmplitudeParameter CreateRelativeAmplitudeParam(string key, string dispKey, double minValue, double maxValue, double defaultValue)
        {
            // This reuses the double path, since RelativeAmplitudeParameter meets the
            // IDoubleParameter constraint.
            IRelativeAmplitudeParameter param = CreateDoubleParam<RelativeAmplitudeParameter>(key, dispKey, minValue, maxValue, defaultValue);

            return param;
        }

        public static IListParameterArray CreateListParameterArray(string key, string dispKey, int size, IParameter elementParam, ListValue defaultList)
        {
            IListParameterArray param = new ListParameterArray();
            param.Key = key;
            // Size must be set before the loop, because the loop bound reads param.Size back.
            param.Size = size;
            param.SaveRecallType = SaveRecallType.Setup;

            for (int i = 0; i < param.Size; i++)
            {
                param[i].DisplayName = dispKey;

                param[i].ElementType = elementParam;

                // MaxLength is fixed to the default list's length, so each element starts out as
                // long as it may be.
                param[i].MaxLength = defaultList.Length;
                param[i].DefaultValue = defaultList;
                param[i].Value = defaultList;
            }
            return param;
        }

        public static IEnumParameterArray<TVal> CreateEnumParamArray<TVal>(string key, string dispKey, int size, TVal def)
            where TVal : struct, IComparable, IFormattable
        {
            // The array is created from the default, and DefaultValue is then also set on the
            // array itself.
            EnumParameterArray<TVal> param = EnumParameterArray<TVal>.EasyCreateEnumParameterArray(def);

            param.Key = key;
            param.Size = size;
            param.DefaultValue = def;
            param.SaveRecallType = SaveRecallType.Setup;

            // Only the display name is set per element. The default and save/recall type are set
            // once on the array.
            for (int i = 0; i < param.Size; i++)
            {
                param[i].DisplayName = dispKey;
            }

            return param;
        }

        public static IBooleanParameterArray CreateBoolParamArray(string key, string dispKey, int size, bool def)
        {
            IBooleanParameterArray param = new BooleanParameterArray();

            param.Key = key;
            param.Size = size;
            param.DefaultValue = def;
            param.SaveRecallType = SaveRecallType.Setup;

            for (int i = 0; i < param.Size; i++)
            {
                param[i].DisplayName = dispKey;
            }

            return param;
        }

        /// <summary>
        /// The range and default are set at array level, while accuracy is set on each element.
        /// </summary>
        public static IRelativeAmplitudeParameterArray CreateRelAmptdParamArray(string key, string dispKey, int size, double min, double max, double def)
        {
            IRelativeAmplitudeParameterArray param = new RelativeAmplitudeParameterArray();

            param.Key = key;
            param.Size = size;
            param.DefaultValue = def;
            param.MaximumValue = max;
            param.MinimumValue = min;
            param.SaveRecallType = SaveRecallType.Setup;

            for (int i = 0; i < param.Size; i++)
            {
                param[i].DisplayName = dispKey;
                param[i].Accuracy = m_FixedAccuracy3;
            }

            return param;
        }

        /// <summary>
        /// As in CreateIntParam, step setup happens only when stepRpg &gt; 0. Each element gets its
        /// own provider instances.
        /// </summary>
        public static IIntParameterArray CreateIntParamArray(string key, string dispKey, int size, int min, int max, int def, int stepRpg = 1)
        {
            IIntParameterArray param = new IntParameterArray();

            param.Key = key;
            param.Size = size;
            param.MinimumValue = min;
            param.MaximumValue = max;
            param.DefaultValue = def;
            param.SaveRecallType = SaveRecallType.Setup;

            for (int i = 0; i < param.Size; i++)
            {
                param[i].DisplayName = dispKey;
                if (stepRpg > 0)
                {
                    param[i].RpgProvider = new ConstantStepProvider(stepRpg);
                    param[i].StepProvider = new ConstantStepProvider(stepRpg);
                    param[i].RpgTicksPerRevolution = stepRpg;
                }
            }
            return param;
        }

        public static IStringParameter CreateStringParam(string key, string dispKey, string defaultValue)
        {
            // Strings go through CreateParam with no range or enable settings.
            IStringParameter param = CreateParam<StringParameter>(key, dispKey, defaultValue);
            return param;
        }

        #endregion
    }

    /// <summary>
    /// Numeric quantizer for moving average length:
    /// This moving avergae length must be an odd number
    /// so if user enters even number, convert the value to odd number
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    class EQMovingAveLengthEntryQuantizer : INumericQuantizationProvider
    {
        /// <summary>
        /// Construct default
        /// </summary>
        public EQMovingAveLengthEntryQuantizer()
        {
        }
        
        /// <inheritdoc />
        public double AdjustValue(double currentValue)
        {
            // Math.Round uses banker's rounding by default. For example, 4.5 rounds to 4, which is
            // even, so it becomes 3; 5.5 rounds to 6 and becomes 5; 7.2 rounds to 7 and is kept.
            int currentIntValue = (int)(Math.Round(currentValue));
            // Only even values change, and always downward by one, so 0 becomes -1 and -2 becomes
            // -3. Odd negatives give a remainder of -1 and are kept.
            if ((currentIntValue % 2) == 0) // The value is even
                currentIntValue--;

            return currentIntValue;
        }
    }
}
