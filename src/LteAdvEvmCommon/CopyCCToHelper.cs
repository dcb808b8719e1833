/*
 * Copies one component carrier's configuration onto another carrier, or onto every other carrier.
 * CopyCarrierConfig reads the source carrier's parameter set as a data collection. For each
 * target, it copies the mirror-spectrum mode entry and then writes the collection into the
 * target's parameter set through AssignCarrierConfig. Dependency resolution is deferred around
 * these writes and resolved once in combine mode, even if a write throws.
 */
using System.Diagnostics;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Types;

namespace BriroDor.Measurements.LteAdvEvmCommon
{
  public static class CopyCCToHelper
  {
    public static void CopyCarrierConfig(MeasurementBase measurement, LteAdvComponentCarrier from, LteAdvExtendedCarrier to)
    {
      Trace.WriteLine($"LTE-Advance: Copy config from component carrier {@from} to {@to}.");

      var fromIndex = (int) @from;
      var toIndex = (int) to;
      // The same index means there is nothing to copy.
      if (fromIndex == toIndex) return;

      var numCCs = measurement.DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers").Value;
      // With fewer than two carriers, there is no other carrier to copy to.
      if (numCCs < 2) return;

      // Copy Parameters from component carriers
      var srcData = measurement.DataDictionary.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[fromIndex]);
      // Read once, before any writes, and reused for every target.
      var data = DataDictionary.DoGetDataCollection(srcData);
      var mode = measurement.DataDictionary.SafeGet<IEnumParameterArray>("ModeDemodLTEMirrorSpectrumArray");
      {
        measurement.DependencyResolver.DeferResolve();
        try
        {
          if (to == LteAdvExtendedCarrier.All)
          {
            // mirror spectrum mode
            for (var i = 0; i < numCCs; i++)
            {
              // Skips the source carrier, so it is not rewritten with its own values.
              if (i == fromIndex) continue;
              mode[i].Value = mode[fromIndex].Value;
              AssignCarrierConfig(measurement, data, i);
            }
          }
          else
          {
            // mirror spectrum mode
            mode[toIndex].Value = mode[fromIndex].Value;
            AssignCarrierConfig(measurement, data, toIndex);
          }
        }
        finally
        {
          measurement.DependencyResolver.Resolve(DependencyResolveType.COMBINE);
        }
      }
    }

    /// <summary>
    /// Writes the given collection into carrier toIndex's parameter set; CopyCarrierConfig passes
    /// the collection it got from DoGetDataCollection.
    /// </summary>
    public static void AssignCarrierConfig(MeasurementBase measurement, Hashtable srcData, int toIndex)
    {
      var srcData2 = measurement.DataDictionary.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[toIndex]);
      DataDictionary.DoSetDataCollection(srcData2, srcData);
    }
  }
}
