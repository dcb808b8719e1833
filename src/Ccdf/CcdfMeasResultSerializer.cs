/*
 * Serializes CCDF results through MeasResultSerializerBase. The constructor registers display
 * names for setup parameters in NameConversionTable. AddResults reads the current values from the
 * data dictionary and passes four result sets to AddMeasResult, each keyed by a CcdfMarkers value:
 * one array of ten scalar statistics and three traces taken from ResultTraceArray.
 */
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Application.StateFactories;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.Ccdf
{
   /// <summary>
   /// Measurement results serializer
   /// </summary>
   public class CcdfMeasResultSerializer : MeasResultSerializerBase
   {
      #region Creator
      public CcdfMeasResultSerializer(object measSyncObject, string[] keys, Keysight.SA.Data.DataDictionary dic, string appName, string measName)
         : base(measSyncObject, keys, dic, appName, measName)
      {
         // Each entry maps a data-dictionary key to the label used when the result is serialized.
         // Adding a key that is already present would throw, as it does with any dictionary Add.
         NameConversionTable.Add(NameStrings.XScalePerDiv, SoftpanelResources.ScalePerDiv);
         NameConversionTable.Add(NameStrings.RefTraceVisible, "Ref Trace");
         NameConversionTable.Add(NameStrings.GaussTraceVisible, "Gaussian Line");
         NameConversionTable.Add(NameStrings.InformationBw, SoftpanelResources.InfoBw);
         NameConversionTable.Add(NameStrings.TargetCounts, "Counts");
         NameConversionTable.Add(NameStrings.MeasCycles, "Meas Cycles");
         NameConversionTable.Add("IFGain", "IF Gain State");
         NameConversionTable.Add("IFGainAuto", "IF Gain AUto");
         NameConversionTable.Add(NameStrings.MeasInterval, "MeasInterval");
      }
      #endregion

      #region AddResults method override
      /// <summary>
      /// Add the measurements results into the array
      /// </summary>
      protected override void AddResults()
      {
         // Fixed order of the scalar block: average power in dBm and percent, the six probability
         // points from 10% down to 0.001%, the peak value, then the target count. Consumers depend
         // on this index order.
         double[] results = new double[10];

         results[0] = ((IDoubleParameter)_dataDictionary[NameStrings.AveragePowDbm]).Value;
         results[1] = ((IDoubleParameter)_dataDictionary[NameStrings.AveragePowPercent]).Value;
         results[2] = ((IDoubleParameter)_dataDictionary[NameStrings.TenPerValue]).Value;
         results[3] = ((IDoubleParameter)_dataDictionary[NameStrings.OnePerValue]).Value;
         results[4] = ((IDoubleParameter)_dataDictionary[NameStrings.OneTenthPerValue]).Value;
         results[5] = ((IDoubleParameter)_dataDictionary[NameStrings.OneHundredthPerValue]).Value;
         results[6] = ((IDoubleParameter)_dataDictionary[NameStrings.OneThousandthPerValue]).Value;
         results[7] = ((IDoubleParameter)_dataDictionary[NameStrings.TenThousandthPerValue]).Value;
         results[8] = ((IDoubleParameter)_dataDictionary[NameStrings.PeakRelValue]).Value;
         // TargetCounts is an integer parameter, and it is widened to double to fit the array.
         results[9] = ((IIntParameter)_dataDictionary[NameStrings.TargetCounts]).Value;

         // ResultTraceArray must hold at least three entries, because indices 0 to 2 are read
         // below.
         SAListParameterArray<double> resultTraceArray = _dataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");

         AddMeasResult((int)CcdfMarkers.PowerDbm, results);
         AddMeasResult((int)CcdfMarkers.PowerPercent, resultTraceArray[0].Value);
         AddMeasResult((int)CcdfMarkers.PowerDbmTrace, resultTraceArray[1].Value);
         AddMeasResult((int)CcdfMarkers.PowerPercentTrace, resultTraceArray[2].Value);
      }
      #endregion
   }
}
