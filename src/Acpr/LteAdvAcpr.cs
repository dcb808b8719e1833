/*
 * Sets up the LTE-Advanced multi-carrier adjacent channel power measurement on top of McAcpr. It
 * registers extra data objects, including a second dictionary key, "LteAdvRFBWCenterFrequency",
 * for the shared center frequency. It then wires dependency infos so that span, attenuation,
 * preselector and microwave path all follow that frequency, and so that carrier, offset and
 * sub-block parameters stay consistent. For each sweep it fills the channel table in ascending
 * carrier-frequency order and may add an aggregated-bandwidth reference row, which
 * OnProcessResults strips out again. Offsets that overlap an interference band are disabled, and
 * recalled states with older array keys are copied into the newer BW CC arrays.
 */
using System;
using System.Linq;
using BriroDor.Common;
using BriroDor.LteAdv;
using BriroDor.MAC;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;
using Xsa.Measurement.Core;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Measurements.VSA;
using AclrEnum = BriroDor.MAC.AclrEnum;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Abstract LTE-Advanced ACPR measurement; CreateSpecificDataObjects adds only the FDD ACPR
    /// state factory, and every frequency-dependent dependency info is bound to the
    /// "LteAdvRFBWCenterFrequency" key.
    /// </summary>
    public abstract class LteAdvAcpr : McAcpr
    {
        public LteAdvAcpr(IApplication parent, IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode, 12)
        {
        }

        /// <summary>
        /// Overrides the base center frequency with the parameter registered under
        /// "McAcpCenterFrequency", so the inherited offset and span logic reads this measurement's
        /// own center.
        /// </summary>
        protected override IFrequencyParameter CenterFrequency
        {
            get
            {
                return DataDictionary.SafeGet<IFrequencyParameter>("McAcpCenterFrequency");
            }
        }


        protected override void CreateDataObjects(StateFactoryManager manager)
        {
            base.CreateDataObjects(manager);

            // Adds the carrier power reference type state (aggregated bandwidth or a single
            // carrier), which OnSetupForCarrierParams reads to decide which row is the reference.
            manager.Add(new PowerRefTypeStateFactory(DataDictionary, ScpiName, 1), true);    // Carrier Power Reference type
            manager.Add(new LteAdvSharedCarrierParamsStateFactory(this, false, false), true);
            // Registers the existing "Center Frequency" object under a second key, so lookups by
            // "LteAdvRFBWCenterFrequency" in the span, attenuation, preselector and microwave path
            // setup all get this same parameter instance.
            DataDictionary.Add("LteAdvRFBWCenterFrequency", DataDictionary["Center Frequency"]);

            ((ISetting)DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency")).SaveRecallType = SaveRecallType.NonVolatile;
            
            // Keeps the component-carrier count parameter in m_presetNumOfCarriers; it exists only
            // after LteAdvSharedCarrierParamsStateFactory has been added above.
            m_presetNumOfCarriers = DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers");
        }

        protected override void CreateSpecificDataObjects(StateFactoryManager manager)
        {
            manager.Add(new LteAdvFDDAcprStateFactory(), true);
        }

        protected override void CreateMarkerDataHandler()
        {
            m_markerDataHandler = new LteAdvAcprMarkerDataHandler(DataDictionary);
        }
       

        /// <summary>
        /// Builds the dependency graph in three stages: LTE-specific superiors first, then the base
        /// infos, then carrier, offset and reference infos. Two base infos are replaced, and
        /// finally the per-offset and sub-block infos are added. The aliases and arrays it reads
        /// must already exist from CreateDataObjects.
        /// </summary>
        protected override void AddDependencyInfos()
        {
            IFrequencyParameter RFBW = _dataDictionary.SafeGet<IFrequencyParameter>("LteAdvRFBW");
            IFrequencyParameter LteAdvRFBWCenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("LteAdvRFBWCenterFrequency");

            // RF bandwidth and its center frequency are made pure superiors, so other settings
            // depend on them and never change them.
            DependencyResolver.Add(new PureSuperiorSpanDepInfo(RFBW));
            DependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(LteAdvRFBWCenterFrequency));

            DependencyResolver.Add(new ComponentCarrierFreqOffsetDepInfo(DataDictionary));
            DependencyResolver.Add(new CarrierRefFrequencyDepInfo(DataDictionary));
            DependencyResolver.Add(new NumberOfComponentCarriersDepInfo(DataDictionary));
            DependencyResolver.Add(new DemodLteBWDepInfo(DataDictionary));

            // The base infos are added in the middle so that the LteAdv carrier infos below come
            // after them in the resolver.
            base.AddDependencyInfos();

            DependencyResolver.Add(new LteAdvAcprNumOfCarriersDepInfo(DataDictionary));

            DependencyResolver.Add(new LteAdvAcprCarrierSystemBwDepInfos(DataDictionary));
            DependencyResolver.Add(new LteAdvAcprCarrierMeasureStateDepInfo(DataDictionary));
            DependencyResolver.Add(new LteAdvAcprCarrierMeasNoiseBwDepInfos(DataDictionary));
            // The MS and BS frequency-offset infos share _carrierInfoCollection with the span and
            // RBW infos, so they all see the same carrier layout.
            DependencyResolver.Add(new LteAdvAcprCarrierFreqOffsetMSDepInfos(DataDictionary, _carrierInfoCollection));
            DependencyResolver.Add(new LteAdvAcprCarrierFreqOffsetDepInfos(DataDictionary));
            DependencyResolver.Add(new LteAdvAcprCarrierFreqOffsetBSDepInfos(DataDictionary, _carrierInfoCollection));
            DependencyResolver.Add(new McAcprRefCarrierDepInfo(DataDictionary));
            DependencyResolver.Add(new LteAdvAcprBWCCRefCarrierBSDepInfos(DataDictionary));
            DependencyResolver.Add(new LteAdvAcprBWCCRefCarrierMSDepInfos(DataDictionary));
            DependencyResolver.Add(new MultiCarrierArrayDepInfo(DataDictionary));
            DependencyResolver.Add(new McAcpViewSwitchDepInfo(DataDictionary));
            DependencyResolver.Add(new McAcpViewSwitchNselDepInfo(DataDictionary));

            DependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, "PowerReferenceType"));
            DependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, "CarrierIndex"));

            // Removal is by the type's simple name; the LTE-Advanced RBW info, which also reads
            // _carrierInfoCollection, takes its place.
            DependencyResolver.Remove(typeof(RbwDepInfo).Name);
            DependencyResolver.Add(new LteAdvAcpRbwDepInfo(DataDictionary, _carrierInfoCollection));

            // The generic center-frequency info is removed without a replacement here; the center
            // is governed by the PureSuperiorCenterFrequencyDepInfo added above.
            DependencyResolver.Remove(typeof(CenterFreqDepInfo).Name);

            IFrequencyParameter center;
            // Adds one noise-bandwidth info for each of the five power-measurement parameter sets,
            // with suffixes "0" to "4"; AdjustDependencyInfosForDerivedClass adds the instigator
            // names using the same five suffixes.
            for (int i = 0; i < 5; i++)
            {
                string offsetNumString = i.ToString();
                // Each parameter-set entry is cast with 'as', so an entry that is not a
                // DataDictionary is passed on as null.
                DataDictionary dataDict = _dataDictionary[LteAdvNameStrings.LteAdvPowerMeasParamSet[i]] as DataDictionary;
                DependencyResolver.Add(new AcpMeasurementNoiseBwDepInfo(dataDict, offsetNumString));
            }

            // Restart infos for mode-setup parameters; AdjustDependencyInfosForDerivedClass
            // registers the matching instigators through LteAdvUtils.
            LteAdvUtils.AddModeSetupParamRestartDepInfos(DataDictionary, DependencyResolver);

            // SubBlockGap must be a pure superior before the inner-offset infos are added, because
            // each of them lists "SubBlockGap" as an instigator.
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "SubBlockGap", false));
            center = _dataDictionary.SafeGet<IFrequencyParameter>("SubBlockGap");
            AddInnerOffsetPowerRefTypeDepInfosToDR(center);
        }

        /// <summary>
        /// Adds a query-only diagnostic node DIAG:LTEA:ACPower:MFILe. LTEA and ACPower are looked
        /// up first and created only if missing, so a subtree that already exists is reused instead
        /// of duplicated. The DIAG node must already exist in the tree.
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);

            ScpiNode diagNode = theTree.FindNode("DIAG");
            ScpiNode ltea = diagNode.FindChild("LTEA");
            if (ltea == null)
            {
                ltea = diagNode.AddChild("LTEA");
            }
            ScpiNode ACPowerNode = ltea.FindChild("ACPower");
            if (ACPowerNode == null)
            {
                ACPowerNode = ltea.AddChild("ACPower");
            }

            #region diag:ltea:acpower:mfil
            StringDataElement ScpiPr = new StringDataElement("");
            StringParameter PR = new StringParameter(ScpiPr);
            // The query is answered by calling QueryMaskFileUIAction; its string is carried back
            // through ScpiPr.
            QueryUIAction UIA = new QueryUIAction(new QueryMaskFileUIActionDelegate(QueryMaskFileUIAction), ScpiPr, null);
            ScpiQuery query = new ScpiQuery(null, UIA, PR);
            ScpiNode aMfileNode = new ScpiNode("MFILe", null, query);
            ACPowerNode.AddChild(aMfileNode);
            #endregion
        }

        public delegate string QueryMaskFileUIActionDelegate();

        /// <summary>
        /// Returns the two ACP mask file names from the limit preset, joined by a comma, with
        /// "NULL" in place of a null name. For example, {"a.csv", null} gives "a.csv,NULL" and
        /// {null, null} gives "NULL,NULL". The returned array must have at least two entries.
        /// </summary>
        public string QueryMaskFileUIAction()
        {
            string regValue = "";

            string[] maskFileName = _limitPreset.GetAcpMaskFileName();

            if (maskFileName[0] == null)
            {
                regValue = "NULL,";
            }
            else
            {
                regValue = maskFileName[0] + ",";
            }

            if (maskFileName[1] == null)
            {
                regValue += "NULL";
            }
            else
            {
                regValue += maskFileName[1];
            }
            return regValue;
        }


        /// <summary>
        /// The span and measurement-span infos derive span from the carrier layout in
        /// _carrierInfoCollection; the reference-frequency info is tied to the RF bandwidth center
        /// alias.
        /// </summary>
        protected override void AddSpanDepInfo()
        {
            DependencyResolver.Add(new LteAdvAcpSpanDepInfo(DataDictionary, this, _carrierInfoCollection));
            DependencyResolver.Add(new McCarrierRefFreqDepInfo(DataDictionary, "LteAdvRFBWCenterFrequency"));
            DependencyResolver.Add(new LteAdvAcpMeasSpanDepInfo(DataDictionary, this, _carrierInfoCollection));
        }

        /// <summary>
        /// Builds the attenuation infos around the RF bandwidth center alias and Span. The preamp,
        /// band, reference oscillator and external reference infos are added first, and the type
        /// lists passed to the factory name exactly those dependency-info types.
        /// </summary>
        protected override void AddAttenuationDepInfos()
        {
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            IFrequencyParameter centerFrequency= _dataDictionary.SafeGet<IFrequencyParameter>("LteAdvRFBWCenterFrequency");

            AttenParamFactory.AddAttenDepInfos(
                DataDictionary, DependencyResolver, centerFrequency, Span,
                DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                new[] { typeof(PureSuperiorCenterFrequencyDepInfo), typeof(SpanDepInfo), typeof(InternalPreampOnOffDepInfo) },
                new[] { typeof(PureSuperiorCenterFrequencyDepInfo), typeof(SpanDepInfo), typeof(ElecAttenOnDepInfo) }
                );

            // Pre-adjust auto attenuation uses the same center frequency and span as the infos
            // above.
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, centerFrequency, Span);

            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);
        }
        
        protected override void AddPreSelectorDepInfo()
        {
            // Band-zero detection follows the RF bandwidth center alias and Span, listing the
            // center-frequency and span info types.
            IFrequencyParameter centerFrequency= _dataDictionary.SafeGet<IFrequencyParameter>("LteAdvRFBWCenterFrequency");
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, centerFrequency, Span,
                new[] { typeof(PureSuperiorCenterFrequencyDepInfo), typeof(SpanDepInfo) }));
        }

        protected override void AddMicrowaePathControlDepInfos()
        {
            IFrequencyParameter centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("LteAdvRFBWCenterFrequency");
            // The low-band switch bypass info uses the alias center frequency and lists the preamp
            // on/off, preamp band and center-frequency info types.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(
                DependencyResolver, this,
                null,
                true,
                true,
                new LowBandSwitchBypassDepInfo(
                    DataDictionary,
                    centerFrequency,
                    new[] { typeof(InternalPreampOnOffDepInfo),
                            typeof(InternalPreampBandDepInfo),
                            typeof(PureSuperiorCenterFrequencyDepInfo)
                          })
                );
        }

        
        /// <summary>
        /// The instigator names must equal the names of infos added in AddDependencyInfos:
        /// "PowerReferenceType" and "CarrierIndex" match the pure superior arrays, and the five
        /// noise-bandwidth names match the per-offset infos.
        /// </summary>
        protected override void AdjustDependencyInfosForDerivedClass(List<string> gaInstigators)
        {
            base.AdjustDependencyInfosForDerivedClass(gaInstigators);
            gaInstigators.Add("PowerReferenceType");
            gaInstigators.Add("CarrierIndex");

            for (int i = 0; i < 5; i++)
            {
                string offsetNumString = i.ToString();
                gaInstigators.Add("AcpMeasurementNoiseBwDepInfo" + offsetNumString);
            }

            LteAdvUtils.AddModeSetupParamRestartInstigators(gaInstigators);
        }

        /// <summary>
        /// Appends one channel row per carrier to carrierParamTable in ascending frequency order,
        /// plus two boundary frequencies per carrier to carrierBoundaryFreqList. When the reference
        /// type is aggregated bandwidth, it then appends one aggregated row. The ascending order is
        /// rebuilt first, so the index lists read below are current.
        /// </summary>
        protected override void OnSetupForCarrierParams(RadioDevice deviceSelection, double upperSideBoundaryFreq, 
            double lowerSideBoundaryFreq, ArrayList carrierParamTable, List<double> carrierBoundaryFreqList)
        {
            _carrierInfoCollection.CurrentCarrierInfo.CreateAscendingOrderEntireCarrierInfo();

            int lowerActiveCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.LowerActiveCarrierIndex;
            int upperActiveCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.UpperActiveCarrierIndex;

            // The side base frequencies come from the boundary arguments passed by the caller and
            // are stored in fields.
            m_upperSideBaseFrequency = CalcUpperSideBaseFrequency(upperSideBoundaryFreq);
            m_lowerSideBaseFrequency = CalcLowerSideBaseFrequency(lowerSideBoundaryFreq);

            for (int ccCount = 0; ccCount < NumberOfCarriers.Value; ccCount++)
            {
                // ccCount is a position in frequency order, and the list maps it to the carrier's
                // own index. For example, if carrier 1 lies below carrier 0, position 0 maps to
                // index 1.
                int acpAscendingOrderCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.AcpAscendingOrderCarrierIndexList[ccCount];

                var singleCarrierInfo = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[acpAscendingOrderCarrierIndex];

                AcpChannelParameters channelParams = new AcpChannelParameters();

                channelParams.Name = "Carrier" + acpAscendingOrderCarrierIndex;
                channelParams.IsEnable = true;
                channelParams.IsCarrier = true;
                channelParams.CarrierIndex = acpAscendingOrderCarrierIndex;
                // With aggregated bandwidth as reference, no single carrier is the reference.
                // Otherwise CarrierIndex is 1-based, so a value of 1 marks the carrier whose index
                // is 0.
                if (CarrierPowerRefType.Value == PowerRefTypeStateFactory.PowerRefType.AggregatedChanBandwidth)
                {
                    channelParams.IsReference = false;
                }
                else
                {
                    channelParams.IsReference = CarrierIndex.Value == acpAscendingOrderCarrierIndex + 1;
                }
                channelParams.ReferenceToIndex = -999;
                channelParams.IsCarrierPowerPresent = singleCarrierInfo.MeasureOn;
                // Leftmost and rightmost are judged against the active carrier indices, not
                // against every configured carrier.
                channelParams.IsLeftmostCarrier = (acpAscendingOrderCarrierIndex == lowerActiveCarrierIndex);
                channelParams.IsRightmostCarrier = (acpAscendingOrderCarrierIndex == upperActiveCarrierIndex);
                channelParams.CenterFrequency = singleCarrierInfo.CarrierFrequency;
                channelParams.IntegBW = singleCarrierInfo.ACPMeasNoiseBW;
                channelParams.InfoBwMode = true;
                channelParams.InfoBW = 0;
                // Video bandwidth is derived from the integration bandwidth only for the RBW sweep
                // method; other methods get 0.
                if (MeasurementMethod.Value == AclrEnum.MeasurementMethod.RBW_Sweep)
                    channelParams.VideoBW = CalcVbw_RbwMethod(channelParams.IntegBW);
                else
                    channelParams.VideoBW = 0;
                // Only Flattop keeps its own filter type; every other filter setting maps to
                // RectangularAndGaussian.
                var filterType = (FilterType) m_filterType.Value;
                if (filterType == FilterType.Flattop)
                {
                    channelParams.FilterType = AclrEnum.FilterType.Flattop;
                }
                else
                {
                    channelParams.FilterType = AclrEnum.FilterType.RectangularAndGaussian;
                }

                channelParams.RrcFilterState = singleCarrierInfo.Method;
                channelParams.RrcFilterAlpha = singleCarrierInfo.RRCFilterAlpha;

                carrierParamTable.Add(channelParams);

                double chSpacingStartFrequency = singleCarrierInfo.ChSpacingStartFrequency;

                // The two boundaries are centered on the middle of the carrier's channel spacing
                // and are ACPMeasNoiseBW apart. Example: a start of 1.000 GHz, a spacing of 20 MHz
                // and a noise bandwidth of 18 MHz give a center of 1.010 GHz, so 1.001 GHz and
                // 1.019 GHz are added.
                carrierBoundaryFreqList.Add(chSpacingStartFrequency + singleCarrierInfo.ChannelSpacing / 2 
                                            - singleCarrierInfo.ACPMeasNoiseBW / 2);
                carrierBoundaryFreqList.Add(chSpacingStartFrequency + singleCarrierInfo.ChannelSpacing / 2 
                                            + singleCarrierInfo.ACPMeasNoiseBW / 2);
            }

            // The aggregated row is appended after all carrier rows, so its index follows the last
            // carrier's.
            if (CarrierPowerRefType.Value == PowerRefTypeStateFactory.PowerRefType.AggregatedChanBandwidth)
            {
                SetupForAggregatedChanBWParams(carrierParamTable);
            }
        }

        /// <summary>
        /// Adds one row named "AggregatedChanBw0" covering the aggregated measurement bandwidth,
        /// with CarrierIndex equal to NumberOfCarriers (4 carriers give index 4). With no active
        /// carriers the row keeps bandwidth 0, is centered on CarrierRefFrequency and is not the
        /// reference. The row is kept out of the carrier total power, and OnProcessResults finds it
        /// by its name.
        /// </summary>
        private void SetupForAggregatedChanBWParams(ArrayList carrierParamTable)
        {
            int numberOfAggregatedChanBWParams = 1;
            double AggregatedChannelBandwidth = 0;
            double aggregatedChanMeasBwCenterFreq = _carrierInfoCollection.CurrentCarrierInfo.CarrierRefFrequency;
            if (_carrierInfoCollection.CurrentCarrierInfo.NumberOfActiveCarriers != 0)
            {
                AggregatedChannelBandwidth = _carrierInfoCollection.CurrentCarrierInfo.AggregatedChanMeasBw;
                aggregatedChanMeasBwCenterFreq = _carrierInfoCollection.CurrentCarrierInfo.AggregatedChanMeasBwCenterFreq;
            }

            for (int BWCount = 0; BWCount < numberOfAggregatedChanBWParams; BWCount++)
            {
                AcpChannelParameters channelParams = new AcpChannelParameters();
                channelParams.Name = "AggregatedChanBw" + BWCount;
                channelParams.IsEnable = true;
                channelParams.IsCarrier = true;
                channelParams.CarrierIndex = NumberOfCarriers.Value + BWCount;
                channelParams.IsReference = _carrierInfoCollection.CurrentCarrierInfo.NumberOfActiveCarriers == 0 ? false : true;
                channelParams.IsCarrierPowerPresent = true;
                channelParams.ContributeToCarrierTotalPower = false;
                channelParams.CenterFrequency = aggregatedChanMeasBwCenterFreq;
                channelParams.IntegBW = AggregatedChannelBandwidth;
                channelParams.InfoBwMode = true;
                channelParams.InfoBW = 0;
                if (MeasurementMethod.Value == AclrEnum.MeasurementMethod.RBW_Sweep)
                    channelParams.VideoBW = CalcVbw_RbwMethod(channelParams.IntegBW);
                else
                    channelParams.VideoBW = 0;
                var filterType = (FilterType)m_filterType.Value;
                if (filterType == FilterType.Flattop)
                {
                    channelParams.FilterType = AclrEnum.FilterType.Flattop;
                }
                else
                {
                    channelParams.FilterType = AclrEnum.FilterType.RectangularAndGaussian;
                }

                carrierParamTable.Add(channelParams);
            }

        }

        /// <summary>
        /// Computes an outer offset center by giving the shared OffsetFrequencyCalculator the
        /// outer-offset arrays and two carriers. The lowest configured carrier serves the negative
        /// side and the highest serves the positive side. All five calculator properties are set on
        /// every call because CalculateInnerOffsetCenterFrequency overwrites them with its
        /// inner-offset values.
        /// </summary>
        public override double CalculateOffsetCenterFrequency(Offset offsetSelection, OffsetSideSelection offsetSide)
        {
            int lowerCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.LowerCarrierIndex;
            int upperCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.UpperCarrierIndex;
            
            McAcpSingleCarrierInfo lowestCarrierInfo = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[lowerCarrierIndex];
            McAcpSingleCarrierInfo highestCarrierInfo = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[upperCarrierIndex];

            AcpCarrierInfo LowestCarrierInfo = new AcpCarrierInfo()
            {
                CenterFrequency = lowestCarrierInfo.CarrierFrequency,
                Spacing = lowestCarrierInfo.ChannelSpacing,
                FreqFromCenterToBlockEdge = lowestCarrierInfo.Foffset_RAT
            };
            AcpCarrierInfo highestCarrierInfo1 = new AcpCarrierInfo()
            {
                CenterFrequency = highestCarrierInfo.CarrierFrequency,
                Spacing = highestCarrierInfo.ChannelSpacing,
                FreqFromCenterToBlockEdge = highestCarrierInfo.Foffset_RAT
            };

            OffsetFrequencyCalculator.OffsetFreqDefine = OffsetFreqDefine;
            OffsetFrequencyCalculator.OffsetIntegBwArray = OffsetIntegrationBandWidth;
            OffsetFrequencyCalculator.OffsetFreqArray = OffsetFrequency;
            OffsetFrequencyCalculator.CarrierInfoForNegative = LowestCarrierInfo;
            OffsetFrequencyCalculator.CarrierInfoForPositive = highestCarrierInfo1;

            return OffsetFrequencyCalculator.CalculateOffsetCenterFrequency(offsetSelection, offsetSide);
        }

        /// <summary>
        /// An outer offset is disabled when its integration band overlaps the interference band;
        /// otherwise the base decides. The overlap test is strict, so bands that only touch stay
        /// enabled. Example: an offset at 1.030 GHz with 4 MHz spans 1.028 to 1.032 GHz;
        /// interference from 1.031 GHz disables it, but interference starting at exactly 1.032 GHz
        /// does not.
        /// </summary>
        public override bool IsOffsetEnable(Offset offsetSelection, OffsetSideSelection offsetSide)
        {
            if (LteAdvEntireCarrierInfo.InterferencePresent)
            {
                var offsetCenterFrequency = CalculateOffsetCenterFrequency(offsetSelection, offsetSide);
                var offset = OffsetIntegrationBandWidth[(int)offsetSelection].Value;
                double offsetStartFrequency = offsetCenterFrequency - offset / 2;
                double offsetStopFrequency = offsetCenterFrequency + offset / 2;

                if (LteAdvEntireCarrierInfo.InterferenceStartFrequency < offsetStopFrequency 
                    && LteAdvEntireCarrierInfo.InterferenceStopFrequency > offsetStartFrequency)
                {
                    return false;
                }
            }
            return base.IsOffsetEnable(offsetSelection, offsetSide);
        }

        /// <summary>
        /// Applies the same strict overlap test to inner offsets, using the inner center frequency
        /// with its default gap index and the inner integration bandwidth.
        /// </summary>
        protected override bool IsInnerOffsetEnable(Offset offsetSelection, OffsetSideSelection offsetSide)
        {
            if (LteAdvEntireCarrierInfo.InterferencePresent)
            {
                var offsetCenterFrequency = CalculateInnerOffsetCenterFrequency(offsetSelection, offsetSide);
                var offset = InnerOffsetIntegrationBandWidth[(int)offsetSelection].Value;
                double offsetStartFrequency = offsetCenterFrequency - offset / 2;
                double offsetStopFrequency = offsetCenterFrequency + offset / 2;

                if (LteAdvEntireCarrierInfo.InterferenceStartFrequency < offsetStopFrequency 
                    && LteAdvEntireCarrierInfo.InterferenceStopFrequency > offsetStartFrequency)
                {
                    return false;
                }
            }
            return base.IsInnerOffsetEnable(offsetSelection, offsetSide);
        }


        /// <summary>
        /// Removes the aggregated-bandwidth rows added during setup from both the parameter and the
        /// results tables before base processing. Matches are copied to lists first, so removing
        /// them does not alter a collection that is being enumerated. If any aggregated result was
        /// removed, every remaining result gets empty reference index lists.
        /// </summary>
        protected override void OnProcessResults()
        {
            var ChannelParameters = m_acprEngine.ChannelParametersTable.Cast<AcpChannelParameters>()
                                    .Where(channelParameter => channelParameter.Name.Contains("AggregatedChanBw")).ToList();
            for (int i = 0; i < ChannelParameters.Count(); i++)
            {
                m_acprEngine.ChannelParametersTable.Remove(ChannelParameters[i]);
            }
            var ChannelResults = m_acprEngine.ChannelResultsTable.Cast<AcpChannelResults>()
                                    .Where(channelResult => channelResult.Name.Contains("AggregatedChanBw")).ToList();
            for (int i = 0; i < ChannelResults.Count(); i++)
            {
                m_acprEngine.ChannelResultsTable.Remove(ChannelResults[i]);
            }

            if (ChannelResults.Count() > 0)
            {
                foreach (AcpChannelResults result in m_acprEngine.ChannelResultsTable)
                {
                    result.ReferenceBlockIndices = new List<int>();
                    result.ReferenceCarrierIndices = new List<int?>();
                }
            }

            base.OnProcessResults();
        }


        /// <summary>
        /// Computes an inner offset center inside the gap after sub-block gapIndex+1; sub-block ids
        /// are 1-based, so gapIndex 0 means the gap between sub-blocks 1 and 2. The highest carrier
        /// of the lower sub-block serves the positive side and the lowest carrier of the upper
        /// sub-block serves the negative side, so both sides point into the gap. The method returns
        /// 0 when the upper sub-block has no carriers.
        /// </summary>
        protected override double CalculateInnerOffsetCenterFrequency(Offset offsetSelection, OffsetSideSelection offsetSide, int gapIndex = 0)
        {
            _carrierInfoCollection.CurrentCarrierInfo.CreateAscendingOrderEntireCarrierInfo();
            int leftInnerOffsetSubblockId = gapIndex + 1;
            int rightInnerOffsetSubblockId = gapIndex + 2;
            BriroDor.Utils.AssertUtil.DebugAssert(_carrierInfoCollection.CurrentCarrierInfo.GetSubblockCarrierInfos(leftInnerOffsetSubblockId).Count > 0);
            if (_carrierInfoCollection.CurrentCarrierInfo.GetSubblockCarrierInfos(rightInnerOffsetSubblockId).Count == 0)
            {
                return 0;
            }
            
            int lowerCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.GetSubblockLowestCarrierInfo(rightInnerOffsetSubblockId).Index;
            int upperCarrierIndex = _carrierInfoCollection.CurrentCarrierInfo.GetSubblockHighestCarrierInfo(leftInnerOffsetSubblockId).Index;
            McAcpSingleCarrierInfo lowestCarrierInfo = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[lowerCarrierIndex];
            McAcpSingleCarrierInfo highestCarrierInfo = _carrierInfoCollection.CurrentCarrierInfo.McAcpCarrierInfoList[upperCarrierIndex];

            AcpCarrierInfo LowestCarrierInfo = new AcpCarrierInfo()
            {
                CenterFrequency = lowestCarrierInfo.CarrierFrequency,
                Spacing = lowestCarrierInfo.ChannelSpacing,
                FreqFromCenterToBlockEdge = lowestCarrierInfo.Foffset_RAT
            };
            AcpCarrierInfo highestCarrierInfo1 = new AcpCarrierInfo()
            {
                CenterFrequency = highestCarrierInfo.CarrierFrequency,
                Spacing = highestCarrierInfo.ChannelSpacing,
                FreqFromCenterToBlockEdge = highestCarrierInfo.Foffset_RAT
            };

            // These settings overwrite what CalculateOffsetCenterFrequency put on the shared
            // calculator, so the two methods must each set every property before calculating.
            OffsetFrequencyCalculator.OffsetFreqDefine = InnerOffsetFreqDefine;
            OffsetFrequencyCalculator.OffsetIntegBwArray = InnerOffsetIntegrationBandWidth;
            OffsetFrequencyCalculator.OffsetFreqArray = InnerOffsetFrequency;
            OffsetFrequencyCalculator.CarrierInfoForNegative = LowestCarrierInfo;
            OffsetFrequencyCalculator.CarrierInfoForPositive = highestCarrierInfo1;

            return OffsetFrequencyCalculator.CalculateOffsetCenterFrequency(offsetSelection, offsetSide);
        }

        /// <summary>
        /// After base recall, copies older saved arrays into the BW CC arrays, but only when the
        /// newer key is absent and the older one is present. Only the first two elements are
        /// copied, so each older array must hold at least two values of the cast type. The older
        /// key is then removed from the caller's hashtable.
        /// </summary>
        public override void RecallingState(Hashtable data)
        {
            base.RecallingState(data);

            if (!data.Contains("BWCCChannelPowerReferenceAuto") && data.Contains("AcpPowerReferenceModeArray"))
            {
                object[] arrayObjs = (object[])data["AcpPowerReferenceModeArray"];
                ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameterArray>("BWCCChannelPowerReferenceAuto")[0]).Value = (bool)arrayObjs[0];
                ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameterArray>("BWCCChannelPowerReferenceAuto")[1]).Value = (bool)arrayObjs[1];
                data.Remove("AcpPowerReferenceModeArray");
            }
            if (!data.Contains("BWCCRefCarrierFreqArray") && data.Contains("AcpReferenceCarrierFrequencyArray"))
            {
                object[] arrayObjs = (object[])data["AcpReferenceCarrierFrequencyArray"];
                ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameterArray>("BWCCRefCarrierFreqArray")[0]).Value = (double)arrayObjs[0];
                ((IParameter<double>)DataDictionary.SafeGet<IFrequencyParameterArray>("BWCCRefCarrierFreqArray")[1]).Value = (double)arrayObjs[1];
                data.Remove("AcpReferenceCarrierFrequencyArray");
            }
            if (!data.Contains("BWCCRefCarrierFreqStateArray") && data.Contains("AcpReferenceCarrierFrequencyStateArray"))
            {
                object[] arrayObjs = (object[])data["AcpReferenceCarrierFrequencyStateArray"];
                ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameterArray>("BWCCRefCarrierFreqStateArray")[0]).Value = (bool)arrayObjs[0];
                ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameterArray>("BWCCRefCarrierFreqStateArray")[1]).Value = (bool)arrayObjs[1];
                data.Remove("AcpReferenceCarrierFrequencyStateArray");
            }
        }

        /// <summary>
        /// Adds radio-device restrictions on "DemodLTELinkType" for the uplink and downlink values,
        /// on top of the base restrictions.
        /// </summary>
        protected override void AddRadioDeviceRestrictDepInfos()
        {
            base.AddRadioDeviceRestrictDepInfos();
            RadioDeviceRestrictDepFactory.AddDeps(this, _dependencyResolver, "DemodLTELinkType",
                LteLinkType.Uplink, LteLinkType.Downlink);
        }

        /// <summary>
        /// Sets preset values for the same link-type parameter and the same two values as
        /// AddRadioDeviceRestrictDepInfos.
        /// </summary>
        protected override void SetRadioDevicePresetValue()
        {
            base.SetRadioDevicePresetValue();
            RadioDeviceRestrictDepFactory.SetPresetValue(this, "DemodLTELinkType",
                LteLinkType.Uplink, LteLinkType.Downlink);
        }

        /// <summary>
        /// For each Offset value, adds state infos and then type infos, once for BS and once for
        /// MS, named from a letter: value 0 gives 'A', so the first names are
        /// "InnerChannelA_PowerRefTypeStateDepInfoBS" and "InnerChannelA_PowerRefTypeDepInfoBS".
        /// Each type info is instigated by "SubBlockGap" and by its state info, which is why the
        /// state infos are added first. Arrays are indexed by enum position, while the letter comes
        /// from the enum's value.
        /// </summary>
        protected override void AddInnerOffsetPowerRefTypeDepInfosToDR(IFrequencyParameter subblockGap)
        {
            var values = Enum.GetValues(typeof(Offset)).Cast<int>().ToArray();
            var enumNames = values.Select(val => (char)(65 + val)).ToArray();

            for (int offsetIndex = 0; offsetIndex < values.Length; ++offsetIndex)
			{ 
                var baseDepInfoName = "InnerChannel" + enumNames[offsetIndex];

                var powerRefTypePopupBSNotAutoDep = baseDepInfoName + "_PowerRefTypeStateDepInfoBS";
                var powerRefTypePopupBSDep = baseDepInfoName + "_PowerRefTypeDepInfoBS";

                var powerRefTypePopupMSNotAutoDep = baseDepInfoName + "_PowerRefTypeStateDepInfoMS";
                var powerRefTypePopupMSDep = baseDepInfoName + "_PowerRefTypeDepInfoMS";

                DependencyResolver.Add(new InnerOffsetPowerRefTypeStateDepInfo(powerRefTypePopupBSNotAutoDep, InnerOffsetAutoPowerRefTypeArrayBS[offsetIndex]));
                DependencyResolver.Add(new InnerOffsetPowerRefTypeStateDepInfo(powerRefTypePopupMSNotAutoDep, InnerOffsetAutoPowerRefTypeArrayMS[offsetIndex]));

                var subblockBSInstigators = new[] { "SubBlockGap", powerRefTypePopupBSNotAutoDep };
                DependencyResolver.Add(new InnerOffsetPowerRefTypeDepInfo(
                                                powerRefTypePopupBSDep, offsetIndex,
                                                InnerOffsetAutoPowerRefTypeArrayBS[offsetIndex],
                                                InnerOffsetPowerRefTypeArrayBS[offsetIndex],
                                                subblockGap, subblockBSInstigators));

                var subblockMSInstigators = new[] { "SubBlockGap", powerRefTypePopupMSNotAutoDep };
                DependencyResolver.Add(new InnerOffsetPowerRefTypeDepInfo(
                                                powerRefTypePopupMSDep, offsetIndex,
                                                InnerOffsetAutoPowerRefTypeArrayMS[offsetIndex],
                                                InnerOffsetPowerRefTypeArrayMS[offsetIndex],
                                                subblockGap, subblockMSInstigators));
            }
        }
    }
}
