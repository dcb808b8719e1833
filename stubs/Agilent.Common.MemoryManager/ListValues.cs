// Part of the stand-in for the host platform's services (Agilent.Common.MemoryManager):
// makes list values of the data model over copied arrays.
using System;

namespace Agilent.Common.MemoryManager
{
    public static class ListValues
    {
        public static global::Keysight.SA.Data.SAListValue<T> Of<T>(T[] values) =>
            (global::Keysight.SA.Data.SAListValue<T>)Activator.CreateInstance(typeof(global::Keysight.SA.Data.SAListValue<T>), new object[] { values });

        public static TOut[] Convert<TIn, TOut>(TIn[] values, int count)
        {
            var result = new TOut[count];
            if (values is TOut[] same) Array.Copy(same, result, count);
            else for (int i = 0; i < count; i++) result[i] = (TOut)System.Convert.ChangeType(values[i], typeof(TOut));
            return result;
        }
    }
}
