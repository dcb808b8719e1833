/*
 * Serializes TXSPUR measurement results. The base class gets the fixed key strings from CreateKeys
 * along with the data dictionary and the app and measurement names. AddResults reads the
 * "ResultTraceArray" list from the stored measurement's data dictionary. It then adds every entry
 * after the first as a result, keyed by its list index.
 */
using BriroDor.Application;
using BriroDor.DataDisplay;
using BriroDor.GpsaEngine;
using IDataTrace = BriroDor.Data.IDataTrace;
using IParameterArray = Keysight.SA.Data.IParameterArray;
using BriroDor.Measurements;
using Keysight.SA.Data;


namespace BriroDor.Measurements.TxSpur
{
    /// <summary>
    /// TXSPUR measurement Result serializer.
    /// </summary>
    public class TxSpurMeasResultSerializer : MeasResultSerializerBase
    {
		/// <summary>
		/// Set once in the constructor and read by AddResults, so the measurement's data dictionary
		/// must hold "ResultTraceArray" whenever results are added.
		/// </summary>
		private TxSpurMeasurement _measurement;
        /// <summary> Declare strings that must match the result declaration strings in the
        /// TXSPUR.declare file.</summary>
        private static string[] CreateKeys()
        {
            string[] keys = {"Center Frequency",
                                "RadioBand",
                                "Average Number",
                                "Average State",
                            	"Average Mode",
							    "SetupAverageType",
								"SetupMeasType",
								"SetupLimitValue",
								"SetupLimitValueType",
							    "SetupSpurStartFreqList",
							    "SetupSpurStopFreqList",
							    "SetupSpurRbwList",
							    "SetupSpurVbwList",
							    "SetupSpurSweepTimeList",
							    "ResWorstRegionIndex" };
            return keys;
        }

        /// <summary>
        /// constructor.
        /// </summary>
        public TxSpurMeasResultSerializer(object measSyncObject, BriroDor.InstInterfaces.IDataDictionary dic,
                                            string appName, string measName, TxSpurMeasurement theMeas)
            : base(measSyncObject, CreateKeys(), (Keysight.SA.Data.DataDictionary)dic, appName, measName)
        {
            _measurement = theMeas;
        }

       
		/// <summary> Override this function to add results to the results collection.</summary>
        protected override void AddResults()
		{
            // First value is dummy
            Keysight.SA.Data.SAListParameterArray<double> regionPowerList = _measurement.DataDictionary.SafeGet<Keysight.SA.Data.SAListParameterArray<double>>("ResultTraceArray");
            // Each index keeps its position as the result key, so a region's value always pairs
            // with its index in the list.
            for (int regionIndex = 0; regionIndex < regionPowerList.Size; regionIndex++)
            {
                // Skipping index 0 numbers results from 1. For example, a list of size 4 adds
                // results 1, 2 and 3, and a list of size 1 adds none.
                if (regionIndex!=0)
                    AddMeasResult(regionIndex,regionPowerList[regionIndex].Value);
            } 
        }
    }
}
