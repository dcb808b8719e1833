/*
 * Copies the combined WLAN measurement's results from the data dictionary into the serializer base
 * as numbered results, one per array slot. Slot 2 comes from a single-precision array and every
 * other slot from 1 upward comes from a double-precision array.
 */
using BriroDor.Application;

namespace BriroDor.Measurements.CombinedWlan
{
    /// <summary>
    /// Serializes the combined WLAN measurement results.
    /// </summary>
    public class CWlanMeasResultSerializer : MeasResultSerializerBase
    {
        #region Constructors

        public CWlanMeasResultSerializer(object measSyncObject, string[] keys, Keysight.SA.Data.DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName) { }
        

        #endregion

        #region Protected Methods
        /// <summary>
        /// Adds the meas results from the DataDictionary.
        /// </summary>
        protected override void AddResults()
        {
            Keysight.SA.Data.SAListParameterArray<double> arrDouble =
              _dataDictionary.SafeGet<Keysight.SA.Data.SAListParameterArray<double>>("ResultTraceArray");

            Keysight.SA.Data.SAListParameterArray<float> arrSingle =
              _dataDictionary.SafeGet<Keysight.SA.Data.SAListParameterArray<float>>("ResultTraceArrayFloat");

            // Slot 0 is never added, and slot 2 is read only from the float array, so the loop
            // below starts at 3 to skip the double array's slot 2.
            base.AddMeasResult(1, arrDouble[1].Value);
            base.AddMeasResult(2, arrSingle[2].Value);

            // The double array's size sets the upper bound: for example, size 8 adds slots 3
            // through 7, and a size of 3 or less adds nothing here.
            for (int i = 3; i < arrDouble.Size; i++)
            {
                base.AddMeasResult(i, arrDouble[i].Value);
            }
        }

        #endregion
    }
}
