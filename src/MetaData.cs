/*
 * Wraps one keyed value, or an array of values, for export to text and import from text. The state
 * is either a value given directly or a parameter or parameter array looked up in a data
 * dictionary. Either way, ValueType is fixed at construction to the element type, which must be an
 * enum, a primitive or a string. Export writes the key and the current values as one CSV or MDF
 * line, and Parse turns a comma-separated string back into an array of ValueType.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Represents a keyed meta data item that can be exported and parsed as text
    /// </summary>
    public class MetaData : IDisposable
    {
        /// <summary>
        /// Only affects elements read from an IParameterArray in GetArrayValue, where
        /// FormattedValue is read instead of Value.
        /// </summary>
        private bool _useFormattedVal;

        /// <summary>
        /// Gets the Key of this MetaData instance
        /// </summary>
        public string Key { get; private set; }
        /// <summary>
        /// Gets the a value indicating weather this Metadata has array state
        /// </summary>
        public bool IsArray { get; private set; }

        /// <summary>
        /// Gets the state for this metadata instance
        /// </summary>
        protected object State { get; private set; }

        /// <summary>
        /// Creates a new instance with given key and default value (State).
        /// </summary>
        /// <param name="key">Unique Key</param>
        /// <param name="defVal">Scalar or ParameterArray State</param>
        public MetaData(string key, object defVal)
        {
            // A whitespace-only key is rejected as well as an empty one.
            if (key == null || key.Trim() == string.Empty)
            {
                throw new ArgumentException("Null or empty key not supported", "key");
            }

            if (defVal == null)
            {
                throw new ArgumentException("Null value not supported", "defVal");
            }

            Type t = defVal.GetType();
            // For a CLR array the element type becomes ValueType, so a double[] default gives
            // ValueType double with IsArray true.
            if (t.IsArray)
            {
                t = t.GetElementType();
                IsArray = true;
            }
            else if (defVal is object[])
            {
                IsArray = true;
                t = (defVal as object[])[0].GetType();
            }

            bool valid = t.IsEnum
                         || t.IsPrimitive
                         || t == typeof(string);

            if (!valid)
            {
                throw new ArgumentException(string.Format("{0} not supported", t), "defVal");
            }

            State = defVal;
            ValueType = t;
            Key = key;
        }

        /// <summary>
        /// Creates a new instance of MetaData.
        /// </summary>
        /// <param name="key">Unique key</param>
        /// <param name="stateKey">Key to search from the stateContainer.</param>
        /// <param name="stateContainer">State container to search the stateKey from.</param>
        /// <param name="useFormattedValue">If true, the formatted value string in state dictionary is used.</param>
        public MetaData(string key, string stateKey, IDataDictionary stateContainer, bool useFormattedValue = false)
        {
            if (key == null || key.Trim() == string.Empty)
            {
                throw new ArgumentException("Null or empty key not supported", "key");
            }

            if (stateKey == null || stateKey.Trim() == string.Empty)
            {
                throw new ArgumentException("Null or empty key not supported", "stateKey");
            }

            if (stateContainer == null)
            {
                throw new ArgumentException("Null state container not supported", "stateContainer");
            }

            // A key that the dictionary returns as null is treated as not found and throws.
            State = stateContainer[stateKey];
            if (State == null)
            {
                throw new ArgumentException(string.Format("state {0} not found", stateKey));
            }

            Type t = State.GetType();
            // Both a CLR array and an IParameterArray count as array state, and GetArrayValue
            // reads them through different paths.
            IsArray = t.IsArray || State is IParameterArray;

            if (IsArray)
            {
                var p = State as IParameterArray;
                // For a parameter array the element type is the runtime type of the first
                // element's Value, not a declared type.
                ValueType = p != null
                                ? p[0].Value.GetType()
                                : t.GetElementType();
            }
            else
            {
                var p = State as IParameter;
                // A single IParameter contributes the type of its Value, and any other state
                // contributes its own type.
                ValueType = p != null ? p.Value.GetType() : t;
            }

            bool valid = ValueType.IsPrimitive || ValueType.IsEnum || ValueType == typeof(string);
            if (!valid)
            {
                throw new ArgumentException(string.Format("{0} not supported", ValueType));
            }

            Key = key;
            _useFormattedVal = useFormattedValue;
        }

        public virtual void Export(StreamWriterEx sw)
        {
            Export(null, sw);
        }

        /// <summary>
        /// Writes "Key,v1,v2" followed by a newline, for example "Span,1000000,2000000" for two
        /// double values. A null indexes array exports every value, and an empty array writes only
        /// the key.
        /// </summary>
        public virtual void Export(int[] indexes, StreamWriterEx sw)
        {
            sw.Write(Key);

            var objValues = GetCurrentValues(indexes);
            foreach (var objValue in objValues)
            {
                sw.Write(string.Format(",{0}", ConvertToString(objValue)));
            }
            sw.WriteLine();
        }

        /// <summary>
        /// Same values as Export, but the line starts with "!" and uses tab separators, for example
        /// "!Span\t1000000\t2000000".
        /// </summary>
        public virtual void ExportMdf(int[] indexes, StreamWriterEx sw)
        {
            sw.Write("!");
            sw.Write(Key);

            var objValues = GetCurrentValues(indexes);
            foreach (var objValue in objValues)
            {
                sw.Write(string.Format("\t{0}", ConvertToString(objValue)));
            }
            sw.WriteLine();
        }

        /// <summary>
        /// Outer whitespace, newlines and leading or trailing commas are removed before splitting
        /// on commas. An element that fails to convert keeps its default and makes the result
        /// false, while the rest still parse; for an int item, "1,x,3," gives [1,0,3] and false.
        /// </summary>
        public bool Parse(string strVal, out Array result)
        {
            var parseSuccess = true;
            var dataStrings = strVal.Trim().Trim(new[] { '\n' }).TrimEnd(new[] { ',' }).TrimStart(new[] { ',' }).Split(new[] { ',' });

            result = Array.CreateInstance(ValueType, dataStrings.Length);
            for (int i = 0; i < dataStrings.Length; i++)
            {
                try
                {
                    result.SetValue(ConvertToObject(dataStrings[i]), i);
                }
                catch(Exception)
                {
                    parseSuccess = false;
                }
            }

            return parseSuccess;
        }

        /// <summary>
        /// A null indexes array returns all values, and an empty one returns an empty array of
        /// ValueType.
        /// </summary>
        public Array GetCurrentValues(int[] indexes)
        {
            bool all = indexes == null;
            if (!all && indexes.Length == 0)
            {
                return Array.CreateInstance(ValueType, 0);
            }
            return GetArrayValue(indexes);
        }

        /// <summary>
        /// An index past the end falls back to the first value; with two values, index 5 returns
        /// element 0.
        /// </summary>
        public object GetCurrentValue(int index = 0)
        {
            Array values = GetArrayValue(null);
            if (values.Length <= index)
            {
                return values.GetValue(0);
            }
            return GetArrayValue(null).GetValue(index);
        }

        protected Type ValueType { get; private set; }

        /// <summary>
        /// Unwraps an IParameter to its Value; any other state is returned as is.
        /// </summary>
        private object GetSingleValue()
        {
            var p = State as IParameter;
            return p != null ? p.Value : State;
        }

        /// <summary>
        /// Gets the array of value with given indexes for this <see cref="MetaData"/>.
        /// </summary>
        /// <param name="indexes">Indexes, if null then all items treated as requested.</param>
        /// <returns>The array of value with given indexes were retrieved data.</returns>
        protected virtual Array GetArrayValue(IEnumerable<int> indexes = null)
        {
            Array arr = Array.CreateInstance(ValueType, 0);
            if (indexes != null && indexes.Count() == 0)
            {
                return arr;
            }

            // A scalar item always yields a one-element array, whatever indexes are asked for.
            if (!IsArray)
            {
                arr = Array.CreateInstance(ValueType, 1);
                arr.SetValue(GetSingleValue(), 0);
                return arr;
            }

            var sourceArr = State as Array;
            var fixedArr = State as IParameterArray;

            // The count comes from IParameterArray.Size or from the CLR array length.
            int size = fixedArr != null ? fixedArr.Size : sourceArr.Length;
            // Results follow the order of the given indexes, so {2,0} returns [value 2, value 0].
            IEnumerable<int> foreachIndexes = indexes == null ? Enumerable.Range(0, size) : indexes;

            int resultLen = foreachIndexes.Count();
            arr = Array.CreateInstance(ValueType, resultLen);
            for (int i = 0; i < resultLen; i++)
            {
                int index = foreachIndexes.ElementAt(i);
                var value = fixedArr != null
                    ? _useFormattedVal ? fixedArr[index].FormattedValue : (object)fixedArr[index].Value
                    : sourceArr.GetValue(index);

                arr.SetValue(value, i);
            }

            return arr;
        }

        protected virtual object ConvertToObject(string strValue)
        {
            Type t = ValueType;
            // Int parsing uses the current culture, while double and float parsing use the
            // invariant culture.
            if (t == typeof(int))
            {
                return int.Parse(strValue);
            }

            if (t == typeof(double))
            {
                return double.Parse(strValue, CultureInfo.InvariantCulture);
            }

            if (t.IsEnum)
            {
                // This can return null when the text matches neither an export name, an alias nor
                // an enum member name.
                return ImportExportCommon.ConvertStringToEnum(strValue, t);
            }

            if (t == typeof(bool))
            {
                // Only "ON" or "TRUE", in any case, give true; any other text gives false instead
                // of failing.
                string dataStr = strValue.ToUpper().Trim();
                return (dataStr == "ON" || dataStr == "TRUE") ;
            }

            if (t == typeof(string))
            {
                return strValue;
            }

            if (t == typeof(float))
            {
                return float.Parse(strValue, CultureInfo.InvariantCulture);
            }

            // Any other primitive, such as long, throws here, and Parse counts that as a failed
            // element.
            throw new NotSupportedException(string.Format("{0} not supported yet", t));
        }

        /// <summary>
        /// Null becomes an empty string, an enum becomes its export name, and a bool becomes "On"
        /// or "Off", which ConvertToObject reads back as true or false.
        /// </summary>
        protected virtual string ConvertToString(object objVal)
        {
            if (objVal == null)
            {
                return string.Empty;
            }

            Type t = objVal.GetType();
            if (t.IsEnum)
            {
                return ImportExportCommon.ConvertEnumToString(objVal);
            }

            if (t == typeof(bool))
            {
                return objVal.Equals(true) ? "On" : "Off";
            }
            return string.Format("{0}", objVal);
        }

        public override int GetHashCode()
        {
            // The key is compared case-sensitively. The hash uses only the type and the key, so it
            // does not depend on State.
            return GetType().GetHashCode() ^ Key.GetHashCode();
        }

        /// <summary>
        /// Any two MetaData with the same key are equal, whatever their state or concrete type.
        /// </summary>
        public override bool Equals(object obj)
        {
            MetaData d = obj as MetaData;
            return d != null && string.Compare(d.Key, Key, false) == 0;
        }

        /// <summary>
        /// The virtual hook runs first, and then the state reference is dropped.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            State = null;
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }


}
