/*
 * Defines dependency entries that tie TD-SCDMA measurement parameters, looked up by name in a
 * shared data dictionary, to one another, plus a helper that registers them with a
 * DependencyResolver. Each entry wraps one parameter through its base constructor and may list in
 * a superiors array the entry types it depends on. Most override FirstChange, Adjust or both to
 * derive, clamp, mirror or revert their parameter from the others; some call the base method
 * before their own step and some after it. The helper's overloads funnel into one method that adds
 * a fixed list of entries, and a second method adds the three demodulation-carrier entries.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application;

using Keysight.SA.Data;



namespace BriroDor.Measurements
{
	public class TdscdmaGateDelayDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Gate delays indexed by analysis time slot in Adjust: 5e-3 for TS0, 700e-6 for DwPTS,
		/// 825e-6 for UpPTS, then 950e-6 for TS1, rising by 675e-6 per slot to 4325e-6 for TS6.
		/// </summary>
		private double[] m_gateDelayArray = { 5e-3, 700e-6, 825e-6, 950e-6, 1625e-6, 2300e-6, 2975e-6, 3650e-6, 4325e-6 };
		/// <summary>
		/// Entry types this gate delay depends on: analysis time slot, gate source and
		/// periodic-timer sync source.
		/// </summary>
		private static Type[] m_superiors = new[] { typeof(TdscdmaAnalysisTimeSlotDepInfo),typeof(TdscdmaGateSourceDepInfo),typeof(TdscdmaPeriodicTimerSyncSourceDepInfo)};

		private ITimeParameter m_gateDelay;
		private IEnumParameter m_analysisTimeSlot;
		private IEnumParameter m_gateSource;
		private IEnumParameter m_syncSource;


	    public TdscdmaGateDelayDepInfo(IDataDictionary data, bool newName)
			: base(data.SafeGet<ITimeParameter>("GateDelay"), data, m_superiors)
		{
			  // When newName is set, the entry takes the name of GateDelayDepInfo instead of its
			  // own.
			  if(newName)
			{
				_name = typeof(GateDelayDepInfo).Name;
			}

			// These lookups use as, so a missing or differently typed entry leaves the field null
			// rather than failing here.
			m_gateDelay = data["GateDelay"] as ITimeParameter;
			m_analysisTimeSlot = data["Analysis TimeSlot"] as IEnumParameter;
			m_gateSource = data["GateSource"] as IEnumParameter;
			m_syncSource = data["Periodic Timer Sync Source"] as IEnumParameter;
		}

		
	    public override void Adjust()
	    {
	        base.Adjust();
            // When the resolver reports no instigator, the delay keeps its current value.
            if (_dependencyResolver.Instigator == null) return;

	        // Because && binds tighter than ||, RF burst, video, External1 and External2 qualify
	        // on their own, while PeriodicTimer qualifies only with Gate or External sync.
	        if ((TriggerSource)m_gateSource.Value == TriggerSource.Rfburst || (TriggerSource)m_gateSource.Value == TriggerSource.Video || (TriggerSource)m_gateSource.Value == TriggerSource.External1 ||
                (TriggerSource)m_gateSource.Value == TriggerSource.External2 || (TriggerSource)m_gateSource.Value == TriggerSource.PeriodicTimer &&
                ((PeriodTrigSyncSource)m_syncSource.Value == PeriodTrigSyncSource.Gate || (PeriodTrigSyncSource)m_syncSource.Value == PeriodTrigSyncSource.External))
	        {
	            // The delay follows the analysis time slot; for example UpPTS picks index 2,
	            // giving 825e-6. A slot value not listed here leaves the delay unchanged.
	            switch ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisTimeSlot.Value)
	            {
	                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS0:
	                    m_gateDelay.Value = m_gateDelayArray[0];
	                    break;
	                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS:
	                    m_gateDelay.Value = m_gateDelayArray[1];
	                    break;
	                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS:
	                    m_gateDelay.Value = m_gateDelayArray[2];
	                    break;
	                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS1:
	                    m_gateDelay.Value = m_gateDelayArray[3];
	                    break;
	                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS2:
	                    m_gateDelay.Value = m_gateDelayArray[4];
	                    break;
	                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS3:
	                    m_gateDelay.Value = m_gateDelayArray[5];
	                    break;
	                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS4:
	                    m_gateDelay.Value = m_gateDelayArray[6];
	                    break;
	                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS5:
	                    m_gateDelay.Value = m_gateDelayArray[7];
	                    break;
	                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.TS6:
	                    m_gateDelay.Value = m_gateDelayArray[8];
	                    break;
	            }
	        }
            else if ((TriggerSource)m_gateSource.Value == TriggerSource.BurstStrt || (TriggerSource)m_gateSource.Value == TriggerSource.PeriodicTimer && (PeriodTrigSyncSource)m_syncSource.Value == PeriodTrigSyncSource.Free)
	        {
	            // Burst start, or periodic timer with Free sync, uses the TS0 delay of 5e-3
	            // whatever the slot; any other gate source leaves the delay as it is.
	            m_gateDelay.Value = m_gateDelayArray[0];
	        }
	    }
	}

    /// <summary>
    /// Wraps the gate state parameter and adds no logic beyond the base.
    /// </summary>
    public class TdscdmaGateStateDepInfo : DataObjDepInfo
    {
        public TdscdmaGateStateDepInfo(IDataDictionary data) : 
            base(data.SafeGet<IBooleanParameter>("GateState"), data) { }
    }

    /// <summary>
    /// Keeps the external gain selection at Direct or Preamp, chosen from the radio device.
    /// </summary>
    public class TdscdmaExtGainValueSelectDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new[] { typeof(TdscdmaRadioDeviceDepInfo) };
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IEnumParameter m_extGainValueSelect;

        public TdscdmaExtGainValueSelectDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("ExternalGainValueSelection"), data, m_superiors)
        {
            // A differently typed Radio Device entry makes this direct cast throw.
            m_radioDevice = (IEnumParameter<RadioDevice>)data["Radio Device"];
            m_extGainValueSelect = data.SafeGet<IEnumParameter>("ExternalGainValueSelection");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // A selection other than Direct or Preamp is undone to the previous value, and if that
            // is also neither, Direct is forced; for example a previous Preamp is restored as
            // Preamp.
            if ((ExtGain)m_extGainValueSelect.Value != ExtGain.Direct && (ExtGain)m_extGainValueSelect.Value != ExtGain.Preamp)
            {
                m_extGainValueSelect.Value = m_extGainValueSelect.PreviousValue;

                if ((ExtGain)m_extGainValueSelect.Value != ExtGain.Direct && (ExtGain)m_extGainValueSelect.Value != ExtGain.Preamp)     // The previous value is invalid
                {
                    m_extGainValueSelect.Value = ExtGain.Direct;
                }
            }
        }
        public override void Adjust()
        {
            base.Adjust();

            // W2101A maps to Direct and every other device to Preamp, overwriting the current
            // selection whenever Adjust runs.
            if (m_radioDevice.Value == RadioDevice.W2101A)
            {
               m_extGainValueSelect.Value = ExtGain.Direct;
            }
            else
            {
				m_extGainValueSelect.Value = ExtGain.Preamp;
            }
        }
    }

    public class TdscdmaPeakToMeanRatioDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new[] { typeof(TdscdmaRadioDeviceDepInfo) };

        public TdscdmaPeakToMeanRatioDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard"), data, m_superiors) { }

        public override void Adjust()
        {
            // Reads the radio device by name on each call; W2101A gives 12.4 and any other device
            // 7.5.
            var radioDevice = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            if (radioDevice.Value == RadioDevice.W2101A)
            {
                ((IRelativeAmplitudeParameter)_externalObj).Value = 12.4;
            }
            else
            {
                ((IRelativeAmplitudeParameter)_externalObj).Value = 7.5; //W2121A
            }
        }
    }

    /// <summary>
    /// Keeps the Code Channel Detection flag and its AutoMan setting in step, in opposite
    /// directions for FirstChange and Adjust.
    /// </summary>
    public class TdscdmaCodeChannelDetDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new[] { typeof(TdscdmaCodeChannelDetAutoManDepInfo) };

        private IBooleanParameter m_codeChanDet;
        private IAutoManParameter m_codeChanDetAutoMan;

        public TdscdmaCodeChannelDetDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("Code Channel Detection"), data, m_superiors)
        {
            m_codeChanDet = data.SafeGet<IBooleanParameter>("Code Channel Detection");
            m_codeChanDetAutoMan = data.SafeGet<IAutoManParameter>("Code Channel Detection AutoMan");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // In FirstChange the flag drives AutoMan: true becomes Auto, false becomes Manual.
            if (m_codeChanDet.Value)
            {
                m_codeChanDetAutoMan.Value = AutoMan.Auto;
            }
            else
            {
                m_codeChanDetAutoMan.Value = AutoMan.Manual;
            }
        }
        public override void Adjust()
        {
            base.Adjust();

            // In Adjust the direction reverses: Auto sets the flag true and Manual sets it false.
            if (m_codeChanDetAutoMan.Value == AutoMan.Auto)
            {
                m_codeChanDet.Value = true;
            }
            else
            {
                m_codeChanDet.Value = false;
            }
        }
    }

    public class TdscdmaCodeChannelDetAutoManDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new[] { typeof(TdscdmaAnalysisTimeSlotDepInfo) };

        private IAutoManParameter m_CdChDetAuto;
        private IEnumParameter m_analysisTs;

        public TdscdmaCodeChannelDetAutoManDepInfo(IDataDictionary data) : base(data.SafeGet<IAutoManParameter>("Code Channel Detection AutoMan"), data, m_superiors)
        {
            m_CdChDetAuto = data.SafeGet<IAutoManParameter>("Code Channel Detection AutoMan");
            m_analysisTs = data.SafeGet<IEnumParameter>("Analysis TimeSlot");
        }

        public override void Adjust()
        {
            // Only DwPTS and UpPTS force Auto; for other time slots AutoMan keeps its current
            // value, including Manual.
            if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)(object)m_analysisTs.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS || (StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)(object)m_analysisTs.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS)
            {
                m_CdChDetAuto.Value = AutoMan.Auto;
            }
        }
        public override void FirstChange()
        {
            // Applies the same rule when AutoMan itself changes, so Manual cannot be kept while
            // DwPTS or UpPTS is the analysis slot.
            if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)(object)m_analysisTs.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS || (StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)(object)m_analysisTs.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS)
            {
                m_CdChDetAuto.Value = AutoMan.Auto;
            }
        }
    }

    /// <summary>
    /// Caps the carrier number by how many 1.6e6-wide carriers fit in the platform's maximum
    /// information bandwidth.
    /// </summary>
    public class TdscdmaDemodCarrierNumberDepInfo : DataObjDepInfo
    {
        private IIntParameter m_demodCarrierNumber;
        private Hashtable m_platform;
        double m_maxIfbw;
        int m_maxCarriers;
        public TdscdmaDemodCarrierNumberDepInfo(IDataDictionary data, Type[] superiors) : base(data.SafeGet<IIntParameter>("Carrier Number"), data, superiors)
        {
            m_demodCarrierNumber = data.SafeGet<IIntParameter>("Carrier Number");
            m_platform = (Hashtable)data["PlatformDatabase"];
            m_maxIfbw = InfoBwUtils.GetMaxInfoBW(m_platform);
            // The cast truncates: a maximum of 10e6 gives 6.25, so 6 carriers.
            m_maxCarriers = (int)(m_maxIfbw / 1.6e6);
        }

        public override void FirstChange()
        {
            DoChange();
            base.FirstChange();
        }

		public override void Adjust()
		{
			// The limit is recomputed on every Adjust from the platform table, not kept from
			// construction.
			m_maxIfbw = InfoBwUtils.GetMaxInfoBW(m_platform);
			m_maxCarriers = (int)(m_maxIfbw / 1.6e6);
			DoChange();
			base.Adjust();
		}

        private void DoChange()
        {
			// Only an upper bound is applied; a value at or below the limit, including zero or a
			// negative value, is left alone.
			if (((IParameter<int>)m_demodCarrierNumber).Value > m_maxCarriers)
            {
				((IParameter<int>)m_demodCarrierNumber).Value = m_maxCarriers;
            }
        }

    }

    public class TdscdmaMultiCarrierFilterDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_multiCarrierFilter;
        private IIntParameter m_demodCarrierNumber;
        public TdscdmaMultiCarrierFilterDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Multi-Carrier Demod"), data, new[] { typeof(TdscdmaDemodCarrierNumberDepInfo) })
        {
            m_demodCarrierNumber = data.SafeGet<IIntParameter>("Carrier Number");
            m_multiCarrierFilter = data.SafeGet<IBooleanParameter>("Multi-Carrier Demod");
        }

        public override void Adjust()
        {
            DoChange();
            base.Adjust();
        }

        private void DoChange()
        {
            // Only turns multi-carrier demod on when more than one carrier is set; a count of 1 or
            // less never turns it off.
            if (m_demodCarrierNumber.Value > 1)
            {
                m_multiCarrierFilter.Value = true;
            }
        }
    }

    public class TdscdmaDemodCarrierResultDepInfo : DataObjDepInfo
    {

        private static Type[] m_superiors = new[] { 
                                                typeof(TdscdmaMidambleShiftDepInfo), 
                                                typeof(TdscdmaAnalysisTimeSlotDepInfo), 
                                                typeof(TdscdmaMaxUserTS0DepInfo),
                                                typeof(TdscdmaMaxUserTS1DepInfo),
                                                typeof(TdscdmaMaxUserTS2DepInfo),
                                                typeof(TdscdmaMaxUserTS3DepInfo),
                                                typeof(TdscdmaMaxUserTS4DepInfo),
                                                typeof(TdscdmaMaxUserTS5DepInfo),
                                                typeof(TdscdmaMaxUserTS6DepInfo),
                                                };

        private IIntParameter m_demodCarrierNumber;
        private IIntParameter m_demodCarrierResult;

        public TdscdmaDemodCarrierResultDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("Carrier Result"), data, new[] { typeof(TdscdmaDemodCarrierNumberDepInfo) })
        {
            m_demodCarrierNumber = data["Carrier Number"] as IIntParameter;
            m_demodCarrierResult = data["Carrier Result"] as IIntParameter;
        }


        public override void FirstChange()
        {
            DoChange();
            base.FirstChange();
        }

        public override void Adjust()
        {
            DoChange();
            base.Adjust();
        }

        private void DoChange()
        {
            int nDemodCarrierNumber = m_demodCarrierNumber.Value;
            int nDemodCarrierResult = m_demodCarrierResult.Value;

            // Clamps the chosen carrier result to the carrier count, e.g. number 3 and result 5
            // gives 3; a lower result stays.
            if (nDemodCarrierResult > nDemodCarrierNumber)
            {
                m_demodCarrierResult.Value = nDemodCarrierNumber;
            }

        }
    }



    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification="This class does not implement IObserver.")]
	public class TdscdmaEDCHFRChannelDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Wraps the fixed reference channel parameter with an empty superiors array and no
		/// coupling of its own.
		/// </summary>
		public TdscdmaEDCHFRChannelDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("Fixed Reference Channel"), data, new Type[0])
		{
		}
	}

	/// <summary>
	/// Refuses trigger sources that do not fit the current measurement by restoring the previous
	/// source.
	/// </summary>
	public class CommonTriggerSourceDepInfo : DataObjDepInfo
	{
		private static Type[] m_superiors = new[] { typeof(TdscdmaRadioDeviceDepInfo) };
		private IEnumParameter<TriggerSource> m_triggerSource;
		private IEnumParameter<RadioDevice> m_radioDevice;
		private IMeasurement _theMeas = null;

        /// <summary>
        /// This constructor leaves the measurement null, so DoCouple applies the rule for no
        /// measurement.
        /// </summary>
        public CommonTriggerSourceDepInfo(IDataDictionary data) : base(data["TriggerSource"] as IEnumParameter<TriggerSource>, data, m_superiors)
        {
            m_triggerSource = data["TriggerSource"] as IEnumParameter<TriggerSource>;
			m_radioDevice = data["Radio Device"] as IEnumParameter<RadioDevice>;
        }

		public CommonTriggerSourceDepInfo(IDataDictionary data, IMeasurement theMeas)
            : base(data.SafeGet<IEnumParameter>("TriggerSource"), data, m_superiors)
        {
            // Same lookups as the first constructor, but the measurement passed in selects which
            // rule DoCouple applies.
            m_triggerSource = data["TriggerSource"] as IEnumParameter<TriggerSource>;
			m_radioDevice = data["Radio Device"] as IEnumParameter<RadioDevice>;
			_theMeas = theMeas;
        }

        public override void FirstChange()
        {
            base.FirstChange();

            DoCouple();
        }

        public override void Adjust()
        {
            base.Adjust();

            DoCouple();
        }

        private void DoCouple()
        {
            // With no measurement, CDP and periodic timer are refused by reverting to the previous
            // value.
            if(_theMeas == null)
            {
                if ((m_triggerSource.Value == TriggerSource.CDP || m_triggerSource.Value == TriggerSource.PeriodicTimer) && m_triggerSource != null)
                {
                    m_triggerSource.Value = m_triggerSource.PreviousValue;
                }
            }
            else
            {
                // Measurements named TXP, WAV, CDPower, EVM, PST or Power vs time, matched by
                // exact name, get the same rule as no measurement.
                if (_theMeas.Name == "TXP" || _theMeas.Name == "WAV" || _theMeas.Name == "CDPower" || _theMeas.Name == "EVM" || _theMeas.Name == "PST" || _theMeas.Name == "Power vs time")              
                {
                    if ((m_triggerSource.Value == TriggerSource.CDP || m_triggerSource.Value == TriggerSource.PeriodicTimer) && m_triggerSource != null)
                    {
                        m_triggerSource.Value = m_triggerSource.PreviousValue;
                    }
                }
                else
                {
                    // Every other measurement also refuses External, so External stays selectable
                    // only with no measurement or one of the names above.
                    if (m_triggerSource.Value == TriggerSource.CDP || m_triggerSource.Value == TriggerSource.PeriodicTimer || m_triggerSource.Value == TriggerSource.External)
                    {
                        if (m_triggerSource != null)
                        {
                            m_triggerSource.Value = m_triggerSource.PreviousValue;
                        }
                    }
                }
            }
		}
	}

	public class TdscdmaModeDependencyHelper
	{
		/// <summary>
		/// Overloads fill defaults in turn, bHasCF true, bHasTrigSrc true and meas null, ending in
		/// the five-argument form.
		/// </summary>
		public static void AddModeDependencyInfo(DependencyResolver resolver, IDataDictionary data)
		{
			AddModeDependencyInfo(resolver, data, true);
		}

		public static void AddModeDependencyInfo(DependencyResolver resolver, IDataDictionary data, bool bHasCF)
		{
			AddModeDependencyInfo(resolver, data, bHasCF, true);
		}
		public static void AddModeDependencyInfo(DependencyResolver resolver, IDataDictionary data, bool bHasCF, bool bHasTrigSrc)
		{
			AddModeDependencyInfo(resolver, data, bHasCF, bHasTrigSrc, null);
		}

		public static void AddModeDependencyInfo(DependencyResolver resolver, IDataDictionary data, IMeasurement meas)
		{
			AddModeDependencyInfo(resolver, data, true, true, meas);
		}

		public static void AddModeDependencyInfo(DependencyResolver resolver, IDataDictionary data, bool bHasCF, bool bHasTrigSrc, IMeasurement meas)
		{
			// Registers a fixed set of 29 mode entries; each constructor looks up its own
			// parameters in data.
			resolver.Add(new TdscdmaCodeChannelDetDepInfo(data));
			resolver.Add(new TdscdmaCodeChannelDetAutoManDepInfo(data));
			resolver.Add(new TdscdmaRadioDeviceDepInfo(data));
			resolver.Add(new TdscdmaSelectAllCodeChannelsDepInfo(data));
			resolver.Add(new TdscdmaCodeChannelStateDepInfo(data));
			resolver.Add(new TdscdmaScrambleCodeDepInfo(data));
			resolver.Add(new TdscdmaUplinkPilotDepInfo(data));
			resolver.Add(new TdscdmaSpreadCodeLengthDepInfo(data));
			resolver.Add(new TdscdmaCodeChannelDepInfo(data));
			resolver.Add(new TdscdmaModFormatAdjustDepInfo(data));
			resolver.Add(new TdscdmaModSchemeDepInfo(data));
			resolver.Add(new TdscdmaHsdpa8pskDepInfo(data));
			resolver.Add(new TdscdmaCodeChanStatusDepInfo(data));
			resolver.Add(new TdscdmaAnalysisTimeSlotDepInfo(data));
			resolver.Add(new TdscdmaMaxUserTS0DepInfo(data));
			resolver.Add(new TdscdmaMaxUserTS1DepInfo(data));
			resolver.Add(new TdscdmaMaxUserTS2DepInfo(data));
			resolver.Add(new TdscdmaMaxUserTS3DepInfo(data));
			resolver.Add(new TdscdmaMaxUserTS4DepInfo(data));
			resolver.Add(new TdscdmaMaxUserTS5DepInfo(data));
			resolver.Add(new TdscdmaMaxUserTS6DepInfo(data));
			resolver.Add(new TdscdmaMidambleShiftDepInfo(data));
			resolver.Add(new TdscdmaMidambleShiftArrayDepInfo(data));
			resolver.Add(new TdscdmaPhaseShiftDetectionDepInfo(data));
			resolver.Add(new TdscdmaPhaseRotateDepInfo(data));
			resolver.Add(new TdscdmaExtGainValueSelectDepInfo(data));
			resolver.Add(new TdscdmaPeakToMeanRatioDepInfo(data));
			resolver.Add(new TdscdmaModFormatDepInfo(data));
			// The mod format array entry receives its parameter array directly, fetched here by
			// name.
			resolver.Add(new TdscdmaModFormatArrayDepInfo(data.SafeGet<IEnumParameterArray>("Mod Format Array"), data));
		}


		public static void AddDemodCarrierDependencyInfo(DependencyResolver resolver, IDataDictionary data, Type[] superiors)
		{
			// Registers the carrier number, carrier result and multi-carrier entries; the caller's
			// superiors reach only the carrier-number entry, and the other two name that entry as
			// their superior.
			resolver.Add(new TdscdmaDemodCarrierNumberDepInfo(data, superiors));
			resolver.Add(new TdscdmaDemodCarrierResultDepInfo(data));
			resolver.Add(new TdscdmaMultiCarrierFilterDepInfo(data));
		}
	}
}
