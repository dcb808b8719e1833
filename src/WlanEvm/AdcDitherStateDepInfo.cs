/*
 * Wires the ADC dither state boolean into the dependency framework through
 * AdcDitherStateDepInfoBase, handing it the resolution bandwidth, the IfGainBwcc flag and the
 * input port.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        /// <summary>
        /// The Type array names InfoBWDepInfo, IfGainStateDepInfo and SignalInputPortDepInfo, and
        /// all other behaviour comes from the base class.
        /// </summary>
        public AdcDitherStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("AdcDitherState"), data, false,
             null,
             data.SafeGet<IFrequencyParameter>(NameStrings.ResolutionBandwidth),
             data.SafeGet<IBooleanParameter>(NameStrings.IfGainBwcc),
             BriroDor.Utils.IoUtils.InputPort,
            new Type[] { typeof(InfoBWDepInfo),
                        typeof(IfGainStateDepInfo),
                        typeof(SignalInputPortDepInfo)
                        })
        {
        }
    }
}
