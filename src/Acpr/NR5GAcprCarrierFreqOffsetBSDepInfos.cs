/*
 * Sets up the shared carrier frequency offset base for the base station, giving it the BS offset
 * array, the BTS device and the BS carrier spacing array name. The constructor then fills the
 * carrier-count and carrier-info fields inherited from that base.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Acpr
{
    public class NR5GAcprCarrierFreqOffsetBSDepInfos : McAcprCarrierFreqOffsetDepInfoBase
    {

        public NR5GAcprCarrierFreqOffsetBSDepInfos(IDataDictionary dict, IMcAcpCarrierInfoCollection carrierInfoCollection)
           : base(dict.SafeGet("CarrierFreqOffsetArrayBS") as IFrequencyParameterArray, dict, m_superiours, RadioDevice.BTS, "AcpCarrierSpacingArray_BS")
        {
            _modeNumOfCarriers = dict.SafeGet<IIntParameter>("NumComponentCarriers");
            _carrierInfoCollection = carrierInfoCollection;
        }

        static readonly Type[] m_superiours = { typeof(ReferenceCarrierFrequencyDepInfo_BS), typeof(CarrierSpacingArrayDepInfo_BS) };
    }
}
