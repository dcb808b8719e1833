/*
 * Returns a new array of the same length, with each element wrapped as pre + element + post. For
 * example, ("x", ["a","b"], "y") gives ["xay","xby"].
 */
using BriroDor.InstInterfaces;
using Agilent.SAPhysics.Interfaces13;
using Common.DR;
using Agilent.SAPhysics;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.ADemod
{
    class DepUtil
    {
        public static string[] WrapString( string pre, string[] array, string post)
        {
            string[] outArray = new string[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                // C# concatenation treats a null pre or post as an empty string.
                outArray[i] = pre + array[i] + post;
            }
            return outArray;
        }
    }
}
