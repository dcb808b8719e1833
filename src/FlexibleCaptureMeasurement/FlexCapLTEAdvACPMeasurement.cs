/*
 * Builds the channel table for a multi-carrier LTE-Advanced ACP measurement. There is one entry
 * per carrier, in ascending frequency order, plus one aggregated-channel entry when the power
 * reference type is AggregatedChanBandwidth. Carrier geometry comes from the carrier info
 * collection set up by FlexCapMcAcpMeasurement. The base-frequency, VBW and filter helpers come
 * from the base classes. The center frequency is read from a separate "McAcpCenterFrequency"
 * parameter.
 */
using AclrEnum = BriroDor.MAC.AclrEnum;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System.Collections;
    using System.Collections.Generic;
    using BriroDor.Measurements.Acpr;
    using BriroDor.MAC;
    using BriroDor.MAC.Sequencer;
    using BriroDor.Types;
    using Keysight.SA.Data;

    class FlexCapLteAdvAcpMeasurement : FlexCapMcAcpMeasurement
    {
        public FlexCapLteAdvAcpMeasurement(AcpInterface acpInterface)
            : base(acpInterface)
        {
        }

        protected override IFrequencyParameter CenterFrequency
        {
            get
            {
                return DataDictionary.SafeGet<IFrequencyParameter>("McAcpCenterFrequency");
            }
        }

        /// <summary>
        /// Fills carrierParamTable with one entry per carrier and adds two integration-band edges
        /// per carrier to carrierBoundaryFreqList. In aggregated mode it then adds the aggregated
        /// entry as the only reference.
        /// </summary>
        protected override void OnSetupForCarrierParams(RadioDevice deviceSelection, double upperSideBoundaryFreq, double lowerSideBoundaryFreq,
            Hashtable carrierParamTable, List<double> carrierBoundaryFreqList)
        {
            // Create the CarrierInfo list in ascending frequency order and determine the upper and lower active carrier indexes
            _carrierInfoCollection.CurrentCarrierInfo.CreateAscendingOrderEntireCarrierInfo();
            // These indexes and the ascending index list are valid only after the ascending-order
            // carrier info has been created just above.
            int lowerActiveCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.LowerActiveCarrierIndex;
            int upperActiveCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.UpperActiveCarrierIndex;

            // Base frequencies sit half a carrier spacing inside each side boundary, as computed
            // in FlexCapMcAcpMeasurement.
            m_upperSideBaseFrequency = CalcUpperSideBaseFrequency(upperSideBoundaryFreq);
            m_lowerSideBaseFrequency = CalcLowerSideBaseFrequency(lowerSideBoundaryFreq);

            for (int i = 0; i < NumberOfCarriers; i++)
            {
                // i is the position in frequency order, and carrierIndex is the carrier's own
                // index, which the name and the reference test use.
                int carrierIndex = _carrierInfoCollection.CurrentCarrierInfo.AcpAscendingOrderCarrierIndexList[i];
                McAcpSingleCarrierInfo carrierInfo = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[carrierIndex];

                AcpChannelParameters carrierParameter = new AcpChannelParameters();
                // Hashtable.Add throws on a duplicate key, so each carrier index may appear only
                // once in the ascending list.
                carrierParameter.Name = "Carrier" + carrierIndex.ToString();
                carrierParameter.IsEnable = true;
                carrierParameter.IsCarrier = true;
                carrierParameter.CarrierIndex = carrierIndex;

                // In aggregated mode no single carrier is the reference, because the aggregated
                // entry added later takes that role.
                if ((PowerRefTypeStateFactory.PowerRefType)this.CarrierPowerRefType.Value == PowerRefTypeStateFactory.PowerRefType.AggregatedChanBandwidth)
                {
                    carrierParameter.IsReference = false;
                }
                else
                {
                    // CarrierIndex is 1-based: a value of 2 makes the carrier with index 1 the
                    // reference.
                    carrierParameter.IsReference = (CarrierIndex.Value == carrierIndex + 1) ? true : false;
                }
                carrierParameter.ReferenceToIndex = -999;
                // Carriers with MeasureOn cleared stay in the table, marked as having no carrier
                // power.
                carrierParameter.IsCarrierPowerPresent = carrierInfo.MeasureOn;
                carrierParameter.IsLeftmostCarrier = (carrierIndex == lowerActiveCarrierIndex) ? true : false;
                carrierParameter.IsRightmostCarrier = (carrierIndex == upperActiveCarrierIndex) ? true : false;
                carrierParameter.CenterFrequency = carrierInfo.CarrierFrequency;
                carrierParameter.IntegBW = carrierInfo.ACPMeasNoiseBW;
                carrierParameter.InfoBwMode = true;
                carrierParameter.InfoBW = 0;

                // A VBW is derived from the integration bandwidth only for the RBW method; other
                // methods pass 0.
                if ((AclrEnum.MeasurementMethod)this.m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.RbwMethod)
                {
                    carrierParameter.VideoBW = CalcVbw_RbwMethod(carrierParameter.IntegBW);
                }
                else
                {
                    carrierParameter.VideoBW = 0;
                }

                FilterType filterType = (FilterType)this.m_filterType.Value;
                // Only Flattop maps to a flat-top filter; None and every other type map to
                // Gaussian.
                if (filterType == FilterType.None)
                {
                    carrierParameter.FilterType = AclrEnum.FilterType.Gaussian;
                }
                else if (filterType == FilterType.Flattop)
                {
                    carrierParameter.FilterType = AclrEnum.FilterType.Flattop;
                }
                else
                {
                    carrierParameter.FilterType = AclrEnum.FilterType.Gaussian;
                }

                //! RRC filter settings
                carrierParameter.RrcFilterState = carrierInfo.Method;
                carrierParameter.RrcFilterAlpha = 0.22;

                carrierParamTable.Add(carrierParameter.Name, carrierParameter);

                // Add boundary frequencies for all the carriers
                double carrierRefFrequency = carrierInfo.ChSpacingStartFrequency;
                // Each carrier adds the lower and upper edge of its integration band, centred on
                // its channel-spacing slot. Example: start 100 MHz, spacing 20 MHz and noise
                // bandwidth 18 MHz give a centre of 110 MHz and edges at 101 and 119 MHz.
                carrierBoundaryFreqList.Add(carrierRefFrequency + carrierInfo.ChannelSpacing / 2.0 - carrierInfo.ACPMeasNoiseBW / 2.0);
                carrierBoundaryFreqList.Add(carrierRefFrequency + carrierInfo.ChannelSpacing / 2.0 + carrierInfo.ACPMeasNoiseBW / 2.0);
            }

            if ((PowerRefTypeStateFactory.PowerRefType)this.CarrierPowerRefType.Value == PowerRefTypeStateFactory.PowerRefType.AggregatedChanBandwidth)
            {
                SetupForAggregatedChanBWParams(carrierParamTable);
            }

        }  // OnSetupForCarrierParams()

        /// <summary>
        /// Adds a single extra channel that spans the aggregated measurement bandwidth and acts as
        /// the power reference.
        /// </summary>
        private void SetupForAggregatedChanBWParams(Hashtable carrierParamTable)
        {
            int aggregatedChanBwNumber = 1;
            double aggregatedChanMeasBw = 0;
            double aggregatedChanMeasBwCenterFreq = _carrierInfoCollection.CurrentCarrierInfo.CarrierRefFrequency;
            // With no active carriers, the entry keeps zero width at the carrier reference
            // frequency and is not marked as the reference.
            if (_carrierInfoCollection.CurrentCarrierInfo.NumberOfActiveCarriers != 0)
            {
                aggregatedChanMeasBw = _carrierInfoCollection.CurrentCarrierInfo.AggregatedChanMeasBw;
                aggregatedChanMeasBwCenterFreq = _carrierInfoCollection.CurrentCarrierInfo.AggregatedChanMeasBwCenterFreq;
            }

            for (int i = 0; i < aggregatedChanBwNumber; i++)
            {
                AcpChannelParameters carrierParameter = new AcpChannelParameters();
                carrierParameter.Name = "AggregatedChanBw" + i.ToString();
                carrierParameter.IsEnable = true;
                carrierParameter.IsCarrier = true;
                // Indexed right after the real carriers; with 3 carriers this is index 3, named
                // "AggregatedChanBw0".
                carrierParameter.CarrierIndex = NumberOfCarriers + i;
                carrierParameter.IsReference = (_carrierInfoCollection.CurrentCarrierInfo.NumberOfActiveCarriers == 0) ? false : true;
                carrierParameter.IsCarrierPowerPresent = true;
                // Counted as carrier power but kept out of the total carrier power, so the
                // carriers it spans are not added twice.
                carrierParameter.ContributeToCarrierTotalPower = false;
                carrierParameter.CenterFrequency = aggregatedChanMeasBwCenterFreq;
                carrierParameter.IntegBW = aggregatedChanMeasBw;
                carrierParameter.InfoBwMode = true;
                carrierParameter.InfoBW = 0;

                // VBW and filter choice follow the same rules as the per-carrier entries.
                if ((AclrEnum.MeasurementMethod)this.m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.RbwMethod)
                {
                    carrierParameter.VideoBW = CalcVbw_RbwMethod(carrierParameter.IntegBW);
                }
                else
                {
                    carrierParameter.VideoBW = 0;
                }

                FilterType filterType = (FilterType)this.m_filterType.Value;
                if (filterType == FilterType.None)
                {
                    carrierParameter.FilterType = AclrEnum.FilterType.Gaussian;
                }
                else if (filterType == FilterType.Flattop)
                {
                    carrierParameter.FilterType = AclrEnum.FilterType.Flattop;
                }
                else
                {
                    carrierParameter.FilterType = AclrEnum.FilterType.Gaussian;
                }

                carrierParamTable.Add(carrierParameter.Name, carrierParameter);
            }
        }

    }  // FlexCapLteAdvAcpMeasurement

}  // namespace BriroDor.Measurements.FlexibleCaptureMeasurement
