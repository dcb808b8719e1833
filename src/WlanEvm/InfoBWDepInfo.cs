/*
 * Sets the info bandwidth from the WLAN radio standard and the subcarrier spacing. Adjust first
 * refreshes the bandwidth maximum from the platform database. Unless a non-default value is kept,
 * it multiplies the spacing by a per-standard count, raises the result to a floor for some
 * standards and writes it. When the signal input changes, the bandwidth is reset only if the
 * signal board and RF wide IF paths disagree on whether they can carry it.
 */
using System;
using System.Collections;

using Keysight.SA.Data;

using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Summary description for InfoBWDepInfo.
	/// </summary>
	public class InfoBWDepInfo : DataObjDepInfo
	{
		private IEnumParameter m_radioStd;
		private IFrequencyParameter m_infoBw;
		private IFrequencyParameter m_subcarrierSpacing;
		private Hashtable m_Platform;

		public InfoBWDepInfo( IDataDictionary dd )
			: base( dd.SafeGet<IParameter>( NameStrings.ResolutionBandwidth ), dd, superiors )
		{
			m_infoBw = _data.SafeGet<IFrequencyParameter>( NameStrings.ResolutionBandwidth );
			m_radioStd = _data.SafeGet<IEnumParameter>( "WLANRadioStd" );
			m_subcarrierSpacing = _data.SafeGet<IFrequencyParameter>( NameStrings.SubCarrierSpacing );
			m_Platform = _data.SafeGet<Hashtable>( "PlatformDatabase" );
		}

		public override void Adjust()
		{
			// The maximum is refreshed on every call, including calls that return early below.
			InfoBwUtils.AdjustMaxValue( (IDoubleParameter)m_infoBw, m_Platform, true, false );

			// With no instigator, a value other than the default is kept as set. A value still at
			// its default is recomputed.
			if ( Instigator == null && m_infoBw.Value != m_infoBw.DefaultValue )
				return;

			// Starts at 25,000,000, which 11b and every standard not listed in the switch keep
			// unchanged.
			double spacing11b = 25000000;
			BriroDor.Types.WLANRadioStandard standards = (BriroDor.Types.WLANRadioStandard)m_radioStd.Value;
			switch ( standards )
			{
				case BriroDor.Types.WLANRadioStandard.Standard11b:
					spacing11b = 25000000;
					break;
				case BriroDor.Types.WLANRadioStandard.Standard11ax_40:
				case BriroDor.Types.WLANRadioStandard.Standard11ax_40_Mu:
				case BriroDor.Types.WLANRadioStandard.Standard11ax_40_TB:
					// Example: a spacing of 78,125 gives 512 × 78,125 = 40,000,000.
					spacing11b = 512 * m_subcarrierSpacing.Value;
					break;
				case BriroDor.Types.WLANRadioStandard.Standard11ax_20:
				case BriroDor.Types.WLANRadioStandard.Standard11ax_20_ER:
				case BriroDor.Types.WLANRadioStandard.Standard11ax_20_Mu:
				case BriroDor.Types.WLANRadioStandard.Standard11ax_20_TB:
				case BriroDor.Types.WLANRadioStandard.Standard11ax_20_ER_TB:
					spacing11b = 256 * m_subcarrierSpacing.Value;
					break;
				case BriroDor.Types.WLANRadioStandard.Standard11n_40:
				case BriroDor.Types.WLANRadioStandard.Standard11ac_20_40:
				case BriroDor.Types.WLANRadioStandard.Standard11ax_10:
				case BriroDor.Types.WLANRadioStandard.Standard11ax_10_TB:
					spacing11b = 128 * m_subcarrierSpacing.Value;
					break;
				case BriroDor.Types.WLANRadioStandard.Standard11n:
				case BriroDor.Types.WLANRadioStandard.Standard11a:
				case BriroDor.Types.WLANRadioStandard.Standard11g:
				case BriroDor.Types.WLANRadioStandard.Standard11p:
				case BriroDor.Types.WLANRadioStandard.Standard11ag_OFDM20:
				case BriroDor.Types.WLANRadioStandard.Standard11j:
				case BriroDor.Types.WLANRadioStandard.Standard11ah_1:
				case BriroDor.Types.WLANRadioStandard.Standard11ah_2:
					spacing11b = 64 * m_subcarrierSpacing.Value;
					break;
				case BriroDor.Types.WLANRadioStandard.Standard11af:
					spacing11b = 32 * m_subcarrierSpacing.Value;
					break;
				case BriroDor.Types.WLANRadioStandard.Standard11ac_40_80:
				case BriroDor.Types.WLANRadioStandard.Standard11ac_80:
				case BriroDor.Types.WLANRadioStandard.Standard11ac_80_80:
					spacing11b = 256 * m_subcarrierSpacing.Value;
					break;
				default:
					break;
			}

			// On an input change, only reset the bandwidth when the two IF paths disagree on supporting it
			if ( Instigator is SignalInputPortDepInfo || Instigator is BbiqSignalInputDepInfo )
			{
				// Example: suppose the signal board allows 40,000,000 and the RF wide IF allows
				// 160,000,000. A result of 80,000,000 fits only one path, so it falls through to
				// the reset. Results of 20,000,000 or 200,000,000 return here with the bandwidth
				// unchanged.
				double maxSBIFBw = InfoBwUtils.GetMaxInfoBW( null, m_Platform, SignalInput.SignalBoard, true, false );
				double maxRFWideIFBw = InfoBwUtils.GetMaxInfoBW( null, m_Platform, SignalInput.RFWideIF, true, false );
				if ( spacing11b <= maxRFWideIFBw && spacing11b <= maxSBIFBw )
					return;
				else if ( spacing11b > maxRFWideIFBw && spacing11b > maxSBIFBw )
					return;
			}

			// The second switch only applies floors. 11a, 11g, 11ag OFDM20, 11n and 11j get at
			// least 25,000,000, and 11af and 11p get at least 3,000,000. Every other standard
			// takes the product from the first switch as it is.
			standards = (BriroDor.Types.WLANRadioStandard)m_radioStd.Value;
			switch ( standards )
			{
				case BriroDor.Types.WLANRadioStandard.Standard11a:
				case BriroDor.Types.WLANRadioStandard.Standard11g:
				case BriroDor.Types.WLANRadioStandard.Standard11ag_OFDM20:
				case BriroDor.Types.WLANRadioStandard.Standard11n:
				case BriroDor.Types.WLANRadioStandard.Standard11j:
					// Example: a spacing of 312,500 gives 64 × 312,500 = 20,000,000, which is
					// raised here to 25,000,000.
					m_infoBw.Value = spacing11b > 25000000 ? spacing11b : 25000000;
					break;
				case BriroDor.Types.WLANRadioStandard.Standard11af:
				case BriroDor.Types.WLANRadioStandard.Standard11p:
					m_infoBw.Value = spacing11b > 3000000 ? spacing11b : 3000000;
					break;
				default:
					m_infoBw.Value = spacing11b;
					break;
			}
		}

		static System.Type[] superiors = new System.Type[] 
        {
			typeof(WlanModeSetupRadioStdDepInfo), typeof(SubCarrSpacingDepInfo),
			typeof(SignalInputPortDepInfo), typeof(BbiqSignalInputDepInfo)
        };
	}
}
