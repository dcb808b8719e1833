/*
 * Recomputes the SEM total span and two helper values, MaxActiveStopFreqInLowerSide and
 * MaxSpanUpperSide, from the offset table of the selected radio device. Adjust first returns early
 * from a post-run pass triggered by the other device's offset or acquisition-span infos. It then
 * picks the BTS or MS parameter set, using element 0 or 1 of the shared arrays. In manual span
 * mode, the span grows from half the channel span to cover the furthest active offset stop
 * frequency. In auto mode it starts from half the RF bandwidth and, for contiguous carriers or an
 * intra-LTE region, widens the lower and upper sides separately per carrier.
 */
namespace BriroDor.Measurements.Sem
{
    using System;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.LteAdvCommon;
    using static BriroDor.MAC.Sem;
    using BriroDor.Types;
    using global::Common.DR;
    using Math = System.Math;
    public class LteAdvSemVariousSpanChangeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This selector is read on every Adjust to choose between the BTS and MS parameter sets.
        /// </summary>
        private IEnumParameter<RadioDevice> m_radioDevice;

        /// <summary>
        /// These superiors cover both devices' offset and acquisition-span infos, plus the region,
        /// frequency-definition, radio device and carrier allocation entries.
        /// </summary>
        private static String[] VariousSpanChangeDepInfoSuperiors =
            {
            "OffsetStateDepInfo_BTS", "OffsetStopFrequencyDepInfo_BTS", "OffsetSideDepInfo_BTS",
            "OffsetResBwListParamArrayDepInfo_BTS", "OffsetMeasBwDepInfo_BTS", "AcquisitionSpanDepInfo_BtsRefCh", 
            "OffsetStateDepInfo_MS", "OffsetStopFrequencyDepInfo_MS", "OffsetSideDepInfo_MS", 
            "OffsetResBwListParamArrayDepInfo_MS", "OffsetMeasBwDepInfo_MS", "AcquisitionSpanDepInfo_MsRefCh", 
            "NonContiguousMeasRegionDepInfo", "OffsetFreqDefineArrayDepInfo", 
            typeof(RadioDeviceDepInfo).Name, "CarrierAllocation", "AllocationBreakPoint"
            };

        /// <summary>
        /// The Span parameter becomes the base's external object, and Adjust writes the total span
        /// through _externalObj.
        /// </summary>
        public LteAdvSemVariousSpanChangeDepInfo(IDataDictionary dic)
            :
                base(dic.SafeGet<IParameter>("Span"), dic, VariousSpanChangeDepInfoSuperiors,
                     "TotalSpanDepInfo")
        {
            this.m_radioDevice = this._data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
        }

        public override void Adjust()
        {
            // In a post-run pass, the info that instigated the resolve is inspected. If it belongs
            // to the device that is not selected, Adjust returns without recalculating, since only
            // the selected device's offset parameters are read below. For example, with Radio
            // Device BTS and instigator OffsetSideDepInfo_MS it returns; with MS selected, the
            // same instigator falls through.
            if ((this.ResolveType & DataObjDepInfoType.PostRun) != 0)
            {
                var semPostProcessStateDepInfo = this._dependencyResolver.Instigator;

                // With no instigator, nothing is filtered and the full recompute runs.
                if (null != semPostProcessStateDepInfo)
                {
                    var semPostProcessStateDepInfoName = semPostProcessStateDepInfo.Name;

                    if ((m_radioDevice.Value == RadioDevice.BTS
                        && (semPostProcessStateDepInfoName == "OffsetStopFrequencyDepInfo_MS"
                            || semPostProcessStateDepInfoName == "OffsetStateDepInfo_MS"
                            || semPostProcessStateDepInfoName == "OffsetSideDepInfo_MS"
                            || semPostProcessStateDepInfoName == "OffsetResBwListParamArrayDepInfo_MS"
                            || semPostProcessStateDepInfoName == "OffsetMeasBwDepInfo_MS"
                            || semPostProcessStateDepInfoName == "AcquisitionSpanDepInfo_MsRefCh"))
                        || 
                        (m_radioDevice.Value == RadioDevice.MS
                        && (semPostProcessStateDepInfoName == "OffsetStopFrequencyDepInfo_BTS"
                            || semPostProcessStateDepInfoName == "OffsetStateDepInfo_BTS"
                            || semPostProcessStateDepInfoName == "OffsetSideDepInfo_BTS"
                            || semPostProcessStateDepInfoName == "OffsetResBwListParamArrayDepInfo_BTS"
                            || semPostProcessStateDepInfoName == "OffsetMeasBwDepInfo_BTS"
                            || semPostProcessStateDepInfoName == "AcquisitionSpanDepInfo_BtsRefCh"))
                       )
                        return;
                }
            }

            IDoubleParameterArray paramOffsetStopFreq;
            IBooleanParameterArray paramStateArray;
            IEnumParameterArray paramOffsetSideArray;
            IIntParameterArray paramMeasBwArray;
            IFrequencyParameterArray paramOffsetResBwArray;
            IEnumParameter paramOffsetFreqDefineBts;
            IBooleanParameter paramAutoBts;
            IDoubleParameter paramChanSpanBts;

            // The five offset arrays are separate per device. OffsetFreqDefineArray,
            // SemChanSpanAutoMan and ChanSpan are shared two-element arrays, read at element 0 for
            // BTS and element 1 for MS.
            if (m_radioDevice.Value == RadioDevice.BTS)
            {
                paramOffsetStopFreq = this._data.SafeGet<IDoubleParameterArray>("OffsetStopFrequencyBTS");
                paramStateArray = this._data.SafeGet<IBooleanParameterArray>("OffsetStateBTS");
                paramOffsetSideArray = this._data.SafeGet<IEnumParameterArray>("OffsetSideBTS");
                paramMeasBwArray = this._data.SafeGet<IIntParameterArray>("OffsetMeasBWBTS");
                paramOffsetResBwArray = this._data.SafeGet<IFrequencyParameterArray>("OffsetResolutionBWBTS");
                paramOffsetFreqDefineBts = this._data.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray")[0];
                paramAutoBts = this._data.SafeGet<IBooleanParameterArray>("SemChanSpanAutoMan")[0];
                paramChanSpanBts = this._data.SafeGet<IDoubleParameterArray>("ChanSpan")[0];
            }
            else
            {
                paramOffsetStopFreq = this._data.SafeGet<IDoubleParameterArray>("OffsetStopFrequencyMS");
                paramStateArray = this._data.SafeGet<IBooleanParameterArray>("OffsetStateMS");
                paramOffsetSideArray = this._data.SafeGet<IEnumParameterArray>("OffsetSideMS");
                paramMeasBwArray = this._data.SafeGet<IIntParameterArray>("OffsetMeasBWMS");
                paramOffsetResBwArray = this._data.SafeGet<IFrequencyParameterArray>("OffsetResolutionBWMS");
                paramOffsetFreqDefineBts = this._data.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray")[1];
                paramAutoBts = this._data.SafeGet<IBooleanParameterArray>("SemChanSpanAutoMan")[1];
                paramChanSpanBts = this._data.SafeGet<IDoubleParameterArray>("ChanSpan")[1];
            }

            // In manual mode, the user's channel span is the floor and active offsets can only
            // widen it.
            if (!paramAutoBts.Value) //manual span
            {
                // All three running values start at half the channel span, so the total span is
                // never below ChanSpan and no side is below that half-width.
                double maxActiveStopFreq = paramChanSpanBts.Value / 2.0;
                double maxActiveStopFreqLower = maxActiveStopFreq;
                double maxSpanUpper = maxActiveStopFreq;

                // The loop bound is the stop-frequency array size. The state, side, measurement BW
                // and RBW arrays are read with the same i and must be at least that long.
                for (int i = 0; i < paramOffsetStopFreq.Size; i++)
                {
                    if (paramStateArray[i].Value)
                    {
                        double startFreq;
                        double stopFreq;

                        // Only the returned stopFreq is used below; startFreq is discarded.
                        SemUtilities.CalcRelativeStartAndStopFreqMc(0,
                                                                    paramOffsetStopFreq[i].Value,
                                                                    paramMeasBwArray[i].Value,
                                                                    paramOffsetResBwArray[i].Value,
                                                                    (OffsetFreqDefineType)paramOffsetFreqDefineBts.Value,
                                                                    paramChanSpanBts.Value,
                                                                    out startFreq,
                                                                    out stopFreq);

                        // This running maximum covers every active offset, whatever its side.
                        if (maxActiveStopFreq < stopFreq)
                        {
                            maxActiveStopFreq = stopFreq;
                        }

                        // A side takes the running maximum, not this offset's own stop frequency,
                        // so it can carry a larger edge from an earlier offset on the other side.
                        // Example: ChanSpan 10 gives 5. Offset 0, Upper, stopFreq 12 sets the
                        // maximum and the upper side to 12. Offset 1, Lower, stopFreq 8 leaves the
                        // maximum at 12 and sets the lower side to 12.
                        if (paramOffsetSideArray[i].Value == OffsetSide.Both)
                        {
                            maxActiveStopFreqLower = maxActiveStopFreq;
                            maxSpanUpper = maxActiveStopFreq;
                        }
                        else if (paramOffsetSideArray[i].Value == OffsetSide.Lower) 
                        {
                            maxActiveStopFreqLower = maxActiveStopFreq;
                        }
                        else if (paramOffsetSideArray[i].Value == OffsetSide.Upper)
                        {
                            maxSpanUpper = maxActiveStopFreq;
                        }
                    }
                }

                // The lower-side value is stored as a half-width, while the total span and
                // MaxSpanUpperSide are doubled to full widths. In the example above these are 12,
                // 24 and 24.
                IDoubleParameter maxActiveStopFreqInLowerSide = this._data.SafeGet<IDoubleParameter>("MaxActiveStopFreqInLowerSide");
                maxActiveStopFreqInLowerSide.Value = maxActiveStopFreqLower;

                IDoubleParameter totalSpan = this._externalObj as IDoubleParameter;
                totalSpan.Value = maxActiveStopFreq * 2.0;

                IDoubleParameter maxSpanUpperDParm = this._data.SafeGet<IDoubleParameter>("MaxSpanUpperSide");
                maxSpanUpperDParm.Value = maxSpanUpper * 2.0;
            }
            else //auto span
            {
                // In auto mode, both sides start from half the RF bandwidth from
                // LteAdvEntireCarrierInfo instead of from the channel span.
                double rfbwCenterFrequency = LteAdvEntireCarrierInfo.RFBWCenterFrequency;
                double rfbw = LteAdvEntireCarrierInfo.RFBW;
                double maxActiveStopFreqLower = rfbw / 2.0;
                double maxActiveStopFreqUpper = maxActiveStopFreqLower;
                LteAdvCarrierAllocType allocationMode =
                    (LteAdvCarrierAllocType)
                    (this._data.SafeGet<IEnumParameter>("CarrierAllocation")).Value;
                LteAdvInterferenceRegionType nonContiguousMeasRegion =
                    (LteAdvInterferenceRegionType)
                    (this._data.SafeGet<IEnumParameter>("NonContiguousMeasRegion")).Value;

                // Offsets widen the span only for contiguous allocation or an intra-LTE region.
                // Otherwise the loop is skipped and the span equals the RF bandwidth: for example,
                // RF bandwidth 40 gives lower side 20, total span 40 and MaxSpanUpperSide 40.
                if (allocationMode == LteAdvCarrierAllocType.Contiguous ||
                    nonContiguousMeasRegion == LteAdvInterferenceRegionType.IntraLte)
                {
                    // Each active offset is evaluated twice, once with the lower carrier index and
                    // once with the upper one. The RF-bandwidth centre and width are also passed
                    // to the calculation.
                    int lowerCarrierIndex = LteAdvEntireCarrierInfo.LowerCarrierIndex;
                    int upperCarrierIndex = LteAdvEntireCarrierInfo.UpperCarrierIndex;

                    for (int i = 0; i < paramStateArray.Size; i++)
                    {
                        if (paramStateArray[i].Value)
                        {
                            // After the two calls, only stopFreqLower from the lower-carrier call
                            // and stopFreqUpper from the upper-carrier call are read; the start
                            // outputs are discarded.
                            double startFreqLower = 0;
                            double stopFreqLower = 0;
                            double startFreqUpper;
                            double stopFreqUpper;

                            // lower
                            SemUtilities.CalcRelativeStartAndStopFreqMc(0,
                                                                        paramOffsetStopFreq[i].Value,
                                                                        paramMeasBwArray[i].Value,
                                                                        paramOffsetResBwArray[i].Value,
                                                                        (OffsetFreqDefineType)
                                                                        paramOffsetFreqDefineBts.Value,
                                                                        paramChanSpanBts.Value, out startFreqUpper,
                                                                        out stopFreqLower, lowerCarrierIndex,
                                                                        rfbwCenterFrequency, rfbw);

                            // upper
                            SemUtilities.CalcRelativeStartAndStopFreqMc(0,
                                                                        paramOffsetStopFreq[i].Value,
                                                                        paramMeasBwArray[i].Value,
                                                                        paramOffsetResBwArray[i].Value,
                                                                        (OffsetFreqDefineType)
                                                                        paramOffsetFreqDefineBts.Value,
                                                                        paramChanSpanBts.Value, out startFreqLower,
                                                                        out stopFreqUpper, upperCarrierIndex,
                                                                        rfbwCenterFrequency, rfbw);

                            // Unlike the manual branch, each side keeps the maximum of its own
                            // stop frequencies, so an offset on one side never changes the other.
                            // A side value outside Both, Lower and Upper matches no case and
                            // leaves both sides unchanged.
                            switch ((OffsetSide)(paramOffsetSideArray[i].Value))
                            {
                                case OffsetSide.Both:
                                    {
                                        if (maxActiveStopFreqLower < stopFreqLower)
                                        {
                                            maxActiveStopFreqLower = stopFreqLower;
                                        }

                                        if (maxActiveStopFreqUpper < stopFreqUpper)
                                        {
                                            maxActiveStopFreqUpper = stopFreqUpper;
                                        }
                                    }
                                    break;
                                case OffsetSide.Lower:
                                    {
                                        if (maxActiveStopFreqLower < stopFreqLower)
                                        {
                                            maxActiveStopFreqLower = stopFreqLower;
                                        }
                                    }
                                    break;
                                case OffsetSide.Upper:
                                    {
                                        if (maxActiveStopFreqUpper < stopFreqUpper)
                                        {
                                            maxActiveStopFreqUpper = stopFreqUpper;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }

                // The total span uses the wider side doubled, and MaxSpanUpperSide uses the upper
                // side doubled. For example, lower 25 and upper 22 give a total span of 50 and
                // MaxSpanUpperSide of 44, while MaxActiveStopFreqInLowerSide stays 25.
                IDoubleParameter maxActiveStopFreqInLowerSide = this._data.SafeGet<IDoubleParameter>("MaxActiveStopFreqInLowerSide");
                maxActiveStopFreqInLowerSide.Value = maxActiveStopFreqLower;
                IDoubleParameter totalSpan = this._externalObj as IDoubleParameter;
                totalSpan.Value = Math.Max(maxActiveStopFreqLower, maxActiveStopFreqUpper) * 2.0;
                IDoubleParameter maxSpanUpperDParm = this._data.SafeGet<IDoubleParameter>("MaxSpanUpperSide");
                maxSpanUpperDParm.Value = maxActiveStopFreqUpper * 2.0;
            }
        }
    }
}
