/*
 * Static helpers for GSM/EDGE measurements. They turn burst, sync and modulation settings into the
 * integer codes and boolean selection flags a demodulator setup is given, and convert between
 * power control levels and powers for each radio band. They also derive multi-carrier limits,
 * filter decisions and absolute carrier frequencies, and register trigger-source and
 * measure/read/fetch SCPI handlers. The class keeps no state: every public method is static and
 * reads only its arguments, the private constants, the license utility and entries looked up in a
 * data dictionary. Several helpers chain: GetNumOfActiveCarriers feeds GetMaxNumOfExceptionBands,
 * and GetMultiCarrierBtsClass selects the values returned by GetExceptionPowerLevel and
 * GetContModMinimumLimit.
 */
#region Using directives

using System;
using System.Collections;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.VSA.Types;
using BriroDor.LogicalLicenseInterfaces;
using Keysight.SA.Data;

using Keysight.SA.AppCommon;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Application;

#endregion

namespace BriroDor.Measurements
{
	/// <summary>
	/// GSM commonly-used static methods uitilities
	/// </summary>
	public class GsmCommonUtilities
	{
		/// <summary>
		/// Sentinel that GetPowerFromPcl returns when the dictionary has no RadioBand entry or the
		/// level has no power in the chosen band's table.
		/// </summary>
		private const double GSM_BURST_PWR_UNDEFINED = -999.0;
		/// <summary>
		/// Default threshold in Hz for the four-argument JudgeCarrierBpfOnOff. A carrier marked No
		/// within a cumulative 700 kHz of the reference carrier turns the filter on.
		/// </summary>
		private const double MULTI_CARRIER_BPF_ON_OFF_THRESHOLD_FREQ_HZ = 700000.0;

		/// <summary>
		/// Codes written to slotSyncMode by DetermineSlotSyncMode. Modes 1 and 3 come with
		/// manualSlotIndex set to the requested time slot, and modes 2 and 3 come with the symbol
		/// delay below.
		/// </summary>
		private const int SLOT_SYNC_AUTO_DETECT = 0;
		private const int SLOT_SYNC_MANUAL = 1;
		private const int SLOT_SYNC_NON_SLOT = 2;
		private const int SLOT_SYNC_MANUAL_WITH_SYMBOL_DELAY = 3;
		/// <summary>
		/// Symbol delay paired with both selective-sync slot modes; every other mode leaves
		/// manualSymbolDelay at 0.
		/// </summary>
		private const int DEMOD_SYMBOLDELAY_SELECTIVE_SYNC = 30;

		/// <summary>
		/// Codes returned by DetermineTscSyncMode, chosen from the burst sync type. 0 is returned
		/// for any sync type the method does not list.
		/// </summary>
		private const int TSC_SYNC_NONE = 0;
		private const int TSC_SYNC_ADAPTIVE26 = 2;
		private const int TSC_SELECTIVE_SYNC_SEL_ONLY = 4;
		private const int TSC_SELECTIVE_SYNC_TSC_ONLY = 5;
		private const int TSC_SYNC_NORMAL = 7;

		/// <summary>
		/// Codeword lengths per modulation used by DetermineCodeWordLength. Formats of the same
		/// order share a value: HSR and NSR 16QAM are both 4, and the sync, access and GMSK cases
		/// all use 1.
		/// </summary>
		private const int DEMOD_CODEWORD_LENGTH_NS_SYNC = 1;
		private const int DEMOD_CODEWORD_LENGTH_NS_NSR_GMSK = 1;
		private const int DEMOD_CODEWORD_LENGTH_NS_HSR_QPSK = 2;
		private const int DEMOD_CODEWORD_LENGTH_NS_NSR_AQPSK = 2;
		private const int DEMOD_CODEWORD_LENGTH_NS_NSR_8PSK = 3;
		private const int DEMOD_CODEWORD_LENGTH_NS_HSR_16QAM = 4;
		private const int DEMOD_CODEWORD_LENGTH_NS_NSR_16QAM = 4;
		private const int DEMOD_CODEWORD_LENGTH_NS_HSR_32QAM = 5;
		private const int DEMOD_CODEWORD_LENGTH_NS_NSR_32QAM = 5;

		/// <summary>
		/// Burst format reported for non-TSC sync: 1 only for access-only bursts, otherwise 0.
		/// </summary>
		private const int BURST_FORMAT_NSR_BURST = 0;
		private const int BURST_FORMAT_NSR_ACCESS_BURST = 1;

		/// <summary>
		/// Indices returned by DetermineFreqEstMethodInTscSyncBlock.
		/// </summary>
		private const int FREQ_EST_METHOD_WIDE_INDEX = 0;
		private const int FREQ_EST_METHOD_NARROW_INDEX = 1;

		/// <summary>
		/// The exception band count is 18 for one active carrier plus 3 for each additional
		/// carrier, capped at 40 by GetMaxNumOfExceptionBands.
		/// </summary>
		private const int MULTI_CARRIER_MAX_NUM_OF_EXCEPTION_BANDS = 18;
		private const int MULTI_CARRIER_INCREMENTAL_NUM_OF_EXCEPTION_BANDS = 3;
		private const int MULTI_CARRIER_MAX_NUM_OF_EXCEPTION_BANDS_LIMIT = 40;

		/// <summary>
		/// Power borders used by GetMultiCarrierBtsClass (38 and 24) and by
		/// GetAbsLimitAroundImForWideband (33 and 24). Both compare with a strict greater-than, so
		/// a power equal to a border falls into the lower class.
		/// </summary>
		private const double MULTI_CARRIER_BTS_CLASS_BORDER_CLASS_ONE = 38.0;
		private const double MULTI_CARRIER_BTS_CLASS_BORDER_CLASS_TWO = 24.0;
		private const double MULTI_CARRIER_ABS_LIMIT_BORDER_CLASS_ONE = 33.0;
		private const double MULTI_CARRIER_ABS_LIMIT_BORDER_CLASS_TWO = 24.0;

		/// <summary>
		/// Limits that GetAbsLimitAroundImForWideband selects by the ABS_LIMIT borders above, from
		/// highest power (ONE) to lowest (THREE).
		/// </summary>
		private const double MULTI_CARRIER_ABS_LIMIT_AROUND_IMAGE_FOR_WIDE_BAND_CLASS_ONE = -36.0;
		private const double MULTI_CARRIER_ABS_LIMIT_AROUND_IMAGE_FOR_WIDE_BAND_CLASS_TWO = -41.0;
		private const double MULTI_CARRIER_ABS_LIMIT_AROUND_IMAGE_FOR_WIDE_BAND_CLASS_THREE = -46.0;

		/// <summary>
		/// Values that GetExceptionPowerLevel selects by BTS class; an unlisted class gets the
		/// class-one value.
		/// </summary>
		private const double MULTI_CARRIER_EXCEPTION_POWER_LEVEL_CLASS_ONE = -36.0;
		private const double MULTI_CARRIER_EXCEPTION_POWER_LEVEL_CLASS_TWO = -42.0;
		private const double MULTI_CARRIER_EXCEPTION_POWER_LEVEL_CLASS_THREE = -50.0;

		/// <summary>
		/// Values that GetContModMinimumLimit selects by BTS class; an unlisted class gets the
		/// class-one value.
		/// </summary>
		private const double MULTI_CARRIER_CONT_MOD_MINIMUM_CLASS_ONE = -47.0;
		private const double MULTI_CARRIER_CONT_MOD_MINIMUM_CLASS_TWO = -53.0;
		private const double MULTI_CARRIER_CONT_MOD_MINIMUM_CLASS_THREE = -61.0;

		public static double GetPowerFromPcl(BriroDor.InstInterfaces.IDataDictionary data, 
			int pcl)
		{
			// Maps a power control level to a power using a fixed table for the band in the
			// dictionary's RadioBand entry. R1800 and R1900 have their own tables, and every other
			// band value uses the default table. A missing RadioBand entry returns the -999
			// sentinel.
			double power = GSM_BURST_PWR_UNDEFINED;

			IEnumParameter radioBand = data.SafeGet<IEnumParameter>("RadioBand");
			if (radioBand == null)
			{
				// no power level baed on PCL
				return power;
			}
			switch ((GsmRadioBand)radioBand.Value)
			{
				default:
					// Default table: power = 39 - 2*(pcl - 2) for levels 2 through 19, clamped so
					// that pcl <= 2 gives 39 and pcl >= 19 gives 5. For example, pcl 10 gives 39 -
					// 16 = 23.
					if(pcl >= 19)
					{
						power = 5;	
					}
					else if(pcl == 18)
					{
						power = 7;		
					}
					else if(pcl == 17)
					{
						power = 9;		
					}
					else if(pcl == 16)
					{
						power = 11;		
					}
					else if(pcl == 15)
					{
						power = 13;		
					}
					else if(pcl == 14)
					{
						power = 15;		
					}
					else if(pcl == 13)
					{
						power = 17;		
					}
					else if(pcl == 12)
					{
						power = 19;		
					}
					else if(pcl == 11)
					{
						power = 21;		
					}
					else if(pcl == 10)
					{
						power = 23;		
					}
					else if(pcl == 9)
					{
						power = 25;		
					}
					else if(pcl == 8)
					{
						power = 27;		
					}
					else if(pcl == 7)
					{
						power = 29;		
					}
					else if(pcl == 6)
					{
						power = 31;		
					}
					else if(pcl == 5)
					{
						power = 33;		
					}
					else if(pcl == 4)
					{
						power = 35;		
					}
					else if(pcl == 3)
					{
						power = 37;		
					}
					else if(pcl <= 2)
					{
						power = 39;		
					}
					else
					{
						power = GSM_BURST_PWR_UNDEFINED;		
					}
					break;
				case GsmRadioBand.R1800:
					// R1800 table: levels 0 to 14 give 30 - 2*pcl (pcl 7 gives 16), and levels 15
					// to 28 all give 0. The wrapped levels 31, 30 and 29 continue upward as 32, 34
					// and 36. A negative level or one above 31 yields the sentinel.
					if(pcl >= 15 && pcl <= 28)
					{
						power = 0;	
					}
					else if(pcl == 14)
					{
						power = 2;		
					}
					else if(pcl == 13)
					{
						power = 4;		
					}
					else if(pcl == 12)
					{
						power = 6;		
					}
					else if(pcl == 11)
					{
						power = 8;		
					}
					else if(pcl == 10)
					{
						power = 10;		
					}
					else if(pcl == 9)
					{
						power = 12;		
					}
					else if(pcl == 8)
					{
						power = 14;		
					}
					else if(pcl == 7)
					{
						power = 16;		
					}
					else if(pcl == 6)
					{
						power = 18;		
					}
					else if(pcl == 5)
					{
						power = 20;		
					}
					else if(pcl == 4)
					{
						power = 22;		
					}
					else if(pcl == 3)
					{
						power = 24;		
					}
					else if(pcl == 2)
					{
						power = 26;		
					}
					else if(pcl == 1)
					{
						power = 28;		
					}
					else if(pcl == 0)
					{
						power = 30;		
					}
					else if(pcl == 31)
					{
						power = 32;		
					}
					else if(pcl == 30)
					{
						power = 34;		
					}
					else if(pcl == 29)
					{
						power = 36;		
					}	
					else
					{
						power = GSM_BURST_PWR_UNDEFINED;		
					}						
					break;
				case GsmRadioBand.R1900:
					// R1900 table: levels 0 to 15 give 30 - 2*pcl, 31 gives 32 and 30 gives 33, a
					// one-unit step instead of two. Levels 16 to 29 and anything outside 0 to 31
					// give the sentinel.
					if(pcl >= 16 && pcl <= 21)
					{
						power = GSM_BURST_PWR_UNDEFINED;
					}
					else if(pcl == 15)
					{
						power = 0;
					}
					else if(pcl == 14)
					{
						power = 2;
					}
					else if(pcl == 13)
					{
						power = 4;
					}
					else if(pcl == 12)
					{
						power = 6;
					}
					else if(pcl == 11)
					{
						power = 8;
					}
					else if(pcl == 10)
					{
						power = 10;
					}
					else if(pcl == 9)
					{
						power = 12;
					}
					else if(pcl == 8)
					{
						power = 14;
					}
					else if(pcl == 7)
					{
						power = 16;
					}
					else if(pcl == 6)
					{
						power = 18;
					}
					else if(pcl == 5)
					{
						power = 20;
					}
					else if(pcl == 4)
					{
						power = 22;
					}
					else if(pcl == 3)
					{
						power = 24;
					}
					else if(pcl == 2)
					{
						power = 26;
					}
					else if(pcl == 1)
					{
						power = 28;
					}
					else if(pcl == 0)
					{
						power = 30;
					}
					else if(pcl == 31)
					{
						power = 32;
					}
					else if(pcl == 30)
					{
						power = 33;
					}
					else if(pcl >= 22 && pcl <= 29)
					{
						power = GSM_BURST_PWR_UNDEFINED;
					}
					else
					{
						power = GSM_BURST_PWR_UNDEFINED;
					}
					break;
			}
			return power;
		}


		public static int GetPclFromPower(BriroDor.InstInterfaces.IDataDictionary data,
			double power)
		{
			// Inverse of GetPowerFromPcl. It walks ascending power thresholds and returns the
			// level whose band contains the power. Each threshold sits halfway between
			// neighbouring table powers, so a value goes to the nearest level. A missing RadioBand
			// entry returns level 0.
			int pcl = 0;
			IEnumParameter radioBand = data.SafeGet<IEnumParameter>("RadioBand");
			
			if (radioBand == null)
			{
				// no power level baed on PCL
				return pcl;
			}
			switch ((GsmRadioBand)radioBand.Value)
			{
				default:
					// Default band: below 6 gives 19, and 38 or above gives 2. For example, 23.0
					// fails every test up to < 24.0 and returns 10, which GetPowerFromPcl maps
					// back to 23.
					if(power < 6.0)
					{
						pcl = 19;	
					}
					else if(power < 8.0)
					{
						pcl = 18;		
					}
					else if(power < 10.0)
					{
						pcl = 17;		
					}
					else if(power < 12.0)
					{
						pcl = 16;		
					}
					else if(power < 14.0)
					{
						pcl = 15;		
					}
					else if(power < 16.0)
					{
						pcl = 14;		
					}
					else if(power < 18.0)
					{
						pcl = 13;		
					}
					else if(power < 20.0)
					{
						pcl = 12;		
					}
					else if(power < 22.0)
					{
						pcl = 11;		
					}
					else if(power < 24.0)
					{
						pcl = 10;		
					}
					else if(power < 26.0)
					{
						pcl = 9;		
					}
					else if(power < 28.0)
					{
						pcl = 8;		
					}
					else if(power < 30.0)
					{
						pcl = 7;		
					}
					else if(power < 32.0)
					{
						pcl = 6;		
					}
					else if(power < 34.0)
					{
						pcl = 5;		
					}
					else if(power < 36.0)
					{
						pcl = 4;		
					}
					else if(power < 38.0)
					{
						pcl = 3;		
					}
					else
					{
						pcl = 2;		
					}
					break;
				case GsmRadioBand.R1800:
					// R1800: below 1 gives 15, and the highest bands wrap past 0 to 31, 30 and
					// finally 29 at 35 or above. For example, 33.9 returns 30, whose table power
					// is 34.
					if(power < 1.0)
					{
						pcl = 15;	
					}
					else if(power < 3.0)
					{
						pcl = 14;		
					}
					else if(power < 5.0)
					{
						pcl = 13;		
					}
					else if(power < 7.0)
					{
						pcl = 12;		
					}
					else if(power < 9.0)
					{
						pcl = 11;		
					}
					else if(power < 11.0)
					{
						pcl = 10;		
					}
					else if(power < 13.0)
					{
						pcl = 9;		
					}
					else if(power < 15.0)
					{
						pcl = 8;		
					}
					else if(power < 17.0)
					{
						pcl = 7;		
					}
					else if(power < 19.0)
					{
						pcl = 6;		
					}
					else if(power < 21.0)
					{
						pcl = 5;		
					}
					else if(power < 23.0)
					{
						pcl = 4;		
					}
					else if(power < 25.0)
					{
						pcl = 3;		
					}
					else if(power < 27.0)
					{
						pcl = 2;		
					}
					else if(power < 29.0)
					{
						pcl = 1;		
					}
					else if(power < 31.0)
					{
						pcl = 0;		
					}
					else if(power < 33.0)
					{
						pcl = 31;		
					}
					else if(power < 35.0)
					{
						pcl = 30;		
					}
					else
					{
						pcl = 29;		
					}
					break;
				case GsmRadioBand.R1900:
					// R1900: below -1 gives 16 and 33.5 or above gives 29; GetPowerFromPcl maps
					// both of these levels to the sentinel for this band. The last steps are one
					// unit wide because levels 31 and 30 map to 32 and 33.
					if(power < -1.0)
					{
						pcl = 16;	
					}
					else if(power < 1.0)
					{
						pcl = 15;		
					}
					else if(power < 3.0)
					{
						pcl = 14;		
					}
					else if(power < 5.0)
					{
						pcl = 13;		
					}
					else if(power < 7.0)
					{
						pcl = 12;		
					}
					else if(power < 9.0)
					{
						pcl = 11;		
					}
					else if(power < 11.0)
					{
						pcl = 10;		
					}
					else if(power < 13.0)
					{
						pcl = 9;		
					}
					else if(power < 15.0)
					{
						pcl = 8;		
					}
					else if(power < 17.0)
					{
						pcl = 7;		
					}
					else if(power < 19.0)
					{
						pcl = 6;		
					}
					else if(power < 21.0)
					{
						pcl = 5;		
					}
					else if(power < 23.0)
					{
						pcl = 4;		
					}
					else if(power < 25.0)
					{
						pcl = 3;		
					}		
					else if(power < 27.0)
					{
						pcl = 2;		
					}
					else if(power < 29.0)
					{
						pcl = 1;		
					}
					else if(power < 31.0)
					{
						pcl = 0;			
					}
					else if(power < 32.5)
					{
						pcl = 31;		
					}
					else if(power < 33.5)
					{
						pcl = 30;		
					}
					else
					{
						pcl = 29;		
					}
					break;				
			}
			return pcl;
		}


		public static string ArrangeTailBitsStrings(string binDataStrings, int stringLength)
		{
			string HexZero = "0";
			string HexOne = "1";
			
			// Keeps only '0' and '1' characters in the tail-bit string and pads it to at least
			// stringLength. A null input throws at the Length read in the loop below.
			string binData = "";

			// If there is a character rather than 0 definitely, convert it to 1.
			for (int index = 0; index < binDataStrings.Length; index++)
			{
				// Replace swaps every occurrence of the offending character, so "0x1x" becomes
				// "0111" when index 1 is reached and later indices see no 'x'. One character is
				// replaced by one character, so the length stays the same and the index loop stays
				// in range.
				if (binDataStrings.Substring(index,1) != HexZero && binDataStrings.Substring(index,1) != HexOne)
				{
					binData = binDataStrings.Replace(binDataStrings.Substring(index,1), HexOne);
					binDataStrings = binData;
				}
			}
			
			// if the length of tail bits is less than the expected length, they should be padded with '1'
			binData = binDataStrings.PadRight(stringLength,'1');

			// If not, use them as they are, because:
			// 	- if behind '1' is '1', it doesn't matter for viterbi decoding, see experiment.
			//	- if more tail bits come than the stringLength, it doesn't matter for viterbi decoding.

			return binData;
		}


		public static string ConvertEnumIntoDisplayableString (BriroDor.Types.GsmBurstMode mode)
		{
			string str;
			// Only the exact flag combinations listed below match; any other combination of
			// GsmBurstMode values is labelled "---".
			switch (mode)
			{
				case GsmBurstMode.Normal | GsmBurstMode.Gmsk :
					str = "NB GMSK";
					break;

				case GsmBurstMode.Access :
					str = "Access";
					break;

				case GsmBurstMode.Sync :
					str = "Sync";
					break;

				case GsmBurstMode.Normal | GsmBurstMode.Psk8 :
					str = "NB 8PSK";
					break;

				case GsmBurstMode.Hsr | GsmBurstMode.Qpsk :
					str = "HB QPSK";
					break;

				case GsmBurstMode.Normal | GsmBurstMode.Qam16 :
					str = "NB 16QAM";
					break;

				case GsmBurstMode.Hsr | GsmBurstMode.Qam16 :
					str = "HB 16QAM";
					break;

				case GsmBurstMode.Normal | GsmBurstMode.Qam32 :
					str = "NB 32QAM";
					break;

				case GsmBurstMode.Hsr | GsmBurstMode.Qam32 :
					str = "HB 32QAM";
					break;

				case GsmBurstMode.Normal | GsmBurstMode.AQpsk :
					str = "NB AQPSK";
					break;

				default :
					str = "---";
					break;
			}
			return str;
		}


		public static string ConvertEnumIntoDisplayableString (BriroDor.Types.GsmHsrPulseShapeFilter filter)
		{
			string str;

			// Only FilterA is labelled Narrow. FilterB and every other value are labelled Wide,
			// including the raised-cosine filters that DetermineHsrPulseShapeFilter maps to
			// separate shapes.
			if (filter != GsmHsrPulseShapeFilter.FilterA) 
			{
				str = "Wide";
			} 
			else 
			{
				str = "Narrow";
			}
			return str;
		}


		public static bool IsLicensed (BriroDor.LogicalLicenseInterfaces.GSMType type)
		{	
			// Asks LicenseUtil whether the given GSMType flag is licensed under the GSM feature.
			// The three helpers below are built on this call.
			return LicenseUtil.IsFlagLicensed<BriroDor.LogicalLicenseInterfaces.GSMType>("GSM", type);
		}


		public static bool IsEnhancedALicensed ()
		{
			bool bRet = false;
			if (GsmCommonUtilities.IsLicensed(BriroDor.LogicalLicenseInterfaces.GSMType.EnhancedA)) 
			{
				bRet = true;
			}
			return bRet;
		}


		public static bool IsEnhancedCLicensed ()
		{
			bool bRet = false;
			if (GsmCommonUtilities.IsLicensed(BriroDor.LogicalLicenseInterfaces.GSMType.EnhancedC)) 
			{
				bRet = true;
			}
			return bRet;
		}


		public static bool IsEdgeEvoAndEnhancedCLicensed ()
		{
			bool bRet = false;
			// True only when both EnhancedC and EDGE are licensed. The && short-circuits, so EDGE
			// is not queried when EnhancedC is not licensed.
			if (GsmCommonUtilities.IsLicensed(BriroDor.LogicalLicenseInterfaces.GSMType.EnhancedC) &&
				GsmCommonUtilities.IsLicensed(BriroDor.LogicalLicenseInterfaces.GSMType.EDGE)) 
			{
				bRet = true;
			}
			return bRet;
		}
		

		/// <summary>
		///	  Judge whether Carrier BPF should be on or off
		/// </summary>
		/// <param name="numOfCarriers"></param>
		/// <param name="refCarrierIndex"></param>
		/// <param name="carrierIntervalArray"></param>
		/// <param name="carrierPwrPresentArray"></param>
		public static BriroDor.Types.GsmCarrierBandpassFilter JudgeCarrierBpfOnOff (
			int  numOfCarriers,
			int  refCarrierIndex,
			Keysight.SA.Data.IFrequencyParameterArray carrierIntervalArray,
			Keysight.SA.Data.IEnumParameterArray carrierPwrPresentArray)
		{	
			double filterThresholdFreq_Hz = MULTI_CARRIER_BPF_ON_OFF_THRESHOLD_FREQ_HZ;
			// Delegates to the overload with the default threshold. The threshold is in Hz, the
			// same unit as the carrierIntervalArray values that overload sums.
			BriroDor.Types.GsmCarrierBandpassFilter retCarrierBpf =
				GsmCommonUtilities.JudgeCarrierBpfOnOff (
				numOfCarriers,
				refCarrierIndex,
				filterThresholdFreq_Hz, 
				carrierIntervalArray,
				carrierPwrPresentArray);
			return retCarrierBpf;
		}


		/// <summary>
		///	  Judge whether Carrier BPF should be on or off... ~~ internal method which can use arbitrary threshold, normally use the public method with default threshold.
		/// </summary>
		/// <param name="numOfCarriers"></param>
		/// <param name="refCarrierIndex"></param>
		/// <param name="filterThresholdFreq"></param>
		/// <param name="carrierIntervalArray"></param>
		/// <param name="carrierPwrPresentArray"></param>
		public static BriroDor.Types.GsmCarrierBandpassFilter JudgeCarrierBpfOnOff (
			int  numOfCarriers,
			int  refCarrierIndex,
			double filterThresholdFreq, 
			Keysight.SA.Data.IFrequencyParameterArray carrierIntervalArray,
			Keysight.SA.Data.IEnumParameterArray carrierPwrPresentArray)
		{	
			// Returns On when some carrier marked No in carrierPwrPresentArray lies within the
			// threshold of the reference carrier, searching upward first and then downward.
			// refCarrierIndex is zero-based, and carrierIntervalArray[i] is the spacing between
			// carriers i and i+1. Zero or one carrier is always Off.
			BriroDor.Types.GsmCarrierBandpassFilter retCarrierBpf = GsmCarrierBandpassFilter.Off;
			if (numOfCarriers <= 1)
			{
				return retCarrierBpf;
			}

			double thresholdFreq = filterThresholdFreq;
		
			// Judge upper side case
			bool bFind = false;
			double freqDiff = 0;
			int idx = refCarrierIndex + 1;
//Comment: this section of code is not broken into methods because the slit of the contiditonals is benefial to readability
			for (; idx < numOfCarriers; ++idx) // go through all carriers
			{
				// Running distance to carrier idx; interval idx-1 links it to the carrier below.
				// The distance test runs before the presence test, so a marked carrier exactly at
				// the threshold is ignored. Example with a 700 kHz threshold, reference 0 and
				// intervals of 600 kHz and 200 kHz: carrier 1 at 600 kHz is tested, and carrier 2
				// at 800 kHz ends the loop.
				freqDiff = freqDiff + ((Keysight.SA.Data.IParameter<double>)carrierIntervalArray[idx - 1]).Value;
				if (freqDiff >= thresholdFreq)
				{
					break; // neighbor carrier is far away
				}
				if ((BriroDor.Types.YesNoType)((Keysight.SA.Data.IDataObject)carrierPwrPresentArray[idx]).Value == BriroDor.Types.YesNoType.No)
				{
					bFind = true;
					break; // found neighbor interfering carrier
				}
			}
			// Judge lower side
			idx = (refCarrierIndex - 1);
			freqDiff = 0;
			for (; idx >= 0 && ! bFind; --idx) // go through all carriers
			{
				// Going down, interval idx links carrier idx to the carrier above it. The running
				// sum goes negative and is compared with -threshold, mirroring the upward loop.
				freqDiff = freqDiff - ((Keysight.SA.Data.IParameter<double>)carrierIntervalArray[idx]).Value;
				if (freqDiff <= -thresholdFreq)
				{
					break; // neighbor carrier is far away
				}
				if ((BriroDor.Types.YesNoType)((Keysight.SA.Data.IDataObject)carrierPwrPresentArray[idx]).Value == BriroDor.Types.YesNoType.No)
				{
					bFind = true;
					break; // found neighbor interfering carrier
				}
			}
			if (bFind)
			{
				retCarrierBpf = BriroDor.Types.GsmCarrierBandpassFilter.On;
			}
			return retCarrierBpf;
		}


		public static bool ModSchemeStrIsGMSK(string modSchemeString)
		{
			// Exact, case-sensitive comparison with three labels; any other text, including null,
			// gives false.
			bool isGmsk = ((modSchemeString == "NB GMSK") ||
				(modSchemeString == "SYNC GMSK") ||
				(modSchemeString == "RACH GMSK"));
			return isGmsk;
		}
		public static bool ModSchemeStrIsGMSK(IStringParameter modSchemeStringParam)
		{
			// Reads the string value through the generic parameter interface and applies the
			// string overload.
			return ModSchemeStrIsGMSK(((Keysight.SA.Data.IParameter<string>)modSchemeStringParam).Value);
		}


		
		public static void DetermineSlotSyncMode (
			BriroDor.Types.GsmBurstSyncType burstSync,
			bool timeSlotStateOn,
			int  timeSlot,
			out int  slotSyncMode,
			out int  manualSymbolDelay,
			out int  manualSlotIndex)
		{	
			// Outputs start at auto-detect with a zero delay and slot index, and only the branches
			// below change them. Example: SelectiveSync with slot 3 on gives mode 3, index 3 and
			// delay 30. Any other sync type with the slot off keeps mode 0 and both zeros.
			slotSyncMode = SLOT_SYNC_AUTO_DETECT;
			manualSymbolDelay = 0;
			manualSlotIndex = 0;

			if (burstSync == GsmBurstSyncType.SelectiveSync)
			{
				if (timeSlotStateOn == false)
				{
					slotSyncMode = SLOT_SYNC_NON_SLOT;
					manualSymbolDelay = DEMOD_SYMBOLDELAY_SELECTIVE_SYNC;
				}
				else
				{
					slotSyncMode = SLOT_SYNC_MANUAL_WITH_SYMBOL_DELAY;
					manualSlotIndex = timeSlot;
					manualSymbolDelay = DEMOD_SYMBOLDELAY_SELECTIVE_SYNC;
				}
			}
			else
			{
				if (timeSlotStateOn == false)
				{
					slotSyncMode = SLOT_SYNC_AUTO_DETECT;
				}
				else
				{
					slotSyncMode = SLOT_SYNC_MANUAL;
					manualSlotIndex = timeSlot;
				}
			}
		}

	
		public static bool DetermineCompensatePolarTimeSkew (
			BriroDor.Types.GsmBurstSyncType burstSync, 
			bool polarModAlign)
		{	
			// polarModAlign passes through only for NonSlotTsc sync; every other sync type yields
			// false whatever the flag is.
			bool bRet = false;
			if (burstSync == BriroDor.Types.GsmBurstSyncType.NonSlotTsc)
			{
				bRet = polarModAlign;
			}
			else
			{
				bRet = false;
			}
			return bRet;
		}
		
		
		public static int DetermineTscSyncMode (
			BriroDor.Types.GsmBurstSyncType burstSync,
			BriroDor.Types.GsmBurstType burstType,
			bool tscStateAutoDet)
		{
			// TscAutoDetect and NonSlotTsc use 2 when the TSC is auto-detected. With a fixed TSC
			// they use 7, except that access-only and sync-only bursts still get 2. SelectiveSync
			// gives 4, NonSlotSync gives 5, and any other sync type gives 0.
			int tscSyncMode = TSC_SYNC_NONE;
			if ((burstSync == BriroDor.Types.GsmBurstSyncType.TscAutoDetect) ||
				(burstSync == BriroDor.Types.GsmBurstSyncType.NonSlotTsc))
			{
				if (tscStateAutoDet == true)
				{
					tscSyncMode = TSC_SYNC_ADAPTIVE26;
				}
				else
				{
					tscSyncMode = TSC_SYNC_NORMAL;
					if ((burstType == BriroDor.Types.GsmBurstType.AccessOnly) ||
						(burstType == BriroDor.Types.GsmBurstType.SynchronizationOnly))
					{
						tscSyncMode = TSC_SYNC_ADAPTIVE26;
					}
				}
			}
			else if (burstSync == BriroDor.Types.GsmBurstSyncType.SelectiveSync)
			{
				tscSyncMode = TSC_SELECTIVE_SYNC_SEL_ONLY;
			}
			else if (burstSync == BriroDor.Types.GsmBurstSyncType.NonSlotSync)
			{
				tscSyncMode = TSC_SELECTIVE_SYNC_TSC_ONLY;
			}
			return tscSyncMode;
		}


		/// <summary>
		///	  determine whether the refering member should be set true or not.
		///	  Defulat behavior is "false"
		/// </summary>
		public static void DetermineDemodFlags (
			BriroDor.Types.GsmManualMethod  manualMethod,
			BriroDor.Types.GsmBurstType burstType,
			BriroDor.Types.GsmModSchemeType modScheme,
			bool modSchemeAuto,
			BriroDor.Types.GsmHsrModSchemeType modSchemeHsr,
			bool  modSchemeHsrAuto,
			BriroDor.Types.GsmIncludeExclude aqpskAutoDet,
			bool edgeEvoLicensed,
			bool edgeEvoOscLicensed,
			out bool demodEdgeNb8PskSlot,
			out bool demodEdgeNb16QamSlot,
			out bool demodEdgeNb32QamSlot,
			out bool demodEdgeHbQpskSlot,
			out bool demodEdgeHb16QamSlot,
			out bool demodEdgeHb32QamSlot,
			out bool demodOscDLSlotFlag,
			out bool demodGsmNormalSlot,
			out bool demodGsmNormalVamos1Slot,
			out bool demodGsmAccessSlot,
			out bool demodGsmSyncSlot)
		{	
			// Every out flag is cleared first in both branches, so a flag is true only when a rule
			// below sets it. In the auto-detect method the burst type decides which blocks run.
			// HsrNormalSync enters both the normal-burst block and the HSR block, so it can enable
			// normal and HSR demodulators together.
			if (manualMethod == BriroDor.Types.GsmManualMethod.AutoDetect)
			{
				demodEdgeNb8PskSlot = false;
				demodEdgeNb16QamSlot = false;
				demodEdgeNb32QamSlot = false;
				demodEdgeHbQpskSlot = false;
				demodEdgeHb16QamSlot = false;
				demodEdgeHb32QamSlot = false;
				demodOscDLSlotFlag = false;
				demodGsmNormalSlot = false;
				demodGsmNormalVamos1Slot = false;
				demodGsmAccessSlot = false;
				demodGsmSyncSlot = false;

				if ((burstType == GsmBurstType.NormalSync) ||
					(burstType == GsmBurstType.HsrNormalSync))
				{                    
					// Auto modulation always enables the GMSK normal and 8PSK demodulators. 16QAM,
					// 32QAM and VAMOS1 follow the EDGE Evolution license, and OSC downlink needs
					// both the OSC license and AQPSK auto-detection set to Include.
					if (modSchemeAuto == true)
					{
						bool bAQpsk = (aqpskAutoDet == GsmIncludeExclude.Include);
						demodEdgeNb8PskSlot = true;
						demodEdgeNb16QamSlot = edgeEvoLicensed;
						demodEdgeNb32QamSlot = edgeEvoLicensed;
						demodGsmNormalSlot = true;
						demodGsmNormalVamos1Slot = edgeEvoLicensed;            
						demodOscDLSlotFlag = edgeEvoOscLicensed ? bAQpsk : false;
					}
					else // manual selection
					{
						// A manual scheme with the license enables exactly the chosen demodulator,
						// except that GMSK sets both the normal and VAMOS1 flags. An unlisted
						// scheme leaves every flag false.
						if (edgeEvoLicensed)
						{
							switch (modScheme)
							{
								case BriroDor.Types.GsmModSchemeType.EdgeNormal8Psk:
            						demodEdgeNb8PskSlot = true;
									break;
									
								case BriroDor.Types.GsmModSchemeType.EdgeNormal16Qam:
            						demodEdgeNb16QamSlot = true;
									break;
									
								case BriroDor.Types.GsmModSchemeType.EdgeNormal32Qam:
            						demodEdgeNb32QamSlot = true;
									break;
									
								case BriroDor.Types.GsmModSchemeType.EdgeNormalGmsk:
									demodGsmNormalSlot = true;
									demodGsmNormalVamos1Slot = true;
									break;
									
								case BriroDor.Types.GsmModSchemeType.Signed26AdaptedQpsk:
									demodOscDLSlotFlag = true;
									break;
									
								default :
									break;
							}
						}
						else
						{
							// Without the license only GMSK and 8PSK are available here. GMSK
							// keeps GMSK, and every other scheme, including 16QAM, 32QAM and
							// AQPSK, falls back to 8PSK.
							if (modScheme == BriroDor.Types.GsmModSchemeType.EdgeNormalGmsk)
							{
								demodGsmNormalSlot = true;
							}
							else
							{
								demodEdgeNb8PskSlot = true;
							}
						}
					}
				}

				if ((burstType == GsmBurstType.HsrSync) ||
					(burstType == GsmBurstType.HsrNormalSync))
				{                    
					// In auto mode all three HSR flags follow the license. A manual HSR scheme
					// enables one flag when licensed and none otherwise.
					if (modSchemeHsrAuto == true)
					{
						demodEdgeHbQpskSlot = edgeEvoLicensed;
						demodEdgeHb16QamSlot = edgeEvoLicensed;
						demodEdgeHb32QamSlot = edgeEvoLicensed;
					}
					else // manual selection
					{
						if (edgeEvoLicensed)
						{
							switch (modSchemeHsr)
							{
								case BriroDor.Types.GsmHsrModSchemeType.EdgeHsrQpsk:
            						demodEdgeHbQpskSlot = true;
									break;
									
								case BriroDor.Types.GsmHsrModSchemeType.EdgeHsr16Qam:
            						demodEdgeHb16QamSlot = true;
									break;
									
								case BriroDor.Types.GsmHsrModSchemeType.EdgeHsr32Qam:
            						demodEdgeHb32QamSlot = true;
									break;
									
								default :
									break;
							}
						}
					}
				}

				// For sync-only and access-only bursts, auto mode enables the GMSK normal
				// demodulator rather than the dedicated sync or access one. Manual mode sets only
				// the flag matching the burst type.
				if ((burstType == GsmBurstType.SynchronizationOnly) ||
					(burstType == GsmBurstType.AccessOnly))
				{                    
					if (modSchemeAuto == true)
					{
						demodGsmNormalSlot = true;
					}
					else
					{
						demodGsmSyncSlot = (burstType == GsmBurstType.SynchronizationOnly);
						demodGsmAccessSlot = (burstType == GsmBurstType.AccessOnly);
					}
				}
			}
			else // Manual method
			{
				demodEdgeNb8PskSlot = false;
				demodEdgeNb16QamSlot = false;
				demodEdgeNb32QamSlot = false;
				demodEdgeHbQpskSlot = false;
				demodEdgeHb16QamSlot = false;
				demodEdgeHb32QamSlot = false;
				demodOscDLSlotFlag = false;
				demodGsmNormalSlot = false;
				demodGsmNormalVamos1Slot = false;
				demodGsmAccessSlot = false;
				demodGsmSyncSlot = false;

				if ((burstType == GsmBurstType.NormalSync) ||
					(burstType == GsmBurstType.HsrNormalSync))
				{
					// The manual method enables every normal-burst demodulator the licenses allow,
					// regardless of the modulation choice. OSC downlink needs the OSC license plus
					// either AQPSK auto-detection set to Include or AQPSK chosen manually.
					bool bAQpsk = (aqpskAutoDet == GsmIncludeExclude.Include);
					bool bOscDL = (!modSchemeAuto) && (modScheme == BriroDor.Types.GsmModSchemeType.Signed26AdaptedQpsk);
					demodGsmNormalSlot = true;
					demodGsmNormalVamos1Slot = edgeEvoLicensed;
					demodEdgeNb8PskSlot = true;
					demodEdgeNb16QamSlot = edgeEvoLicensed;
					demodEdgeNb32QamSlot = edgeEvoLicensed;
					demodOscDLSlotFlag = edgeEvoOscLicensed ? (bAQpsk || bOscDL) : false;
				}
		
				// Unlike the auto-detect branch, the access and sync flags here depend only on the
				// burst type and ignore modSchemeAuto.
				demodGsmAccessSlot = (burstType == GsmBurstType.AccessOnly);
				demodGsmSyncSlot = (burstType == GsmBurstType.SynchronizationOnly);

				if ((burstType == GsmBurstType.HsrSync) ||
					(burstType == GsmBurstType.HsrNormalSync))
				{                          
					// HsrSync and HsrNormalSync enable all three HSR demodulators when licensed,
					// regardless of modSchemeHsrAuto.
					demodEdgeHbQpskSlot = edgeEvoLicensed;
					demodEdgeHb16QamSlot = edgeEvoLicensed;
					demodEdgeHb32QamSlot = edgeEvoLicensed;
				}
			}
		}


		public static int DetermineHsrPulseShapeFilter (
			BriroDor.Types.GsmHsrPulseShapeFilter hsrPulseShapeFilter)
		{	
			// Converts the user's filter choice into the integer value of the matching
			// GsmHsrPulseShape: A is narrow, B is wide, and C to E are raised-cosine variants. Any
			// unlisted value falls back to narrow, the same as A.
			int ret = 0;
			switch (hsrPulseShapeFilter)
			{
				case GsmHsrPulseShapeFilter.FilterA:
					ret = (int)GsmHsrPulseShape.FilterNarrow;
					break;

				case GsmHsrPulseShapeFilter.FilterB:
					ret = (int)GsmHsrPulseShape.FilterWide;
					break;

				case GsmHsrPulseShapeFilter.FilterC:
					ret = (int)GsmHsrPulseShape.RaisedCosChebyshev35;
					break;
				
				case GsmHsrPulseShapeFilter.FilterD:
					ret = (int)GsmHsrPulseShape.RaisedCosEquiRipple40;
					break;
					
				case GsmHsrPulseShapeFilter.FilterE:
					ret = (int)GsmHsrPulseShape.RaisedCosEquiRipple50;
					break;
					
				default:
					ret = (int)GsmHsrPulseShape.FilterNarrow;
					break;
			}
			return ret;
		}
		
		
		/// <summary>
		///	  determine whether the refering member should be set true or not.
		///	  Defulat behavior is "false"
		/// </summary>
		public static bool DetermineAutoModFmt_NonTscSync (
			BriroDor.Types.GsmBurstSyncType burstSync,
			BriroDor.Types.GsmBurstType burstType,
			bool modSchemeAuto,
			bool modSchemeHsrAuto)
		{	
			// True only for the non-TSC sync types (SelectiveSync, NonSlotSync) when the auto flag
			// for the burst type is set: modSchemeAuto for NormalSync, modSchemeHsrAuto for
			// HsrSync. HsrNormalSync, sync-only and access-only bursts always give false.
			bool bRet = false;
			if ((burstSync == BriroDor.Types.GsmBurstSyncType.SelectiveSync) ||
				(burstSync == BriroDor.Types.GsmBurstSyncType.NonSlotSync))
			{
				bRet = ((modSchemeAuto == true) && (burstType == GsmBurstType.NormalSync))
					|| ((modSchemeHsrAuto == true) && (burstType == GsmBurstType.HsrSync));
			}
			return bRet;
		}
		
		
		/// <summary>
		///	  determine CodeWordLength
		/// </summary>
		public static void DetermineCodeWordLength (
			BriroDor.Types.GsmBurstSyncType burstSync,
			BriroDor.Types.GsmBurstType burstType,
			BriroDor.Types.GsmModSchemeType modScheme,
			BriroDor.Types.GsmHsrModSchemeType modSchemeHsr,
			bool edgeEvoLicensed,
			bool edgeEvoOscLicensed,
			out int codeWordLength,
			out int burstFormatForNonTsc)
		{	
			// Defaults are the 8PSK length 3 and the normal burst format. TSC-based and other sync
			// types return these unchanged, because only SelectiveSync and NonSlotSync enter the
			// block below.
			codeWordLength = DEMOD_CODEWORD_LENGTH_NS_NSR_8PSK;
			burstFormatForNonTsc = BURST_FORMAT_NSR_BURST;

			if ((burstSync == BriroDor.Types.GsmBurstSyncType.SelectiveSync) ||
				(burstSync == BriroDor.Types.GsmBurstSyncType.NonSlotSync))
			{
				if (burstType == GsmBurstType.HsrSync)
				{                    
					// HsrSync takes 2, 4 or 5 from the HSR scheme; an unlisted scheme keeps 3.
					switch (modSchemeHsr)
					{
						case BriroDor.Types.GsmHsrModSchemeType.EdgeHsrQpsk:
							codeWordLength = DEMOD_CODEWORD_LENGTH_NS_HSR_QPSK;
							break;
							
						case BriroDor.Types.GsmHsrModSchemeType.EdgeHsr16Qam:
							codeWordLength = DEMOD_CODEWORD_LENGTH_NS_HSR_16QAM;
							break;
							
						case BriroDor.Types.GsmHsrModSchemeType.EdgeHsr32Qam:
							codeWordLength = DEMOD_CODEWORD_LENGTH_NS_HSR_32QAM;
							break;
							
						default :
							break;
					}
				}
				else if (burstType == GsmBurstType.SynchronizationOnly)
				{
					codeWordLength = DEMOD_CODEWORD_LENGTH_NS_SYNC;
				}
				else if (burstType == GsmBurstType.AccessOnly)
				{
					// Access-only bursts are the only case that changes the format output.
					burstFormatForNonTsc = BURST_FORMAT_NSR_ACCESS_BURST;
					codeWordLength = DEMOD_CODEWORD_LENGTH_NS_SYNC;
				}
				else
				{
					// The remaining burst types, NormalSync and HsrNormalSync included, use the
					// normal scheme. Licensed: GMSK 1, AQPSK 2, 8PSK 3, 16QAM 4, 32QAM 5.
					// Unlicensed: GMSK gives 1, and 8PSK, 16QAM or 32QAM all give 3. So
					// NonSlotSync with 16QAM gives 4 with the license and 3 without it.
					if (edgeEvoLicensed)
					{
						switch (modScheme)
						{
							case BriroDor.Types.GsmModSchemeType.EdgeNormal8Psk:
								codeWordLength = DEMOD_CODEWORD_LENGTH_NS_NSR_8PSK;
								break;
								
							case BriroDor.Types.GsmModSchemeType.EdgeNormal16Qam:
								codeWordLength = DEMOD_CODEWORD_LENGTH_NS_NSR_16QAM;
								break;
								
							case BriroDor.Types.GsmModSchemeType.EdgeNormal32Qam:
								codeWordLength = DEMOD_CODEWORD_LENGTH_NS_NSR_32QAM;
								break;
								
							case BriroDor.Types.GsmModSchemeType.EdgeNormalGmsk:
								codeWordLength = DEMOD_CODEWORD_LENGTH_NS_NSR_GMSK;
								break;
								
							case BriroDor.Types.GsmModSchemeType.Signed26AdaptedQpsk:
								codeWordLength = DEMOD_CODEWORD_LENGTH_NS_NSR_AQPSK;
								break;
								
							default :
								break;
						}
					}
					else if (modScheme == BriroDor.Types.GsmModSchemeType.EdgeNormalGmsk)
					{
						codeWordLength = DEMOD_CODEWORD_LENGTH_NS_NSR_GMSK;
					}
					else if (modScheme == BriroDor.Types.GsmModSchemeType.EdgeNormal8Psk ||
						modScheme == BriroDor.Types.GsmModSchemeType.EdgeNormal16Qam ||
						modScheme == BriroDor.Types.GsmModSchemeType.EdgeNormal32Qam)
						{
							codeWordLength = DEMOD_CODEWORD_LENGTH_NS_NSR_8PSK;
						}
				}
			}
		}
		

		/// <summary>
		///	  determine whether the refering member should be set true or not.
		///	  Defulat behavior is "false"
		/// </summary>
		public static void DetermineTscSyncFlags (
			BriroDor.Types.GsmManualMethod manualMethod,
			BriroDor.Types.GsmBurstSyncType burstSync,
			BriroDor.Types.GsmBurstType burstType,
			BriroDor.Types.GsmModSchemeType modScheme,
			bool modSchemeAuto,
			BriroDor.Types.GsmHsrModSchemeType modSchemeHsr,
			bool modSchemeHsrAuto,
			bool edgeEvoLicensed,
			bool edgeEvoOscLicensed,
			out bool selectiveSyncForTscSyncFlag,
			out bool sSyncTsc_selectNbGmskSlotFlag,
			out bool sSyncTsc_selectNb8PskSlotFlag,
			out bool sSyncTsc_selectNb16QamSlotFlag,
			out bool sSyncTsc_selectNb32QamSlotFlag,
			out bool sSyncTsc_selectHbQpskSlotFlag,
			out bool sSyncTsc_selectHb16QamSlotFlag,
			out bool sSyncTsc_selectHb32QamSlotFlag,
			out bool sSyncTsc_selectNbOscDLSlotFlag,
			out bool sSyncTsc_selectSyncGmskSlotFlag,
			out bool sSyncTsc_selectAccessGmskSlotFlag)
		{	
			// All outputs start false. They change only when the sync type is TSC-based
			// (TscAutoDetect or NonSlotTsc) and the manual method is chosen; then
			// selectiveSyncForTscSyncFlag is raised and per-format selection flags are set.
			selectiveSyncForTscSyncFlag = false;
			sSyncTsc_selectNbGmskSlotFlag = false;
			sSyncTsc_selectNb8PskSlotFlag = false;
			sSyncTsc_selectNb16QamSlotFlag = false;
			sSyncTsc_selectNb32QamSlotFlag = false;
			sSyncTsc_selectHbQpskSlotFlag = false;
			sSyncTsc_selectHb16QamSlotFlag = false;
			sSyncTsc_selectHb32QamSlotFlag = false;
			sSyncTsc_selectNbOscDLSlotFlag = false;
			sSyncTsc_selectSyncGmskSlotFlag = false;
			sSyncTsc_selectAccessGmskSlotFlag = false;

			if ((burstSync == BriroDor.Types.GsmBurstSyncType.TscAutoDetect) ||
				(burstSync == BriroDor.Types.GsmBurstSyncType.NonSlotTsc))
			{   
				if (manualMethod == GsmManualMethod.Manual)
				{                    
					selectiveSyncForTscSyncFlag = true;
					sSyncTsc_selectNbGmskSlotFlag = false;
					sSyncTsc_selectNb8PskSlotFlag = false;
					sSyncTsc_selectNb16QamSlotFlag = false;
					sSyncTsc_selectNb32QamSlotFlag = false;
					sSyncTsc_selectHbQpskSlotFlag = false;
					sSyncTsc_selectHb16QamSlotFlag = false;
					sSyncTsc_selectHb32QamSlotFlag = false;
					sSyncTsc_selectNbOscDLSlotFlag = false;
					sSyncTsc_selectSyncGmskSlotFlag = false;
					sSyncTsc_selectAccessGmskSlotFlag = false;

					if ((burstType == GsmBurstType.NormalSync) ||
						(burstType == GsmBurstType.HsrNormalSync))
					{
						// Auto modulation selects GMSK and 8PSK, QAM by the EDGE Evolution
						// license, and OSC downlink by the OSC license alone. This method takes no
						// AQPSK include setting, unlike DetermineDemodFlags.
						if (modSchemeAuto == true)
						{
							sSyncTsc_selectNbGmskSlotFlag = true;
							sSyncTsc_selectNb8PskSlotFlag = true;
							sSyncTsc_selectNb16QamSlotFlag = edgeEvoLicensed;
							sSyncTsc_selectNb32QamSlotFlag = edgeEvoLicensed;
							sSyncTsc_selectNbOscDLSlotFlag = edgeEvoOscLicensed;
						}
						else // manual selection
						{
							// A manual scheme with the license selects exactly the chosen format,
							// and an unlisted scheme selects none. Without the license, GMSK
							// selects GMSK and any other scheme selects 8PSK.
							if (edgeEvoLicensed)
							{
								switch (modScheme)
								{
									case BriroDor.Types.GsmModSchemeType.EdgeNormal8Psk:
										sSyncTsc_selectNb8PskSlotFlag = true;
										break;
										
									case BriroDor.Types.GsmModSchemeType.EdgeNormal16Qam:
										sSyncTsc_selectNb16QamSlotFlag = true;
										break;
										
									case BriroDor.Types.GsmModSchemeType.EdgeNormal32Qam:
										sSyncTsc_selectNb32QamSlotFlag = true;
										break;
										
									case BriroDor.Types.GsmModSchemeType.EdgeNormalGmsk:
										sSyncTsc_selectNbGmskSlotFlag = true;
										break;
										
									case BriroDor.Types.GsmModSchemeType.Signed26AdaptedQpsk:
										sSyncTsc_selectNbOscDLSlotFlag = true;
										break;
										
									default :
										break;
								}
							}
							else
							{
								if (modScheme == BriroDor.Types.GsmModSchemeType.EdgeNormalGmsk)
								{
									sSyncTsc_selectNbGmskSlotFlag = true;
								}
								else 
								{
									sSyncTsc_selectNb8PskSlotFlag = true;
								}
							}
						}
					}

					if ((burstType == GsmBurstType.HsrSync) ||
						(burstType == GsmBurstType.HsrNormalSync))
					{                    
						// The HSR rules match the normal ones: auto follows the license, and a
						// manual scheme picks one format only when licensed.
						if (modSchemeHsrAuto == true)
						{
							sSyncTsc_selectHbQpskSlotFlag = edgeEvoLicensed;
							sSyncTsc_selectHb16QamSlotFlag = edgeEvoLicensed;
							sSyncTsc_selectHb32QamSlotFlag = edgeEvoLicensed;
						}
						else // manual selection
						{
							if (edgeEvoLicensed)
							{
								switch (modSchemeHsr)
								{
									case BriroDor.Types.GsmHsrModSchemeType.EdgeHsrQpsk:
										sSyncTsc_selectHbQpskSlotFlag = true;
										break;
										
									case BriroDor.Types.GsmHsrModSchemeType.EdgeHsr16Qam:
										sSyncTsc_selectHb16QamSlotFlag = true;
										break;
										
									case BriroDor.Types.GsmHsrModSchemeType.EdgeHsr32Qam:
										sSyncTsc_selectHb32QamSlotFlag = true;
										break;
										
									default :
										break;
								}
							}
						}
					}
                
					// Access and sync bursts each have their own GMSK flag. In manual mode that
					// flag is set only when the scheme is GMSK, so any other scheme leaves the
					// burst with no selection flag.
					if (burstType == GsmBurstType.AccessOnly)
					{                    
						if (modSchemeAuto == true)
						{
							sSyncTsc_selectAccessGmskSlotFlag = true;
						}
						else // manual selection
						{
							switch (modScheme)
							{
								case BriroDor.Types.GsmModSchemeType.EdgeNormalGmsk:
									sSyncTsc_selectAccessGmskSlotFlag = true;
									break;
									
								default :
									break;
							}
						}
					}
                
					if (burstType == GsmBurstType.SynchronizationOnly)
					{                    
						if (modSchemeAuto == true)
						{
							sSyncTsc_selectSyncGmskSlotFlag = true;
						}
						else // manual selection
						{
							switch (modScheme)
							{
								case BriroDor.Types.GsmModSchemeType.EdgeNormalGmsk:
									sSyncTsc_selectSyncGmskSlotFlag = true;
									break;
									
								default :
									break;
							}
						}
					}
				}
			}
		}


		/// <summary>
		///	  determine whether the refering member should be set true or not.
		///	  Defulat behavior is "false"
		/// </summary>
		public static void DetermineNonTscSyncFlags (
			BriroDor.Types.GsmManualMethod manualMethod,
			BriroDor.Types.GsmBurstSyncType burstSync,
			BriroDor.Types.GsmBurstType burstType,
			BriroDor.Types.GsmModSchemeType modScheme,
			bool modSchemeAuto,
			BriroDor.Types.GsmHsrModSchemeType modSchemeHsr,
			bool modSchemeHsrAuto,
			BriroDor.Types.GsmIncludeExclude aqpskAutoDet,
			bool edgeEvoLicensed,
			bool edgeEvoOscLicensed,
			out bool selectiveSyncForNonTscSyncFlag,
			out bool sSyncNonTsc_selectNsrGmskFlag,
			out bool sSyncNonTsc_selectNsr8PskFlag,
			out bool sSyncNonTsc_selectNsr16QamFlag,
			out bool sSyncNonTsc_selectNsr32QamFlag,
			out bool sSyncNonTsc_selectNsrOscDlFlag,
			out bool sSyncNonTsc_selectHsrQpskFlag,
			out bool sSyncNonTsc_selectHsr16QamFlag,
			out bool sSyncNonTsc_selectHsr32QamFlag)
		{
			// Mirrors DetermineTscSyncFlags for the non-TSC sync types (SelectiveSync,
			// NonSlotSync), with the same manual-method gate. Outputs start false and stay false
			// in every other case.
			selectiveSyncForNonTscSyncFlag = false;
			sSyncNonTsc_selectNsrGmskFlag = false;
			sSyncNonTsc_selectNsr8PskFlag = false;
			sSyncNonTsc_selectNsr16QamFlag = false;
			sSyncNonTsc_selectNsr32QamFlag = false;
			sSyncNonTsc_selectNsrOscDlFlag = false;
			sSyncNonTsc_selectHsrQpskFlag = false;
			sSyncNonTsc_selectHsr16QamFlag = false;
			sSyncNonTsc_selectHsr32QamFlag = false;

			if ((burstSync == BriroDor.Types.GsmBurstSyncType.SelectiveSync) ||
				(burstSync == BriroDor.Types.GsmBurstSyncType.NonSlotSync))
			{   
				if (manualMethod == GsmManualMethod.Manual)
				{                    
					selectiveSyncForNonTscSyncFlag = true;
					sSyncNonTsc_selectNsrGmskFlag = false;
					sSyncNonTsc_selectNsr8PskFlag = false;
					sSyncNonTsc_selectNsr16QamFlag = false;
					sSyncNonTsc_selectNsr32QamFlag = false;
					sSyncNonTsc_selectNsrOscDlFlag = false;
					sSyncNonTsc_selectHsrQpskFlag = false;
					sSyncNonTsc_selectHsr16QamFlag = false;
					sSyncNonTsc_selectHsr32QamFlag = false;

					if ((burstType == GsmBurstType.NormalSync) ||
						(burstType == GsmBurstType.HsrNormalSync))
					{
						// In auto modulation the OSC downlink flag also requires AQPSK
						// auto-detection set to Include, as in DetermineDemodFlags.
						if (modSchemeAuto == true)
						{
							bool bAQPsk = (aqpskAutoDet == GsmIncludeExclude.Include);
							sSyncNonTsc_selectNsrGmskFlag = true;
							sSyncNonTsc_selectNsr8PskFlag = true;
							sSyncNonTsc_selectNsr16QamFlag = edgeEvoLicensed;
							sSyncNonTsc_selectNsr32QamFlag = edgeEvoLicensed;
							sSyncNonTsc_selectNsrOscDlFlag = edgeEvoOscLicensed ? bAQPsk : false;
						}
						else // manual selection
						{
							if (edgeEvoLicensed)
							{
								switch (modScheme)
								{
									case BriroDor.Types.GsmModSchemeType.EdgeNormal8Psk:
										sSyncNonTsc_selectNsr8PskFlag = true;
										break;
										
									case BriroDor.Types.GsmModSchemeType.EdgeNormal16Qam:
										sSyncNonTsc_selectNsr16QamFlag = true;
										break;
										
									case BriroDor.Types.GsmModSchemeType.EdgeNormal32Qam:
										sSyncNonTsc_selectNsr32QamFlag = true;
										break;
										
									case BriroDor.Types.GsmModSchemeType.EdgeNormalGmsk:
										sSyncNonTsc_selectNsrGmskFlag = true;
										break;
										
									case BriroDor.Types.GsmModSchemeType.Signed26AdaptedQpsk:
										sSyncNonTsc_selectNsrOscDlFlag = true;
										break;
										
									default :
										break;
								}
							}
							else
							{
								if (modScheme == BriroDor.Types.GsmModSchemeType.EdgeNormalGmsk)
								{
									sSyncNonTsc_selectNsrGmskFlag = true;
								}
								else 
								{
									sSyncNonTsc_selectNsr8PskFlag = true;
								}
							}
						}
					}

					if ((burstType == GsmBurstType.HsrSync) ||
						(burstType == GsmBurstType.HsrNormalSync))
					{                    
						if (modSchemeHsrAuto == true)
						{
							sSyncNonTsc_selectHsrQpskFlag = edgeEvoLicensed;
							sSyncNonTsc_selectHsr16QamFlag = edgeEvoLicensed;
							sSyncNonTsc_selectHsr32QamFlag = edgeEvoLicensed;
						}
						else // manual selection
						{
							if (edgeEvoLicensed)
							{
								switch (modSchemeHsr)
								{
									case BriroDor.Types.GsmHsrModSchemeType.EdgeHsrQpsk:
										sSyncNonTsc_selectHsrQpskFlag = true;
										break;
										
									case BriroDor.Types.GsmHsrModSchemeType.EdgeHsr16Qam:
										sSyncNonTsc_selectHsr16QamFlag = true;
										break;
										
									case BriroDor.Types.GsmHsrModSchemeType.EdgeHsr32Qam:
										sSyncNonTsc_selectHsr32QamFlag = true;
										break;
										
									default :
										break;
								}
							}
						}
					}
                
					// Access and sync bursts share the NSR GMSK flag here instead of having
					// separate flags. A manual scheme other than GMSK leaves it false.
					if ((burstType == GsmBurstType.AccessOnly) ||
						(burstType == GsmBurstType.SynchronizationOnly))
					{                    
						if (modSchemeAuto == true)
						{
							sSyncNonTsc_selectNsrGmskFlag = true;
						}
						else // manual selection
						{
							switch (modScheme)
							{
								case BriroDor.Types.GsmModSchemeType.EdgeNormalGmsk:
									sSyncNonTsc_selectNsrGmskFlag = true;
									break;
									
								default :
									break;
							}
						}
					}
				}
			}
		}


		public static int DetermineFreqEstMethodInTscSyncBlock (
			EvdoEnums.FreqErrorTolRange freqErrorTolRange)
		{	
			// Narrow returns index 0, and every other range value returns index 1.
			if (freqErrorTolRange == EvdoEnums.FreqErrorTolRange.Narrow)
			{
				return FREQ_EST_METHOD_WIDE_INDEX;
			}
			else
			{
				return FREQ_EST_METHOD_NARROW_INDEX;
			}
		}


		/// <summary>
		/// Determine whether Multi Carrier BPF would be put in(=true).
		/// Multi Carrier BPF is twice multitone filters which is specified by user or auto-detection.
		/// </summary>
		/// <param name="carrierBandpassFilter"></param>
		public static bool DetermineMultiCarrierTolerantFilterOnFlag (
			BriroDor.Types.GsmCarrierBandpassFilter carrierBandpassFilter)
		{
			return (carrierBandpassFilter == BriroDor.Types.GsmCarrierBandpassFilter.On);
		}


		/// <summary>
		/// Get Number of Active Carriers, which become necessary in order to get the number
		/// of Exception Bands. #Exception Bands = 18 + 3*(#Active Carriers-1)
		/// </summary>
		/// <param name="carrierPwrPresentArray"></param>
		/// <param name="numOfCarriers"></param>
		public static int GetNumOfActiveCarriers (
			Keysight.SA.Data.IEnumParameterArray carrierPwrPresentArray,
			Keysight.SA.Data.IIntParameter numOfCarriers)
		{	
			// Counts the first numOfCarriers.Value entries whose value is No, the same marking
			// JudgeCarrierBpfOnOff looks for in a neighbour. The array must hold at least that
			// many entries. A count of zero or less returns 0.
			int numOfActiveCarriers = 0;
			for (int i = 0; i < numOfCarriers.Value; ++i)
			{
				if ((BriroDor.Types.YesNoType)carrierPwrPresentArray[i].Value == BriroDor.Types.YesNoType.No)
				{
					++numOfActiveCarriers;
				}
			}
			return numOfActiveCarriers;
		}


		/// <summary>
		/// Get Max Num of Exception Bands, max value is 40.
		/// </summary>
		/// <param name="numOfActiveCarriers"></param>
		public static int GetMaxNumOfExceptionBands (
			int numOfActiveCarriers)
		{	
			// Example: 1 active carrier gives 18, and 5 give 18 + 12 = 30. 9 would give 42 and are
			// capped to 40. 0 active carriers gives 15, since no lower bound is applied.
			return Math.Min(MULTI_CARRIER_MAX_NUM_OF_EXCEPTION_BANDS + MULTI_CARRIER_INCREMENTAL_NUM_OF_EXCEPTION_BANDS * (numOfActiveCarriers - 1), MULTI_CARRIER_MAX_NUM_OF_EXCEPTION_BANDS_LIMIT);
		}


		public static double GetAbsLimitAroundImForWideband (
			double power)
		{	
			double limit = 0.0;
			// Example: 40 gives -36, exactly 33 gives -41, and 24 or below gives -46. NaN fails
			// both comparisons and also gives -46.
			if (power > MULTI_CARRIER_ABS_LIMIT_BORDER_CLASS_ONE)
			{
				limit = MULTI_CARRIER_ABS_LIMIT_AROUND_IMAGE_FOR_WIDE_BAND_CLASS_ONE;
			}
			else if (power > MULTI_CARRIER_ABS_LIMIT_BORDER_CLASS_TWO)
			{
				limit = MULTI_CARRIER_ABS_LIMIT_AROUND_IMAGE_FOR_WIDE_BAND_CLASS_TWO;
			}
			else
			{
				limit = MULTI_CARRIER_ABS_LIMIT_AROUND_IMAGE_FOR_WIDE_BAND_CLASS_THREE;
			}
			return limit;
		}


		public static BriroDor.Types.GsmMultiCarrierBtsClass GetMultiCarrierBtsClass (
			double power)
		{	
			// Example: 43 gives Class1, exactly 38 gives Class2, and 24 gives Class3. NaN also
			// lands in Class3.
			if (power > MULTI_CARRIER_BTS_CLASS_BORDER_CLASS_ONE)
			{
				return BriroDor.Types.GsmMultiCarrierBtsClass.Class1;
			}
			else if (power > MULTI_CARRIER_BTS_CLASS_BORDER_CLASS_TWO)
			{
				return BriroDor.Types.GsmMultiCarrierBtsClass.Class2;
			}
			else
			{
				return BriroDor.Types.GsmMultiCarrierBtsClass.Class3;
			}
		}


		public static double GetExceptionPowerLevel (
			BriroDor.Types.GsmMultiCarrierBtsClass btsClass)
		{	
			// An unlisted class value returns the class-one level rather than throwing.
			switch (btsClass)
			{
				case BriroDor.Types.GsmMultiCarrierBtsClass.Class1:
					return MULTI_CARRIER_EXCEPTION_POWER_LEVEL_CLASS_ONE;
				case BriroDor.Types.GsmMultiCarrierBtsClass.Class2:
					return MULTI_CARRIER_EXCEPTION_POWER_LEVEL_CLASS_TWO;
				case BriroDor.Types.GsmMultiCarrierBtsClass.Class3:
					return MULTI_CARRIER_EXCEPTION_POWER_LEVEL_CLASS_THREE;
				default :
					return MULTI_CARRIER_EXCEPTION_POWER_LEVEL_CLASS_ONE;
			}
		}

		public static double GetContModMinimumLimit (
			BriroDor.Types.GsmMultiCarrierBtsClass btsClass)
		{	
			// An unlisted class value returns the class-one minimum, as in GetExceptionPowerLevel.
			switch (btsClass)
			{
				case BriroDor.Types.GsmMultiCarrierBtsClass.Class1:
					return MULTI_CARRIER_CONT_MOD_MINIMUM_CLASS_ONE;
				case BriroDor.Types.GsmMultiCarrierBtsClass.Class2:
					return MULTI_CARRIER_CONT_MOD_MINIMUM_CLASS_TWO;
				case BriroDor.Types.GsmMultiCarrierBtsClass.Class3:
					return MULTI_CARRIER_CONT_MOD_MINIMUM_CLASS_THREE;
				default :
					return MULTI_CARRIER_CONT_MOD_MINIMUM_CLASS_ONE;
			}
		}
		

		public static bool IsPositive (
			double freq)
		{	
			// The four sign helpers are plain comparisons. NaN returns false from all four, 0.0
			// counts only for the OrZero variants, and -0.0 compares equal to 0.0.
			return freq > 0.0; 
		}


		public static bool IsPositiveOrZero (
			double freq)
		{	
			return freq >= 0.0; 
		}


		public static bool IsNegative (
			double freq)
		{	
			return freq < 0; 
		}


		public static bool IsNegativeOrZero (
			double freq)
		{	
			return freq <= 0; 
		}


		/// <summary>
		/// Input carrierNum must begin from 0, and corresponds to the first carrier.
		/// </summary>
		/// <param name="carrierNum"></param>
		/// <param name="refCarrCenterFreq"></param>
		/// <param name="carrierIntervalArray"></param>
		/// <param name="refCarrier"></param>
		/// <param name="carrFreqAlloc"></param>
		/// <param name="allocBrkPtCarr"></param>
		/// <param name="freqSeparation"></param>
		public static double GetAbsCarrFrequency (
			int carrierNum,
			Keysight.SA.Data.IFrequencyParameter refCarrCenterFreq,
			Keysight.SA.Data.IDoubleParameterArray carrierIntervalArray,
			Keysight.SA.Data.IIntParameter refCarrier,
			Keysight.SA.Data.IEnumParameter carrFreqAlloc,
			Keysight.SA.Data.IIntParameter allocBrkPtCarr,
			Keysight.SA.Data.IFrequencyParameter freqSeparation)
		{	
			// refCarrier and allocBrkPtCarr are one-based while carrierNum is zero-based, so both
			// are shifted down by one. The reference carrier returns its center frequency without
			// summing any intervals.
			int refCarrierIndex = refCarrier.Value - 1; // The index of the reference carrier.
			if (carrierNum == refCarrierIndex)
			{
				return refCarrCenterFreq.Value;
			}
			double delFreq = 0;
			// With EqualInterval allocation, the interval at the break-point index is replaced by
			// freqSeparation. Every other interval comes from carrierIntervalArray, where entry i
			// is the spacing from carrier i to carrier i+1.
			bool isEqualIntervalArrangement = (carrFreqAlloc.Value == (int)BriroDor.Types.GsmCarrFreqAllocation.EqualInterval);
			int allocBrkPtIndex = allocBrkPtCarr.Value - 1;
			if (carrierNum < refCarrierIndex)
			{
				// Walks down from the reference, subtracting intervals refCarrierIndex-1 through
				// carrierNum. Example: reference carrier 2 (index 1) at 900 MHz with 200 kHz
				// intervals gives carrier 0 at 899.8 MHz.
				for (int idx = refCarrierIndex-1; idx >= carrierNum; --idx)
				{
					if (isEqualIntervalArrangement && idx == allocBrkPtIndex)
					{
						delFreq = delFreq - freqSeparation.Value;
					}
					else
					{
						delFreq = delFreq - carrierIntervalArray[idx].Value;
					}
				}
			}
			else
			{
				// Walks up, adding intervals refCarrierIndex through carrierNum-1. With the same
				// reference, carrierNum 3 adds intervals 1 and 2 for 900.4 MHz. With
				// EqualInterval, break point carrier 2 (index 1) and a 1 MHz separation, interval
				// 1 becomes 1 MHz and the result is 901.2 MHz.
				for (int idx = refCarrierIndex; idx < carrierNum; ++idx)
				{
					if (isEqualIntervalArrangement && idx == allocBrkPtIndex)
					{
						delFreq = delFreq + freqSeparation.Value;
					}
					else
					{
						delFreq = delFreq + carrierIntervalArray[idx].Value;
					}
				}
			}
			return (refCarrCenterFreq.Value + delFreq);
		}
		//set alpha[deg] = tan^-1(10^(x/20)) where x -> scpirIn dB
		public static double ConvertScpirInDbToAlphaInDegree(double scpirInDb)
		{
			// Example: 0 dB gives atan(1) = 45 degrees, and 20 dB gives atan(10), about 84.29
			// degrees. The angle approaches 90 as SCPIR rises and 0 as it falls.
			return (Math.Atan(Math.Pow(10, scpirInDb/20.0))*180/Math.PI);
		}

		/// <summary>
		///	  Create TriggerSource SCPI commands from passed alias node
		/// </summary>
		public static void CreateTriggerSourceScpi(string aliasNode, 
			BriroDor.InstInterfaces.IDataDictionary dataDictionary, 
			ScpiExtender scpiExtender )
		{
			// only create TriggerSource command if aliasNode is not null
			if(aliasNode != null)
			{
				// The same TriggerSource parameter is bound to every path, so each SCPI form reads
				// and writes one setting. Square brackets mark optional SCPI nodes.
				TriggerSourceSetParameter triggerSource = 
					dataDictionary.SafeGet<TriggerSourceSetParameter>("TriggerSource");
				scpiExtender.SetScpiCommand(triggerSource, "[:SENSe]:" + aliasNode + ":TRIGger:SOURce");
				scpiExtender.SetScpiCommand(triggerSource, "TRIGger:" + aliasNode + "[:SEQuence]:RF:SOURce");
				// The IQ form of the command is registered only when IsIQInputSupported reports
				// BBIQ support.
				if (IsIQInputSupported(dataDictionary))
				{
					scpiExtender.SetScpiCommand(triggerSource, "TRIGger:" + aliasNode + "[:SEQuence]:IQ:SOURce");
				}
				scpiExtender.SetScpiCommand(triggerSource, "TRIGger:" + aliasNode + "[:SEQuence]:SOURce");			
			}
		}// CreateTriggerSourceScpi

		/// <summary>
		/// Returns true if IQ Input is supported by the measurement mode.
		/// </summary>
		private static bool IsIQInputSupported(IDictionary dictionary)
		{
			// Requires both the BBIQ license and a SupportedInputs entry whose SupportsBBIQ is
			// true. A missing entry, or one of another type (the as cast yields null), gives
			// false.
			bool retVal = IoUtils.BbiqIsLicensed;
			SupportedInputParameter supportedInputs = dictionary["SupportedInputs"] as SupportedInputParameter;
			if ((supportedInputs == null) || (supportedInputs.SupportsBBIQ == false))
			{
				retVal = false;
			}
			return retVal;
		}// IsIQInputSupported
		public static void SetMeasReadFetchDelegates(ScpiTree theTree, ArrayList measReadFetchAlias, ScpiListQuery.ListNumericSuffixQueryDelegate measCommand, ScpiListQuery.ListNumericSuffixQueryDelegate readCommand, ScpiListQuery.ListNumericSuffixQueryDelegate fetchCommand)
		{
			if(measReadFetchAlias.Count > 0)
			{
				// For each alias, the three query delegates are attached and then ConnectScpi is
				// called. An element that is not a MeasReadFetch makes the foreach throw
				// InvalidCastException. Calling this twice attaches each delegate twice, since
				// event subscriptions accumulate.
				foreach(MeasReadFetch o in measReadFetchAlias)
				{
					o.OnMeasureQuery += measCommand;
					o.OnReadQuery += readCommand;
					o.OnFetchQuery += fetchCommand;
					o.ConnectScpi(theTree);
				}
			}
		}
	}// class
}// namespace
