// Stand-in for the host platform's physics and hardware layer: ListValueUtil (BriroDor.Instrument.Shared.Utils).
// Copies array segments and arrays into list values of the data model, and list values back into segments.
using System;
using Agilent.Common.MemoryManager;

namespace BriroDor.Instrument.Shared.Utils
{
    public class ListValueUtil
    {
        static T[] Head<T>(IArraySegmentEx<T> segment) { var a = new T[segment.Length]; Array.Copy(segment.InnerArray(), a, a.Length); return a; }

        public static global::Keysight.SA.Data.SAListValue<T> GetSAListValue<T>(IArraySegmentEx<T> segment) => ListValues.Of(Head(segment));
        public static global::Keysight.SA.Data.SAListValue<T> GetSAListValue<T>(T[] values) => ListValues.Of((T[])values.Clone());

        public static global::Keysight.SA.Data.SAListValue<TOut> CopyAndGetSAListValue<TIn, TOut>(IArraySegmentEx<TIn> source, IArraySegmentEx<TOut> dest)
        {
            dest.Resize(source.Length);
            Array.Copy(ListValues.Convert<TIn, TOut>(source.InnerArray(), source.Length), dest.InnerArray(), source.Length);
            return GetSAListValue(dest);
        }
        public static global::Keysight.SA.Data.SAListValue<TOut> CopyAndGetSAListValue<TIn, TOut>(TIn[] source, IArraySegmentEx<TOut> dest)
        {
            dest.Resize(source.Length);
            Array.Copy(ListValues.Convert<TIn, TOut>(source, source.Length), dest.InnerArray(), source.Length);
            return GetSAListValue(dest);
        }

        // A source the engine hands over untyped: whatever array or list value it holds.
        public static global::Keysight.SA.Data.SAListValue<TOut> CopyAndGetSAListValue<TOut>(object source, IArraySegmentEx<TOut> dest)
        {
            var src = Elements(source);
            dest.Resize(src.Length);
            var dst = dest.InnerArray();
            for (int i = 0; i < src.Length; i++) dst[i] = (TOut)Convert.ChangeType(src.GetValue(i), typeof(TOut));
            return GetSAListValue(dest);
        }

        public static void Fill<T>(IArraySegmentEx<T> segment, T value) { var a = segment.InnerArray(); for (int i = 0; i < segment.Length; i++) a[i] = value; }
        public static void Fill<T>(T[] values, T value) { for (int i = 0; i < values.Length; i++) values[i] = value; }

        // A list value's elements, whatever array it keeps them in.
        static Array Elements(object listValue)
        {
            if (listValue == null) return new double[0];
            if (listValue is Array a) return a;
            var m = listValue.GetType().GetMethod("ToArray", Type.EmptyTypes);
            return m?.Invoke(listValue, null) as Array ?? new double[0];
        }
        public static void Copy<T>(object listValue, IArraySegmentEx<T> destination)
        {
            var src = Elements(listValue);
            destination.Resize(src.Length);
            var dst = destination.InnerArray();
            for (int i = 0; i < src.Length; i++) dst[i] = (T)Convert.ChangeType(src.GetValue(i), typeof(T));
        }
        public static void Copy<TIn, TOut>(object listValue, IArraySegmentEx<TOut> destination) => Copy(listValue, destination);
        public static void Copy<T>(object listValue, ref SpannedArray<T> destination)
        {
            var src = Elements(listValue);
            destination.Resize(src.Length);
            for (int i = 0; i < src.Length; i++) destination[i] = (T)Convert.ChangeType(src.GetValue(i), typeof(T));
        }
        public static global::Keysight.SA.Data.NativeSingleListValue CopyAndGetListValue(object source, global::Keysight.NativeMemory.Arrays.SingleArray copy)
        {
            var src = source is IArraySegmentEx<float> segment ? Head(segment) : Elements(source);
            copy.Resize(src.Length);
            for (int i = 0; i < src.Length; i++) copy[i] = Convert.ToSingle(src.GetValue(i));
            return new global::Keysight.SA.Data.NativeSingleListValue(copy);
        }
    }
}