/*
 * Feeds measurement results to the base serializer from the list array stored under MeasReadFetch,
 * adding one result per slot except slot 0, which is skipped, and slot 1, which comes from the
 * measurement's scalar results.
 */
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
   /// <summary>
   /// Class for serializing demodumeas results
   /// </summary>
    public class DTMBEvmMeasResultSerializer : MeasResultSerializerBase
   {
       private readonly SAListParameterArray<float> m_resultsVectors;
       private DTMBEvmMeasurement m_meas;

       public DTMBEvmMeasResultSerializer(object syncMeasObject, string[] keys, DataDictionary dic, DTMBEvmMeasurement theMeas, string appName, string measName)
           : base(syncMeasObject, keys, dic, appName, measName)
       {
           m_resultsVectors = dic.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
           m_meas = theMeas;
       }
       protected override void AddResults()
       {
           // With a size of 4, slots 1, 2 and 3 are added; a size of 0 or 1 adds nothing.
           for (int loop = 0; loop < m_resultsVectors.Size; loop++)
           {
               if (loop == 0)
               {
                   continue;
               }
               if (loop == 1)
               {
                   // Slot 1 is recomputed by the measurement on each call instead of read from the
                   // array.
                   AddMeasResult(1, m_meas.UpdateScalarResults());
               }
               else
               {
                   AddMeasResult(loop, m_resultsVectors[loop].Value);
               }
           }
       }
   }
}
