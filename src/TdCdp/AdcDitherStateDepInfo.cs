namespace BriroDor.Measurements.TdCdp
{
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using System;
    using BriroDor.Utils;

    /// <summary>
    /// Determines whether ADC dither settings are valid.  Certain dither settings prohibit others.
    /// </summary>
    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        /// <summary>
        /// This DepInfo requires the AdcDitherState be very low (after the input font end) in the priority list.
        /// That is to ensure that the instigator is the last DepInfo to get control.  HasMinPriorityOverride in
        /// this DepInfo has inputs from other items (noted in the Superiors list below), and as a result all
        /// Adjusts triggered by those items will happen before this DepInfo's Adjust method gets control.
        /// If however, this DepInfo did not have the last Adjust, then the adjust method would be executing
        /// while other items hadn't finished adjusting, and there would be big issues.
        /// </summary>
        public AdcDitherStateDepInfo(IDataDictionary data) :
            base(data.SafeGet<IBooleanParameter>("TD Cdp AdcDitherState"),
                 data, false, null,
                 data.SafeGet<IFrequencyParameter>("InfoBw"),
                 data.SafeGet<IBooleanParameter>("IFGain"),
                 IoUtils.InputPort,
                 // Force ADC Dither Depinfo to run AFTER these settings for the purpose of "HasMinPriorityOverride"
                 new Type[]
                 {
                     typeof(IfBwDepInfo), typeof(IfGainStateDepInfo), typeof(SignalInputPortDepInfo)
                 })
        {
        }
    }
}
