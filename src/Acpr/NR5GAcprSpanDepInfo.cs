/*
 * Supplies the NR5G superior list, the RF bandwidth centre frequency and a centre-frequency and
 * bandwidth writer to the shared multi-carrier ACP span dependency. Every value comes from the
 * carrier info collection's current entry, which is BS or MS according to the device selection
 * when it is read. The superior list differs from the measurement-span one. It adds carrier
 * spacing, carrier noise bandwidth, the five indexed noise bandwidth names, device selection and X
 * auto scaling, and it leaves out span, partial sweep and offset side.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;

using Keysight;

namespace BriroDor.Measurements.Acpr
{
    public class NR5GAcprSpanDepInfo : McAcprSpanDepInfo
    {
        /// <summary>
        /// This method is static because it runs inside the base-constructor argument. The array
        /// keeps the order of the Add calls.
        /// </summary>
        private static String[] ConstructSuperiors()
        {
            List<string> superiors = new List<string>();
            superiors.Add(typeof( PureSuperiorCenterFrequencyDepInfo ).Name);
            superiors.Add(typeof(NR5GCommon.ComponentCarrierFreqOffsetDepInfo).Name);
            superiors.Add(typeof(NR5GCommon.NumberOfComponentCarriersDepInfo).Name);
            superiors.Add(typeof(NR5GCommon.CarrierRefFrequencyDepInfo).Name);
            superiors.Add("CarrierIndex");
            superiors.Add("PowerReferenceType");
            superiors.Add(typeof(NR5GAcprNumOfCarriersDepInfo).Name);
            superiors.Add(typeof(CarrierMethodArrayDepInfo_BS).Name);
            superiors.Add(typeof(CarrierMethodArrayDepInfo_MS).Name);
            superiors.Add(typeof(CarrierSpacingArrayDepInfo_BS).Name);
            superiors.Add(typeof(CarrierSpacingArrayDepInfo_MS).Name);
            superiors.Add(typeof(CarrierMeasurementNoiseBandwidthArrayDepInfo_BS).Name);
            superiors.Add(typeof(CarrierMeasurementNoiseBandwidthArrayDepInfo_MS).Name);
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
            // These five names match the noise-bandwidth superiors of
            // NR5GAcprCarrierMeasNoiseBwDepInfo.
            superiors.Add("AcpMeasurementNoiseBwDepInfo0");
            superiors.Add("AcpMeasurementNoiseBwDepInfo1");
            superiors.Add("AcpMeasurementNoiseBwDepInfo2");
            superiors.Add("AcpMeasurementNoiseBwDepInfo3");
            superiors.Add("AcpMeasurementNoiseBwDepInfo4");
            superiors.Add(typeof(AcpMethodDepInfo).Name);
            superiors.Add(typeof(DeviceSelectionDepInfo).Name);
            superiors.Add("XAutoScaling");

            return superiors.ToArray();
        }

        public NR5GAcprSpanDepInfo(IDataDictionary data, IAcprSpanCalculation acprSpanCalculation) :
            base(data, acprSpanCalculation, ConstructSuperiors())
        {
            _carrierInfoCollection = data.SafeGet<IMcAcpCarrierInfoCollection>("CarrierInfoCollection");
        }

        protected override IFrequencyParameter RFBWCenterFrequency
        {
            get
            {
                // A new parameter is built on each read, so editing the returned object leaves the
                // carrier info unchanged.
                var rfbwCenterFreq = new FrequencyParameter();

                rfbwCenterFreq.Value = _carrierInfoCollection.CurrentCarrierInfo.RFBWCenterFrequency;

                return rfbwCenterFreq;
            }
        }

        /// <summary>
        /// Writes the current carrier info's RF bandwidth centre into the McAcp centre frequency
        /// parameter, and its RF bandwidth into the NR5G RF bandwidth parameter. Each write reads
        /// CurrentCarrierInfo separately, so both values come from the device selected at that
        /// moment.
        /// </summary>
        protected override void SetCFAndBw()
        {
            IFrequencyParameter CFPara = _data.SafeGet<IFrequencyParameter>("McAcpCenterFrequency");
            CFPara.Value = _carrierInfoCollection.CurrentCarrierInfo.RFBWCenterFrequency;

            IFrequencyParameter FGENAnalysisBWPara = _data.SafeGet<IFrequencyParameter>("NR5GRFBW");
            FGENAnalysisBWPara.Value = _carrierInfoCollection.CurrentCarrierInfo.RFBW;
        }

        private IMcAcpCarrierInfoCollection _carrierInfoCollection;
    }
}
