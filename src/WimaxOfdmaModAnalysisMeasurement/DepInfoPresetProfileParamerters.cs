/*
 * Derives profile defaults for the OFDMA setup: the FFT size, the guard interval choice, and the
 * guard interval as a fraction list. The FFT and guard interval classes name the radio device,
 * radio standard and both preset profile wrappers in their base lists, and they read the standard
 * and profile selectors from the dictionary. The fraction class names DepInfoGuardTimeEnum and
 * reads "WimaxOfdmaGuardIntervalEnum". Every Adjust here acts only when the resolver has an
 * Instigator, so stored values are kept on an untriggered resolve.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    // set FFT size to default based on profile
    public class DepInfoFftSize : DataObjDepInfo
    {
        /// <summary>
        /// Caches the standard and both profile selectors; Adjust consults only the profile
        /// selector that matches the current standard.
        /// </summary>
        public DepInfoFftSize(IIntParameter fftSize, IDataDictionary dic)
            : base( fftSize,
                    typeof(DepInfoRadioDeviceChange),
                    typeof(DepInfoRadioStandardChange),
                    typeof(DepInfoPresetProfile80216e2005),
                    typeof(DepInfoPresetProfileWiBro))
        {
            m_fftSize = fftSize;

            m_RadioStd = (IEnumParameter)dic["WimaxOfdmaRadioStd"];
            m_PresetProfile80216 = (IEnumParameter)dic["WimaxOfdmaPredefY05"];
            m_PresetProfileWiBro = (IEnumParameter)dic["WimaxOfdmaPredefWiBro"];
		}

		public override void Adjust()
		{
            if (null != _dependencyResolver.Instigator)
            {
                // The 802.16e table gives 128, 512, 1024 or 2048 points; for example,
                // BW5_8_75_1024 gives 1024. Any unlisted profile, including BW5_28_2048, falls
                // through to the 2048 default.
                if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.IEEE80216_2005))
                {
                    switch ((WimaxOfdmaPredefBW05)m_PresetProfile80216.Value)
                    {
                        case WimaxOfdmaPredefBW05.BW5_1_25_128: m_fftSize.Value = 128; break;
                        case WimaxOfdmaPredefBW05.BW5_3_5_512: m_fftSize.Value = 512; break;
                        case WimaxOfdmaPredefBW05.BW5_5_512: m_fftSize.Value = 512; break;
                        case WimaxOfdmaPredefBW05.BW5_7_1024: m_fftSize.Value = 1024; break;
                        case WimaxOfdmaPredefBW05.BW5_8_75_1024: m_fftSize.Value = 1024; break;
                        case WimaxOfdmaPredefBW05.BW5_10_1024: m_fftSize.Value = 1024; break;
                        case WimaxOfdmaPredefBW05.BW5_14_1024: m_fftSize.Value = 1024; break;
                        case WimaxOfdmaPredefBW05.BW5_15_1024: m_fftSize.Value = 1024; break;
                        // This profile gets 2048, as its profile name in the mode set-up says
                        // (5ms 17.5MHz 2048FFT).
                        case WimaxOfdmaPredefBW05.BW5_17_5_1024: m_fftSize.Value = 2048; break;
                        case WimaxOfdmaPredefBW05.BW5_20_2048: m_fftSize.Value = 2048; break;
                        default: m_fftSize.Value = 2048; break;
                    }
                }
                else if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.Wibro80216))
                {
                    // No default here: an unlisted WiBro profile, or a standard matching neither
                    // branch, leaves the FFT size as it is.
                    switch ((WimaxOfdmaPredefWibro)m_PresetProfileWiBro.Value)
                    {
                        case WimaxOfdmaPredefWibro.WIBRO9_875_4_878_512: m_fftSize.Value = 512; break;
                        case WimaxOfdmaPredefWibro.WIBRO9_875_8_75_512: m_fftSize.Value = 1024; break;
                        case WimaxOfdmaPredefWibro.WIBRO9_875_10_75_1024: m_fftSize.Value = 2048; break;
                    }
                }
            }
		}

		private IIntParameter m_fftSize;
        private IEnumParameter m_RadioStd;
        private IEnumParameter m_PresetProfile80216;
        private IEnumParameter m_PresetProfileWiBro;
	};

    // guard time
    public class DepInfoGuardTimeEnum : DataObjDepInfo
    {
        public DepInfoGuardTimeEnum(IEnumParameter guardTimeEnum, IDataDictionary dic )
            : base( guardTimeEnum,
                    typeof(DepInfoRadioDeviceChange),
                    typeof(DepInfoRadioStandardChange),
                    typeof(DepInfoPresetProfile80216e2005),
                    typeof(DepInfoPresetProfileWiBro) )
        {
			m_GuardTimeEnum = guardTimeEnum;

            m_RadioStd = (IEnumParameter)dic["WimaxOfdmaRadioStd"];
            m_PresetProfile80216 = (IEnumParameter)dic["WimaxOfdmaPredefY05"];
            m_PresetProfileWiBro = (IEnumParameter)dic["WimaxOfdmaPredefWiBro"];
        }

		/// <summary>
		/// Runs only when triggered, so a stored guard time is not replaced on an initial resolve.
		/// </summary>
		public override void Adjust()
		{
            if (null == _dependencyResolver.Instigator)
                return;

            // Both recognised standards set Percent12_5; any other standard leaves the guard
            // interval unchanged.
            if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.IEEE80216_2005))
            {
                WimaxOfdmaPredefBW05 predef = (WimaxOfdmaPredefBW05) m_PresetProfile80216.Value;

                m_GuardTimeEnum.Value = WimaxOfdmaGuardInterval.Percent12_5;
            }
            else if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.Wibro80216))
            {
                WimaxOfdmaPredefWibro predef = (WimaxOfdmaPredefWibro) m_PresetProfileWiBro.Value;

                    m_GuardTimeEnum.Value = WimaxOfdmaGuardInterval.Percent12_5;
            }
        }

		private IEnumParameter m_GuardTimeEnum;
        private IEnumParameter m_RadioStd;
        private IEnumParameter m_PresetProfile80216;
        private IEnumParameter m_PresetProfileWiBro;
    }

    // guard time fraction
    public class DepInfoGuardIntervalFraction : DataObjDepInfo
    {
		/// <summary>
		/// Each array holds the numerator and then the denominator, so {1, 8} is 1/8, the fraction
		/// matching Percent12_5.
		/// </summary>
		static readonly int[] m_GuardInterval1_32 = { 1, 32 };
		static readonly int[] m_GuardInterval1_16 = { 1, 16 };
		static readonly int[] m_GuardInterval1_8 = { 1, 8 };
		static readonly int[] m_GuardInterval1_4 = { 1, 4 };

        public DepInfoGuardIntervalFraction(IListParameter guardIntervalFrac, IDataDictionary dic )
            : base( guardIntervalFrac,
                    typeof(DepInfoGuardTimeEnum) )
        {
			m_GuardIntervalFrac = guardIntervalFrac;
            m_GuardIntervalEnum = (IEnumParameter) dic["WimaxOfdmaGuardIntervalEnum"];
        }

        public override void Adjust()
        {
            if (null != _dependencyResolver.Instigator)
            {
                // Maps each percentage to its fraction: 3.125 to 1/32, 6.25 to 1/16, 12.5 to 1/8
                // and 25 to 1/4. An enum value outside these four leaves the list unchanged.
                switch ((WimaxOfdmaGuardInterval)m_GuardIntervalEnum.Value)
                {
                    case WimaxOfdmaGuardInterval.Percent3_125:
                        m_GuardIntervalFrac.Value = new ListValue(m_GuardInterval1_32);
                        break;

                    case WimaxOfdmaGuardInterval.Percent6_25:
                        m_GuardIntervalFrac.Value = new ListValue(m_GuardInterval1_16);
                        break;

                    case WimaxOfdmaGuardInterval.Percent12_5:
                        m_GuardIntervalFrac.Value = new ListValue(m_GuardInterval1_8);
                        break;

                    case WimaxOfdmaGuardInterval.Percent25:
                        m_GuardIntervalFrac.Value = new ListValue(m_GuardInterval1_4);
                        break;
                }
            }
        }

		/// <summary>
		/// The enum parameter is taken from the dictionary, not passed in, so the fraction follows
		/// whatever "WimaxOfdmaGuardIntervalEnum" holds at each Adjust.
		/// </summary>
		private IEnumParameter m_GuardIntervalEnum;
		private IListParameter m_GuardIntervalFrac;
	};
}
