/*
 * Copies WCDMA rho results from the data dictionary's "MEAS/READ/FETC Results" list into the base
 * serializer's result model. The list is looked up once at construction, and AddResults reads its
 * current entries, dropping the header entry.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    public class MarkerTypeNum
    {
        public static readonly int Normal = 1;
        public static readonly int Delta = 2;
        public static readonly int Off = 4;
    }

    public class RhoWcdmaMeasResultSerializer : MeasResultSerializerBase
    {

        IListParameterArray m_resultsVectors;


        public RhoWcdmaMeasResultSerializer(object measSyncObject, string[] keys,
        DataDictionary dic,
        string appName,
        string measName) : base(measSyncObject, keys, dic, appName, measName)
        {
            m_resultsVectors = dic.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results");
        }

        #region override methods
        /// <summary>Adds the result to the model.</summary>
        protected override void AddResults()
        {
            // At most 21 entries are read, which is the header plus up to 20 results. With Size 5,
            // indices 1 to 4 are added.
            int length = Math.Min(21, m_resultsVectors.Size);

            for (int i = 0; i < length; i++)
            {
                if (i == 0) continue; // skip the header value

                // The list index is passed unchanged, so the first added result is numbered 1.
                base.AddMeasResult(i,
                    (object)((IParameter<Keysight.Ccl.Api.UI.ListValue>)m_resultsVectors[i]).Value);
            }
        }

        #endregion //override methods
    }

}
