/*
 * Binds LPS_AdcDither to the shared logic in AdcDitherStateDepInfoBase. It feeds that logic the
 * auto flag, the info bandwidth, the IF gain and the signal input port, and lists the dependency
 * infos of those settings as superiors.
 */
using System;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        public AdcDitherStateDepInfo(IDataDictionary data, IIoUtilsWrapper ioUtils)
            : base(
            data.SafeGet<IBooleanParameter>("LPS_AdcDither"),
            data,
            true,
            data.SafeGet<IBooleanParameter>("LPS_AdcDitherAuto"),
            data.SafeGet<IFrequencyParameter>("LPS_InfoBw"),
            data.SafeGet<IEnumParameter>("LPS_IFGain"),
            ioUtils.InputPort,
            new Type[] {
                typeof(AdcDitherAutoDepInfo),
                typeof(InfoBWDepInfo),
                typeof(IFGainDepInfo),
                typeof(SignalInputPortDepInfo)
            })
        {
        }

        public override void Adjust()
        {
            // A pass with no instigator skips the base logic entirely, so the dither state is only
            // reworked in response to a concrete change.
            if (_dependencyResolver.Instigator == null)
                return;
            base.Adjust();
        }

    }
}
