/*
 * Sets up the shared carrier frequency offset base for the mobile station, giving it the MS offset
 * array, the MS device and the MS carrier spacing array name. The constructor then fills the
 * carrier-count and carrier-info fields inherited from that base.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Acpr
{
    public class NR5GAcprCarrierFreqOffsetMSDepInfos : McAcprCarrierFreqOffsetDepInfoBase
    {

        public NR5GAcprCarrierFreqOffsetMSDepInfos(IDataDictionary dict, IMcAcpCarrierInfoCollection carrierInfoCollection)
           : base(dict.SafeGet("CarrierFreqOffsetArrayMS") as IFrequencyParameterArray, dict, m_superiours, RadioDevice.MS, "AcpCarrierSpacingArray_MS")
        {
            _modeNumOfCarriers = dict.SafeGet<IIntParameter>("NumComponentCarriers");
            _carrierInfoCollection = carrierInfoCollection;
        }

        static readonly Type[] m_superiours = { typeof(ReferenceCarrierFrequencyDepInfo_MS), typeof(CarrierSpacingArrayDepInfo_MS) };
    }
}
