/*
 * LTE-Advanced versions of the multi-carrier ACP span and measurement-span dependency objects.
 * Each passes its base class a list of superior dependency names built by a static
 * ConstructSuperiors method. Each also takes carrier frequency data from the CurrentCarrierInfo of
 * an injected carrier info collection. The span variant also writes the current carrier's RF
 * bandwidth center frequency and RF bandwidth into dictionary parameters.
 */
using System.Collections.Generic;
using System.Linq;
using BriroDor.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Span dependency whose superiors cover the carrier and offset arrays and the noise-bandwidth
    /// arrays for both BS and MS. The list also includes DeviceSelection and XAutoScaling.
    /// </summary>
    public class LteAdvAcpSpanDepInfo : McAcprSpanDepInfo
    {
        /// <summary>
        /// Set in the constructor and never replaced. CurrentCarrierInfo is read from it on every
        /// property access and every SetCFAndBw call.
        /// </summary>
        IMcAcpCarrierInfoCollection _carrierInfoCollection;
        protected override IFrequencyParameter RFBWCenterFrequency
        {
            get 
            { 
                // Each read builds a new, detached FrequencyParameter that carries only a value,
                // so changes made to the returned object are not written back anywhere.
                FrequencyParameter frequencyParam = new FrequencyParameter();
                frequencyParam.Value = _carrierInfoCollection.CurrentCarrierInfo.RFBWCenterFrequency;
                return frequencyParam;    
            }
        }
        /// <summary>
        /// Most names come from typeof(...).Name and so follow class renames. The literal strings,
        /// such as CarrierIndex, PowerReferenceType, XAutoScaling and AcpMeasurementNoiseBwDepInfo0
        /// to 4, do not.
        /// </summary>
        private static string[] ConstructSuperiors()
        {
            List<string> superiors = new List<string>();
            superiors.Add(typeof(PureSuperiorCenterFrequencyDepInfo).Name);
            superiors.Add(typeof(ComponentCarrierFreqOffsetDepInfo).Name);
            superiors.Add(typeof(NumberOfComponentCarriersDepInfo).Name);
            superiors.Add(typeof(CarrierRefFrequencyDepInfo).Name);
            superiors.Add("CarrierIndex");
            superiors.Add("PowerReferenceType");
            superiors.Add(typeof(LteAdvAcprNumOfCarriersDepInfo).Name);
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
        /// <summary>
        /// The static list is built while the base constructor arguments are evaluated.
        /// _carrierInfoCollection is assigned only after the base constructor has run, so it is
        /// still null while that constructor executes.
        /// </summary>
        public LteAdvAcpSpanDepInfo(IDataDictionary data, IAcprSpanCalculation acprSpanCalculation, IMcAcpCarrierInfoCollection carrierInfoCollection)
            : base(data, acprSpanCalculation, ConstructSuperiors())
        {
            _carrierInfoCollection = carrierInfoCollection;
        }

        /// <summary>
        /// Both targets are fetched by name on every call, and the current carrier's values are
        /// written into them. The results are stored in the dictionary rather than returned.
        /// </summary>
        protected override void SetCFAndBw()
        {
            IFrequencyParameter cfParam = _data.SafeGet<IFrequencyParameter>("McAcpCenterFrequency");
            cfParam.Value = _carrierInfoCollection.CurrentCarrierInfo.RFBWCenterFrequency;
            IFrequencyParameter rfbwParam = _data.SafeGet<IFrequencyParameter>("LteAdvRFBW");
            rfbwParam.Value = _carrierInfoCollection.CurrentCarrierInfo.RFBW;
        }
    }

    /// <summary>
    /// Measurement-span variant. Its superiors add SpanDepInfo, the BS and MS offset side arrays
    /// and PartialSweepDepInfo. It drops the carrier spacing arrays, the noise bandwidth arrays and
    /// names, DeviceSelection and XAutoScaling that the span variant lists. It does not override
    /// SetCFAndBw.
    /// </summary>
    public class LteAdvAcpMeasSpanDepInfo : McAcprMeasSpanDepInfo
    {
        IMcAcpCarrierInfoCollection _carrierInfoCollection;
        private static string[] ConstructSuperiors()
        {
            List<string> superiors = new List<string>();
            superiors.Add(typeof(PureSuperiorCenterFrequencyDepInfo).Name);
            // Span is a superior here, so the measurement span sits downstream of the span
            // dependency.
            superiors.Add(typeof(SpanDepInfo).Name);
            superiors.Add(typeof(ComponentCarrierFreqOffsetDepInfo).Name);
            superiors.Add(typeof(NumberOfComponentCarriersDepInfo).Name);
            superiors.Add(typeof(CarrierRefFrequencyDepInfo).Name);
            superiors.Add("CarrierIndex");
            superiors.Add("PowerReferenceType");
            superiors.Add(typeof(LteAdvAcprNumOfCarriersDepInfo).Name);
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

        public LteAdvAcpMeasSpanDepInfo(IDataDictionary data, IAcprSpanCalculation acprSpanCalculation, IMcAcpCarrierInfoCollection carrierInfoCollection)
            : base(data, acprSpanCalculation, ConstructSuperiors())
        {
            _carrierInfoCollection = carrierInfoCollection;
        }

        /// <summary>
        /// As in the span variant, each read returns a fresh detached parameter holding the current
        /// carrier's RF bandwidth center frequency.
        /// </summary>
        protected override IFrequencyParameter RFBWCenterFrequency
        {
            get 
            {
                FrequencyParameter frequencyParam = new FrequencyParameter();
                frequencyParam.Value = _carrierInfoCollection.CurrentCarrierInfo.RFBWCenterFrequency;
                return frequencyParam;
            }
        }
    }
} 
