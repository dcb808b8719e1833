/*
 * Builds the set-up parameters of the WiMAX OFDMA mode: a radio-standard selector, one
 * preset-profile list per standard, and the signal structure as separate parameters for sampling
 * ratio, guard interval, frame duration, FFT size, downlink share, nominal bandwidth and exported
 * map type. Everything is created once in the constructor, and each parameter follows the same
 * steps: key, optional display name and limits, default, current value copied from that default,
 * and Sequence save/recall. No code here links the parameters, so each one keeps its own default.
 * Those defaults are chosen to agree: 5 ms frame, 10 MHz, 1024 FFT, 8/7 and 1/8.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// The WiMAX OFDMA mode set-up: the radio standard, its preset profiles and the signal
    /// structure (FFT size, bandwidths, sampling and guard fractions, frame) that the OFDMA
    /// measurements read. The defaults are those of the 802.16e-2005 10 MHz profile.
    /// </summary>
    public class StateFactoryWimaxOfdmaModeSetup : StateFactoryBase
    {
        /// <summary>
        /// Each of the two standards it offers has its own preset-profile parameter below.
        /// </summary>
        private IEnumParameter m_radioStd;
        private IEnumParameter m_predefY05;
        private IEnumParameter m_predefWiBro;
        private IEnumParameter m_bwRatioEnum;
        /// <summary>
        /// Holds the sampling ratio as a two-integer list of numerator then denominator, so the
        /// default {8, 7} means 8/7, about 1.143.
        /// </summary>
        private IListParameter m_bwRatioFraction;
        /// <summary>
        /// Its default Percent12_5 matches the fraction default {1, 8} of the list beside it, since
        /// 1/8 is 12.5 %.
        /// </summary>
        private IEnumParameter m_guardIntervalEnum;
        private IListParameter m_guardIntervalFraction;
        private IEnumParameter m_frameDurationEnum;
        /// <summary>
        /// Held in seconds, so the default 0.005 is the 5 ms that the FiveMS enum default names.
        /// </summary>
        private ITimeParameter m_frameDuration;
        private IIntParameter m_fftSize;
        private IDoubleParameter m_downlinkRatio;
        /// <summary>
        /// Held in hertz, with limits that span the smallest and largest bandwidths in the
        /// 802.16e-2005 preset labels.
        /// </summary>
        private IFrequencyParameter m_nominalBw;
        private IAutoManParameter m_exportedMapType;

        /// <summary>
        /// Passes the state name to the base class and then builds every field. No other member of
        /// this class runs after it.
        /// </summary>
        public StateFactoryWimaxOfdmaModeSetup(IDataDictionary data)
            : base("StateFactoryWimaxOfdmaModeSetup")
        {
            m_radioStd = new EnumParameter<WimaxOfdmaRadioStandard>(false);
            m_radioStd.Key = "WimaxOfdmaRadioStd";
            m_radioStd.DisplayName = "Radio Std";
            // The arguments are the enum value, the display label, a null, a short token, and a
            // position counted from 0, followed by two true flags. Each later member list uses the
            // same order.
            m_radioStd.Members.Add(new EnumMemberInfo(WimaxOfdmaRadioStandard.IEEE80216_2005, "802.16e-2005", null, "IEEE80216E", 0, true, true));
            m_radioStd.Members.Add(new EnumMemberInfo(WimaxOfdmaRadioStandard.Wibro80216, "WiBro", null, "WIBRO", 1, true, true));
            m_radioStd.DefaultValue = WimaxOfdmaRadioStandard.IEEE80216_2005;
            // Copying the default into Value means a newly built state starts on its default.
            // Every parameter below repeats this step.
            m_radioStd.Value = m_radioStd.DefaultValue;
            m_radioStd.SaveRecallType = SaveRecallType.Sequence;

            // The profiles name their frame (5 ms), nominal bandwidth and FFT size.
            m_predefY05 = new EnumParameter<WimaxOfdmaPredefBW05>(false);
            m_predefY05.Key = "WimaxOfdmaPredefY05";
            m_predefY05.DisplayName = "Preset Profile 802.16e-2005";
            m_predefY05.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefBW05.BW5_1_25_128, "5ms 1.25MHz 128FFT", null, "B1M25", 0, true, true));
            m_predefY05.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefBW05.BW5_3_5_512, "5ms 3.5MHz 512FFT", null, "B3M5", 1, true, true));
            m_predefY05.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefBW05.BW5_5_512, "5ms 5MHz 512FFT", null, "B5M", 2, true, true));
            m_predefY05.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefBW05.BW5_7_1024, "5ms 7MHz 1024FFT", null, "B7M", 3, true, true));
            m_predefY05.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefBW05.BW5_8_75_1024, "5ms 8.75MHz 1024FFT", null, "B8M75", 4, true, true));
            m_predefY05.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefBW05.BW5_10_1024, "5ms 10MHz 1024FFT", null, "B10M", 5, true, true));
            m_predefY05.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefBW05.BW5_14_1024, "5ms 14MHz 1024FFT", null, "B14M", 6, true, true));
            m_predefY05.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefBW05.BW5_15_1024, "5ms 15MHz 1024FFT", null, "B15M", 7, true, true));
            m_predefY05.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefBW05.BW5_17_5_1024, "5ms 17.5MHz 2048FFT", null, "B17M5", 8, true, true));
            m_predefY05.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefBW05.BW5_20_2048, "5ms 20MHz 2048FFT", null, "B20M", 9, true, true));
            m_predefY05.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefBW05.BW5_28_2048, "5ms 28MHz 2048FFT", null, "B28M", 10, true, true));
            // The default preset is position 5 of 0 to 10. Its 10 MHz and 1024 FFT match the
            // defaults that m_nominalBw and m_fftSize are given below.
            m_predefY05.DefaultValue = WimaxOfdmaPredefBW05.BW5_10_1024;
            m_predefY05.Value = m_predefY05.DefaultValue;
            m_predefY05.SaveRecallType = SaveRecallType.Sequence;

            m_predefWiBro = new EnumParameter<WimaxOfdmaPredefWibro>(false);
            m_predefWiBro.Key = "WimaxOfdmaPredefWiBro";
            m_predefWiBro.DisplayName = "Preset Profile WiBro";
            m_predefWiBro.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefWibro.WIBRO9_875_4_878_512, "4.375MHz 512FFT", null, "B4M375", 0, true, true));
            m_predefWiBro.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefWibro.WIBRO9_875_8_75_512, "8.75MHz 1024FFT", null, "B8M75", 1, true, true));
            m_predefWiBro.Members.Add(new EnumMemberInfo(WimaxOfdmaPredefWibro.WIBRO9_875_10_75_1024, "17.5MHz 2048FFT", null, "B17M5", 2, true, true));
            // The WiBro default is the middle of its three presets, at position 1.
            m_predefWiBro.DefaultValue = WimaxOfdmaPredefWibro.WIBRO9_875_8_75_512;
            m_predefWiBro.Value = m_predefWiBro.DefaultValue;
            m_predefWiBro.SaveRecallType = SaveRecallType.Sequence;

            // Sampling factor: the measurement's profile rule gives 8/7 to the 802.16e-2005 profiles
            // it does not list as 28/25, the default one among them.
            m_bwRatioEnum = new EnumParameter<WimaxOfdmaBwRatio>(false);
            // No display name or members are added here. It is only keyed, defaulted and saved,
            // unlike the fraction list that follows it.
            m_bwRatioEnum.Key = "WimaxOfdmaBwRatioEnum";
            m_bwRatioEnum.DefaultValue = WimaxOfdmaBwRatio.Fraction87;
            m_bwRatioEnum.Value = m_bwRatioEnum.DefaultValue;
            m_bwRatioEnum.SaveRecallType = SaveRecallType.Sequence;

            m_bwRatioFraction = new ListParameter();
            m_bwRatioFraction.Key = "WimaxOfdmaBwRatioFraction";
            m_bwRatioFraction.DisplayName = "BW Ratio";
            m_bwRatioFraction.ElementType = new IntParameter();
            // MaxLength 2 leaves room for just the numerator and the denominator.
            m_bwRatioFraction.MaxLength = 2;
            // Together with the m_bwRatioEnum default, this gives two stored forms of the same 8/7
            // ratio.
            m_bwRatioFraction.DefaultValue = new ListValue(new int[] { 8, 7 });
            m_bwRatioFraction.Value = m_bwRatioFraction.DefaultValue;
            m_bwRatioFraction.SaveRecallType = SaveRecallType.Sequence;

            m_guardIntervalEnum = new EnumParameter<WimaxOfdmaGuardInterval>(false);
            m_guardIntervalEnum.Key = "WimaxOfdmaGuardIntervalEnum";
            m_guardIntervalEnum.DefaultValue = WimaxOfdmaGuardInterval.Percent12_5;
            m_guardIntervalEnum.Value = m_guardIntervalEnum.DefaultValue;
            m_guardIntervalEnum.SaveRecallType = SaveRecallType.Sequence;

            m_guardIntervalFraction = new ListParameter();
            m_guardIntervalFraction.Key = "WimaxOfdmaGuardIntervalFraction";
            m_guardIntervalFraction.DisplayName = "Guard Interval";
            m_guardIntervalFraction.ElementType = new IntParameter();
            m_guardIntervalFraction.MaxLength = 2;
            // {1, 8} stores the guard interval as one eighth of the useful symbol time, the 12.5 %
            // that the enum default names.
            m_guardIntervalFraction.DefaultValue = new ListValue(new int[] { 1, 8 });
            m_guardIntervalFraction.Value = m_guardIntervalFraction.DefaultValue;
            m_guardIntervalFraction.SaveRecallType = SaveRecallType.Sequence;

            m_frameDurationEnum = new EnumParameter<WimaxOfdmaFrameDuration>(false);
            m_frameDurationEnum.Key = "WimaxOfdmaFrameDurationEnum";
            m_frameDurationEnum.DefaultValue = WimaxOfdmaFrameDuration.FiveMS;
            m_frameDurationEnum.Value = m_frameDurationEnum.DefaultValue;
            m_frameDurationEnum.SaveRecallType = SaveRecallType.Sequence;

            // The frame durations of the standard run from 2 ms to 20 ms.
            m_frameDuration = new TimeParameter();
            m_frameDuration.Key = "WimaxOfdmaFrameDuration";
            m_frameDuration.DisplayName = "Frame Duration";
            // The limits are in seconds, so 0.002 to 0.020 is the 2 ms to 20 ms range.
            m_frameDuration.MinValue = 0.002;
            m_frameDuration.MaxValue = 0.020;
            m_frameDuration.DefaultValue = 0.005;
            m_frameDuration.Value = m_frameDuration.DefaultValue;
            m_frameDuration.SaveRecallType = SaveRecallType.Sequence;

            m_fftSize = new IntParameter();
            m_fftSize.Key = "WimaxOfdmaFFTSize";
            m_fftSize.DisplayName = "FFT Size";
            // The range 128 to 2048 covers the smallest and largest FFT sizes named in the preset
            // labels. The default 1024 is the one paired with the 10 MHz profile.
            m_fftSize.MinValue = 128;
            m_fftSize.MaxValue = 2048;
            m_fftSize.DefaultValue = 1024;
            m_fftSize.Value = m_fftSize.DefaultValue;
            m_fftSize.SaveRecallType = SaveRecallType.Sequence;

            // Percent of the frame given to the downlink.
            m_downlinkRatio = new DoubleParameter();
            m_downlinkRatio.Key = "WimaxOfdmaDownlinkRatio";
            m_downlinkRatio.DisplayName = "Downlink Ratio";
            m_downlinkRatio.MinValue = 0;
            m_downlinkRatio.MaxValue = 100;
            // The default must lie within the 0 to 100 range. For the default 5 ms frame it gives
            // 0.005 × 0.61771, about 3.09 ms, to the downlink.
            m_downlinkRatio.DefaultValue = 61.771;
            m_downlinkRatio.Value = m_downlinkRatio.DefaultValue;
            m_downlinkRatio.SaveRecallType = SaveRecallType.Sequence;

            m_nominalBw = new FrequencyParameter();
            m_nominalBw.Key = "WimaxOfdmaNominalBW";
            m_nominalBw.DisplayName = "Nominal BW";
            // 1.25e6 and 28e6 equal the narrowest and widest preset bandwidths, B1M25 and B28M,
            // and 10e6 is the default profile's value.
            m_nominalBw.MinValue = 1.25e6;
            m_nominalBw.MaxValue = 28e6;
            m_nominalBw.DefaultValue = 10e6;
            m_nominalBw.Value = m_nominalBw.DefaultValue;
            m_nominalBw.SaveRecallType = SaveRecallType.Sequence;

            m_exportedMapType = new AutoManParameter();
            m_exportedMapType.Key = "WimaxOfdmaExportedMapType";
            // Starts in Automatic. As with the other parameters, Sequence save/recall keeps it
            // with the rest of the mode set-up.
            m_exportedMapType.DefaultValue = AutoMan.Automatic;
            m_exportedMapType.Value = m_exportedMapType.DefaultValue;
            m_exportedMapType.SaveRecallType = SaveRecallType.Sequence;
        }
    }
}
