/*
 * Steps an offset video bandwidth through a table in the platform database. It starts from the
 * table entry nearest the current value and clamps at both ends of the table.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    [DesignerCategory("")]
    public class OffsetVbwRpgProvider : INumericStepProvider<double>, INumericStepProvider, INumericSequenceProvider<double>, INumericSequenceProvider
    {
        private readonly IDataDictionary _data;

        public OffsetVbwRpgProvider(IDataDictionary dic) => this._data = dic;

        public double GetNextValue(double currentValue, int stepCount)
        {
            // The database is fetched from the dictionary on every call, and when SafeGet yields
            // null the value comes back unchanged. The table key must map to a non-empty double
            // array.
            Hashtable hashtable = this._data.SafeGet<Hashtable>("PlatformDatabase");
            if (hashtable == null)
                return currentValue;
            double[] numArray = (double[])hashtable["VbwSetRpgTenPercent"];
            int index;
            // Starts from the table entry nearest the current value.
            index = 0;
            for (int i = 1; i < numArray.Length; ++i)
            {
                // Strict comparison keeps the earlier entry on a tie.
                if (Math.Abs(numArray[i] - currentValue) < Math.Abs(numArray[index] - currentValue))
                    index = i;
            }
            // With a table {10, 30, 100}, current 40 is nearest 30 (index 1). Then +3 gives index
            // 4, which is clamped to 2 and returns 100, while -3 clamps to index 0 and returns 10.
            int num = index + stepCount;
            if (stepCount >= 0)
            {
                if (num >= numArray.Length)
                    num = numArray.Length - 1;
            }
            else if (num < 0)
                num = 0;
            return numArray[num];
        }
    }
}
