/*
 * Static helpers that read typed values from an IDataDictionary by key. The Extract methods fetch
 * the entry through the unchecked NullCheck overload and cast it straight to the expected
 * parameter interface. An entry of another type therefore throws InvalidCastException, and a null
 * entry throws NullReferenceException on the property read.
 */
using System;

using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public class DDUtil
    {

        public DDUtil()
        {
        }

        /// <summary>
        /// A TD-SCDMA channel's modulation format as the "Mod Format Array" holds it (the order of
        /// StateFactoryTdscdmaModeSetup.EnumModFormat), named by code count and scheme.
        /// </summary>
        public enum ModulationFormatEnum
        {
            /// <summary>
            /// The explicit values tie each name to the index that the array stores.
            /// </summary>
            OneCode_QPSK_WCDMA = 0,
            TwoCode_QPSK_WCDMA = 1,
            TwoCode_8PSK_WCDMA = 2,
            TwoCode_QPSK_HSUPA = 3,
            FourCode_QPSK_HSUPA = 4,
        }

        /// <summary>
        /// Despite its name, this overload checks nothing: it returns SafeGet's result as it is.
        /// </summary>
        public static Object NullCheck(IDataDictionary dic, String key)
        {
            return dic.SafeGet(key);

        }

        /// <summary>
        /// The typed lookup does check: a key with no entry of type T throws, naming the key.
        /// </summary>
        public static T NullCheck<T>(IDataDictionary dic, String key) where T : class
        {
            T item = dic.SafeGet<T>(key);
            if (item == null)
                throw new ArgumentException("The data dictionary holds no " + typeof(T).Name + " named " + key, "key");
            return item;
        }

        public static T SafeGet<T>(IDataDictionary dic, String key) where T : class { return dic.SafeGet<T>(key); }

        public static Double ExtractDoubleVal(IDataDictionary data, String key)
        {
            IDoubleParameter rbw = (IDoubleParameter)DDUtil.NullCheck(data, key);
            return rbw.Value;
        }

        public static Double ExtractDoubleMaxVal(IDataDictionary data, String key)
        {
            IDoubleParameter rbw = (IDoubleParameter)DDUtil.NullCheck(data, key);
            return rbw.MaxValue;
        }

        public static Int32 ExtractIntVal(IDataDictionary data, String key)
        {
            IIntParameter range = (IIntParameter)DDUtil.NullCheck(data, key);
            return range.Value;
        }

        public static Boolean ExtractBoolVal(IDataDictionary data, String key)
        {
            IBooleanParameter boolVal = (IBooleanParameter)DDUtil.NullCheck(data, key);
            return boolVal.Value;

        }
        
        /// <summary>
        /// The enum value comes back boxed as an object, and callers cast it to the enum they
        /// expect.
        /// </summary>
        public static Object ExtractEnumVal(IDataDictionary data, String key)
        {

            IEnumParameter enumVal = (IEnumParameter)DDUtil.NullCheck(data, key);
            return enumVal.Value;

        }

        public static ListValue ExtractListValue(IDataDictionary data, String key)
        {
            IListParameter listParam = (IListParameter)DDUtil.NullCheck(data, key);
            return listParam.Value;
        }

        public static void ToggleBooleanParam(IDataDictionary data, String key)
        {
            // Reads through SafeGet without the null check that NullCheck<T> adds, then flips the
            // flag.
            IBooleanParameter foo = data.SafeGet<IBooleanParameter>(key);
            if (foo.Value)
                foo.Value = false;
            else
                foo.Value = true;
        }
    }
}
