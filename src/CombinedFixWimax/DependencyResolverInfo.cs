/*
 * Keeps derived measurement parameters in a shared data dictionary consistent through
 * dependency-info classes. Each constructor hands its target parameter, looked up by key with
 * SafeGet, to the base class, optionally with the DependencyInfo types it depends on, and caches
 * the other parameters it reads. FirstChange overrides call the base first and then normalise
 * their own target. Adjust overrides recompute the target from their inputs. The chains run from
 * the numeric preset profile through the bandwidth ratio into the search length, from the
 * resource-length settings into the paired measurement interval and offset, and from the TX output
 * state, burst range and preset profile into the SEM availability flag.
 */
using System;
using System.Linq;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.Measurements.CombinedFixWimax
{
	#region Measurement Method And UserRBW
	/// <summary>
	/// Watches "MeasMethod" with no superiors and, after a change, rewrites "UserRBW" to match the
	/// chosen method.
	/// </summary>
	public class MeasMethodDepInfo : DataObjDepInfo
	{
		public MeasMethodDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("MeasMethod"))
		{
			m_MeasMethod = data.SafeGet<Keysight.SA.Data.IEnumParameter>("MeasMethod");
			m_UserRBW = data.SafeGet<Keysight.SA.Data.IDoubleParameter>("UserRBW");
		}
		public override void FirstChange()
		{
			base.FirstChange();
			// Accuracy gives 100 kHz, Balanced 200 kHz and Speed 400 kHz. Any other enum value
			// leaves UserRBW as it was.
			if (((SenseStateFactory.MeasOpt)m_MeasMethod.Value) == SenseStateFactory.MeasOpt.Accuracy)
				m_UserRBW.Value = 100 * 1000;
			else if (((SenseStateFactory.MeasOpt)m_MeasMethod.Value) == SenseStateFactory.MeasOpt.Balanced)
				m_UserRBW.Value = 200 * 1000;
			else if (((SenseStateFactory.MeasOpt)m_MeasMethod.Value) == SenseStateFactory.MeasOpt.Speed)
				m_UserRBW.Value = 400 * 1000;
		}
		Keysight.SA.Data.IEnumParameter m_MeasMethod;
		Keysight.SA.Data.IDoubleParameter m_UserRBW;
	}
	#endregion

	// Define SubcarrierNumber
	#region SubcarrierNumber
	public class SubcarrierNumberDepInfo : DataObjDepInfo
	{
		public SubcarrierNumberDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IIntParameter>("ModSubCarrierNo"))
		{
			m_SubcarrierNum = data.SafeGet<Keysight.SA.Data.IIntParameter>("ModSubCarrierNo");
		}
		/// <summary>
		/// A subcarrier number of 0 is replaced by 1; every other value, negatives included, is
		/// kept.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			if(m_SubcarrierNum.Value==0)
				m_SubcarrierNum.Value=1;
		}

		Keysight.SA.Data.IIntParameter m_SubcarrierNum;
	}
	#endregion

	// For the BWRatioDouble, there are two possibilities when the BW ratio chnages:
	//    1.  channel spacing is fixed to "Nominal" and BW ratio changes when 
	// the preset profile changes.  
	//    2.  When preset profile = User, the channel spacing is determined by the
	// user, and BW ratio is determined by the channel spacing:
	//     BW ratio      channel spacing
	//      1.152        1.25 MHz
	//      1.1466667    1.5 MHz
	//      1.1428571    1.75 MHz
	//      1.14         2.0 MHz
	//      1.1490909    2.75 MHz

	#region BWRatioDouble
	public class BWRatioDoubleDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Depends on PresetProfileDoubleDepInfos, so this Adjust runs when the numeric nominal
		/// bandwidth changes.
		/// </summary>
		public BWRatioDoubleDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IDoubleParameter>("ModBWRatioDouble"), typeof(PresetProfileDoubleDepInfos))
		{
			m_BWRatioDouble = data.SafeGet<Keysight.SA.Data.IDoubleParameter>("ModBWRatioDouble");
			m_NominalBW = data.SafeGet<Keysight.SA.Data.IDoubleParameter>("CFWiMAX_Mode_PresetProfile_double");
		}
		/// <summary>
		/// Picks the ratio from the first channel-spacing multiple that divides the nominal
		/// bandwidth in Hz, so the order of the tests decides shared multiples. For 14 MHz, both
		/// 1.75 MHz and 2 MHz divide it, and 1.75 MHz wins with 1.1428571. For 10 MHz, 1.75 and 1.5
		/// leave remainders and 1.25 divides it, so the ratio is 1.152. For 2 MHz, only the last
		/// test matches, giving 1.14. A bandwidth that none of the spacings divides falls back to
		/// 1.1428571.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
  			if (m_NominalBW.Value % 1750000 == 0)
				m_BWRatioDouble.Value = 1.1428571428571428;
  			else if (m_NominalBW.Value % 1500000 == 0)
				m_BWRatioDouble.Value = 1.1466666666666667;
  			else if (m_NominalBW.Value % 1250000 == 0)
				m_BWRatioDouble.Value = 1.152;
  			else if (m_NominalBW.Value % 2750000 == 0)
				m_BWRatioDouble.Value = 1.1490909090909092;
			else if (m_NominalBW.Value % 2000000 == 0)
				m_BWRatioDouble.Value = 1.14;
 			else
				m_BWRatioDouble.Value = 1.1428571428571428;
		}
		
		/// <summary>
		/// Read by SearchLenDepInfo through the same "ModBWRatioDouble" key.
		/// </summary>
		Keysight.SA.Data.IDoubleParameter m_BWRatioDouble; //output
		Keysight.SA.Data.IDoubleParameter m_NominalBW; //input
	}
	#endregion
	
	#region Internal derived physic parameters dependency
	/// <summary>
	/// This dependency info monitors "ModPresetProfile" and "TXOutputEnable"
	/// Update the InfoBW and decimation and correct example waveform length
	/// </summary>
	public class InternalPhyscisParameterDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The target is "InfoBw". m_superiors lists the preset-profile and SEM-enable infos, so
		/// this runs whenever either of them changes.
		/// </summary>
		public InternalPhyscisParameterDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IDoubleParameter>("InfoBw"),
			m_superiors)
		{
			m_SEMEnable = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("TXOutputEnable");
			m_PresetProfile = data.SafeGet<Keysight.SA.Data.IEnumParameter>("CFWiMAX_Mode_Preset_Profile");
			m_InfoBW = data.SafeGet<Keysight.SA.Data.IDoubleParameter>("InfoBw");
			m_VideoDecimation = data.SafeGet<Keysight.SA.Data.IIntParameter>("VideoDecimation");
            m_semFreqHoppingEnable = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("SemFreqHoppingEnable");
		}

		public override void Adjust()
		{
			base.Adjust();

            // Cleared on every pass. Only the SEM-enabled cases further down set it back to true,
            // so it is true only when TX output is on and the profile is MHz28 or one of MHz10 to
            // MHz24.
            m_semFreqHoppingEnable.Value = false;

			// When TX output spectrum is off, the narrower profiles share wider InfoBw buckets
			// with a higher decimation, for example 1.25 to 2.75 MHz all map to 3 MHz with
			// decimation 4.
			if (!m_SEMEnable.Value)
			{
				switch ((Enum_CFWiMAX_Mode_PresetProfile)m_PresetProfile.Value)
				{
					case Enum_CFWiMAX_Mode_PresetProfile.MHz275:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz25:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz175:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz150:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz125:
						m_InfoBW.Value = 3e6;
						m_VideoDecimation.Value = 4;
						break;
					case Enum_CFWiMAX_Mode_PresetProfile.MHz35:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz3:
						m_InfoBW.Value = 4e6;
						m_VideoDecimation.Value = 3;
						break;

					case Enum_CFWiMAX_Mode_PresetProfile.MHz55:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz5:
						m_InfoBW.Value = 6e6;
						m_VideoDecimation.Value = 2;
						break;
					case Enum_CFWiMAX_Mode_PresetProfile.MHz7:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz6:
						m_InfoBW.Value = 8e6;
						m_VideoDecimation.Value = 2;
						break;
                    case Enum_CFWiMAX_Mode_PresetProfile.MHz28:
                        m_InfoBW.Value = 28e6;
                        m_VideoDecimation.Value = 1;
                        break;
					case Enum_CFWiMAX_Mode_PresetProfile.MHz24:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz20:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz15:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz14:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz12:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz11:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz10:
						m_InfoBW.Value = 25e6;
						m_VideoDecimation.Value = 1;
						break;
				}
			}
			else
			{
				// When TX output spectrum is on, each narrow profile gets its own InfoBw and
				// decimation, for example 1.5 MHz maps to 5 MHz with decimation 3. Profiles from
				// 3.5 MHz to 7 MHz widen to 25 MHz with decimation 1.
				switch ((Enum_CFWiMAX_Mode_PresetProfile)m_PresetProfile.Value)
				{
					case Enum_CFWiMAX_Mode_PresetProfile.MHz275:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz3:
						m_InfoBW.Value = 10e6;
						m_VideoDecimation.Value = 1;
						break;
					case Enum_CFWiMAX_Mode_PresetProfile.MHz25:
						m_InfoBW.Value = 8e6;
						m_VideoDecimation.Value = 2;
						break;
					case Enum_CFWiMAX_Mode_PresetProfile.MHz175:
						m_InfoBW.Value = 6e6;
						m_VideoDecimation.Value = 2;
						break;
					case Enum_CFWiMAX_Mode_PresetProfile.MHz150:
						m_InfoBW.Value = 5e6;
						m_VideoDecimation.Value = 3;
						break;
					case Enum_CFWiMAX_Mode_PresetProfile.MHz125:
						m_InfoBW.Value = 4e6;
						m_VideoDecimation.Value = 4;
						break;
					case Enum_CFWiMAX_Mode_PresetProfile.MHz35:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz5:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz55:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz6:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz7:                    
						m_InfoBW.Value = 25e6;
						m_VideoDecimation.Value = 1;
						break;
                    case Enum_CFWiMAX_Mode_PresetProfile.MHz28:
                        m_InfoBW.Value = 28e6;
                        m_VideoDecimation.Value = 1;
                        m_semFreqHoppingEnable.Value = true;
                        break;
					case Enum_CFWiMAX_Mode_PresetProfile.MHz24:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz20:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz15:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz14:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz12:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz11:
					case Enum_CFWiMAX_Mode_PresetProfile.MHz10:
						m_InfoBW.Value = 25e6;
						m_VideoDecimation.Value = 1;
                        m_semFreqHoppingEnable.Value = true;
						break;
				}
			}
		}

		Keysight.SA.Data.IBooleanParameter m_SEMEnable;    //TX Spectrum enabled
		Keysight.SA.Data.IEnumParameter m_PresetProfile;

		Keysight.SA.Data.IDoubleParameter m_InfoBW; //Internal parameter: InfoBW that must follow example waveform order
		Keysight.SA.Data.IIntParameter m_VideoDecimation;    // Internal derived physic parameter

        Keysight.SA.Data.IBooleanParameter m_semFreqHoppingEnable;    // Internal derived physic parameter

		/// <summary>
		/// Static so that the base constructor call can pass it before any instance field exists.
		/// </summary>
		static Type[] m_superiors = { typeof(PresetProfileDepInfos), typeof(SemEnableDepInfo) };
	}
	#endregion

	#region CFWimaxCenterFrequencyDepInfo
	public class CFWimaxCenterFrequencyDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Target is "Center Frequency". Depending on SweepFreqArrayDepInfo makes this Adjust
		/// follow edits to the burst centre-frequency array.
		/// </summary>
		public CFWimaxCenterFrequencyDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency"),
			new Type[] { typeof(SweepFreqArrayDepInfo) })
		{
			centerFrequency = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency");
            sweepFreqArray = data.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("BurstCenterFreqArray");
			ConnectDataTouchedEvent();
		}

		public override void Adjust()
		{
			// Only the first burst's centre frequency is copied; the other array elements do not
			// affect the centre frequency.
			centerFrequency.Value = sweepFreqArray[0].Value;
		}
		Keysight.SA.Data.IFrequencyParameter centerFrequency; // input and output
		Keysight.SA.Data.IFrequencyParameterArray sweepFreqArray; // input

	}

	#endregion

	#region SweepFreqArrayDepInfo
	public class SweepFreqArrayDepInfo : ParameterArrayDepInfo
	{
		/// <summary>
		/// Carries no logic of its own; it gives "BurstCenterFreqArray" a DependencyInfo type that
		/// others can name as a superior.
		/// </summary>
		public SweepFreqArrayDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("BurstCenterFreqArray"))
		{ }
	}
	#endregion

	#region Sem Available

	/// <summary>
	/// This dependency info monitors "TXOutputEnable", 
	/// "TxOutputStartBurst", and "TxOutputStopBurst".
	/// 
	/// SEM measurement requires three burst
	/// </summary>
	public class SemAvailableDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// This constructor also passes the dictionary to the base, unlike most others here. The
		/// superiors are the burst start and stop infos, the SEM-enable info and the preset-profile
		/// info.
		/// </summary>
		public SemAvailableDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IBooleanParameter>("SemAvailable"),
			data,
			m_superiors)
		{
			m_semState = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("TXOutputEnable");
			m_semStart = data.SafeGet<Keysight.SA.Data.IIntParameter>("TxOutputStartBurst");
			m_semStop = data.SafeGet<Keysight.SA.Data.IIntParameter>("TxOutputStopBurst");
			m_presetProfile = data.SafeGet<Keysight.SA.Data.IEnumParameter>("CFWiMAX_Mode_Preset_Profile");
		}

		public override void Adjust()
		{
		    // Availability is false only when all three hold: TX output is on, the profile's enum
		    // value orders above MHz10, and the inclusive burst count is below 3. For example,
		    // start 4 and stop 5 give 5 - 4 + 1 = 2 bursts, so the flag goes false and the
		    // advisory is posted. With TX output off, the flag is always true.
		    if(m_semState.Value&&(Enum_CFWiMAX_Mode_PresetProfile)m_presetProfile.Value>Enum_CFWiMAX_Mode_PresetProfile.MHz10
                && m_semStop.Value-m_semStart.Value+1<3)
			{
				((Keysight.SA.Data.IParameter)_externalObj).Value = false;
				// When there are too few bursts, the target is cleared and an advisory message is
				// posted. Otherwise, Adjust sets the target.
				IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
				service.PostAdvisoryMsg("Burst number not enough fo TX Output Spectrum measurement");
			}
			else
				((Keysight.SA.Data.IParameter)_externalObj).Value = true;
		}


		Keysight.SA.Data.IBooleanParameter m_semState;
		Keysight.SA.Data.IIntParameter m_semStart;
		Keysight.SA.Data.IIntParameter m_semStop;
		Keysight.SA.Data.IEnumParameter m_presetProfile;
		/// <summary>
		/// The order of these types is what gets passed to the base as the superior list.
		/// </summary>
		static Type[] m_superiors = { typeof(TxOutputStartBurstDepInfo),
                                      typeof(TxOutputStopBurstDepInfo), 
                                      typeof(SemEnableDepInfo),
									  typeof(PresetProfileDepInfos)};
	}
	#endregion

	#region Model Guard Interval
	public class GuardIntervalDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Gives "ModGuardInterval" a DependencyInfo type so that SymTimeAdjDepInfo and
		/// SearchLenDepInfo can depend on it.
		/// </summary>
		public GuardIntervalDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("ModGuardInterval"))
		{ }
	}
	#endregion

	#region Model SymTimeAdjust
	public class SymTimeAdjDepInfo : DataObjDepInfo
	{
		public SymTimeAdjDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IDoubleParameter>("ModSymTimeAdj"),
			typeof(GuardIntervalDepInfo))
		{
            m_SymTimeAdj = data.SafeGet<Keysight.SA.Data.IDoubleParameter>("ModSymTimeAdj");
            m_GuardInt = data.SafeGet<Keysight.SA.Data.IEnumParameter>("ModGuardInterval");
		}
        /// <summary>
        /// Rounds the entered percentage down to a multiple of 100/256, which is 0.390625. For
        /// example, -3.0 becomes -0.03, and -0.03 * 256 = -7.68 floors to -8. Then -8 / 256 * 100 =
        /// -3.125. Math.Floor rounds negative values away from zero.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Adjust value
            double tmp = m_SymTimeAdj.Value * 0.01;
            m_SymTimeAdj.Value = (Math.Floor(tmp * 256)) / 256 * 100;
        }
		public override void Adjust()
		{
			base.Adjust();

            // A guard-interval change resets the value to its default and widens the lower limit,
            // with the minimum doubling as the guard fraction doubles. Enum values without a case
            // leave both Value and MinValue untouched.
            switch ((SenseStateFactory.GuardIntervalType)m_GuardInt.Value)
            {
                case SenseStateFactory.GuardIntervalType.R1BY32:
                    m_SymTimeAdj.Value = -1.5625; // since for Rx it always fix  at -3.125, then user setting will return delta, so set it to -1.5625
                    m_SymTimeAdj.MinValue = -3.125;
                    break;
                case SenseStateFactory.GuardIntervalType.R1BY16:
                    m_SymTimeAdj.Value = -3.125;
                    m_SymTimeAdj.MinValue = -6.25;
                    break;
                case SenseStateFactory.GuardIntervalType.R1BY8:
                    m_SymTimeAdj.Value = -3.125;
                    m_SymTimeAdj.MinValue = -12.5;
                    break;
                case SenseStateFactory.GuardIntervalType.R1BY4:
                    m_SymTimeAdj.Value = -3.125;
                    m_SymTimeAdj.MinValue = -25;
                    break;
            }
		}

        Keysight.SA.Data.IDoubleParameter m_SymTimeAdj;
        Keysight.SA.Data.IEnumParameter m_GuardInt;
	}
	#endregion

	#region ResLenSel
	public class ResLenSelDepInfo : DataObjDepInfo
	{
		public ResLenSelDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ModResLengthSel"))
		{ }
	}
	#endregion

	#region ResLenMax
	public class ResLenMaxDepInfo : DataObjDepInfo
	{
		public ResLenMaxDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IIntParameter>("ModMaxResLength"))
		{ }
	}
	#endregion

	#region ResLen
	public class ResLenDepInfo : DataObjDepInfo
	{
		public ResLenDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IIntParameter>("ModResLength"))
		{ }
	}
	#endregion

    #region searchLength

    //Informative Windows 1.2.1 rev. 2 March 30, 2006(F3c) {F3c=F1+F2+E1+E2),
    //page17,formula E2
    //  E2 = (Initial search length + F2) * ofdm_symbol_time +
    //F1 = number_of_oscillator_search_symbols * ofdm_symbol_time
    //  F1 can be calculated from the algorithm in figure 5 in page 19.
    //F2 = adjustment_factor * measuring_interval * ofdm_symbol_time

	#region searchlength
	/// <summary>
	/// Search Length = 2*OFDM symbol time + Resource length*OFDM symbol time
	/// </summary>
	public class SearchLenDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Targets "ModSearchLength" and only moves its MinValue, never its Value. The superiors
		/// cover every input read in GetOFDMSymbolTime and in the resource-length choice.
		/// </summary>
		public SearchLenDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IDoubleParameter>("ModSearchLength"),
			m_superiors)
		{
			m_SrchLen = data.SafeGet<Keysight.SA.Data.IDoubleParameter>("ModSearchLength");
			m_NominalBW = data.SafeGet<Keysight.SA.Data.IDoubleParameter>("CFWiMAX_Mode_PresetProfile_double");
			m_ResLen = data.SafeGet<Keysight.SA.Data.IIntParameter>("ModResLength");
			m_ResLenMax = data.SafeGet<Keysight.SA.Data.IIntParameter>("ModMaxResLength");
			m_ResLenSel = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ModResLengthSel");
			m_BWRatio = data.SafeGet<Keysight.SA.Data.IDoubleParameter>("ModBWRatioDouble");
			m_GuardInt = data.SafeGet<Keysight.SA.Data.IEnumParameter>("ModGuardInterval");
		}
        public override void FirstChange()
        {
            base.FirstChange();

            // FirstChange and Adjust repeat the same bound calculation, so a change to the formula
            // has to be made in both.
            double GuardInt = SetupMac.GetGuardInt((SenseStateFactory.GuardIntervalType)m_GuardInt.Value);
 			double OFDMSymbolTime = GetOFDMSymbolTime(m_NominalBW.Value, m_BWRatio.Value, GuardInt);

            // The auto flag switches between the maximum and the fixed resource length. For
            // example, a 3.5 MHz profile with ratio 1.1428571 and guard 0.25 gives a symbol time
            // of 80 µs, and a resource length of 10 gives a minimum of 12 * 80 µs = 960 µs.
            if (m_ResLenSel.Value)
                m_SrchLen.MinValue = (2 + m_ResLenMax.Value) * OFDMSymbolTime;
            else
                m_SrchLen.MinValue = (2 + m_ResLen.Value) * OFDMSymbolTime;
        }
		public override void Adjust()
		{
			base.Adjust();

			//Informative Windows 1.2.1 rev. 2 March 30, 2006(F3c) {F3c=F1+F2+E1+E2),
			//page17,formula E2
			//  E2 = (Initial search length + F2) * ofdm_symbol_time +
			//F1 = number_of_oscillator_search_symbols * ofdm_symbol_time		//  F1 can be calculated from the algorithm in figure 5 in page 19.
			//F2 = adjustment_factor * measuring_interval * ofdm_symbol_time
			double GuardInt = SetupMac.GetGuardInt((SenseStateFactory.GuardIntervalType) m_GuardInt.Value);
			double OFDMSymbolTime = GetOFDMSymbolTime(m_NominalBW.Value, m_BWRatio.Value, GuardInt);

			if (m_ResLenSel.Value)
				m_SrchLen.MinValue = (2 + m_ResLenMax.Value) * OFDMSymbolTime;
			else
				m_SrchLen.MinValue = (2 + m_ResLen.Value) * OFDMSymbolTime;
		}

        /// <summary>
        /// Guard Interval = {0.25, 0.125, 0.0625, 0.03125}
        /// </summary>
		private double GetOFDMSymbolTime(double nominalBW, double BWRatio, double guardInt)
		{
			// nominalBW * BWRatio is the sample rate in Hz, so 256 / rate is the useful symbol
			// duration in seconds, and (1 + guardInt) adds the guard fraction. For example, 3.5e6
			// * 1.1428571 ≈ 4e6, giving 64 µs, and 64 µs * 1.25 = 80 µs.
			return 256 / (nominalBW * BWRatio) * (1 + guardInt);
		}

		Keysight.SA.Data.IDoubleParameter m_SrchLen;
		
		Keysight.SA.Data.IDoubleParameter m_NominalBW;
		Keysight.SA.Data.IIntParameter m_ResLen;
		Keysight.SA.Data.IIntParameter m_ResLenMax;
		Keysight.SA.Data.IBooleanParameter m_ResLenSel;
		Keysight.SA.Data.IDoubleParameter m_BWRatio;
		Keysight.SA.Data.IEnumParameter m_GuardInt;

		/// <summary>
		/// Lists BWRatioDoubleDepInfo as well as the numeric profile, so the bound is recomputed
		/// after the ratio has been updated.
		/// </summary>
		static Type[] m_superiors = { typeof(GuardIntervalDepInfo), 
									  typeof(ResLenDepInfo),
									  typeof(ResLenMaxDepInfo),
									  typeof(ResLenSelDepInfo),
									  typeof(PresetProfileDoubleDepInfos),
									  typeof(BWRatioDoubleDepInfo) };

	}
	#endregion


	#endregion

	#region Measurement Interval
	/// <summary>
	/// Model.MeasInterval = MIN(Model.MeasInterval, [Search Length]-[Model.MeasOffset]).
	/// In the resource length selection = auto, apply the Max value of resource length.	
	/// 
	/// This dependency info monitors "ModResLength",
	/// "ModResLengthSel", "ModMaxResLength", and "ModMeasInterval".
	/// </summary>
	public class MeasIntervalDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Target is "ModMeasInterval". The superiors include MeasOffsetDepInfo, and
		/// MeasOffsetDepInfo in turn lists this type.
		/// </summary>
		public MeasIntervalDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IIntParameter>("ModMeasInterval"),
			m_superiors)
		{
			m_ResLen = data.SafeGet<Keysight.SA.Data.IIntParameter>("ModResLength");
			m_ResLenMax = data.SafeGet<Keysight.SA.Data.IIntParameter>("ModMaxResLength");
			m_ResLenSel = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ModResLengthSel");
			m_MeasInterval = data.SafeGet<Keysight.SA.Data.IIntParameter>("ModMeasInterval");
			m_MeasOffset = data.SafeGet<Keysight.SA.Data.IIntParameter>("ModMeasOffset");
		}

        /// <summary>
        /// Clamps the edited interval to the active resource-length limit, which is ModMaxResLength
        /// when ModResLengthSel is true and ModResLength otherwise. For example, a limit of 10 and
        /// an interval of 12 give 10.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            int measOffset = m_MeasOffset.Value;
            int measInterval = m_MeasInterval.Value;
            if (m_ResLenSel.Value)
            {
                int maxResLen = m_ResLenMax.Value;
                if (measInterval > maxResLen)
                    m_MeasInterval.Value = maxResLen;
            }
            else
            {
                int resLen = m_ResLen.Value;
                if (measInterval > resLen)
                    m_MeasInterval.Value = resLen;
            }
        }
		public override void Adjust()
		{
			// The null-instigator return must stay first, because the next branch reads
			// Instigator.Name.
			if (_dependencyResolver.Instigator == null)
			{
				// If the initialing of the Min, Max, Inc, or Dec values have a dependency on
				// this DependencyInfo, the Instigator will be null.
				// In this case, we don't want here to update the target anyway.
				// making sure that this driver doesn't depend on those properties
				return;
			}

            int measOffset = m_MeasOffset.Value;
            int measInterval = m_MeasInterval.Value;

            // Detects an offset edit by comparing type names. In that case the interval shrinks so
            // that offset plus interval fits the limit; for example, limit 10, offset 4 and
            // interval 8 give an interval of 6. Any other instigator only caps the interval at the
            // limit.
            if (_dependencyResolver.Instigator.Name == typeof(MeasOffsetDepInfo).Name)
            {
                // The changed data is MeasOffset
                if (m_ResLenSel.Value)
                {
                    int maxResLen = m_ResLenMax.Value;
                    if (measOffset + measInterval > maxResLen)
                        m_MeasInterval.Value = maxResLen - measOffset;
                }
                else
                {
                    int resLen = m_ResLen.Value;
                    if (measOffset + measInterval > resLen)
                        m_MeasInterval.Value = resLen - measOffset;
                }
            }
            else
            {
                if (m_ResLenSel.Value)
                {
                    int maxResLen = m_ResLenMax.Value;
                    if (measInterval > maxResLen)
                        m_MeasInterval.Value = maxResLen;
                }
                else
                {
                    int resLen = m_ResLen.Value;
                    if (measInterval > resLen)
                        m_MeasInterval.Value = resLen;
                }
            }
		}

		Keysight.SA.Data.IIntParameter m_ResLen;
		Keysight.SA.Data.IIntParameter m_ResLenMax;
		Keysight.SA.Data.IBooleanParameter m_ResLenSel;
		Keysight.SA.Data.IIntParameter m_MeasInterval;
		Keysight.SA.Data.IIntParameter m_MeasOffset;
		static Type[] m_superiors = { typeof(ResLenDepInfo),
									  typeof(ResLenMaxDepInfo),
									  typeof(ResLenSelDepInfo),
									  typeof(MeasOffsetDepInfo) };
	}
	#endregion

	#region Measurement Offset
	/// <summary>
	/// Model.MeasOffset = MIN(Model.MeasInterval, [Search Length]-[Model.MeasInterval]).
	/// In the resource length selection = auto, apply the Max value of resource length.	
	/// 
	/// This dependency info monitors "ModResLength",
	/// "ModResLengthSel", "ModMaxResLength", and "ModMeasInterval".
	/// </summary>
	public class MeasOffsetDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Target is "ModMeasOffset". It mirrors MeasIntervalDepInfo and names it as a superior, so
		/// the two parameters reshape each other.
		/// </summary>
		public MeasOffsetDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IIntParameter>("ModMeasOffset"),
			m_superiors)
		{
			m_ResLen = data.SafeGet<Keysight.SA.Data.IIntParameter>("ModResLength");
			m_ResLenMax = data.SafeGet<Keysight.SA.Data.IIntParameter>("ModMaxResLength");
			m_ResLenSel = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ModResLengthSel");
			m_MeasInterval = data.SafeGet<Keysight.SA.Data.IIntParameter>("ModMeasInterval");
			m_MeasOffset = data.SafeGet<Keysight.SA.Data.IIntParameter>("ModMeasOffset");
		}

		/// <summary>
		/// Moves the offset so that offset plus interval fits the active limit. For example, limit
		/// 10, interval 8 and offset 4 give an offset of 2. The interval itself is never changed
		/// here.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();

            if (m_ResLenSel.Value)
            {
                int maxResLen = m_ResLenMax.Value;
                int measOffset = m_MeasOffset.Value;
                int measInterval = m_MeasInterval.Value;
                if (measOffset + measInterval > maxResLen)
                    m_MeasOffset.Value = maxResLen - measInterval;
            }
            else
            {
                int resLen = m_ResLen.Value;
                int measOffset = m_MeasOffset.Value;
                int measInterval = m_MeasInterval.Value;
                if (measOffset + measInterval > resLen)
                    m_MeasOffset.Value = resLen - measInterval;
            }
		}
		/// <summary>
		/// Like MeasIntervalDepInfo, this skips updates that have no instigator. Unlike it, the
		/// clamp below does not depend on which superior triggered the change.
		/// </summary>
		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null)
			{
				// If the initialing of the Min, Max, Inc, or Dec values have a dependency on
				// this DependencyInfo, the Instigator will be null.
				// In this case, we don't want here to update the target anyway.
				// making sure that this driver doesn't depend on those properties
				return;
			}

            // ModResLengthSel true selects ModMaxResLength as the limit; false selects
            // ModResLength.
            if (m_ResLenSel.Value)
            {
                int maxResLen = m_ResLenMax.Value;
                int measOffset = m_MeasOffset.Value;
                int measInterval = m_MeasInterval.Value;
                if (measOffset + measInterval > maxResLen)
                    m_MeasOffset.Value = maxResLen - measInterval;
            }
            else
            {
                int resLen = m_ResLen.Value;
                int measOffset = m_MeasOffset.Value;
                int measInterval = m_MeasInterval.Value;
                if (measOffset + measInterval > resLen)
                    m_MeasOffset.Value = resLen - measInterval;
            }
		}

		Keysight.SA.Data.IIntParameter m_ResLen;
		Keysight.SA.Data.IIntParameter m_ResLenMax;
		Keysight.SA.Data.IBooleanParameter m_ResLenSel;
		Keysight.SA.Data.IIntParameter m_MeasInterval;
		Keysight.SA.Data.IIntParameter m_MeasOffset;
		static Type[] m_superiors = { typeof(ResLenDepInfo),
									  typeof(ResLenMaxDepInfo),
									  typeof(ResLenSelDepInfo),
									  typeof(MeasIntervalDepInfo) };
	}
	#endregion
}
