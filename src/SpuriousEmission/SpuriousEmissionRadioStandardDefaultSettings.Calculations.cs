using Keysight.SA.Data;
using System;
using System.Collections;

namespace BriroDor.Measurements.SpuriousEmission
{
	/// <summary>
	/// Combines logic to collect all radio standard default information from tables
	/// </summary>
	public partial class SpuriousEmissionRadioStandardDefaultSettings
	{
        #region "Calculation related methods"
        /// <summary>
        /// Creates the name of the key to be used when addressing a default table by combining a base string and a suffix RangeNumber
        /// </summary>
        /// <param name="baseName">The string in front</param>
        /// <param name="rangeNumber">The number that is to be separated with leading zero</param>
        /// <returns>The combination</returns>
        private string CreateKeyName(string baseName, int rangeNumber)
        {
            string rangeStr = string.Empty;
            // Pads only to two digits, e.g. 7 gives "07" and 12 gives "12"; 100 and above come out
            // as three digits, and a negative number is not padded since it is below 10 yet yields
            // "0-3".
            if (rangeNumber < 10)
            {
                rangeStr = "0" + rangeNumber.ToString();
            }
            else
            {
                rangeStr = rangeNumber.ToString();
            }
            return baseName + rangeStr;
        }
        /// <summary>
        /// Calculates the center frequency from start and stop frequencies
        /// </summary>
        /// <param name="table">The hashtable with default values</param>
        /// <param name="startFreqKeyName">The key to start frequency</param>
        /// <param name="stopFreqKeyName">The key to stop frequency</param>
        private double CalculateCenterFreq(Hashtable table, string startFreqKeyName, string stopFreqKeyName)
        {
            // The midpoint of the two table values, e.g. start 1.0e9 and stop 3.0e9 give 2.0e9;
            // both keys must be present and hold boxed doubles, since a missing key gives null and
            // the unboxing cast throws.
            return ((double)table[startFreqKeyName] + (double)table[stopFreqKeyName]) / 2;
        }
        /// <summary>
        /// Calculates the span from start and stop frequencies
        /// </summary>
        /// <param name="table">The hashtable with default values</param>
        /// <param name="startFreqKeyName">The key to start frequency</param>
        /// <param name="stopFreqKeyName">The key to stop frequency</param>
        private double CalculateSpan(Hashtable table, string startFreqKeyName, string stopFreqKeyName)
        {
            // Stop minus start, e.g. 3.0e9 - 1.0e9 gives 2.0e9; if the table holds stop below
            // start the span comes out negative, as nothing here reorders them.
            return (double)table[stopFreqKeyName] - (double)table[startFreqKeyName];
        }
        #endregion
        /// <summary>
        /// Sets a boolean value in a IDataObject and does it only if the value exists in the table
        /// </summary>
        /// <param name="target">The object to set the value to</param>
        /// <param name="table">The source hashtable</param>
        /// <param name="key">The key to the value in the table</param>
        private void SetBooleanValue(IDataObject target, Hashtable table, string key)
        {
            // Skipping absent keys leaves the target's current value untouched, so a standard
            // without an entry keeps whatever was set before.
            if (table.Contains(key))
            {
                target.Value = (bool)table[key];
            }
        }
        /// <summary>
        /// Sets an int value in a IDataObject and does it only if the value exists in the table
        /// </summary>
        /// <param name="target">The object to set the value to</param>
        /// <param name="table">The source hashtable</param>
        /// <param name="key">The key to the value in the table</param>
        private void SetIntValue(IDataObject target, Hashtable table, string key)
        {
            if (table.Contains(key))
            {
                // The unboxing cast needs the stored object to be exactly an int, so a boxed long
                // or double under this key throws InvalidCastException even though Contains
                // succeeded.
                target.Value = (int)table[key];
            }
        }/// <summary>
       /// Sets a double  value in a IDataObject and does it only if the value exists in the table
       /// </summary>
       /// <param name="target">The object to set the value to</param>
       /// <param name="table">The source hashtable</param>
       /// <param name="key">The key to the value in the table</param>
        private void SetDoubleValue(IDataObject target, Hashtable table, string key)
        {
            if (table.Contains(key))
            {
                // A boxed int stored here fails the cast to double, so table entries must be
                // written as double literals.
                target.Value = (double)table[key];
            }
        }
        /// <summary>
        /// Sets a Detector1Selection value in a IDataObject and does it only if the value exists in the table
        /// </summary>
        /// <param name="target">The object to set the value to</param>
        /// <param name="table">The source hashtable</param>
        /// <param name="key">The key to the value in the table</param>
        private void SetDetector1Value(IDataObject target, Hashtable table, string key)
        {
            if (table.Contains(key))
            {
                // The stored object must be a boxed Detector1Selection or its underlying integer
                // type for the unboxing cast to succeed.
                target.Value = (Detector1Selection)table[key];
            }
        }/// <summary>
         /// Sets a Detector2Selection value in a IDataObject and does it only if the value exists in the table
         /// </summary>
         /// <param name="target">The object to set the value to</param>
         /// <param name="table">The source hashtable</param>
         /// <param name="key">The key to the value in the table</param>
        private void SetDetector2Value(IDataObject target, Hashtable table, string key)
        {
            if (table.Contains(key))
            {
                target.Value = (Detector2Selection)table[key];
            }
        }
    }
}
