/*
 * MS version of the carrier frequency offset dependency: it passes the MS offset array, the MS
 * spacing key and the MS superiors to the shared base, whose Adjust acts only while the radio
 * device is MS.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class LteAdvAcprCarrierFreqOffsetMSDepInfos : McAcprCarrierFreqOffsetDepInfoBase
    {
        public LteAdvAcprCarrierFreqOffsetMSDepInfos(IDataDictionary dict, IMcAcpCarrierInfoCollection carrierInfoCollection)
            : base(dict.SafeGet("CarrierFreqOffsetArrayMS") as IFrequencyParameterArray, dict, m_superiours, RadioDevice.Ms, "AcpCarrierSpacingArray_MS")
        {
            _modeNumOfCarriers = dict.SafeGet<IIntParameter>("NumComponentCarriers");
            _carrierInfoCollection = carrierInfoCollection;
        }
        static readonly System.Type[] m_superiours = new[]
        {
            typeof(ReferenceCarrierFrequencyDepInfo_MS),    // MC Linked Carrier
            typeof(CarrierSpacingArrayDepInfo_MS)
        };
    }
}
