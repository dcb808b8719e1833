/*
 * Static helpers for building dependency superior lists. They merge Type or string arrays with
 * duplicates removed, turn types into their short names, and join two arrays of the same runtime
 * type. One helper reads a positive minimum span from a data dictionary.
 */
using System;
using System.Collections.Generic;
using Common.DR;
using System.Collections;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    public class DepInfoUtility
    {
        /// <summary>
        /// Keeps first occurrences in their original order; for example, [[A,B],[B,C]] gives
        /// [A,B,C]. Each Contains call scans the list, so the cost grows with the square of the
        /// total count.
        /// </summary>
        public static Type[] ConcatTypeArrays(Type[][] typeArrrayList)
        {
            ArrayList mc = new ArrayList();
            foreach (Type[] tmp in typeArrrayList)
                foreach (Type tmpType in tmp)
                {                                  
                    if (!mc.Contains(tmpType))
                        mc.Add(tmpType);
                }

            return (Type[])mc.ToArray(typeof(Type));
        }

        public static string[] ConcatStringArrays(params string[][] strArrrayList)
        {
            ArrayList mc = new ArrayList();
            foreach (string[] tmp in strArrrayList)
                foreach (string tmpString in tmp)
                {
                    if (!mc.Contains(tmpString))
                        mc.Add(tmpString);
                }

            return (string[])mc.ToArray(typeof(string));
        }

        /// <summary>
        /// Uses Type.Name without its namespace and keeps duplicates, so two types with the same
        /// name in different namespaces give the same string twice.
        /// </summary>
        public static string[] ConvertTypeToStringArray(Type[] inputArray)
        {
            ArrayList mc = new ArrayList();
            foreach (Type tmpType in inputArray)
            {
                mc.Add(tmpType.Name);
            }

            return (string[])mc.ToArray(typeof(string));
        }

        public static Array ConcatTwoArrays(Array a, Array b)
        {
            // both arguments must be arrays of the same type
            Type t1 = a.GetType();
            Type t2 = b.GetType();
            // The exact runtime types must match, so a string[] and an object[] throw. Unlike the
            // Concat helpers above, this method keeps duplicates.
            if (t1 != t2)
                throw new System.Exception("Nande Ya Nen!!!");

            // get the Type of a single element of the arguments
            Type elementType = t1.GetElementType();

            // copy values of first argument into an enumerable collection
            ArrayList list = new ArrayList(a);

            // add values of second argument
            list.AddRange(b);

            // convert collection into array of correct Type, and return array
            return list.ToArray(elementType);
        }

        public static double GetNonZeroSpanMin(IDataDictionary data)
        {
            object spanMinObj = data["NonZeroSpanMin"];
            double spanMin = spanMinObj != null ? (double)spanMinObj : 10.0;
            // The negated comparison makes NaN, zero and negative values all fall back to 10.0,
            // the same as a missing entry.
            if (!(spanMin > 0.0))
                return 10.0;
            return spanMin;
        }
    }
}
