using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    /// Supports serialization and deserialization of the MeasCevm specific results.
    /// </summary>
    public class CevmMeasResultSerializer : MeasResultSerializerBase
    {
        #region Construction
        // This explicit constructor does nothing but pass its argument up to its
        // base class -- but it still must be included.
        public CevmMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic,
                                        string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        { }
        #endregion

        /// <summary>
        /// Fills the result slots written on save and read back on load; each slot number pairs
        /// with one dictionary key, so changing a number or key pairing breaks reading previously
        /// saved results.
        /// </summary>
        protected override void AddResults()
        {
            // Slots run 1 to 3 in the fixed order scalars, indexes, error status.
            AddMeasResult(1, _dataDictionary.SafeGet<IListParameter>("ScalarResults").Value);
            AddMeasResult(2, _dataDictionary.SafeGet<IListParameter>("ResultIndexes").Value);
            AddMeasResult(3, _dataDictionary.SafeGet<IListParameter>("ErrorStatus").Value);
        }
    }
}
