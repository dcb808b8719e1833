using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Hooks;       
using BriroDor.Measurements.SpuriousEmission;

namespace BriroDor.Measurements {
    /// <summary>
    /// Picks Dual IF on or off for one range from attenuation, preamp and the range frequencies
    /// when that range's auto is on. It depends on that range's auto DepInfo.
    /// </summary>
    public class SpurRangeIfGainStateDepInfo : DataObjDepInfo {
		private readonly int m_index;
		public SpurRangeIfGainStateDepInfo (int index, IDataDictionary dictionary)  
			: base (GetRangeIfGainState(index, dictionary), dictionary, BuildSuperiorsList(index), BuildName(index))
		{
			m_index = index;
            // Hooks the data touched event, so an external change to this state runs FirstChange
            // and turns auto off.
            ConnectDataTouchedEvent(); 
        }

		private static IBooleanParameter GetRangeIfGainState(int index, IDataDictionary dictionary)
		{			
            return dictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeIfGainStateArray)[index];
		}

		// utility methods to build the superiors list and the DepInfo name 
		private static string[] BuildSuperiorsList(int index)
		{
			return new string[]{("RangeIfGainAutoDepInfo_" + index.ToString())};
		}

		private static string BuildName(int index)
		{
			return ("RangeIfGainStateDepInfo_" + index.ToString());
		}

		public override void FirstChange()
		{
			// A direct edit of the state is treated as a manual choice, so auto is dropped.
			RangeIfGainAuto.Value = false;
		}

        public override void Adjust()
        {
            // When auto is off the state is left exactly as set.
            if (RangeIfGainAuto.Value)
            {
                // Auto selection is ON. RangeIfGainState see if it needs to change

                // Ignore ranges below 10 MHz becasue HW needs to drop to ZIF path
                // Ignore frequencies above 3.6 GHz because Preamp should be off above 3.6G. 
                if (RangeStartFrequency.Value >= 10e6) // ignore start frequencies below 10 MHz             
                {
                    // Total attenuation is mechanical, plus electrical only when electrical
                    // attenuation is enabled. Example: 0 dB mech plus 2 dB elec, enabled, gives 2.
                    double TotalAtten = MechAtten.Value;

                    // only add Input Attenuation if the state is enabled 
                    if (EnableElecAtten.Value)
                    {
                        TotalAtten += ElecAtten.Value;
                    }

                    if (InternalPreampState.Value) // use Preamp if ON 
                    {
                        // Preamp use is envoked when total atten is 2dB or less and stop is at or below 3.6G
                        if (TotalAtten <= 2 && (RangeStopFrequency.Value <= 3.6e9))
                        {
                            // Writes only on a change, to avoid needless change notifications.
                            if (!RangeIfGainState.Value)
                            {
                                RangeIfGainState.Value = true; // Use Dual IF
                            }
                            return; // return since done 
                        }
                    }
                    else // Preamp is off so turn on Dual IF if mech and elec input atten are 0 dB
                    {
                        // With the preamp off, any nonzero attenuation keeps Dual IF off.
                        if (TotalAtten == 0)
                        {
                            if (!RangeIfGainState.Value)
                            {
                                RangeIfGainState.Value = true; // Use Dual IF
                            } 
                            return; // return since done 
                        }
                    }
                } // end of valid range check

                // Turn off Dual IF because some condition for the Dual IF on was not met 
                if (RangeIfGainState.Value)
                {
                     RangeIfGainState.Value = false; 
                }
            } // end of if RangeIfGainAuto 
        }

		private IBooleanParameter RangeIfGainState
		{
			get
			{
				return (IBooleanParameter)ExternalObject;
			}
		}

        // The GainAuto state of this range
		private IBooleanParameter RangeIfGainAuto
		{
			get
			{
                IBooleanParameterArray RangeIfGainAutoArray = _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeIfGainAutoArray);
				return RangeIfGainAutoArray[m_index];
			}
		}

		private IFrequencyParameter RangeStartFrequency
		{
			get
			{
                IFrequencyParameterArray RangeStartFrequencyArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
				return RangeStartFrequencyArray[m_index];
			}
		}

		private IFrequencyParameter RangeStopFrequency
		{
			get
			{
                IFrequencyParameterArray RangeStopFrequencyArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
				return RangeStopFrequencyArray[m_index];
			}
		}

        // Check Internal Preamp State
        private IBooleanParameter InternalPreampState
        {
            get
            {
                return _data.SafeGet<IBooleanParameter>("Internal Preamp");
            }
        }

        // Check Mech Atten Level 
        private IRelativeAmplitudeParameter MechAtten
        {
            get
            {
                return _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            }
        }

        // Check ELec Atten Level 
        private IRelativeAmplitudeParameter ElecAtten
        {
            get
            {
                return _data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            }
        }

        // Check Elec Atten State 
        private IBooleanParameter EnableElecAtten
        {
            get
            {
                return _data.SafeGet<IBooleanParameter>("Electrical Atten State");
            }
        }
	}
}
