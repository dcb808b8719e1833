/*
 * Loads preset parameter values for one signal standard at a time into a caller-owned
 * IDataDictionary. Each public static method looks up entries by the string keys declared below
 * and casts each entry to its typed parameter interface. It assigns a DefaultValue and, for most
 * entries, reads that default straight back into Value so the live setting starts at the preset.
 * The methods share no state beyond the key constants and write directly into the caller's
 * dictionary, so every entry a method touches must already exist there. A call overwrites only the
 * keys it names, and skipped entries keep whatever an earlier call or the caller left, so calling
 * methods one after another layers their presets.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Following values are basis of each standard default values.
    /// </summary>
    public class ModePresetValuesOnChp
    {
        /// <summary>
        /// Each key must match the dictionary's entry name character for character, since every
        /// lookup goes through the indexer with these strings. This one is cast to ITimeParameter,
        /// and SetWlanDefaultValues never writes it.
        /// </summary>
        private const string SweepTime = "Sweep Time";
        /// <summary>
        /// Cast to IBooleanParameter. It is set true by the SAMS, LTE and 1xEVDO methods and false
        /// by the WCDMA, WiMAX OFDMA and CDMA2k methods. SetWlanDefaultValues leaves it as it was.
        /// </summary>
        private const string SweepTimeAuto = "Sweep Time Auto";
        /// <summary>
        /// Cast to IIntParameter. SAMS uses 10, the two CDMA methods use 20, WCDMA, WiMAX OFDMA and
        /// LTE use 200, and SetWlanDefaultValues does not write it.
        /// </summary>
        private const string AverageCount = "Average Number";
        /// <summary>
        /// The constant and its key text differ in wording, and lookups use the key text. It is
        /// cast to IExpRepeatParameter, and only SetCDMA1xEVDODefaultValues writes it, using
        /// ExpRepeatParameter.ExpRepeat.Exponential for both default and value.
        /// </summary>
        private const string ExpRepeat = "Average Mode";
        /// <summary>
        /// Cast to IFrequencyParameter and written by all seven methods. Each preset pairs it with
        /// a wider Span, for example 2e6 against 3e6 in SetSAMSDefaultValues.
        /// </summary>
        private const string IntegBw = "Integ BW";
        /// <summary>
        /// Written by all seven methods. Span default divided by Integ BW comes to 1.5 in five
        /// presets (for example 7.5E+06 / 5e6 in WCDMA), to 2 in WiMAX OFDMA (20e6 / 10E+06), and
        /// to about 1.63 in SetCDMA1xEVDODefaultValues (2e6 / 1.23e6).
        /// </summary>
        private const string Span = "Span";
        /// <summary>
        /// Written by all seven methods. In every preset the Video BW default is exactly ten times
        /// this one, for example 2.4E5 and 2.4E+06 in SetWCDMADefaultValues, or 24000 and 240000 in
        /// CDMA2k.
        /// </summary>
        private const string ResolutionBw = "Resolution Band Width";
        /// <summary>
        /// Cast to IBooleanParameter. Only SetSAMSDefaultValues and SetLTEDefaultValues turn it on,
        /// and the other five methods set it false.
        /// </summary>
        private const string ResolutionBwAuto = "Resolution Bandwidth Auto";
        private const string VideoBw = "Video Bandwidth";
        /// <summary>
        /// Every one of the seven methods sets this flag true, both as default and as value.
        /// </summary>
        private const string VideoBwAuto = "Video Bandwidth Auto";
        /// <summary>
        /// Written only by the SAMS, WCDMA, WiMAX OFDMA, LTE and WLAN methods, with 3.84e6, 10e6 or
        /// 16.6e6. The two CDMA methods leave whatever was there before.
        /// </summary>
        private const string RrcFilterBw = "RRC Filter BW";
        /// <summary>
        /// Cast to IDoubleParameter rather than a frequency type. Every method that writes it uses
        /// 0.22, and both CDMA methods skip it.
        /// </summary>
        private const string RrcFilterAlpha = "RRC Filter Alpha";
        /// <summary>
        /// Every method that writes this flag sets it false. SetCDMA1xEVDODefaultValues is the only
        /// method that does not touch it.
        /// </summary>
        private const string RrcFilterState = "RRC Filter State";
        /// <summary>
        /// Cast to IIntParameter and always set to 1001 where written. SetWlanDefaultValues does
        /// not write it.
        /// </summary>
        private const string SweepPoints = "Sweep Points";

        /// <summary>
        /// Writes thirteen keys, skipping only Average Mode, with sweep-time and
        /// resolution-bandwidth auto flags on and 10 averages. Where a Value line follows its
        /// DefaultValue line, the order matters because Value reads DefaultValue back, so swapping
        /// them would copy the previous default. If an entry does not implement the interface it is
        /// cast to, the explicit cast throws InvalidCastException. Assignments already made earlier
        /// in the method then stay in place, because nothing is rolled back.
        /// </summary>
        public static void SetSAMSDefaultValues(IDataDictionary dictionary)
        {
            ((ITimeParameter)dictionary[SweepTime]).DefaultValue = 1e-3;
            ((IBooleanParameter)dictionary[SweepTimeAuto]).DefaultValue = true;
            ((IBooleanParameter)dictionary[SweepTimeAuto]).Value = ((IBooleanParameter)dictionary[SweepTimeAuto]).DefaultValue;
            ((IIntParameter)dictionary[AverageCount]).DefaultValue = 10;
            ((IIntParameter)dictionary[AverageCount]).Value = ((IIntParameter)dictionary[AverageCount]).DefaultValue;
            ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue = 2e6;
            ((IFrequencyParameter)dictionary[IntegBw]).Value = ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue;
            ((IFrequencyParameter)dictionary[Span]).DefaultValue = 3e6;
            ((IFrequencyParameter)dictionary[Span]).Value = ((IFrequencyParameter)dictionary[Span]).DefaultValue;
            ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue = 2.7e4;
            ((IFrequencyParameter)dictionary[ResolutionBw]).Value = ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue = true;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).Value = ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue;
            ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue = 2.7e5;
            ((IFrequencyParameter)dictionary[VideoBw]).Value = ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue;
            ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue = true;
            ((IBooleanParameter)dictionary[VideoBwAuto]).Value = ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue;
            ((IFrequencyParameter)dictionary[RrcFilterBw]).DefaultValue = 3.84e6;
            ((IFrequencyParameter)dictionary[RrcFilterBw]).Value = ((IFrequencyParameter)dictionary[RrcFilterBw]).DefaultValue;
            ((IDoubleParameter)dictionary[RrcFilterAlpha]).DefaultValue = 0.22;
            ((IDoubleParameter)dictionary[RrcFilterAlpha]).Value = ((IDoubleParameter)dictionary[RrcFilterAlpha]).DefaultValue;
            ((IBooleanParameter)dictionary[RrcFilterState]).DefaultValue = false;
            ((IBooleanParameter)dictionary[RrcFilterState]).Value = ((IBooleanParameter)dictionary[RrcFilterState]).DefaultValue;
            ((IIntParameter)dictionary[SweepPoints]).DefaultValue = 1001;
            ((IIntParameter)dictionary[SweepPoints]).Value = ((IIntParameter)dictionary[SweepPoints]).DefaultValue;
        }

        /// <summary>
        /// Uses the same thirteen keys as the SAMS preset. Average Number rises from 10 to 200,
        /// Integ BW from 2e6 to 5e6 and Span from 3e6 to 7.5E+06, and both the sweep-time and
        /// resolution-bandwidth auto flags are off. The RRC values (3.84e6, 0.22, off) and 1001
        /// sweep points match SAMS.
        /// </summary>
        public static void SetWCDMADefaultValues(IDataDictionary dictionary)
        {
            ((ITimeParameter)dictionary[SweepTime]).DefaultValue = 1e-3;
            ((ITimeParameter)dictionary[SweepTime]).Value = ((ITimeParameter)dictionary[SweepTime]).DefaultValue;
            ((IBooleanParameter)dictionary[SweepTimeAuto]).DefaultValue = false;
            ((IBooleanParameter)dictionary[SweepTimeAuto]).Value = ((IBooleanParameter)dictionary[SweepTimeAuto]).DefaultValue;
            ((IIntParameter)dictionary[AverageCount]).DefaultValue = 200;
            ((IIntParameter)dictionary[AverageCount]).Value = ((IIntParameter)dictionary[AverageCount]).DefaultValue;
            ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue = 5e6;
            ((IFrequencyParameter)dictionary[IntegBw]).Value = ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue;
            ((IFrequencyParameter)dictionary[Span]).DefaultValue = 7.5E+06;
            ((IFrequencyParameter)dictionary[Span]).Value = ((IFrequencyParameter)dictionary[Span]).DefaultValue;
            ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue = 2.4E5;
            ((IFrequencyParameter)dictionary[ResolutionBw]).Value = ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue = false;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).Value = ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue;
            ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue = 2.4E+06;
            ((IFrequencyParameter)dictionary[VideoBw]).Value = ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue;
            ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue = true;
            ((IBooleanParameter)dictionary[VideoBwAuto]).Value = ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue;
            ((IFrequencyParameter)dictionary[RrcFilterBw]).DefaultValue = 3.84e6;
            ((IFrequencyParameter)dictionary[RrcFilterBw]).Value = ((IFrequencyParameter)dictionary[RrcFilterBw]).DefaultValue;
            ((IDoubleParameter)dictionary[RrcFilterAlpha]).DefaultValue = 0.22;
            ((IDoubleParameter)dictionary[RrcFilterAlpha]).Value = ((IDoubleParameter)dictionary[RrcFilterAlpha]).DefaultValue;
            ((IBooleanParameter)dictionary[RrcFilterState]).DefaultValue = false;
            ((IBooleanParameter)dictionary[RrcFilterState]).Value = ((IBooleanParameter)dictionary[RrcFilterState]).DefaultValue;
            ((IIntParameter)dictionary[SweepPoints]).DefaultValue = 1001;
            ((IIntParameter)dictionary[SweepPoints]).Value = ((IIntParameter)dictionary[SweepPoints]).DefaultValue;
        }

        /// <summary>
        /// Uses the same keys, averages and auto flags as WCDMA but with a 2E-3 sweep time and
        /// wider bandwidths. Integ BW is 10E+06, Span 20e6, RBW 100E+03, VBW 1E+06, and the RRC
        /// filter bandwidth is 10e6 instead of 3.84e6.
        /// </summary>
        public static void SetWiMAXOFDMADefaultValues(IDataDictionary dictionary)
        {
            ((ITimeParameter)dictionary[SweepTime]).DefaultValue = 2E-3;
            ((ITimeParameter)dictionary[SweepTime]).Value = ((ITimeParameter)dictionary[SweepTime]).DefaultValue;
            ((IBooleanParameter)dictionary[SweepTimeAuto]).DefaultValue = false;
            ((IBooleanParameter)dictionary[SweepTimeAuto]).Value = ((IBooleanParameter)dictionary[SweepTimeAuto]).DefaultValue;
            ((IIntParameter)dictionary[AverageCount]).DefaultValue = 200;
            ((IIntParameter)dictionary[AverageCount]).Value = ((IIntParameter)dictionary[AverageCount]).DefaultValue;
            ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue = 10E+06;
            ((IFrequencyParameter)dictionary[IntegBw]).Value = ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue;
            ((IFrequencyParameter)dictionary[Span]).DefaultValue = 20e6;
            ((IFrequencyParameter)dictionary[Span]).Value = ((IFrequencyParameter)dictionary[Span]).DefaultValue;
            ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue = 100E+03;
            ((IFrequencyParameter)dictionary[ResolutionBw]).Value = ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue = false;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).Value = ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue;
            ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue = 1E+06;
            ((IFrequencyParameter)dictionary[VideoBw]).Value = ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue;
            ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue = true;
            ((IBooleanParameter)dictionary[VideoBwAuto]).Value = ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue;
            ((IFrequencyParameter)dictionary[RrcFilterBw]).DefaultValue = 10e6;
            ((IFrequencyParameter)dictionary[RrcFilterBw]).Value = ((IFrequencyParameter)dictionary[RrcFilterBw]).DefaultValue;
            ((IDoubleParameter)dictionary[RrcFilterAlpha]).DefaultValue = 0.22;
            ((IDoubleParameter)dictionary[RrcFilterAlpha]).Value = ((IDoubleParameter)dictionary[RrcFilterAlpha]).DefaultValue;
            ((IBooleanParameter)dictionary[RrcFilterState]).DefaultValue = false;
            ((IBooleanParameter)dictionary[RrcFilterState]).Value = ((IBooleanParameter)dictionary[RrcFilterState]).DefaultValue;
            ((IIntParameter)dictionary[SweepPoints]).DefaultValue = 1001;
            ((IIntParameter)dictionary[SweepPoints]).Value = ((IIntParameter)dictionary[SweepPoints]).DefaultValue;
        }

        /// <summary>
        /// Shares the WiMAX OFDMA sweep time (2e-3), 200 averages and the RBW/VBW figures (100E+03
        /// and 1E+06). It turns both sweep-time auto and resolution-bandwidth auto on, and takes
        /// WCDMA's Integ BW of 5e6, Span default of 7.5e6 and RRC filter bandwidth of 3.84e6.
        /// </summary>
        public static void SetLTEDefaultValues(IDataDictionary dictionary)
        {
            ((ITimeParameter)dictionary[SweepTime]).DefaultValue = 2e-3;
            ((ITimeParameter)dictionary[SweepTime]).Value = ((ITimeParameter)dictionary[SweepTime]).DefaultValue;
            ((IBooleanParameter)dictionary[SweepTimeAuto]).DefaultValue = true;
            ((IBooleanParameter)dictionary[SweepTimeAuto]).Value = ((IBooleanParameter)dictionary[SweepTimeAuto]).DefaultValue;
            ((IIntParameter)dictionary[AverageCount]).DefaultValue = 200;
            ((IIntParameter)dictionary[AverageCount]).Value = ((IIntParameter)dictionary[AverageCount]).DefaultValue;
            ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue = 5e6;
            ((IFrequencyParameter)dictionary[IntegBw]).Value = ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue;
            ((IFrequencyParameter)dictionary[Span]).DefaultValue = 7.5e6;
            ((IFrequencyParameter)dictionary[Span]).Value = 7.51e6;
            ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue = 100E+03;
            ((IFrequencyParameter)dictionary[ResolutionBw]).Value = ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue = true;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).Value = ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue;
            ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue = 1E+06;
            ((IFrequencyParameter)dictionary[VideoBw]).Value = ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue;
            ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue = true;
            ((IBooleanParameter)dictionary[VideoBwAuto]).Value = ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue;
            ((IFrequencyParameter)dictionary[RrcFilterBw]).DefaultValue = 3.84e6;
            ((IFrequencyParameter)dictionary[RrcFilterBw]).Value = ((IFrequencyParameter)dictionary[RrcFilterBw]).DefaultValue;
            ((IDoubleParameter)dictionary[RrcFilterAlpha]).DefaultValue = 0.22;
            ((IDoubleParameter)dictionary[RrcFilterAlpha]).Value = ((IDoubleParameter)dictionary[RrcFilterAlpha]).DefaultValue;
            ((IBooleanParameter)dictionary[RrcFilterState]).DefaultValue = false;
            ((IBooleanParameter)dictionary[RrcFilterState]).Value = ((IBooleanParameter)dictionary[RrcFilterState]).DefaultValue;
            ((IIntParameter)dictionary[SweepPoints]).DefaultValue = 1001;
            ((IIntParameter)dictionary[SweepPoints]).Value = ((IIntParameter)dictionary[SweepPoints]).DefaultValue;
        }

        /// <summary>
        /// Writes eleven keys and leaves Average Mode, RRC Filter BW and RRC Filter Alpha
        /// untouched, so those keep earlier settings, while it still forces the RRC filter state
        /// off. It sets a 9.4E-3 sweep time with auto off and 20 averages. Integ BW is 1.23e6 and
        /// Span is 1.845E+06, which is 1.5 × 1.23e6, and RBW is 24000 with auto off.
        /// </summary>
        public static void SetCDMA2kDefaultValues(IDataDictionary dictionary)
        {
            ((ITimeParameter)dictionary[SweepTime]).DefaultValue = 9.4E-3;
            ((ITimeParameter)dictionary[SweepTime]).Value = ((ITimeParameter)dictionary[SweepTime]).DefaultValue;
            ((IBooleanParameter)dictionary[SweepTimeAuto]).DefaultValue = false;
            ((IBooleanParameter)dictionary[SweepTimeAuto]).Value = ((IBooleanParameter)dictionary[SweepTimeAuto]).DefaultValue;
            ((IIntParameter)dictionary[AverageCount]).DefaultValue = 20;
            ((IIntParameter)dictionary[AverageCount]).Value = ((IIntParameter)dictionary[AverageCount]).DefaultValue;
            ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue = 1.23e6;
            ((IFrequencyParameter)dictionary[IntegBw]).Value = ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue;
            ((IFrequencyParameter)dictionary[Span]).DefaultValue = 1.845E+06;
            ((IFrequencyParameter)dictionary[Span]).Value = ((IFrequencyParameter)dictionary[Span]).DefaultValue;
            ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue = 24000;
            ((IFrequencyParameter)dictionary[ResolutionBw]).Value = ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue = false;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).Value = ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue;
            ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue = 240000;
            ((IFrequencyParameter)dictionary[VideoBw]).Value = ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue;
            ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue = true;
            ((IBooleanParameter)dictionary[VideoBwAuto]).Value = ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue;
            ((IBooleanParameter)dictionary[RrcFilterState]).DefaultValue = false;
            ((IBooleanParameter)dictionary[RrcFilterState]).Value = ((IBooleanParameter)dictionary[RrcFilterState]).DefaultValue;
            ((IIntParameter)dictionary[SweepPoints]).DefaultValue = 1001;
            ((IIntParameter)dictionary[SweepPoints]).Value = ((IIntParameter)dictionary[SweepPoints]).DefaultValue;
        }

        /// <summary>
        /// Writes eleven keys. It is the only method that sets Average Mode and the only one
        /// touching none of the three RRC keys. The sweep time default is 2.666666667E-3 with auto
        /// on, there are 20 averages, and Integ BW is 1.23e6 as in CDMA2k. Span is 2e6 and RBW is
        /// 30000 with auto off.
        /// </summary>
        public static void SetCDMA1xEVDODefaultValues(IDataDictionary dictionary)
        {
            ((ITimeParameter)dictionary[SweepTime]).DefaultValue = 2.666666667E-3;
            ((ITimeParameter)dictionary[SweepTime]).Value = ((ITimeParameter)dictionary[SweepTime]).DefaultValue;
            ((IBooleanParameter)dictionary[SweepTimeAuto]).DefaultValue = true;
            ((IBooleanParameter)dictionary[SweepTimeAuto]).Value = ((IBooleanParameter)dictionary[SweepTimeAuto]).DefaultValue;
            ((IIntParameter)dictionary[AverageCount]).DefaultValue = 20;
            ((IIntParameter)dictionary[AverageCount]).Value = ((IIntParameter)dictionary[AverageCount]).DefaultValue;
            ((IExpRepeatParameter)dictionary[ExpRepeat]).DefaultValue = ExpRepeatParameter.ExpRepeat.Exponential;
            ((IExpRepeatParameter)dictionary[ExpRepeat]).Value = ((IExpRepeatParameter)dictionary[ExpRepeat]).DefaultValue;
            ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue = 1.23e6;
            ((IFrequencyParameter)dictionary[IntegBw]).Value = ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue;
            ((IFrequencyParameter)dictionary[Span]).DefaultValue = 2e6;
            ((IFrequencyParameter)dictionary[Span]).Value = ((IFrequencyParameter)dictionary[Span]).DefaultValue;
            ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue = 30000;
            ((IFrequencyParameter)dictionary[ResolutionBw]).Value = ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue = false;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).Value = ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue;
            ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue = 300000;
            ((IFrequencyParameter)dictionary[VideoBw]).Value = ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue;
            ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue = true;
            ((IBooleanParameter)dictionary[VideoBwAuto]).Value = ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue;
            ((IIntParameter)dictionary[SweepPoints]).DefaultValue = 1001;
            ((IIntParameter)dictionary[SweepPoints]).Value = ((IIntParameter)dictionary[SweepPoints]).DefaultValue;
        }

        /// <summary>
        /// Writes only nine bandwidth and RRC keys. Sweep time, its auto flag, Average Number,
        /// Average Mode and Sweep Points keep their previous defaults and values. Integ BW is 20e6
        /// with Span 30E+06 (1.5 times as wide), RBW is a fixed 100E+03, and VBW is 1E+06 with auto
        /// on. The RRC filter bandwidth of 16.6e6 is the largest among all the presets.
        /// </summary>
        public static void SetWlanDefaultValues(IDataDictionary dictionary)
        {
            ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue = 20e6;
            ((IFrequencyParameter)dictionary[IntegBw]).Value = ((IFrequencyParameter)dictionary[IntegBw]).DefaultValue;
            ((IFrequencyParameter)dictionary[Span]).DefaultValue = 30E+06;
            ((IFrequencyParameter)dictionary[Span]).Value = ((IFrequencyParameter)dictionary[Span]).DefaultValue;
            ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue = 100E+03;
            ((IFrequencyParameter)dictionary[ResolutionBw]).Value = ((IFrequencyParameter)dictionary[ResolutionBw]).DefaultValue;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue = false;
            ((IBooleanParameter)dictionary[ResolutionBwAuto]).Value = ((IBooleanParameter)dictionary[ResolutionBwAuto]).DefaultValue;
            ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue = 1E+06;
            ((IFrequencyParameter)dictionary[VideoBw]).Value = ((IFrequencyParameter)dictionary[VideoBw]).DefaultValue;
            ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue = true;
            ((IBooleanParameter)dictionary[VideoBwAuto]).Value = ((IBooleanParameter)dictionary[VideoBwAuto]).DefaultValue;
            ((IFrequencyParameter)dictionary[RrcFilterBw]).DefaultValue = 16.6e6;
            ((IFrequencyParameter)dictionary[RrcFilterBw]).Value = ((IFrequencyParameter)dictionary[RrcFilterBw]).DefaultValue;
            ((IDoubleParameter)dictionary[RrcFilterAlpha]).DefaultValue = 0.22;
            ((IDoubleParameter)dictionary[RrcFilterAlpha]).Value = ((IDoubleParameter)dictionary[RrcFilterAlpha]).DefaultValue;
            ((IBooleanParameter)dictionary[RrcFilterState]).DefaultValue = false;
            ((IBooleanParameter)dictionary[RrcFilterState]).Value = ((IBooleanParameter)dictionary[RrcFilterState]).DefaultValue;
        }
    }
}
