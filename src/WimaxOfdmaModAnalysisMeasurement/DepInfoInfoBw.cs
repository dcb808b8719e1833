/*
 * Declares thin wrappers that each expose one parameter: capture interval, inactive subchannels in
 * EVM, radio device, radio standard and the two preset profiles. Beside them, DepInfoInfoBw
 * derives information bandwidth, nominal bandwidth and span. It names the device, standard, both
 * profile wrappers and SignalInputPortDepInfo in its base list and caches the related parameters
 * from the dictionary. On a triggered Adjust it either caps the bandwidth range or fills the
 * values from a per-profile table. Only the two profile wrappers call ConnectDataTouchedEvent in
 * their constructors.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Vsa.Interfaces;
using Common.DR;
using Keysight.SA.Data;
using Common;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoCaptureInterval : DataObjDepInfo
	{
		public DepInfoCaptureInterval( IDataDictionary dic ) 
            : base( dic["SetupCaptureInterval"] as IParameter ) { }
	}

	public class DepInfoInactiveSubchInEvm : DataObjDepInfo
	{
		public DepInfoInactiveSubchInEvm( IEnumParameter inactiveSubchInEvm ) 
            : base( inactiveSubchInEvm as IParameter ) { }
	}

	// make all affected SCPI commands depend on radio device
	public class DepInfoRadioDeviceChange : DataObjDepInfo
	{
		public DepInfoRadioDeviceChange( IEnumParameter radioDevice )
			: base( radioDevice as IParameter ) { }
	}

	// make all affected SCPI commands depend on radio standard
	public class DepInfoRadioStandardChange : DataObjDepInfo
	{
        public DepInfoRadioStandardChange( IEnumParameter radioStd ) 
            : base( radioStd as IParameter ) { }
	}

    // make all 802.16e 2005 SCPI commands depend on profile
    public class DepInfoPresetProfile80216e2005 : DataObjDepInfo
	{
        public DepInfoPresetProfile80216e2005( IEnumParameter presetProfile80216 )
            : base( presetProfile80216 as IParameter )
            { ConnectDataTouchedEvent(); }
	}

	// make all WiBro SCPI commands depend on profile
	public class DepInfoPresetProfileWiBro : DataObjDepInfo
	{
        public DepInfoPresetProfileWiBro( IEnumParameter presetProfileWiBro ) 
            : base( presetProfileWiBro as IParameter )
            { ConnectDataTouchedEvent(); }
	}

	// info bw depends on:
	//    radio device
	//    radio std
	public class DepInfoInfoBw : DataObjDepInfo
	{
        /// <summary>
        /// Looks up nominal bandwidth, span, radio standard and both profile selectors once here;
        /// Adjust then works only on these cached references.
        /// </summary>
        public DepInfoInfoBw( IFrequencyParameter infoBw, IDataDictionary dic  )
            : base( infoBw,
            dic,
            typeof(DepInfoRadioDeviceChange),
            typeof(DepInfoRadioStandardChange),
            typeof(DepInfoPresetProfile80216e2005),
            typeof(DepInfoPresetProfileWiBro),
            typeof(SignalInputPortDepInfo))
        {
			m_InfoBw = infoBw;

			m_nominalBw = (IFrequencyParameter)dic["WimaxOfdmaNominalBW"];
			m_span =  dic.SafeGet<IFrequencyParameter>( "Span" ); 
            m_RadioStd = (IEnumParameter)dic[ "WimaxOfdmaRadioStd" ];
            m_PresetProfile80216 = (IEnumParameter)dic[ "WimaxOfdmaPredefY05" ];
            m_PresetProfileWiBro = (IEnumParameter)dic[ "WimaxOfdmaPredefWiBro" ];
		}

		public override void Adjust()
		{
            // Without an Instigator nothing changes, so stored bandwidths survive an untriggered
            // resolve.
            if (null != _dependencyResolver.Instigator)
            {
                // An input port change only resets the upper limits and returns early, leaving the
                // InfoBw, nominal bandwidth and span values as they are.
                if (_dependencyResolver.Instigator is SignalInputPortDepInfo)
                {
                    // Wimax Infomation Bandwidth Maximun is upto 40MHz for 80216e2005 and Mobil WiMAX
                    m_InfoBw.MaxValue = Math.Min(InfoBwUtils.GetMaxInfoBW(_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase"), true, false), 40e6);
                    m_span.MaxValue = m_InfoBw.MaxValue;
                    return;
                }
                // Each listed 802.16e profile sets an info bandwidth at least as large as its
                // nominal bandwidth; for example, BW5_3_5_512 gives 6.7e6 and 3.5e6. Any profile
                // not listed falls back to 25e6 and 20e6.
                if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.IEEE80216_2005))
                {
                    switch ((WimaxOfdmaPredefBW05)m_PresetProfile80216.Value)
                    {
                        case WimaxOfdmaPredefBW05.BW5_1_25_128:
                            m_InfoBw.Value = 3.1e6;
                            m_nominalBw.Value = 1.25e6;
                            break;

                        case WimaxOfdmaPredefBW05.BW5_3_5_512:
                            m_InfoBw.Value = 6.7e6;
                            m_nominalBw.Value = 3.5e6;
                            break;

                        case WimaxOfdmaPredefBW05.BW5_5_512:
                            m_InfoBw.Value = 8e6;
                            m_nominalBw.Value = 5e6;
                            break;

                        case WimaxOfdmaPredefBW05.BW5_7_1024:
                            m_InfoBw.Value = 10e6;
                            m_nominalBw.Value = 7e6;
                            break;

                        case WimaxOfdmaPredefBW05.BW5_8_75_1024:
                            m_InfoBw.Value = 10e6;
                            m_nominalBw.Value = 8.75e6;
                            break;

                        case WimaxOfdmaPredefBW05.BW5_10_1024:
                            m_InfoBw.Value = 10e6;
                            m_nominalBw.Value = 10e6;
                            break;

                        case WimaxOfdmaPredefBW05.BW5_14_1024:
                            m_InfoBw.Value = 25e6;
                            m_nominalBw.Value = 14e6;
                            break;

                        case WimaxOfdmaPredefBW05.BW5_15_1024:
                            m_InfoBw.Value = 25e6;
                            m_nominalBw.Value = 15e6;
                            break;

                        case WimaxOfdmaPredefBW05.BW5_17_5_1024:
                            m_InfoBw.Value = 25e6;
                            m_nominalBw.Value = 17.5e6;
                            break;

                        case WimaxOfdmaPredefBW05.BW5_20_2048:
                            m_InfoBw.Value = 25e6;
                            m_nominalBw.Value = 20e6;
                            break;

                        case WimaxOfdmaPredefBW05.BW5_28_2048:
                            m_InfoBw.Value = 40e6;
                            m_nominalBw.Value = 28e6;
                            break;

                        default:
                            m_InfoBw.Value = 25e6;
                            m_nominalBw.Value = 20e6;
                            break;
                    }
                }
                else if (m_RadioStd.Value.Equals(WimaxOfdmaRadioStandard.Wibro80216))
                {
                    // This table has no default case, so an unlisted WiBro profile leaves both
                    // bandwidths unchanged.
                    switch ((WimaxOfdmaPredefWibro)m_PresetProfileWiBro.Value)
                    {
                        case WimaxOfdmaPredefWibro.WIBRO9_875_4_878_512:
                            m_InfoBw.Value = 10e6;
                            m_nominalBw.Value = 4.375e6;
                            break;

                        case WimaxOfdmaPredefWibro.WIBRO9_875_8_75_512:
                            m_InfoBw.Value = 10e6;
                            m_nominalBw.Value = 8.75e6;
                            break;

                        case WimaxOfdmaPredefWibro.WIBRO9_875_10_75_1024:
                            m_InfoBw.Value = 25e6;
                            m_nominalBw.Value = 17.5e6;
                            break;
                    }
                }
                // After any non-port trigger the span is set to the nominal bandwidth; for
                // example, BW5_10_1024 gives a span of 10e6. For a standard matching neither
                // branch, the span takes the nominal bandwidth already stored.
                m_span.Value = m_nominalBw.Value;
            }
		}

		/// <summary>
		/// Writes through these fields change the dictionary's own parameter objects, not copies.
		/// </summary>
		private IFrequencyParameter	m_InfoBw;
        private IFrequencyParameter m_nominalBw;
		private IFrequencyParameter	m_span; 
        private IEnumParameter m_RadioStd;
        private IEnumParameter m_PresetProfile80216;
        private IEnumParameter m_PresetProfileWiBro;
	}
}
