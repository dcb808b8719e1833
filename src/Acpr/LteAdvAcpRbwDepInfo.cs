/*
 * Defines the LteAdv variant of the ACP RBW dependency info. It is a McAcpRbwDepInfo built from
 * the data dictionary and the carrier info collection, and it passes one fixed list of dependency
 * info types to the base constructor.
 */
using System;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Acpr
{
    public class LteAdvAcpRbwDepInfo : McAcpRbwDepInfo
	{
        /// <summary>
        /// Static and shared by every instance. The base constructor receives this array, covering
        /// span, RBW auto and filter settings, carrier counts, and the BS and MS spacing and
        /// power-present arrays.
        /// </summary>
        private static Type[] _superiors = {
                                     typeof(SpanDepInfo),
                                     typeof(RbwAutoDepInfo),
                                     typeof(AcpRbwFilterTypeDepInfo),
                                     typeof(AcpRbwFilterBwDepInfo),
                                     typeof(LteAdvCommon.NumberOfComponentCarriersDepInfo),
                                     typeof(LteAdvAcprNumOfCarriersDepInfo),
                                     typeof(CarrierSpacingArrayDepInfo_BS),
                                     typeof(CarrierSpacingArrayDepInfo_MS),
                                     typeof(CarrierPwrPresentArrayDepInfo_BS),
                                     typeof(CarrierPwrPresentArrayDepInfo_MS)
                           };

        public LteAdvAcpRbwDepInfo(IDataDictionary data, IMcAcpCarrierInfoCollection carrierInfoCollection) : base(carrierInfoCollection, data, _superiors) { }
	}
}
