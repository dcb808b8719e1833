/*
 * Provides the NR5G superior list and the RF bandwidth centre frequency to the shared
 * multi-carrier ACP measurement span dependency. The superiors are a fixed, ordered mix of
 * dependency type names and literal names. The centre frequency is read from the carrier info
 * collection stored in the data dictionary. It therefore follows whichever device that collection
 * currently selects.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;

namespace BriroDor.Measurements.Acpr
{
    public class NR5GAcprMeasSpanDepInfo : McAcprMeasSpanDepInfo
    {
        /// <summary>
        /// This method is static because it runs inside the base-constructor call, where instance
        /// members cannot be used. Type.Name returns the simple name without namespace or declaring
        /// type, so nested NR5GCommon types contribute only their own names.
        /// </summary>
        private static String[] ConstructSuperiors()
        {
            List<string> superiors = new List<string>();
            superiors.Add(typeof(PureSuperiorCenterFrequencyDepInfo).Name);
            superiors.Add(typeof(SpanDepInfo).Name);
            superiors.Add(typeof(NR5GCommon.ComponentCarrierFreqOffsetDepInfo).Name);
            superiors.Add(typeof(NR5GCommon.NumberOfComponentCarriersDepInfo).Name);
            superiors.Add(typeof(NR5GCommon.CarrierRefFrequencyDepInfo).Name);
            // Plain strings name superiors for which no type is referenced here.
            superiors.Add("CarrierIndex");
            superiors.Add("PowerReferenceType");
            superiors.Add(typeof(NR5GAcprNumOfCarriersDepInfo).Name);
            superiors.Add(typeof(CarrierMethodArrayDepInfo_BS).Name);
            superiors.Add(typeof(CarrierMethodArrayDepInfo_MS).Name);
            superiors.Add(typeof(CarrierFilterAlphaArrayDepInfo_BS).Name);
            superiors.Add(typeof(CarrierFilterAlphaArrayDepInfo_MS).Name);
            superiors.Add(typeof(OffsetFrequencyStateArrayDepInfo_BS).Name);
            superiors.Add(typeof(OffsetFrequencyStateArrayDepInfo_MS).Name);
            superiors.Add(typeof(OffsetFrequencyArrayDepInfo_BS).Name);
            superiors.Add(typeof(OffsetFrequencyArrayDepInfo_MS).Name);
            superiors.Add(typeof(OffsetMethodArrayDepInfo_BS).Name);
            superiors.Add(typeof(OffsetMethodArrayDepInfo_MS).Name);
            superiors.Add(typeof(OffsetFilterAlphaArrayDepInfo_BS).Name);
            superiors.Add(typeof(OffsetFilterAlphaArrayDepInfo_MS).Name);
            superiors.Add(typeof(OffsetTypeDepInfo).Name);
            superiors.Add(typeof(OffsetIntegrationBandwidthArrayDepInfo_BS).Name);
            superiors.Add(typeof(OffsetIntegrationBandwidthArrayDepInfo_MS).Name);
            superiors.Add(typeof(OffsetFreqDefineListArrayDepInfo).Name);
            superiors.Add(typeof(OffsetSideArrayDepInfo_BS).Name);
            superiors.Add(typeof(OffsetSideArrayDepInfo_MS).Name);
            superiors.Add("PartialSweepDepInfo");
            superiors.Add(typeof(AcpMethodDepInfo).Name);

            return superiors.ToArray();
        }

        public NR5GAcprMeasSpanDepInfo(IDataDictionary data, IAcprSpanCalculation acprSpanCalculation) :
            base(data, acprSpanCalculation, ConstructSuperiors())
        {
            // Unlike the RBW dependency, this class takes the collection from the dictionary under
            // "CarrierInfoCollection" and does not receive it as a constructor argument.
            _carrierInfoCollection = data.SafeGet<IMcAcpCarrierInfoCollection>("CarrierInfoCollection");
        }

        protected override IFrequencyParameter RFBWCenterFrequency
        {
            get
            {
                // A new parameter is built on every read, so changes made to the returned object
                // do not reach the carrier info.
                var rfbwCenterFreq = new FrequencyParameter();

                rfbwCenterFreq.Value = _carrierInfoCollection.CurrentCarrierInfo.RFBWCenterFrequency;

                return rfbwCenterFreq;
            }
        }

        private IMcAcpCarrierInfoCollection _carrierInfoCollection;
    }
}
