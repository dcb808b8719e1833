/*
 * Ties the BmtFrequency array to the radio device and radio band dependency types, and on each
 * Adjust has a GsmBandParamTable write the band parameters into the shared dictionary.
 */
using Common;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class BmtFrequenciesDepInfo : ParameterArrayDepInfo
    {
        IDataDictionary m_dict;
        GsmBandParamTable m_gsmBandParamTable;

        public BmtFrequenciesDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IDoubleParameterArray>("BmtFrequency"),
            typeof(GsmRadioDeviceDepInfo), typeof(GsmRadioBandDepInfo))
        {
            m_dict = dict;
            m_gsmBandParamTable = new GsmBandParamTable();
        }

        public override void Adjust()
        {
            m_gsmBandParamTable.SetGsmBandParam(m_dict);
        }
    }
}
