/*
 * Publishes WCDMA code-domain results. The constructor looks up a double vector array and two
 * float traces in the data dictionary, and AddResults passes each result index and its data to the
 * base AddMeasResult. Index 0 is skipped, and indices 11 and 12 come from the separate float
 * traces instead of the array.
 */
using System;


namespace BriroDor.Measurements.CodeDomainWcdma
{
	using BriroDor.Application;
	using Keysight.SA.Data;

	public class CdpWcdmaMeasResultSerializer : MeasResultSerializerBase
	{
		private SAListParameterArray<double> m_resultsVectors;
        private SAListParameter<float>       m_trace11;
        private SAListParameter<float>       m_trace12;

	    public CdpWcdmaMeasResultSerializer(object measSyncObject, String[] keys, DataDictionary dic,
			String appName, String measName)
			: base( measSyncObject, keys, dic, appName, measName)
        {
			m_resultsVectors     = dic.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);
            m_trace11            = dic.SafeGet<SAListParameter<float>>(NameStrings.Trace11);
            m_trace12            = dic.SafeGet<SAListParameter<float>>(NameStrings.Trace12);
        }


        protected override void AddResults()
        {
            // The array's Size bounds every index, so with a Size of 12 only indices 1 to 11 are
            // added and m_trace12 is never read.
            for (int i = 0; i < m_resultsVectors.Size; i++)
            {
                if (i != 0)
                {
                    if (i == 11)
                    {
                        AddMeasResult(i, m_trace11.Value);
                    }
                    else if (i == 12)
                    {
                        AddMeasResult(i, m_trace12.Value);
                    }
                    else
                    {
                        AddMeasResult(i, m_resultsVectors[i].Value);
                    }

                }
            }
        }
    }
}
