/*
 * Computes the total channel sweep time for the SEM reference channel of one radio device. It
 * writes that time to the device's "ChanSweepTimeLimit" entry and the matching LO mode to
 * "ChanLOMode". Adjust calls SetSweepTime, which uses PowerReferenceType to pick the frequency
 * ranges to sweep, much like the sweep-points calculation. For each range it calls a
 * CalculateCoupledSweepTime overload. Every overload ends in the one taking centre frequency,
 * span, RBW, VBW and point count. That overload asks MAC.Utilities for the LO mode and
 * SweepTimeLimitDepInfo.CalculateSweptTime for the time. Range times are added, and the LO mode
 * stored is the one from the last range computed.
 */
using System;
using System.Collections;
using System.Linq;
using BriroDor.MAC;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Msr;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using ServiceLoModeType = BriroDor.Types.ServiceLoModeType;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.Sem
{
	/// <summary>
	/// Class which determines the Sweep Time associated with the current set of carriers
	/// </summary>
	public class MsrSemRefChannelSweepTimeDepInfo : DataObjDepInfo
	{
        /// <summary>
        /// This index selects the device's slots in ChanResBW, ChanVideoBW, ChanFilterType,
        /// ChanLOMode and ChanSweepTimeLimit.
        /// </summary>
        private readonly int m_radioDeviceIndex;
        private readonly ISweepTimeRule _sweepTimeRule;

        /// <summary>
        /// This auto-rule is passed to every CalculateSweptTime call made here, so it is fixed at
        /// No for all ranges.
        /// </summary>
        private const SwpTimeAutoRule _sweepTimeAutoRule = SwpTimeAutoRule.No;

		/// <summary>
		/// MsrSemRefChannelSweepTimeDepInfo constructor
		/// </summary>
		/// <param name="dictionary">Data dictionary</param>
		/// <param name="sweepTimeRule">Sweep time rule</param>
        /// <param name="radioDeviceIndex">Radio device index</param>
		/// <param name="superiors">Array of superior data items.</param>
		/// <param name="name">The name of this dependency info.</param>
		public MsrSemRefChannelSweepTimeDepInfo(IDataDictionary dictionary, int radioDeviceIndex, ISweepTimeRule sweepTimeRule, string[] superiors, string name)
            : base(dictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[radioDeviceIndex], dictionary, superiors, name)
		{
            // The ChanSweepTimeLimit element for this device, selected in the base-constructor
            // argument, becomes ExternalObject, which SetSweepTime overwrites.
            _sweepTimeRule = sweepTimeRule;
		    m_radioDeviceIndex = radioDeviceIndex;
		}

		/// <summary>
        /// Perform the adjustment of SweepTimeBTS.
		/// </summary>
		public override void Adjust()
		{
            SetSweepTime();
		}

        /// <summary>
        /// Set the Sweep Time
        /// </summary>
        private void SetSweepTime()
        {
            // totalSweepTime accumulates the per-range times. loModeType starts as Coupled and
            // keeps that value only when no range is computed, as in Manual mode without
            // MeasAllRefCarriers.
            double totalSweepTime = 0;
            double sweepTime;
            ServiceLoModeType loModeType = ServiceLoModeType.Coupled;

            var powerRefType = _data.SafeGet<IEnumParameter>("PowerReferenceType");
            var powerReferenceType = (PowerRefTypeStateFactory.PowerRefType)powerRefType.Value;
            switch (powerReferenceType)
            {
                case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
                    if (true == _data.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                    {
                        totalSweepTime = this.CalcMeasAllSweepTime(out loModeType);
                    }
                    else
                    {
                        // For SEM Inner LandR measurement, calculate sweep times on two closest carriers of each subblock
                        if (SemUtilities.IsInnerMsr(_data))
                        {
                            // These are the inner-edge carriers: the highest active carrier of
                            // subblock 1 and the lowest of subblock 2. A null result means that
                            // subblock adds no time.
                            MsrSingleCarrierInfo carrierInfo1 = MsrEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
                            if (carrierInfo1 != null)
                            {
                                CalculateCoupledSweepTime(_data, carrierInfo1.Index, m_radioDeviceIndex, _sweepTimeRule, out sweepTime, out loModeType);
                                totalSweepTime += sweepTime;
                            }

                            MsrSingleCarrierInfo carrierInfo2 = MsrEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
                            if (carrierInfo2 != null)
                            {
                                CalculateCoupledSweepTime(_data, carrierInfo2.Index, m_radioDeviceIndex, _sweepTimeRule, out sweepTime, out loModeType);
                                totalSweepTime += sweepTime;
                            }

                            // The comparison is exact. The fallback runs when neither inner
                            // carrier exists, and also when both computed times are zero.
                            if (totalSweepTime == 0.0)
                            {
                                // No Active carrier, default to CarrierIndex=0
                                CalculateCoupledSweepTime(_data, 0, m_radioDeviceIndex, _sweepTimeRule, out sweepTime, out loModeType);
                                totalSweepTime += sweepTime;
                            }

                        }
                        else
                        {
                            int lowerActiveCarrierIndex = MsrEntireCarrierInfo.LowerActiveCarrierIndex;
                            int upperActiveCarrierIndex = MsrEntireCarrierInfo.UpperActiveCarrierIndex;
                            // Each call overwrites loModeType, so with two carriers the upper
                            // carrier's LO mode is the one kept.
                            CalculateCoupledSweepTime(_data, lowerActiveCarrierIndex, m_radioDeviceIndex, _sweepTimeRule, out sweepTime, out loModeType);
                            totalSweepTime += sweepTime;
                            // When one carrier is both lowest and highest active, its time is
                            // added only once.
                            if (lowerActiveCarrierIndex != upperActiveCarrierIndex)
                            {
                                CalculateCoupledSweepTime(_data, upperActiveCarrierIndex, m_radioDeviceIndex, _sweepTimeRule, out sweepTime, out loModeType);
                                totalSweepTime += sweepTime;
                            }
                        }
                    }
                    break;

                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                    // This overload times a single range: the full RF bandwidth around its centre
                    // frequency, using this instance's sweep-time rule.
                    CalculateCoupledSweepTime(_data, m_radioDeviceIndex, out sweepTime, out loModeType);
                    totalSweepTime += sweepTime;
                    break;

                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                    int subBlockNum = SemUtilities.MaxNumOfSubblock(_data);
                    if (1 == subBlockNum)
                    {
                        CalculateCoupledSweepTime(_data, m_radioDeviceIndex, out sweepTime, out loModeType);
                        totalSweepTime += sweepTime;
                    }
                    else
                    {
                        // Every subblock is timed and added to the total. Subblocks whose carriers
                        // are all disabled are also summed separately so their time can be removed
                        // afterwards.
                        double disabledDetailFreqRangeTotalSweepTime = 0.0;
                        for (int index = 0; index < subBlockNum; index++)
                        {
                            int subBlockIndex = index + 1;
                            double subBlockCenterFreq = MsrEntireCarrierInfo.SubBlockCenterFreq(subBlockIndex);
                            double subBlockBw = MsrEntireCarrierInfo.SubBlockBw(subBlockIndex);
                            int sweepPoints = SemUtilities.CalculateSweepPoints(_data, subBlockBw, m_radioDeviceIndex);

                            IFrequencyParameterArray resolutionBws = _data.SafeGet<IFrequencyParameterArray>("ChanResBW");
                            IFrequencyParameterArray videoBws = _data.SafeGet<IFrequencyParameterArray>("ChanVideoBW");

                            CalculateCoupledSweepTime(_data, subBlockCenterFreq, subBlockBw, resolutionBws[m_radioDeviceIndex].Value,
                                videoBws[m_radioDeviceIndex].Value, sweepPoints, m_radioDeviceIndex, _sweepTimeRule, out sweepTime,
                                out loModeType);

                            totalSweepTime += sweepTime;
                            // Check if current subblock is 'ATT', calculate disabled carriers total sweep time
                            if (MsrEntireCarrierInfo.CheckSubblockAllCarriersDisable(subBlockIndex))
                            {
                                disabledDetailFreqRangeTotalSweepTime += sweepTime;
                            }
                        }

                        // Disabled time is subtracted only when an enabled subblock remains. For
                        // example, 2 ms and 3 ms with the second subblock disabled give 5 − 3 = 2
                        // ms. If all subblocks are disabled, the total equals the disabled sum and
                        // stays at 5 ms.
                        if (disabledDetailFreqRangeTotalSweepTime > 0.0 && totalSweepTime != disabledDetailFreqRangeTotalSweepTime)
                        {
                            totalSweepTime -= disabledDetailFreqRangeTotalSweepTime;
                        }
                    }

                    break;

                case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
                    if (true == _data.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                    {
                        totalSweepTime = this.CalcMeasAllSweepTime(out loModeType);
                    }
                    else
                    {
                        IIntParameter carrierIndex = _data.SafeGet<IIntParameter>("CarrierIndex");
                        // CarrierIndex is decremented before it indexes MsrCarrierInfoList. A
                        // stored 3 therefore times the carrier at position 2.
                        CalculateCoupledSweepTime(_data, carrierIndex.Value - 1, m_radioDeviceIndex, _sweepTimeRule, out sweepTime, out loModeType);
                        totalSweepTime += sweepTime;
                    }
                    break;

                case PowerRefTypeStateFactory.PowerRefType.Manual:
                    if (true == _data.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                    {
                        CalculateCoupledSweepTime(_data, m_radioDeviceIndex, out sweepTime, out loModeType);
                        totalSweepTime += sweepTime;
                    }
                    else
                    {
                        // When the manual reference does not measure all carriers, -1 is written
                        // as the time and the LO mode stays Coupled.
                        totalSweepTime = -1;
                    }
                    break;

                default:
                    AssertUtil.DebugAssert("MsrSemRefChannelSweepTimeDepInfo", false, "Unknown PowerRefType", "Unknown PowerRefType: " + (PowerRefTypeStateFactory.PowerRefType)powerRefType.Value);
                    throw new InvalidOperationException("MsrSemRefChannelSweepTimeDepInfo detected unknown PowerRefType: " + (PowerRefTypeStateFactory.PowerRefType)powerRefType.Value);
            }

            // Set the total sweep time to the parameter
            var externalParameter = (ITimeParameter)this.ExternalObject;
            // The time and LO mode are written only after the switch. The default case throws
            // first, so neither parameter changes for an unknown reference type.
            externalParameter.Value = totalSweepTime;
            // The LO mode goes to the same device slot as the sweep time.
            IEnumParameter chanLOMode = _data.SafeGet<IEnumParameterArray>("ChanLOMode")[m_radioDeviceIndex];
            chanLOMode.Value = loModeType;
        }

        /// <summary>
        /// Calculate the time to sweep on the specific carrier
        /// </summary>
        /// <param name="dic">data dictionary</param>
        /// <param name="radioDeviceIndex">The index of radio device</param>
        /// <param name="sweepTime">Sweep time</param>
        /// <param name="loModeType">The lo mode type</param>
        private void CalculateCoupledSweepTime(IDataDictionary dic, int radioDeviceIndex, out double sweepTime, out ServiceLoModeType loModeType)
        {
            // The point count comes from RFBW and the centre from RFBWCenterFrequency. This
            // device's RBW and VBW are paired with the instance's sweep-time rule.
            double rfBw = MsrEntireCarrierInfo.RFBW;
            int sweepPoints = SemUtilities.CalculateSweepPoints(dic, rfBw, radioDeviceIndex);

            IFrequencyParameterArray resolutionBws = dic.SafeGet<IFrequencyParameterArray>("ChanResBW");
            IFrequencyParameterArray videoBws = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW");
            double rfBwCenterFrequency = MsrEntireCarrierInfo.RFBWCenterFrequency;

            CalculateCoupledSweepTime(dic, rfBwCenterFrequency, rfBw, resolutionBws[radioDeviceIndex].Value,
                videoBws[radioDeviceIndex].Value, sweepPoints, radioDeviceIndex, _sweepTimeRule, out sweepTime, out loModeType);
        }

        /// <summary>
        /// Calculate the time to sweep on the specific carrier
        /// </summary>
        /// <param name="carrierIndex">carrier index to measure</param>
        /// <param name="dic">data dictionary</param>
        /// <param name="radioDeviceIndex">The index of radio device</param>
        /// <param name="sweepTimeRule">Sweep time rule</param>
        /// <param name="sweepTime">Sweep time</param>
        /// <param name="loModeType">The lo mode type</param>
        internal static void CalculateCoupledSweepTime(IDataDictionary dic, int carrierIndex, int radioDeviceIndex, ISweepTimeRule sweepTimeRule, out double sweepTime, out ServiceLoModeType loModeType)
        {
            // carrierIndex indexes MsrCarrierInfoList directly, so it must be a valid position
            // there. The carrier's frequency serves as the centre and its channel spacing as the
            // span.
            MsrSingleCarrierInfo carrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[carrierIndex];
            double cf = carrierInfo.CarrierFrequency;
            double span = carrierInfo.ChannelSpacing;

            IFrequencyParameterArray resolutionBws = dic.SafeGet<IFrequencyParameterArray>("ChanResBW");
            IFrequencyParameterArray videoBws = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW");


            // The point count is derived from the same channel spacing that is used as the span.
            int sweepPoints = SemUtilities.CalculateSweepPoints(dic, span, radioDeviceIndex);

            CalculateCoupledSweepTime(dic, cf, span, resolutionBws[radioDeviceIndex].Value,
                videoBws[radioDeviceIndex].Value, sweepPoints, radioDeviceIndex, sweepTimeRule, out sweepTime, out loModeType);
        }

        /// <summary>
        /// Calculate the couple sweep time
        /// </summary>
        /// <param name="dic">data dictionary</param>
        /// <param name="centerFreq">center frequency</param>
        /// <param name="span">span</param>
        /// <param name="rbw">resolution bandwidth</param>
        /// <param name="vbw">video bandwidth</param>
        /// <param name="sweepPoints">number of sweep points</param>
        /// <param name="radioDeviceIndex">The index of radio device</param>
        /// <param name="sweepTimeRule">Sweep time rule</param>
        /// <param name="sweepTime">Sweep time</param>
        /// <param name="loModeType">Lo mode type</param>
        internal static void CalculateCoupledSweepTime(IDataDictionary dic, double centerFreq, double span, double rbw, double vbw, int sweepPoints, int radioDeviceIndex, ISweepTimeRule sweepTimeRule, out double sweepTime, out ServiceLoModeType loModeType)
        {
            // The LO mode is chosen for FFT acquisition from the centre, span, RBW and the
            // PlatformDatabase hashtable. It also depends on whether SweepTypeRule is
            // DynamicRange.
            var hashTable = dic.SafeGet<Hashtable>("PlatformDatabase");
            var sweepTypeRuleData = dic.SafeGet<IEnumParameter>("SweepTypeRule");
            bool isDynamicRange = ((SemSweepTypeRule)sweepTypeRuleData.Value == SemSweepTypeRule.DynamicRange);

            PhysicsEnums.LOMode LoModeEnum = MAC.Utilities.GetSemLOMode(centerFreq, span, rbw,
                AcquisitionTech.FFT, isDynamicRange, hashTable);

            // The converted mode is both returned and passed to CalculateSweptTime below, so the
            // returned LO mode matches the one the time was computed with.
            loModeType = SweepTimeLimitDepInfo.ConvertToServiceLOMode(LoModeEnum);

            IEnumParameterArray filterTypes = dic.SafeGet<IEnumParameterArray>("ChanFilterType");

            // The time also depends on filter type, channel detector, gate control, gate state,
            // compensated gate delay and preselector use, so a change to any of these in the
            // dictionary changes the result.
            sweepTime = SweepTimeLimitDepInfo.CalculateSweptTime(centerFreq, span, rbw,
                (FilterType)filterTypes[radioDeviceIndex].Value, vbw,
                sweepPoints, MsrSemRefChannelSweepTimeDepInfo.ChannelDetector(dic),
                (GateControl)dic.SafeGet<IEnumParameter>("GateControl").Value,
                dic.SafeGet<IBooleanParameter>("GateState").Value,
                dic.SafeGet<ITimeParameter>("CompensatedGateDelay").Value,
                loModeType, _sweepTimeAutoRule, sweepTimeRule, MicrowavePathStateUtility.SetupUsePreselector(dic));

        }

        /// <summary>
        /// Convert the PhysicsEnums.Detector to BriroDor.Types.Detector
        /// </summary>
        /// <param name="dic">data dictionary</param>
        /// <returns>Converted detector</returns>
        private static BriroDor.Types.Detector ChannelDetector(IDataDictionary dic)
        {
            IEnumParameter chanDetector = dic.SafeGet<IEnumParameter>("ChannelDetector");
            // SweepTimeDepInfo.SwitchDetectorEnum translates the dictionary's detector value into
            // the detector type that CalculateSweptTime takes.
            return SweepTimeDepInfo.SwitchDetectorEnum(chanDetector);
        }

        /// <summary>
        /// Calculate the sweep time for Meas All Ref Carriers
        /// </summary>
        /// <param name="loModeType">Lo mode type</param>
        /// <returns>Calculated sweep time</returns>
        private double CalcMeasAllSweepTime(out ServiceLoModeType loModeType)
        {
            double totalSweepTime = 0.0;
            // Assigning the out parameter here guarantees it is set even when the subblock loop
            // runs zero times.
            loModeType = ServiceLoModeType.Coupled;

            double sweepTime;
            int subBlockNum = SemUtilities.MaxNumOfSubblock(_data);
            if (1 == subBlockNum)
            {
                CalculateCoupledSweepTime(_data, m_radioDeviceIndex, out sweepTime, out loModeType);
                totalSweepTime += sweepTime;
            }
            else
            {
                // Unlike the MaxPwrCarrier branch, every subblock is timed and summed with no
                // disabled-subblock removal. The LO mode returned is that of the last subblock.
                for (int index = 0; index < subBlockNum; index++)
                {
                    int subBlockIndex = index + 1;
                    double subBlockCenterFreq = MsrEntireCarrierInfo.SubBlockCenterFreq(subBlockIndex);
                    double subBlockBw = MsrEntireCarrierInfo.SubBlockBw(subBlockIndex);
                    int sweepPoints = SemUtilities.CalculateSweepPoints(_data, subBlockBw, m_radioDeviceIndex);

                    IFrequencyParameterArray resolutionBws = _data.SafeGet<IFrequencyParameterArray>("ChanResBW");
                    IFrequencyParameterArray videoBws = _data.SafeGet<IFrequencyParameterArray>("ChanVideoBW");

                    CalculateCoupledSweepTime(_data, subBlockCenterFreq, subBlockBw, resolutionBws[m_radioDeviceIndex].Value,
                        videoBws[m_radioDeviceIndex].Value, sweepPoints, m_radioDeviceIndex, _sweepTimeRule, out sweepTime, out loModeType);
                    totalSweepTime += sweepTime;
                }
            }

            return totalSweepTime;
        }
	}
}
