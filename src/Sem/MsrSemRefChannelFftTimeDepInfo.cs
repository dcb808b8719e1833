/*
 * Computes, for one radio device, the FFT acquisition times that a SEM reference-channel sweep
 * needs, and the local-oscillator mode to use. When Adjust runs, the current PowerReferenceType
 * decides which spans are timed: the whole RF bandwidth, single carriers chosen by index or by
 * position, or each subblock in turn. Each span passes down a chain of CalculateCoupledFftTime
 * overloads. These add RBW, VBW and sweep points, then the LO mode, filter type, detector and
 * gating from the data dictionary, and finally the FFT segment count and platform FFT width. The
 * per-span minimum and estimated times are summed. Both sums and the last LO mode computed are
 * written back into the dictionary's per-device arrays.
 */
namespace BriroDor.Measurements.Sem
{
    using System;

    using BriroDor.GPSA;
    using BriroDor.GPSA.Rules;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using BriroDor.Measurements.Msr;
    using BriroDor.Types;
    using BriroDor.Utils;

    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Keeps one device's FFT time limit, estimated FFT time and FFT LO mode in step with the
    /// carrier layout and the power reference settings.
    /// </summary>
    public class MsrSemRefChannelFftTimeDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Index into every per-device array read or written here: ChanResBW, ChanVideoBW,
        /// ChanFilterType, ChanEstimatedFftTime, ChanFftTimeLimit and ChanLOModeFft.
        /// </summary>
        private readonly int                       m_radioDeviceIndex;
        private readonly ISweepTimeRule            _sweepTimeRule;

        /// <summary>
        /// The base class is bound to ChanEstimatedFftTime at radioDeviceIndex, so that entry
        /// becomes _externalObj and receives the estimated sum in SetFftSweepTime; superiors and
        /// name pass through unchanged.
        /// </summary>
        public MsrSemRefChannelFftTimeDepInfo(
            IDataDictionary dictionary,
            int             radioDeviceIndex,
            ISweepTimeRule  sweepTimeRule,
            string[]        superiors,
            string          name)
            : base(dictionary.SafeGet<ITimeParameterArray>("ChanEstimatedFftTime")[radioDeviceIndex],
                   dictionary,
                   superiors,
                   name)
        {
            this._sweepTimeRule = sweepTimeRule;
            this.m_radioDeviceIndex = radioDeviceIndex;
        }

        /// <summary>
        /// Recomputes everything on each call; nothing carries over between calls apart from the
        /// dictionary values that are written.
        /// </summary>
        public override void Adjust()
        {
            this.SetFftSweepTime();
        }

        /// <summary>
        /// This function set the both minimum and estimated FFT sweep time acoording to current parameter setting..
        /// </summary>
        private void SetFftSweepTime()
        {
            // Both sums start at zero and are accumulated per timed span, so paths that time a
            // single span just add to zero.
            double sumMinFftTime = 0;
            double sumEstimatedFftTime = 0;
            // The integer value of PowerReferenceType is cast straight to PowerRefType and selects
            // which spans are timed below.
            var powerRefTypeEnumParam = this._data.SafeGet<IEnumParameter>("PowerReferenceType");
            PowerRefTypeStateFactory.PowerRefType powerRefType = (PowerRefTypeStateFactory.PowerRefType)powerRefTypeEnumParam.Value;
            double tmpMinFftTime, tmpEstimatedFftTime;
            // Slow is what gets stored when no span is timed, as on the Manual path without
            // MeasAllRefCarriers. Otherwise each timing call overwrites it, so the mode of the
            // last span timed is the one kept.
            ServiceLoModeType loModeEnum = ServiceLoModeType.Slow;

            switch (powerRefType)
            {
                case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
                    {
                        // With MeasAllRefCarriers on, LandRCarriers times every subblock, or the
                        // whole RF bandwidth when there is one subblock, instead of selected
                        // carriers.
                        if (this._data.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                        {
                            sumEstimatedFftTime = this.CalcMeasAllFftTime(out sumMinFftTime, out loModeEnum);
                        }
                        else
                        {
                            // For an inner MSR layout, the highest active carrier of subblock 1
                            // and the lowest active carrier of subblock 2 are each timed when
                            // present.
                            if (SemUtilities.IsInnerMsr(this._data))
                            {
                                MsrSingleCarrierInfo carrier = MsrEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
                                if (carrier != null)
                                {
                                    // Two int arguments select the static carrier-index overload,
                                    // so the span is that carrier's ChannelSpacing around its
                                    // CarrierFrequency.
                                    CalculateCoupledFftTime(this._data, carrier.Index, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeEnum);
                                    sumMinFftTime += tmpMinFftTime;
                                    sumEstimatedFftTime += tmpEstimatedFftTime;
                                }

                                carrier = MsrEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
                                if (carrier != null)
                                {
                                    CalculateCoupledFftTime(this._data, carrier.Index, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeEnum);
                                    sumMinFftTime += tmpMinFftTime;
                                    sumEstimatedFftTime += tmpEstimatedFftTime;
                                }

                                // If nothing was added, because neither carrier exists or both
                                // minimum times came back zero, carrier 0 is timed instead.
                                if (sumMinFftTime == 0)
                                {
                                    CalculateCoupledFftTime(this._data, 0, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeEnum);
                                    sumMinFftTime += tmpMinFftTime;
                                    sumEstimatedFftTime += tmpEstimatedFftTime;
                                }
                            }
                            else
                            {
                                // Outside inner MSR, the lowest and highest active carriers are
                                // timed.
                                int lowerActiveCarrierIndex = MsrEntireCarrierInfo.LowerActiveCarrierIndex;
                                int upperActiveCarrierIndex = MsrEntireCarrierInfo.UpperActiveCarrierIndex;
                                CalculateCoupledFftTime(this._data, lowerActiveCarrierIndex, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeEnum);
                                sumMinFftTime += tmpMinFftTime;
                                sumEstimatedFftTime += tmpEstimatedFftTime;

                                // This check stops one carrier being counted twice: with lower and
                                // upper both 3, only one time is added.
                                if (lowerActiveCarrierIndex != upperActiveCarrierIndex)
                                {
                                    CalculateCoupledFftTime(this._data, upperActiveCarrierIndex, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeEnum);
                                    sumMinFftTime += tmpMinFftTime;
                                    sumEstimatedFftTime += tmpEstimatedFftTime;
                                }
                            }
                        }
                    }

                    break;
                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                    // The instance overload times the whole RF bandwidth as a single span centred
                    // on RFBWCenterFrequency.
                    this.CalculateCoupledFftTime(this._data, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeEnum);
                    sumMinFftTime += tmpMinFftTime;
                    sumEstimatedFftTime += tmpEstimatedFftTime;
                    break;
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                    {
                        // With one subblock, the whole RF bandwidth is timed. With several, each
                        // subblock is timed at its own centre frequency and bandwidth, with sweep
                        // points recomputed for that bandwidth.
                        int numOfSubblock = SemUtilities.MaxNumOfSubblock(this._data);
                        if (numOfSubblock == 1)
                        {
                            this.CalculateCoupledFftTime(this._data, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeEnum);
                            sumMinFftTime += tmpMinFftTime;
                            sumEstimatedFftTime += tmpEstimatedFftTime;
                        }
                        else
                        {
                            double disableMinFftTime = 0;
                            double disableEstFftTime = 0;
                            for (int sbIndex = 0; sbIndex < numOfSubblock; sbIndex++)
                            {
                                int subblockNumber = sbIndex + 1;
                                double carrierFreq = MsrEntireCarrierInfo.SubBlockCenterFreq(subblockNumber);
                                double bw = MsrEntireCarrierInfo.SubBlockBw(subblockNumber);
                                int sweepPts = SemUtilities.CalculateSweepPoints(this._data, bw, this.m_radioDeviceIndex);
                                var rbw = this._data.SafeGet<IFrequencyParameterArray>("ChanResBW");
                                var vbw = this._data.SafeGet<IFrequencyParameterArray>("ChanVideoBW");
                                CalculateCoupledFftTime(this._data, carrierFreq, bw, rbw[this.m_radioDeviceIndex].Value, vbw[this.m_radioDeviceIndex].Value, sweepPts, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeEnum);
                                sumMinFftTime += tmpMinFftTime;
                                sumEstimatedFftTime += tmpEstimatedFftTime;
                                // Times for subblocks whose carriers are all disabled are also
                                // collected separately, so they can be taken out of the totals
                                // below.
                                if (MsrEntireCarrierInfo.CheckSubblockAllCarriersDisable(subblockNumber))
                                {
                                    disableMinFftTime += tmpMinFftTime;
                                    disableEstFftTime += tmpEstimatedFftTime;
                                }
                            }

                            // Disabled time is subtracted only when there is some and it is not
                            // the whole sum. For example, times of 2, 3 and 4 with the second
                            // subblock disabled give 9 − 3 = 6, but if every subblock is disabled
                            // the full 9 stays.
                            if (disableMinFftTime > 0 && sumMinFftTime != disableMinFftTime)
                            {
                                sumMinFftTime -= disableMinFftTime;
                            }

                            // The estimated sum follows the same rule on its own, so one sum can
                            // be reduced while the other is not.
                            if (disableEstFftTime > 0 && sumEstimatedFftTime != disableEstFftTime)
                            {
                                sumEstimatedFftTime -= disableEstFftTime;
                            }
                        }
                    }

                    break;
                case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
                    // With MeasAllRefCarriers on, the chosen CarrierIndex is ignored and all
                    // subblocks are timed, as in the LandRCarriers case.
                    if (this._data.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                    {
                        sumEstimatedFftTime = this.CalcMeasAllFftTime(out sumMinFftTime, out loModeEnum);
                    }
                    else
                    {
                        IIntParameter carrierIndex = this._data.SafeGet<IIntParameter>("CarrierIndex");
                        // carrierIndex value is 1 based so subtract 1 for paramterFile
                        CalculateCoupledFftTime(this._data, carrierIndex.Value - 1, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeEnum);
                        sumMinFftTime += tmpMinFftTime;
                        sumEstimatedFftTime += tmpEstimatedFftTime;
                    }

                    break;
                case PowerRefTypeStateFactory.PowerRefType.Manual:
                    // For Manual, MeasAllRefCarriers times the whole RF bandwidth. Otherwise no
                    // span is timed, -1 is written to both the limit and the estimate, and the LO
                    // mode stays Slow.
                    if (this._data.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                    {
                        this.CalculateCoupledFftTime(this._data, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeEnum);
                        sumMinFftTime += tmpMinFftTime;
                        sumEstimatedFftTime += tmpEstimatedFftTime;
                    }
                    else
                    {
                        sumMinFftTime = -1;
                        sumEstimatedFftTime = -1;
                    }

                    break;
                default:
                    // An unrecognised PowerReferenceType fails a debug assertion and then throws,
                    // so nothing is written to the dictionary.
                    AssertUtil.DebugAssert("MsrSemRefChannelSweepTimeDepInfo", false, "Unknown PowerRefType", "Unknown PowerRefType: " + powerRefType);
                    throw new InvalidOperationException("MsrSemRefChannelSweepTimeDepInfo detected unknown PowerRefType: " + powerRefType);
            }

            // The minimum-time sum goes to ChanFftTimeLimit for this device.
            var estTime = this._data.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[this.m_radioDeviceIndex];
            estTime.Value = sumMinFftTime;

            // The external object, ChanEstimatedFftTime for this device, receives the
            // estimated-time sum.
            var minFftTime = (ITimeParameter)this._externalObj;
            minFftTime.Value = sumEstimatedFftTime;
            // The LO mode stored is whichever one the last timed span produced.
            var serviceLoModeVarSetEx = this._data.SafeGet<IEnumParameterArray>("ChanLOModeFft")[this.m_radioDeviceIndex];
            serviceLoModeVarSetEx.Value = loModeEnum;
        }

        /// <summary>
        /// Coupled FftTime except centerfrequency, span.
        /// </summary>
        /// <param name="dic">A dictionary.</param>
        /// <param name="radioDeviceIndex">A index of Radio Device.</param>
        /// <param name="minFftTime">min time for FFT sweep </param>
        /// <param name="estimatedFftTime">estimated sweep time </param> 
        /// <param name="loModeTypeFft">LO mode for FFT</param>
        private void CalculateCoupledFftTime(IDataDictionary dic, int radioDeviceIndex, out double minFftTime, out double estimatedFftTime, out ServiceLoModeType loModeTypeFft)
        {
            // Times the full RF bandwidth as one span. Sweep points are derived from that span,
            // RBW and VBW are this device's current channel values, and the centre is
            // RFBWCenterFrequency.
            double span = MsrEntireCarrierInfo.RFBW;
            int sweepPoints = SemUtilities.CalculateSweepPoints(dic, span, radioDeviceIndex);

            var rbw = dic.SafeGet<IFrequencyParameterArray>("ChanResBW");
            var vbw = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW");
            double rfCenterFreq = MsrEntireCarrierInfo.RFBWCenterFrequency;
            CalculateCoupledFftTime(dic, rfCenterFreq, span, rbw[radioDeviceIndex].Value, vbw[radioDeviceIndex].Value, sweepPoints, radioDeviceIndex, out minFftTime, out estimatedFftTime, out loModeTypeFft);
        }

        /// <summary>
        /// Coupled FftTime from center frequency of the carrier.
        /// </summary>
        /// <param name="dic">A dictionary.</param>
        /// <param name="carrierIndex">A index of carrier.</param>
        /// <param name="radioDeviceIndex">A index of Radio Device.</param>
        /// <param name="minFftTime">min time for FFT sweep </param>
        /// <param name="estimatedFftTime">estimated sweep time </param>
        /// <param name="loModeTypeFft">LO mode for FFT</param>
        internal static void CalculateCoupledFftTime(IDataDictionary dic, int carrierIndex, int radioDeviceIndex, out double minFftTime, out double estimatedFftTime, out ServiceLoModeType loModeTypeFft)
        {
            // carrierIndex is zero-based into MsrCarrierInfoList; callers holding the one-based
            // CarrierIndex parameter subtract 1 first.
            MsrSingleCarrierInfo msrCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[carrierIndex];
            double carrierFreq = msrCarrierInfo.CarrierFrequency;
            double bandWidth = msrCarrierInfo.ChannelSpacing;

            var rbw = dic.SafeGet<IFrequencyParameterArray>("ChanResBW");
            var vbw = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW");
            // Sweep points are scaled to the carrier's channel spacing, which is the span timed
            // for that carrier.
            int sweepPoints = SemUtilities.CalculateSweepPoints(dic, bandWidth, radioDeviceIndex);
            CalculateCoupledFftTime(dic, carrierFreq, bandWidth, rbw[radioDeviceIndex].Value, vbw[radioDeviceIndex].Value, sweepPoints, radioDeviceIndex, out minFftTime, out estimatedFftTime, out loModeTypeFft);
        }

        /// <summary>
        /// Coupled FftTime for some specified values.
        /// </summary>
        /// <param name="dic">A dictionary.</param>
        /// <param name="centerFreq">Center frequency.</param>
        /// <param name="span">The range of measuring span.</param>
        /// <param name="rbw">Resolution Bandwidth</param>
        /// <param name="vbw">Video Bandwidth</param>
        /// <param name="sweepPoints">Number of sweep points</param>
        /// <param name="radioDeviceIndex">A index of Radio Device.</param>
        /// <param name="minFftTime">min time for FFT sweep </param>
        /// <param name="estimatedFftTime">estimated sweep time </param>
        /// <param name="loModeTypeFft">LO mode for FFT</param>
        internal static void CalculateCoupledFftTime(IDataDictionary dic, double centerFreq, double span, double rbw, double vbw, int sweepPoints, int radioDeviceIndex, out double minFftTime, out double estimatedFftTime, out ServiceLoModeType loModeTypeFft)
        {
            // The LO mode is resolved for an FFT acquisition at this centre, span and RBW. It also
            // depends on the platform database and on whether SweepTypeRule is DynamicRange. It is
            // then converted to the service LO enum handed back to callers.
            var platformDb = dic.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            var sweepTypeRuleEnum = dic.SafeGet<IEnumParameter>("SweepTypeRule");
            bool isDynamicRange = (SemSweepTypeRule)sweepTypeRuleEnum.Value == SemSweepTypeRule.DynamicRange;
            BriroDor.MAC.PhysicsEnums.LOMode internalLoMode = BriroDor.MAC.Utilities.GetSemLOMode(centerFreq, span, rbw, AcquisitionTech.FFT, isDynamicRange, platformDb);
            loModeTypeFft = SweepTimeLimitDepInfo.ConvertToServiceLOMode(internalLoMode);

            // The remaining timing inputs come from the dictionary: this device's ChanFilterType,
            // the mapped ChannelDetector, GateState and CompensatedGateLength.
            CalculateCoupledFftTime(dic, centerFreq, span, rbw, vbw, ((FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[radioDeviceIndex].Value), sweepPoints, ChannelDetector(dic), dic.SafeGet<IBooleanParameter>("GateState").Value, dic.SafeGet<ITimeParameter>("CompensatedGateLength").Value, out minFftTime, out estimatedFftTime);
        }

        /// <summary>
        /// Coupled FftTime for some specified values.
        /// </summary>
        /// <param name="dic">A dictionary.</param>
        /// <param name="centerFreq">Center frequency.</param>
        /// <param name="span">The range of measuring span.</param>
        /// <param name="rbw">Resolution Bandwidth</param>
        /// <param name="vbw">Video Bandwidth</param>
        /// <param name="rbwType">RBW type (Gaussian, FFT)</param>
        /// <param name="sweepPoints">Number of sweep points</param>
        /// <param name="detector">Channel detector</param>
        /// <param name="gateState">Gate state</param>
        /// <param name="gateLength">Gate length</param>
        /// <param name="minFftTime">min time for FFT sweep </param>
        /// <param name="estimatedFftTime">estimated sweep time </param>
        private static void CalculateCoupledFftTime(IDataDictionary dic, double centerFreq, double span, double rbw, double vbw, FilterType rbwType, int sweepPoints, Detector detector, bool gateState, double gateLength, out double minFftTime, out double estimatedFftTime)
        {
            // The frequency used for FFT width and timing is the upper edge of the span, centre
            // plus half span. For example, a 1 GHz centre with a 20 MHz span gives 1.01 GHz.
            double fftCenterFreq = centerFreq + (span * 0.5);

            var platformDb = dic.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // The FFT width depends on that frequency, the platform database, and whether the
            // microwave path uses the preselector for this setup.
            double fftWidth = BriroDor.MAC.Sem.CalcAutoFftWidth(fftCenterFreq, platformDb, MicrowavePathStateUtility.SetupUsePreselector(dic));
            // Number of FFT segments needed to cover the span, rounded up: a 20 MHz span with an 8
            // MHz width gives 2.5, so 3.
            int nFftNums = (int)Math.Ceiling(span / fftWidth);
            var loTech = platformDb.SafeGet<LOTechnology>("LOTechnology");
            // The minimum time depends only on span, frequency, RBW, VBW and segment count. The
            // estimate also takes in filter type, sweep points, detector, gating and LO
            // technology.
            minFftTime = FftTimeLimitDepInfo.CalculateMinFftTime(span, fftCenterFreq, rbw, vbw, nFftNums);
            estimatedFftTime = FftTimeLimitDepInfo.EstimateFftTime(span, fftCenterFreq, rbw, rbwType, vbw, sweepPoints, detector, nFftNums, gateState, gateLength, loTech);
        }

        /// <summary>
        /// Maps the ChannelDetector enum parameter to the Detector value that the time estimate
        /// expects.
        /// </summary>
        private static Detector ChannelDetector(IDataDictionary dic)
        {
            var channelDetectorEnum = dic.SafeGet<IEnumParameter>("ChannelDetector");
            Detector channelDetector = SweepTimeDepInfo.SwitchDetectorEnum(channelDetectorEnum);
            return channelDetector;
        }

        /// <summary>
        ///  Calculate Fft Time value.
        /// </summary>
        /// <param name="sumMinFftTime">The summation value of min FFT sweep time</param>
        /// <param name="loModeTypeFft">LO mode for FFT.</param>
        /// <returns>The summation value of FFT sweep time.</returns>
        private double CalcFftTime(out double sumMinFftTime, out ServiceLoModeType loModeTypeFft)
        {
            sumMinFftTime = 0.0;
            double sumEstimatedFftTime = 0.0;
            loModeTypeFft = ServiceLoModeType.Slow;

            double tmpMinFftTime, tmpEstimatedFftTime;
            int numOfSubblock = SemUtilities.MaxNumOfSubblock(this._data);
            if (numOfSubblock == 1)
            {
                this.CalculateCoupledFftTime(this._data, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeTypeFft);
                sumMinFftTime += tmpMinFftTime;
                sumEstimatedFftTime += tmpEstimatedFftTime;
            }
            else
            {
                double disableMinFftTime = 0;
                double disableEstFftTime = 0;
                for (int sbIndex = 0; sbIndex < numOfSubblock; sbIndex++)
                {
                    int subblockNumber = sbIndex + 1;
                    double carrierFreq = MsrEntireCarrierInfo.SubBlockCenterFreq(subblockNumber);
                    double bw = MsrEntireCarrierInfo.SubBlockBw(subblockNumber);
                    int sweepPts = SemUtilities.CalculateSweepPoints(this._data, bw, this.m_radioDeviceIndex);
                    var rbw = this._data.SafeGet<IFrequencyParameterArray>("ChanResBW");
                    var vbw = this._data.SafeGet<IFrequencyParameterArray>("ChanVideoBW");
                    CalculateCoupledFftTime(this._data, carrierFreq, bw, rbw[this.m_radioDeviceIndex].Value, vbw[this.m_radioDeviceIndex].Value, sweepPts, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeTypeFft);
                    sumMinFftTime += tmpMinFftTime;
                    sumEstimatedFftTime += tmpEstimatedFftTime;
                    if (MsrEntireCarrierInfo.CheckSubblockAllCarriersDisable(subblockNumber))
                    {
                        disableMinFftTime += tmpMinFftTime;
                        disableEstFftTime += tmpEstimatedFftTime;
                    }
                }

                if (disableMinFftTime > 0 && sumMinFftTime != disableMinFftTime)
                {
                    sumMinFftTime -= disableMinFftTime;
                }

                if (disableEstFftTime > 0 && sumEstimatedFftTime != disableEstFftTime)
                {
                    sumEstimatedFftTime -= disableEstFftTime;
                }
            }

            return sumEstimatedFftTime;
        }

        /// <summary>
        /// Calculates the summation value of FFT sweep time. 
        /// </summary>
        /// <param name="sumMinFftTime">The summation value of min FFT sweep time</param>
        /// <param name="loModeTypeFft">LO mode for FFT.</param>
        /// <returns>The summation value of FFT sweep time.</returns>
        private double CalcMeasAllFftTime(out double sumMinFftTime, out ServiceLoModeType loModeTypeFft)
        {
            sumMinFftTime = 0.0;
            double sumEstimatedFftTime = 0.0;
            loModeTypeFft = ServiceLoModeType.Slow;

            double tmpMinFftTime, tmpEstimatedFftTime;
            // Sums over every subblock, or over the whole RF bandwidth when there is only one,
            // without taking out disabled subblocks as the MaxPwrCarrier path does. The LO mode
            // returned is the one from the last subblock timed.
            int numOfSubblock = SemUtilities.MaxNumOfSubblock(this._data);
            if (numOfSubblock == 1)
            {
                this.CalculateCoupledFftTime(this._data, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeTypeFft);
                sumMinFftTime += tmpMinFftTime;
                sumEstimatedFftTime += tmpEstimatedFftTime;
            }
            else
            {
                for (int sbIndex = 0; sbIndex < numOfSubblock; sbIndex++)
                {
                    int subblockNumber = sbIndex + 1;
                    double carrierFreq = MsrEntireCarrierInfo.SubBlockCenterFreq(subblockNumber);
                    double bw = MsrEntireCarrierInfo.SubBlockBw(subblockNumber);
                    int sweepPts = SemUtilities.CalculateSweepPoints(this._data, bw, this.m_radioDeviceIndex);
                    var rbw = this._data.SafeGet<IFrequencyParameterArray>("ChanResBW");
                    var vbw = this._data.SafeGet<IFrequencyParameterArray>("ChanVideoBW");
                    // Each subblock is timed at its own centre and bandwidth, with sweep points
                    // recomputed for that bandwidth and this device's current RBW and VBW.
                    CalculateCoupledFftTime(this._data, carrierFreq, bw, rbw[this.m_radioDeviceIndex].Value, vbw[this.m_radioDeviceIndex].Value, sweepPts, this.m_radioDeviceIndex, out tmpMinFftTime, out tmpEstimatedFftTime, out loModeTypeFft);
                    sumMinFftTime += tmpMinFftTime;
                    sumEstimatedFftTime += tmpEstimatedFftTime;
                }
            }

            return sumEstimatedFftTime;
        }
    }
}
