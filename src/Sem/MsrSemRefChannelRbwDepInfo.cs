/*
 * Keeps one device's resolution bandwidth, the ChanResBW entry at the given index, coupled to the
 * per-carrier SEM RBW values while ChanResBWAuto for that device is on. Adjust picks carriers
 * according to PowerReferenceType and writes the smallest of their SEM_rbw values. FirstChange
 * switches auto off for the device, after which Adjust leaves the value alone.
 */
namespace BriroDor.Measurements.Sem
{
    using global::Common.DR;

    using Keysight.SA.Data;

    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.Msr;
    using BriroDor.Utils;
    using System;
    using System.Linq;

    /// <summary>
    /// Shared by the BTS and MS variants, which differ only in device index (0 or 1), superiors and
    /// dependency name.
    /// </summary>
    public class MsrSemRefChannelRbwDepInfo : DataObjDepInfo
    {
        private readonly int _deviceIndex;

        public MsrSemRefChannelRbwDepInfo(
            IDataDictionary dictionary,
            int             deviceIndex,
            string[]        superiors,
            string          depInfoName)
             : base(ExtractExternalObject(dictionary, deviceIndex),
                    dictionary, 
                    superiors, 
                    depInfoName)
        {
            this._deviceIndex = deviceIndex;
            this.ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Selects ChanResBW at the device index as the external object, so Adjust writes to that
        /// entry through ExternalObject.
        /// </summary>
        private static IFrequencyParameter ExtractExternalObject(IDataDictionary dictionary, int deviceIndex)
        {
            IFrequencyParameterArray resBwArray = dictionary.SafeGet<IFrequencyParameterArray>("ChanResBW");
            return (resBwArray[deviceIndex]);
        }

        /// <summary>
        /// Clearing this device's auto flag makes later Adjust calls skip recomputation and keep
        /// the value that was set.
        /// </summary>
        public override void FirstChange()
        {
            var resBwAutoArray = _data.SafeGet<IBooleanParameterArray>("ChanResBWAuto");
            resBwAutoArray[_deviceIndex].Value = false;
        }

        public override void Adjust()
        {
            var resBwAutoArray = _data.SafeGet<IBooleanParameterArray>("ChanResBWAuto");
            if (resBwAutoArray[_deviceIndex].Value)
            {
                IFrequencyParameter resBw = (IFrequencyParameter)ExternalObject;
                var powerRefTypeEnumParam = _data.SafeGet<IEnumParameter>("PowerReferenceType");
                PowerRefTypeStateFactory.PowerRefType powerRefType = (PowerRefTypeStateFactory.PowerRefType)powerRefTypeEnumParam.Value;
                switch (powerRefType)
                {
                    case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
                        // Both candidates start at double.MaxValue, so a carrier that is not found
                        // never wins the Math.Min below. If neither inner carrier exists, carrier
                        // 0 supplies the value.
                        double resolutionBandwidthBTS = double.MaxValue;
                        double resolutionBandwidthMS = double.MaxValue;
                        if (SemUtilities.IsInnerMsr(_data))
                        {
                            MsrSingleCarrierInfo carrier = MsrEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
                            if (carrier != null)
                            {
                                resolutionBandwidthMS = CalculateRbw(_data, carrier.Index);
                            }

                            carrier = MsrEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
                            if (carrier != null)
                            {
                                resolutionBandwidthBTS = CalculateRbw(_data, carrier.Index);
                            }

                            if ((resolutionBandwidthMS == double.MaxValue) &&
                                (resolutionBandwidthBTS == double.MaxValue))
                            {
                                resolutionBandwidthMS = CalculateRbw(_data, 0);
                            }
                        }
                        else
                        {
                            resolutionBandwidthBTS = CalculateRbw(_data, MsrEntireCarrierInfo.UpperActiveCarrierIndex);
                            resolutionBandwidthMS = CalculateRbw(_data, MsrEntireCarrierInfo.LowerActiveCarrierIndex);
                        }

                        // The narrower candidate wins: 30 kHz and 100 kHz give 30 kHz.
                        resBw.Value = Math.Min(resolutionBandwidthBTS, resolutionBandwidthMS);
                        break;
                    case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                    case PowerRefTypeStateFactory.PowerRefType.Manual:
                    case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                    case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                        // These reference types all use the smallest SEM RBW across the measured
                        // carriers.
                        resBw.Value = CalculateRbw(_data);
                        break;
                    case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
                        IIntParameter carrier1 = _data.SafeGet<IIntParameter>("CarrierIndex");
                        // CarrierIndex is one-based, so a value of 1 selects list entry 0.
                        resBw.Value = CalculateRbw(_data, (carrier1.Value - 1));
                        break;
                    default:
                        // An unrecognised PowerReferenceType fails a debug assertion and then
                        // throws, leaving the RBW unchanged.
                        AssertUtil.DebugAssert("MsrSemRefChannelRbwDepInfo.Adjust", false, "Unknown PowerRefType", "Unknown PowerRefType: " + powerRefType);
                        throw new InvalidOperationException("MsrSemRefChannelRbwDepInfo.Adjust detected unknown PowerRefType: " + powerRefType);
                }
            }
        }

        private double CalculateRbw(IDataDictionary dict)
        {
            // The smallest SEM_rbw is taken among the first NumberOfCarriers entries that have
            // MeasureOn set; if none are measured, carrier 0's value is used. For example, 30 kHz
            // (off), 100 kHz (on) and 50 kHz (on) give 50 kHz.
            double msrCarrierRbwMeasOnSmallest =
                MsrEntireCarrierInfo.MsrCarrierInfoList.Take(MsrEntireCarrierInfo.NumberOfCarriers)
                                    .Where(c => c.MeasureOn)
                                    .DefaultIfEmpty(MsrEntireCarrierInfo.MsrCarrierInfoList[0])
                                    .Min(c => c.SEM_rbw);
            return msrCarrierRbwMeasOnSmallest;
        }

        private double CalculateRbw(IDataDictionary dict, int carrierIndex)
        {
            MsrSingleCarrierInfo msrCarrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[carrierIndex];
            double msrCarrierRbw = msrCarrierInfo.SEM_rbw;
            return msrCarrierRbw;
        }
    }
}
