/*
 * Hands the carrier info collection, the dictionary and an NR5G superior list to the shared
 * multi-carrier RBW dependency. All behaviour comes from McAcpRbwDepInfo. This class adds only the
 * ten superior types, which cover span, RBW settings, carrier counts, and the spacing and
 * power-present arrays for both devices.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Acpr
{
    public class NR5GAcpRbwDepInfo : McAcpRbwDepInfo
    {

        public NR5GAcpRbwDepInfo(IDataDictionary data, IMcAcpCarrierInfoCollection carrierInfoCollection)
            : base(carrierInfoCollection, data, _superiors)
        { }

        /// <summary>
        /// The array is static, so all instances share it. It has to be static because an argument
        /// to a base constructor call cannot refer to instance members.
        /// </summary>
        private static Type[] _superiors = {
                                              typeof(SpanDepInfo),
                                              typeof(RbwAutoDepInfo),
                                              typeof(AcpRbwFilterTypeDepInfo),
                                              typeof(AcpRbwFilterBwDepInfo),
                                              typeof(NR5GCommon.NumberOfComponentCarriersDepInfo),
                                              typeof(NR5GAcprNumOfCarriersDepInfo),
                                              typeof(CarrierSpacingArrayDepInfo_BS),
                                              typeof(CarrierSpacingArrayDepInfo_MS),
                                              typeof(CarrierPwrPresentArrayDepInfo_BS),
                                              typeof(CarrierPwrPresentArrayDepInfo_MS)
                                          };
    }
}
