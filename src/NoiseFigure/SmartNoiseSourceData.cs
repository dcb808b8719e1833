/*
 * Spec for the Auto type whose tables are filled on demand from the smart noise source service.
 * UpdateTables replaces the frequency and ENR tables only when the service returns a non-empty
 * one, so an empty read keeps the previous table. The match table is rebuilt on every call.
 */
using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements.NoiseFigure
{
    public class SmartNoiseSourceData : NoiseSourceSpecBase, ISmartNoiseSourceData
    {
        public void UpdateTables()
        {
            ISNSData snsData = InstrumentServiceProvider.GetService<ISNSServices>().Data;
            int fhpb = snsData.Fhpb;
            int[] frequencyTable = snsData.FreqTable;
            if(frequencyTable != null && frequencyTable.Length > 0)
            {
                double[] freqList = new double[frequencyTable.Length];
                for (int j = 0; j < frequencyTable.Length; j++)
                {
                    // Each stored frequency entry is scaled by Fhpb; for example, Fhpb 1000 and
                    // entry 2500 give 2.5e6.
                    freqList[j] = (double)fhpb * (double)frequencyTable[j];
                }
                m_FreqList = freqList;
            }

            float[] snsEnrUncertainity = snsData.ENRUncTable;
            if (snsEnrUncertainity != null && snsEnrUncertainity.Length > 0)
            {
                float[] enrUncTable = new float[snsEnrUncertainity.Length];
                snsEnrUncertainity.CopyTo(enrUncTable, 0);
                m_EnrUncertaintyTable = snsEnrUncertainity;
            }

            m_MatchTable = UncertCalcUtils.GenerateRefMagTableFromSnsData();
        }
    }
}
