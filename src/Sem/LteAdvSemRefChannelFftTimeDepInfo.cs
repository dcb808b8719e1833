/*
 * Computes the FFT minimum and estimated times and the FFT LO mode for the SEM reference channel
 * of one radio device in a multi-carrier LTE-Advanced setup. Adjust dispatches on the power
 * reference type to decide which frequency segments are timed: chosen carriers, the whole RF
 * bandwidth, the channel span or each subblock. It adds up the times from the
 * CalculateCoupledFftTime overloads and writes the totals to the device's entries in
 * ChanFftTimeLimit and ChanEstimatedFftTime and the LO mode to ChanLOModeFft. The overloads narrow
 * step by step: a carrier index or reference span becomes a center and span, then channel RBW,
 * VBW, filter, detector and gate settings are added before the shared FFT time calculators run.
 */
using System;
using System.Collections;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class LteAdvSemRefChannelFftTimeDepInfo : DataObjDepInfo
    {
        private readonly int m_radioDeviceIndex;
        private readonly ISweepTimeRule _sweepTimeRule = null;
        private const SwpTimeAutoRule _sweepTimeAutoRule = SwpTimeAutoRule.SweepTimeAutoNone;

        /// <summary>
        /// The externally owned object is this radio device's entry of ChanEstimatedFftTime; Adjust
        /// later writes the estimated time into it, and radioDeviceIndex selects the entries of
        /// every other per-device array read or written here.
        /// </summary>
        public LteAdvSemRefChannelFftTimeDepInfo(
            IDataDictionary dictionary, int radioDeviceIndex, ISweepTimeRule sweepTimeRule,
            string[] superiors, string name)
            : base(
            dictionary.SafeGet<ITimeParameterArray>("ChanEstimatedFftTime")[radioDeviceIndex], dictionary, superiors, name)
        {
            _sweepTimeRule = sweepTimeRule;
            
            m_radioDeviceIndex = radioDeviceIndex;
        }

        public override void Adjust()
        {
            SetFftSweepTime();
        }

        /// <summary>
        /// Totals start at 0.0 and each timed segment is added to them, so several segments give a
        /// summed time.
        /// </summary>
        private void SetFftSweepTime()
        {
            double minFftTime = 0.0;
            double estimatedFftTime = 0.0;
            double minFftTime2, estimatedFftTime2;
            // This default is kept only when no calculation runs, as in Manual without
            // MeasAllRefCarriers; otherwise the LO mode of the last segment timed wins.
            var loModeType = ServiceLoModeType.InBandAndManySpuriousOperation;

            IEnumParameter powerReferenceType = _data.SafeGet<IEnumParameter>("PowerReferenceType");

            switch ((PowerRefTypeStateFactory.PowerRefType)powerReferenceType.Value)
            {
                case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
                    // When every reference carrier is measured, the subblock-based calculation
                    // replaces the carrier-by-carrier one.
                    if (_data.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                        estimatedFftTime = CalcMeasAllFftTime(out minFftTime, out loModeType);
                    else if (SemUtilities.IsInnerMc(_data))
                    {
                        // For the inner case the segments timed are the highest carrier of
                        // subblock 1 and the lowest carrier of subblock 2, each skipped if the
                        // lookup returns null.
                        LteAdvSingleCarrierInfo lowerCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1); // subblock 1
                        if (lowerCarrierInfo != null) 
                        {
                            CalculateCoupledFftTime(_data, lowerCarrierInfo.Index, m_radioDeviceIndex, out minFftTime2, out estimatedFftTime2, out loModeType);
                            minFftTime += minFftTime2;
                            estimatedFftTime += estimatedFftTime2;
                        }
                        LteAdvSingleCarrierInfo upperCarrierInfo = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(2); // subblock 2
                        if (upperCarrierInfo != null)
                        {
                            CalculateCoupledFftTime(_data, upperCarrierInfo.Index, m_radioDeviceIndex, out minFftTime2, out estimatedFftTime2, out loModeType);
                            minFftTime += minFftTime2;
                            estimatedFftTime += estimatedFftTime2;
                        }
                        // Falls back to carrier 0 when nothing was added, either because neither
                        // subblock carrier was found or because their minimum times were zero.
                        if (minFftTime == 0.0)
                        {
                            CalculateCoupledFftTime(_data, 0, m_radioDeviceIndex, out minFftTime2, out estimatedFftTime2, out loModeType);
                            minFftTime += minFftTime2;
                            estimatedFftTime += estimatedFftTime2;
                        }
                    }
                    else
                    {
                        // Otherwise the lower and upper active carriers are timed, the upper one
                        // only when it is a different carrier, so a single active carrier is not
                        // counted twice.
                        int lowerCarrierIndex = LteAdvEntireCarrierInfo.LowerActiveCarrierIndex;
                        int upperCarrierIndex = LteAdvEntireCarrierInfo.UpperActiveCarrierIndex;
                        CalculateCoupledFftTime(_data, lowerCarrierIndex, m_radioDeviceIndex, out minFftTime2, out estimatedFftTime2, out loModeType);
                        minFftTime += minFftTime2;
                        estimatedFftTime += estimatedFftTime2;
                        if (lowerCarrierIndex != upperCarrierIndex)
                        {
                            CalculateCoupledFftTime(_data, upperCarrierIndex, m_radioDeviceIndex, out minFftTime2, out estimatedFftTime2, out loModeType);
                            minFftTime += minFftTime2;
                            estimatedFftTime += estimatedFftTime2;
                        }
                    }
                    break;
                // The RF bandwidth reference adds the result of one coupled calculation to the
                // zero-initialized totals.
                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                    CalculateCoupledFftTime(_data, m_radioDeviceIndex, LteAdvEntireCarrierInfo.RFBW, out minFftTime2, out estimatedFftTime2, out loModeType);
                    minFftTime += minFftTime2;
                    estimatedFftTime += estimatedFftTime2;

                    break;
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                    // A single subblock is timed as one segment whose span is this device's
                    // ChanSpan value, centered on the RF bandwidth center.
                    int numOfSubBlock = SemUtilities.MaxNumOfSubblockMc(_data);
                    if (numOfSubBlock == 1)
                    {
                        IFrequencyParameterArray chanSpanArray = _data.SafeGet<IFrequencyParameterArray>("ChanSpan");
                        CalculateCoupledFftTime(_data, m_radioDeviceIndex, chanSpanArray[m_radioDeviceIndex].Value, out minFftTime2, out estimatedFftTime2, out loModeType);
                        minFftTime += minFftTime2;
                        estimatedFftTime += estimatedFftTime2;
                    }
                    else
                    {
                        // Running totals of the subblocks whose carriers are all disabled, kept
                        // apart so they can be removed after the loop.
                        double minFftTimeSubend = 0.0;
                        double estimatedFftTimeSubend = 0.0;
                        for (int i = 0; i < numOfSubBlock; i++)
                        {
                            int subBlockIndex = i + 1;
                            double subBlockCF = LteAdvEntireCarrierInfo.SubBlockCenterFreq(subBlockIndex); ;
                            double subBlockBW = LteAdvEntireCarrierInfo.SubBlockBw(subBlockIndex);

                            int subBw_SweepPoints = SemUtilities.CalculateSweepPoints(_data, subBlockBW, m_radioDeviceIndex);

                            IFrequencyParameterArray resBWarray = _data.SafeGet<IFrequencyParameterArray>("ChanResBW");
                            IFrequencyParameterArray videoBWarray = _data.SafeGet<IFrequencyParameterArray>("ChanVideoBW");

                            CalculateCoupledFftTime(_data, subBlockCF, subBlockBW, resBWarray[m_radioDeviceIndex].Value,
                                                    videoBWarray[m_radioDeviceIndex].Value, subBw_SweepPoints, m_radioDeviceIndex,
                                                    out minFftTime2, out estimatedFftTime2, out loModeType);
                            minFftTime += minFftTime2;
                            estimatedFftTime += estimatedFftTime2;
                            // A subblock with all carriers disabled is still added to the total
                            // but is also recorded here.
                            if (LteAdvEntireCarrierInfo.CheckSubblockAllCarriersDisable(subBlockIndex))
                            {
                                minFftTimeSubend += minFftTime2;
                                estimatedFftTimeSubend += estimatedFftTime2;
                            }
                        }
                        // Removes the disabled subblocks' time unless it is the whole total:
                        // subblocks timed at 2, 3 and 4 with the second disabled give 9 minus 3,
                        // so 6; if every subblock were disabled the total equals the disabled sum
                        // and stays 9 rather than dropping to 0.
                        if (minFftTimeSubend > 0 && minFftTime != minFftTimeSubend)
                            minFftTime = minFftTime - minFftTimeSubend;
                        if (estimatedFftTimeSubend > 0 && estimatedFftTime != estimatedFftTimeSubend)
                            estimatedFftTime = estimatedFftTime - estimatedFftTimeSubend;
                    }

                    break;
                case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
                    if (_data.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                        estimatedFftTime = CalcMeasAllFftTime(out minFftTime, out loModeType);
                    else
                    {
                        var carrierIndex = _data.SafeGet<IIntParameter>("CarrierIndex");
                        // CarrierIndex is one-based while the carrier list is zero-based, so a
                        // setting of 1 selects list entry 0.
                        CalculateCoupledFftTime(_data, carrierIndex.Value - 1, m_radioDeviceIndex, out minFftTime2,
                                                out estimatedFftTime2, out loModeType);
                        minFftTime += minFftTime2;
                        estimatedFftTime += estimatedFftTime2;
                    }

                    break;
                case PowerRefTypeStateFactory.PowerRefType.Manual:
                    if (_data.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                    {
                        CalculateCoupledFftTime(_data, m_radioDeviceIndex, LteAdvEntireCarrierInfo.RFBW, out minFftTime2, out estimatedFftTime2, out loModeType);
                        minFftTime += minFftTime2;
                        estimatedFftTime += estimatedFftTime2;
                        break;
                    }

                    // Manual reference without MeasAllRefCarriers writes -1 to both time
                    // parameters and leaves the LO mode at its default.
                    minFftTime = -1;
                    estimatedFftTime = -1;
                    break;
                // Any other reference type raises a debug assertion and then throws, so nothing is
                // written to the parameters.
                default:
                    AssertUtil.DebugAssert("LteAdvSemRefChannelSweepTimeDepInfo", false, "Unknown PowerRefType",
                                           "Unknown PowerRefType: " + (PowerRefTypeStateFactory.PowerRefType)powerReferenceType.Value);
                    throw new InvalidOperationException("LteAdvSemRefChannelSweepTimeDepInfo detected unknown PowerRefType: " +
                                                        (PowerRefTypeStateFactory.PowerRefType)powerReferenceType.Value);
            }

            // The results go to this device's element of ChanFftTimeLimit and to the
            // ChanEstimatedFftTime element bound in the constructor.
            var minFftTimeParam = _data.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[m_radioDeviceIndex];
            minFftTimeParam.Value = minFftTime;
            var estimatedFftTimeParam = (ITimeParameter)_externalObj;
            estimatedFftTimeParam.Value = estimatedFftTime;

            IEnumParameter loModeTypeFftParam = _data.SafeGet<IEnumParameterArray>("ChanLOModeFft")[m_radioDeviceIndex];
            loModeTypeFftParam.Value = loModeType;
        }

        /// <summary>
        /// Times one segment of width refSpan centered on the RF bandwidth center, using this
        /// device's channel RBW and VBW; it differs from the carrier-index overload only in taking
        /// a double rather than an int as third argument, so the argument type decides which one
        /// runs.
        /// </summary>
        private void CalculateCoupledFftTime(IDataDictionary dic, int radioDeviceIndex, double refSpan,
            out double minFftTime, out double estimatedFftTime, out ServiceLoModeType loModeTypeFft)
        {
            int sweepPoints = SemUtilities.CalculateSweepPoints(dic, refSpan, radioDeviceIndex);
            var resBWarray = dic.SafeGet<IFrequencyParameterArray>("ChanResBW");
            var videoBWarray = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW");

            double refCenterFreq = LteAdvEntireCarrierInfo.RFBWCenterFrequency;

            CalculateCoupledFftTime(dic, refCenterFreq, refSpan, resBWarray[radioDeviceIndex].Value,
                                    videoBWarray[radioDeviceIndex].Value, sweepPoints, radioDeviceIndex,
                                    out minFftTime, out estimatedFftTime, out loModeTypeFft);
        }

        /// <summary>
        /// Times one carrier: its carrier frequency is the center and its channel spacing is the
        /// span, which also sets the sweep points; carrierIndex must be a valid index into the
        /// carrier list.
        /// </summary>
        internal static void CalculateCoupledFftTime(IDataDictionary dic, int carrierIndex, int radioDeviceIndex,
                                                     out double minFftTime, out double estimatedFftTime, out ServiceLoModeType loModeTypeFft)
        {
            LteAdvSingleCarrierInfo refCarrierInfo = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[carrierIndex];
            double refCarrierFreq = refCarrierInfo.CarrierFrequency;
            double chanSpacing = refCarrierInfo.ChannelSpacing;

            var resBWarray = dic.SafeGet<IFrequencyParameterArray>("ChanResBW");
            var videoBWarray = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW");
            int sweepPoints = SemUtilities.CalculateSweepPoints(dic, chanSpacing, radioDeviceIndex);

            CalculateCoupledFftTime(dic, refCarrierFreq, chanSpacing, resBWarray[radioDeviceIndex].Value, videoBWarray[radioDeviceIndex].Value,
                                    sweepPoints, radioDeviceIndex,
                                    out minFftTime, out estimatedFftTime, out loModeTypeFft);
        }

        /// <summary>
        /// Picks the LO mode from the segment's center, span and RBW rather than from carrier edge
        /// distances as the offset classes do, then collects the device's filter type and the
        /// dictionary's channel detector, gate state and compensated gate length.
        /// </summary>
        internal static void CalculateCoupledFftTime(IDataDictionary dic, double centerFreq, double span, double rbw, double vbw,
                                                     int sweepPoints, int radioDeviceIndex,
                                                     out double minFftTime, out double estimatedFftTime, out ServiceLoModeType loModeTypeFft)
        {
            var platformDataBase = dic.SafeGet<Hashtable>("PlatformDatabase");
            var sweepTypeRule = dic.SafeGet<IEnumParameter>("SweepTypeRule");
            bool isDynamicRange = ((SemSweepTypeRule)sweepTypeRule.Value == SemSweepTypeRule.DynamicRange);
            var loMode = MAC.Utilities.GetSemLOMode(centerFreq, span, rbw, AcquisitionTech.Fft, isDynamicRange, platformDataBase);
            loModeTypeFft = SweepTimeLimitDepInfo.ConvertToServiceLOMode(loMode);
            var rbwTypeArray = dic.SafeGet<IEnumParameterArray>("ChanFilterType");

            CalculateCoupledFftTime(dic, centerFreq, span, rbw, vbw, (FilterType)rbwTypeArray[radioDeviceIndex].Value, sweepPoints,
                                    ChannelDetector(dic), dic.SafeGet<IBooleanParameter>("GateState").Value,
                                    dic.SafeGet<ITimeParameter>("CompensatedGateLength").Value,
                                    out minFftTime, out estimatedFftTime);
        }

        /// <summary>
        /// Shared end point of every overload: splits the span into FFT chunks and returns the
        /// minimum and estimated FFT times from the static FftTimeLimitDepInfo helpers.
        /// </summary>
        private static void CalculateCoupledFftTime(IDataDictionary dic, double centerFreq, double span, double rbw, double vbw, FilterType rbwType,
                                                    int sweepPoints, Detector detector, bool gateState, double gateLength, out double minFftTime,
                                                    out double estimatedFftTime)
        {
            // The FFT width is looked up at the segment's upper edge; span 20e6 with a width of
            // 8e6 rounds 2.5 up to 3 FFTs.
            double rangeOffsetStartFreq = centerFreq + (span * 0.5);
            var platformDataBase = dic.SafeGet<Hashtable>("PlatformDatabase");

            var fftWidth = MAC.Sem.CalcAutoFftWidth(rangeOffsetStartFreq, platformDataBase,
                                                MicrowavePathStateUtility.SetupUsePreselector(dic));
            var fftNum = (int)Math.Ceiling(span / fftWidth);

            var loTech = platformDataBase.SafeGet<LOTechnology>("LOTechnology");

            minFftTime = FftTimeLimitDepInfo.CalculateMinFftTime(span, rangeOffsetStartFreq, rbw, vbw, fftNum);
            estimatedFftTime = FftTimeLimitDepInfo.EstimateFftTime(span, rangeOffsetStartFreq, rbw, rbwType, vbw, sweepPoints,
                                                                   detector, fftNum, gateState, gateLength, loTech);
        }

        /// <summary>
        /// Converts the ChannelDetector enum parameter to the Detector type the time estimator
        /// expects.
        /// </summary>
        private static Detector ChannelDetector(IDataDictionary dic)
        {
            var detector = dic.SafeGet<IEnumParameter>("ChannelDetector");
            return SweepTimeDepInfo.SwitchDetectorEnum(detector);
        }

        /// <summary>
        /// Returns the summed estimated time and hands back the summed minimum time through
        /// sumMinFftTime; one subblock is timed as the whole RF bandwidth, otherwise each subblock
        /// is timed separately.
        /// </summary>
        private double CalcMeasAllFftTime(out double sumMinFftTime,  out ServiceLoModeType loModeTypeFft)
        {
            sumMinFftTime = 0.0;
            double estimatedFftTime = 0.0;

            double minFftTime;
            double estimatedFftTimeTmp;
            loModeTypeFft = ServiceLoModeType.InBandAndManySpuriousOperation;

            int numOfSubBlock = SemUtilities.MaxNumOfSubblockMc(_data);

            if (numOfSubBlock == 1)
            {
                CalculateCoupledFftTime(_data, m_radioDeviceIndex, LteAdvEntireCarrierInfo.RFBW, out minFftTime, out estimatedFftTimeTmp, out loModeTypeFft);
                sumMinFftTime  += minFftTime;
                estimatedFftTime += estimatedFftTimeTmp;
            }
            else
            {
                // Unlike the MaxPwrCarrier branch, subblocks whose carriers are all disabled are
                // not removed here, and the LO mode left is that of the last subblock.
                for (int i = 0; i < numOfSubBlock; i++)
                {
                    int subBlockIndex = i+1;
                    double subBlockCF = LteAdvEntireCarrierInfo.SubBlockCenterFreq(subBlockIndex); ;
                    double subBlockBW = LteAdvEntireCarrierInfo.SubBlockBw(subBlockIndex);

                    int subBw_SweepPoints = SemUtilities.CalculateSweepPoints(_data, subBlockBW, m_radioDeviceIndex);

                    IFrequencyParameterArray resBWarray = _data.SafeGet<IFrequencyParameterArray>("ChanResBW");
                    IFrequencyParameterArray videoBWarray = _data.SafeGet<IFrequencyParameterArray>("ChanVideoBW");

                    CalculateCoupledFftTime(_data, subBlockCF, subBlockBW, resBWarray[m_radioDeviceIndex].Value,
                                            videoBWarray[m_radioDeviceIndex].Value, subBw_SweepPoints, m_radioDeviceIndex, out minFftTime, out estimatedFftTimeTmp, out loModeTypeFft);

                    sumMinFftTime += minFftTime;
                    estimatedFftTime += estimatedFftTimeTmp;
                }
            }
            return estimatedFftTime;
        }
    }
}
