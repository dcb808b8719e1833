/*
 * Holds the key strings for the complex-spectrum measurement's IF bandwidth, IF filter shape,
 * gain, flatness, analog-filter, pre-ADC filter and channel-filter settings. Each starts with the
 * same SPEC_ prefix as the FFT and frequency keys.
 */
using System;
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Dsp.FourierTransform;
using BriroDor.Instrument;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Vsa.Assets;
using Keysight.Ccl.Api.UI;
using BriroDor.Utils;

namespace BriroDor.Measurements.ComplexSpectrum
{
    [DesignerCategory("")]
    public class NameStringIF
    {
        /// <summary>
        /// Unlike the other keys, this text contains a space and a hyphen, so any lookup must match
        /// it exactly.
        /// </summary>
        public const String IFBw = "SPEC_Pre-FFT BW";
        public const String IFBwAutoMan = "SPEC_IFBWAutoMan";

        public const String IFFilterShape = "SPEC_IFFilterShape";
        public const String IFFilterShapeBwcc = "SPEC_IFFilterShapeBwcc";
        public const String IFGainState = "SPEC_IFGainState";
        public const String IFGainHW = "SPEC_IFGainHW";
        public const String IFFlatnessOnOff = "SPEC_IFFlatnessOnOff";
        public const String ExtendIfFlatness = "SPEC_ExtendIfFlatness";
        public const String AnalogFilterBwccState = "SPEC_AnalogFilterBwccState";
        public const String AnalogFilterBwccAuto = "SPEC_AnalogFilterBwccAuto";

        public const String PreAdcFilterBw = "SPEC_PreAdcFilterBw";
        public const String PreAdcFilterOnOff = "SPEC_PreAdcFilterState";
        public const String ChannelFilterBw = "SPEC_ChannelFilterBw";
        public const String ChannelFilterBwAuto = "SPEC_ChannelFilterBwAuto";
        public const String ChannelFilterBwRatio = "SPEC_ChannelFilterBwRatio";
    }
}
