using System;

using BriroDor.Types;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// A collection of static methods to aid using Parameter objects.
    /// </summary>
    public abstract class ParameterUtility
    {
        /// <summary>
        /// Sets the min and max to the supplied values.
        /// </summary>
        /// <param name="parm">The parm.</param>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        /// <remarks>
        /// This method is required to get around a bug.  The order in which the numeric
        /// values must follow: MaxValue >= Value >= MinValue.  By checking and adjusting the min and max values
        /// as needed, we make sure that the actual "Value" won't change.
        /// </remarks>
        public static void SetMinMax(IDoubleParameter parm, double min, double max)
        {
            // The cast can yield null if parm is not also an INumericParameter<double>, in which
            // case the next line throws.
            INumericParameter<double> tempParm = parm as INumericParameter<double>;

            // When the new min lies above the current max, setting min first would break MaxValue
            // >= MinValue, so the max is widened first. Example: range 0..10, new range 20..30,
            // max goes to double.MaxValue, then min 20, then max 30.
            if (min > tempParm.MaxValue)
            {
                tempParm.MaxValue = double.MaxValue;
            }

            // Min is set before max so a new range below the old one, such as 0..10 to -5..-1,
            // keeps min <= max at every step.
            tempParm.MinValue = min;
            tempParm.MaxValue = max;
        }

        /// <summary>
        /// Sets the min and max to the supplied values.
        /// </summary>
        /// <param name="parm">The parm.</param>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        /// <remarks>
        /// This method is required to get around a bug.  The order in which the numeric
        /// values must follow: MaxValue >= Value >= MinValue.  By checking and adjusting the min and max values
        /// as needed, we make sure that the actual "Value" won't change.
        /// </remarks>
        public static void SetMinMax(IIntParameter parm, int min, int max)
        {
            // Same ordering rules as the double overload, using int.MaxValue as the temporary
            // upper bound.
            INumericParameter<int> tempParm = parm as INumericParameter<int>;

            if (min > tempParm.MaxValue)
            {
                tempParm.MaxValue = int.MaxValue;
            }

            tempParm.MinValue = min;
            tempParm.MaxValue = max;
        }

        /// <summary>
        /// Makes sure the current value equals the new value, only sets it if different.
        /// </summary>
        /// <param name="parm">The parm.</param>
        /// <param name="newValue">The new value.</param>
        /// <remarks>
        /// This is used to make sure that we don't set a value of a paramter if it's the same thing
        /// as what we're trying to set, because setting it will cause some thing to be invalidated,
        /// even if the value is try, hence this code.
        /// </remarks>
        public static void SetIfNeeded(IParameter parm, object newValue)
        {
            // Equals is called on the current value, so a null current value throws here. A boxed
            // value compares by type too, so an int 5 does not equal a double 5.0 and is still
            // written.
            if (!parm.Value.Equals(newValue))
            {
                parm.Value = newValue;
            }
        }

        /// <summary>
        /// Sets the enable of the parameter if different.
        /// </summary>
        /// <param name="parm">The parm.</param>
        /// <param name="newEnable">if set to <c>true</c> [new enable].</param>
        /// <remarks>
        /// Setting the enable flag will cause any knowlege point that uses that parameter to
        /// be invalidated, so we only set it if different then what's in it already.
        /// </remarks>
        public static void SetEnableIfNeeded(IParameter parm, bool newEnable)
        {
            // Writing Enabled invalidates the knowledge points that use the parameter, so an
            // unchanged flag is never written.
            if (!parm.Enabled.Equals(newEnable))
            {
                parm.Enabled = newEnable;
            }
        }

        /// <summary>
        /// Converts an enum array param to a list value of a dynamic type.  The type is the same
        /// time as each of the Enum parms.
        /// </summary>
        /// <typeparam name="T">Type of enum in the array.</typeparam>
        /// <param name="array">The array.</param>
        public static ListValue GetListValueFromEnumParamArray<T>(IEnumParameterArray<T> array)
                                                                  where T : struct, IComparable, IFormattable
        {
            // The result holds one entry per array element, in index order, and an empty array
            // gives an empty list.
            int count = array.Size;
            T[] list = new T[count];
            for (int i = 0; i < count; i++)
            {
                list[i] = array[i].Value;
            }
            return new ListValue(list);
        }

        /// <summary>
        /// Sets the list of values obtained from a call to GetListValueFromEnumParamArray back to the enum
        /// array param.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="array">The array.</param>
        public static void SetListValueToEnumParamArray(ListValue list, IEnumParameterArray array)
        {
            // The loop runs over the list's length, so the array must hold at least that many
            // elements. Extra array elements are left untouched.
            for (int i = 0; i < list.Length; i++)
            {
                array[i].Value = list[i];
            }
        }
    }
}
