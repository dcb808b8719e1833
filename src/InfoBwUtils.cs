using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.GPSA;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using GsmRadioBand = BriroDor.Types.GsmRadioBand;
using RadioDevice = BriroDor.Types.RadioDevice;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Static utility methods to read, adjust and convert information bandwidth parameters.
	/// </summary>
	public static class InfoBwUtils
	{
		/// <summary>
		/// Get the max info bw of the current inputPort (BBIQ use its max info bw)
		/// </summary>
		/// <param name="platformDatabase"></param>
		/// <returns></returns>
		public static double GetMaxInfoBW(Hashtable platformDatabase)
		{
            return GetMaxInfoBW(platformDatabase, IoUtils.InputPortValue);
		}

        /// <summary>
        /// Get the max info bw of the current inputPort (BBIQ use its max info bw)
        /// It will use IF paths to return the maxInfoBw
        /// </summary>
        /// <param name="activeIFDB"></param>
        /// <returns></returns>
        public static double GetMaxInfoBW(ActiveIFDatabase activeIFDB)
        {
            return GetMaxInfoBW(activeIFDB, activeIFDB.PDB, IoUtils.InputPortValue);
        }

        /// <summary>
        /// Get the max info bw of a particular input port (BBIQ uses its real-only max info bw)
        /// </summary>
        /// <param name="platformDatabase"></param>
        /// <param name="signalInput"></param>
        /// <returns></returns>
		public static double GetMaxInfoBW(Hashtable platformDatabase, SignalInput signalInput)
		{
            return GetMaxInfoBW(null, platformDatabase, signalInput);
		}

        /// <summary>
        ///  Get the max info bw of the current inputPort (BBIQ use its max info bw)
        ///  It will not use IF paths to return the maxInfoBw
        /// </summary>
        /// <param name="platformDatabase"></param>
        /// <param name="useWBDIF"></param>
        /// <returns></returns>
		public static double GetMaxInfoBW(Hashtable platformDatabase, bool useWBDIF, bool isAuxWbdifExcluded = false)
        {
            return GetMaxInfoBW(null, platformDatabase, IoUtils.InputPortValue, useWBDIF, isAuxWbdifExcluded);
        }

        /// <summary>
        /// Get the max info bw of a particular input port (BBIQ uses its complex max info bw)
        /// </summary>
        /// <param name="platformDatabase"></param>
        /// <param name="signalInput"></param>
        /// <returns></returns>
        public static double GetMaxInfoBW(ActiveIFDatabase activeIFDB, Hashtable platformDatabase, SignalInput signalInput)
        {
            return GetMaxInfoBW(activeIFDB, platformDatabase, signalInput, false, false);
        }

		/// <summary>
		/// Returns the info bw entered on *CURRENT* IF paths
		/// </summary>
		/// <param name="platformDatabase"></param>
		/// <param name="signalInput"></param>
		/// <returns></returns>
		public static double GetMaxInfoBW(ActiveIFDatabase activeIFDB, Hashtable platformDatabase, SignalInput signalInput, bool useWBDIF, bool isAuxWbdifExcluded = false)
		{
            switch (signalInput)
            {
                case SignalInput.Bbiq:
                    switch (IoUtils.BbiqSignalInputValue)
                    {
                        case BbiqSignalInput.FrontPanelBbiqComplex:
                            // Complex front-panel BBIQ uses the complex channel limit; every other
                            // BBIQ input, including an unlisted one, falls back to the real-only
                            // limit.
                            return  (double)platformDatabase["BbiqComplexChanMaxBW"];
                        case BbiqSignalInput.DsaBbiqChannel1:
                        case BbiqSignalInput.DsaBbiqChannel2:
                        case BbiqSignalInput.DsaBbiqChannel3:
                            return (double)platformDatabase["BbiqRealOnlyChanMaxBW"];
                        default:
                            return (double)platformDatabase["BbiqRealOnlyChanMaxBW"];
                    }
                case SignalInput.ExternalMixer:
                    {
                        // A current IF path, when present, overrides every platform database key;
                        // the WBDIF flags only matter when no active path is known.
                        if (activeIFDB != null && activeIFDB.CurrentPath != null)
                        {
                            return (double)activeIFDB.CurrentPath["MaxIFBw"];
                        }
                        else
                        {
                            if (useWBDIF)
                            {
                                if (isAuxWbdifExcluded)
                                {
                                    return (double)platformDatabase["MaxInfoBwForIQMeasExceptForAuxWbdif"];
                                }
                                else
                                {
                                    return (double)platformDatabase["MaxInfoBWForIQMeas"];
                                }                               
                            }
                            else
                            {
                                return (double)platformDatabase["MaxInfoBWForExtMixing"];
                            }
                        }
                    }
                case SignalInput.Rf:
                case SignalInput.SideBandAnalysis:
                case SignalInput.SoundCard:
                case SignalInput.SoundCardStereoR:
                        // Same precedence as the external mixer case: the current IF path limit
                        // wins, and only without it is the platform database consulted, with the
                        // narrow IF limit when WBDIF is not in use.
                        if (activeIFDB != null && activeIFDB.CurrentPath != null)
                        {
                            return (double)activeIFDB.CurrentPath["MaxIFBw"];
                        }
                        else
                        {
                            if (useWBDIF)
                            {
                                if (isAuxWbdifExcluded)
                                {
                                    return (double)platformDatabase["MaxInfoBwForIQMeasExceptForAuxWbdif"];
                                }
                                else
                                {
                                    return (double)platformDatabase["MaxInfoBWForIQMeas"];
                                }
                            }
                            else
                            {
                                return (double)platformDatabase["NarrowIFBwMax"];
                            }
                        }

                // Any input not listed above uses the platform-wide MaxIFBW entry, so that key
                // must exist for every platform.
                default:
                    return (double)platformDatabase["MaxIFBW"];
            }                 
		}

        static public double GetAbsMaxInfoBW(IDataDictionary data)
        {
            // Starts at double.MinValue so the first input always replaces it; with an empty enum
            // the result would stay at MinValue.
            double absMax = double.MinValue;
            Hashtable pdb = data.SafeGet<Hashtable>("PlatformDatabase");
            // The active IF database is optional; a missing or mistyped entry leaves it null and
            // only platform database limits are compared.
            ActiveIFDatabase activeIFDB = data["ActiveIFDB"] as ActiveIFDatabase;

            // Iterate through all of the signal inputs available on this platform.
            foreach (SignalInput input in Enum.GetValues(typeof(SignalInput)))
            {
                // First iteration is where useWBDIF = false.
                double maxInfoBW = GetMaxInfoBW(null, pdb, input, false, false);
                if (maxInfoBW > absMax)
                {
                    absMax = maxInfoBW;
                }

                // Do a second iteration where useWBDIF = true.  Currently,
                // this is needed only for the wbdif path limit.
                maxInfoBW = GetMaxInfoBW(null, pdb, input, true, false);
                if (maxInfoBW > absMax)
                {
                    absMax = maxInfoBW;
                }
            }

            // If there are any IF paths, check the max info bw path limits.
            if (activeIFDB != null)
            {
                // Retrieve the maximum information bandwidth (exclusive of max sample rate).
                double maxInfoBW = (double)activeIFDB.MaxBwPath["MaxIFBw"];
                if (maxInfoBW > absMax)
                {
                    absMax = maxInfoBW;                   
                }

                //Then we check each other, such as wbdif path limits.
                foreach (SignalInput input in Enum.GetValues(typeof(SignalInput)))
                {
                    // This pass uses the current IF path where the input supports it, so the
                    // current path's limit also takes part in the maximum.
                    maxInfoBW = GetMaxInfoBW(activeIFDB, pdb, input, false, false);
                    if (maxInfoBW > absMax)
                    {
                        absMax = maxInfoBW;
                    }
                }
            }

            // Return the absolute maximum information bandwidth.
            return absMax;
        }

		/// <summary>
		/// Adjust the info BW max value, if its range based on the platformDatabase passed in
		/// </summary>
		/// <param name="infoBwParam"></param>
		/// <param name="platformDatabase"></param>
		static public void AdjustMaxValue(IDoubleParameter infoBwParam, Hashtable platformDatabase)
		{
			AdjustMaxValue(infoBwParam, platformDatabase, false, false);
		}

		/// <summary>
		/// Adjust the info BW max value, if its range based on the platformDatabase passed in
		/// </summary>
		/// <param name="infoBwParam"></param>
		/// <param name="platformDatabase"></param>
		static public void AdjustMaxValue(IDoubleParameter infoBwParam, Hashtable platformDatabase, bool useWBDIF, bool isAuxWbdifExcluded = false)
		{
			double maxIfBW = GetMaxInfoBW(platformDatabase, useWBDIF, isAuxWbdifExcluded);
			// Writes only when the limit differs, to avoid redundant range updates on the
			// parameter.
			if (infoBwParam.MaxValue != maxIfBW)
			{
				FreqAdjUtilities.SafeSetMaxValue(infoBwParam, maxIfBW);
			}			
		}

        /// <summary>
        /// Adjust the info BW max value, if its range based on the active IF database passed in
        /// </summary>
        /// <param name="infoBwParam"></param>
        /// <param name="activeIFDB"></param>
		static public void AdjustMaxValue(IDoubleParameter infoBwParam, ActiveIFDatabase activeIFDB)
		{
			double maxIfBW = GetMaxInfoBW(activeIFDB);
			if (infoBwParam.MaxValue != maxIfBW)
			{
				FreqAdjUtilities.SafeSetMaxValue(infoBwParam, maxIfBW);
			}
		}

		/// <summary>
		/// Adjust the value of this info BW parameter to max sample rate BW
		/// </summary>
		/// <param name="infoBwParam"></param>
		/// <param name="platformDatabase"></param>
		static public void AdjustMaxValueToMaxSampleRateBW(IDoubleParameter infoBwParam, Hashtable platformDatabase)
		{
			double maxSampleRateBW = GetMaxSampleRateBW(platformDatabase);
			if (infoBwParam.MaxValue != maxSampleRateBW)
			{
				FreqAdjUtilities.SafeSetMaxValue(infoBwParam, maxSampleRateBW);
			}			
		}

        /// <summary>
        /// Adjust the value of this info BW parameter to max sample rate BW
        /// </summary>
        /// <param name="infoBwParam"></param>
        /// <param name="activeIFDB"></param>
        static public void AdjustMaxValueToMaxSampleRateBW(IDoubleParameter infoBwParam, ActiveIFDatabase activeIFDB)
        {
            double maxSampleRateBW = GetMaxSampleRateBW(activeIFDB);
            if (infoBwParam.MaxValue != maxSampleRateBW)
            {
                FreqAdjUtilities.SafeSetMaxValue(infoBwParam, maxSampleRateBW);
            }
        }

        static public double GetMinInfoBW(IDataDictionary data)
        {
            // Defaults to 1 Hz when there is no active IF database, no current path, or the path
            // has no MinIFBw entry.
            double min = 1;

            // Check the min info bw path limits.
            ActiveIFDatabase activeIfDatabase = data["ActiveIFDB"] as ActiveIFDatabase;
            if (activeIfDatabase != null && activeIfDatabase.CurrentPath != null && activeIfDatabase.CurrentPath.Contains("MinIFBw"))
            {
                min = (double)activeIfDatabase.CurrentPath["MinIFBw"];
            }
            
            // Return the minimum information bandwidth.
            return min;
        }

        static public void AdjustMinValue(IDoubleParameter infoBwParam, IDataDictionary data)
        {
            double minIfBW = GetMinInfoBW(data);
            if (infoBwParam.MinValue != minIfBW)
            {
                FreqAdjUtilities.SafeSetMinValue(infoBwParam, minIfBW);
            }
        }

        static public double GetMaxSampleRateBW(Hashtable platformDatabase)
        {
            return GetMaxSampleRateBW(platformDatabase, IoUtils.InputPortValue);
        }

        /// <summary>
        /// Get the max sample rate BW of the current inputPort (BBIQ use its max sample rate)
        /// </summary>
        /// <param name="activeIFDB"></param>
        /// <returns></returns>
        static public double GetMaxSampleRateBW(ActiveIFDatabase activeIFDB)
        {
            return GetMaxSampleRateBW(activeIFDB, activeIFDB.PDB, IoUtils.InputPortValue);
        }

        static public double GetMaxSampleRateBW(Hashtable platformDatabase, SignalInput signalInput)
        {
            return GetMaxSampleRateBW(null, platformDatabase, signalInput);
        }

		static public double GetMaxSampleRateBW(ActiveIFDatabase activeIFDB, Hashtable platformDatabase, SignalInput signalInput)
		{
            switch (signalInput)
            {
                case SignalInput.Bbiq:
                    switch (IoUtils.BbiqSignalInputValue)
                    {
                        case BbiqSignalInput.FrontPanelBbiqComplex:
                            return (double)platformDatabase["BbiqMaxSampleRate"];
                        case BbiqSignalInput.DsaBbiqChannel1:
                        case BbiqSignalInput.DsaBbiqChannel2:
                        case BbiqSignalInput.DsaBbiqChannel3:
                            // DSA BBIQ channels are real-only, so their usable rate is half the
                            // complex front-panel sample rate; for example 100e6 becomes 50e6.
                            // Unlisted BBIQ inputs get the same halved value.
                            return ((double)platformDatabase["BbiqMaxSampleRate"]) / 2;
                        default:
                            return ((double)platformDatabase["BbiqMaxSampleRate"]) / 2;
                    }
                case SignalInput.SoundCard:              
                case SignalInput.SoundCardStereoR:
                    return (double)platformDatabase["AudioSamplingRate"];
                case SignalInput.Rf:                 
                case SignalInput.ExternalMixer:     
                case SignalInput.SideBandAnalysis:
                    // Unlike GetMaxInfoBW, only the database itself is null-checked here;
                    // CurrentPath is dereferenced directly and must be set whenever an active IF
                    // database is passed.
                    if (activeIFDB != null)
                    {
                        return (double)activeIFDB.CurrentPath["MaxSampleRate"];
                    }
                    else
                    {
                        // Without an IF database the max IF bandwidth stands in as the sample rate
                        // limit.
                        return (double)platformDatabase["MaxIFBW"];
                    }
                default:
                    return (double)platformDatabase["MaxIFBW"];
            }          
		}

        static public double GetAbsMaxSampleRate(IDataDictionary data)
        {
            double absMax = double.MinValue;
            Hashtable pdb = data.SafeGet<Hashtable>("PlatformDatabase");
            ActiveIFDatabase activeIFDB = data["ActiveIFDB"] as ActiveIFDatabase;
            
            // Iterate through all of the signal inputs available on this platform.
            foreach (SignalInput input in Enum.GetValues(typeof(SignalInput)))
            {
                double maxInfoBW = GetMaxSampleRateBW(null, pdb, input);
                if (maxInfoBW > absMax)
                {
                    absMax = maxInfoBW;
                }

                if (activeIFDB != null)
                {
                    // The IF database absolute max does not depend on the input, so it is
                    // rechecked on every pass with the same result; only the comparison against
                    // the platform values matters.
                    maxInfoBW = activeIFDB.AbsMaxSampleRate;
                    if (maxInfoBW > absMax)
                    {
                        absMax = maxInfoBW;
                    }
                }      
            }

            return absMax;
        }

        static public double GetMinSampleRate(IDataDictionary data)
        {
            // Defaults to 1 when no current path provides MinSampleRate.
            double min = 1; 
            ActiveIFDatabase activeIfDatabase = data["ActiveIFDB"] as ActiveIFDatabase;
            if (activeIfDatabase != null && activeIfDatabase.CurrentPath != null && activeIfDatabase.CurrentPath.Contains("MinSampleRate"))
            {
                min = (double)activeIfDatabase.CurrentPath["MinSampleRate"];
            }

            // Return the minimum sample rate.
            return min;
        }

		static public double[] ExtendSequenceForBBIQ(double[] existingSequence, Hashtable platformDatabase, ArrayList masterSequence)
		{
			return ExtendSequenceForBBIQ(existingSequence, platformDatabase, masterSequence, false);
		}

		/// <summary>
		/// Extend a frequency sequence to include the BBIQ bandwidth values (and 1/2 BBIQ bandwidth).
		/// </summary>
		/// <param name="existingSequence"></param>
		/// <param name="pdb"></param>
        /// <param name="includeMaxSampleRate">Max info BW and max sample may
        /// become equivalent in analog platforms such O'scar and Ares.</param>
		/// <returns></returns>
		static public double[] ExtendSequenceForBBIQ(double[] existingSequence, Hashtable pdb, ArrayList masterSequence, bool includeMaxSampleRate)
		{
            return ExtendSequenceForBBIQ(existingSequence, null, pdb, masterSequence, includeMaxSampleRate);
		}



        static public double[] ExtendSequenceForBBIQ(double[] existingSequence, ActiveIFDatabase activeIFDB, Hashtable pdb, ArrayList masterSequence, bool includeMaxSampleRate = false)
        {
            // Sorts the caller's array in place, which the BinarySearch and merge below rely on;
            // callers see their array reordered.
            Array.Sort(existingSequence);
            // The Hashtable acts as a set keyed by the value, so no bandwidth is added twice.
            Hashtable tmpTable = new Hashtable();
            double tmpVal = (double)pdb["MaxIFBW"];
            if (activeIFDB != null)
            {
                tmpVal = (double)activeIFDB.CurrentPath["MaxIFBw"];
            }
            double maxFreq = tmpVal;
            // maxFreq tracks the largest limit so far; the master-sequence steps are added only up
            // to it.
            tmpTable.Add(tmpVal, tmpVal);
            tmpVal = (double)pdb["BbiqComplexChanMaxBW"];
            if (maxFreq < tmpVal) maxFreq = tmpVal;
            if (!tmpTable.Contains(tmpVal)) tmpTable.Add(tmpVal, tmpVal);
            tmpVal = (double)pdb["BbiqRealOnlyChanMaxBW"];
            if (maxFreq < tmpVal) maxFreq = tmpVal;
            if (!tmpTable.Contains(tmpVal)) tmpTable.Add(tmpVal, tmpVal);

            // IBW is same as max sample rate in some platforms: O'scar, Ares, and Milan.
            // When that is true, it is better to show max sample rate and 1/2 max sample rate as the suggestions.
            if (includeMaxSampleRate)
            {
                tmpVal = (double)pdb["BbiqMaxSampleRate"];
                if (maxFreq < tmpVal) maxFreq = tmpVal;
                if (!tmpTable.Contains(tmpVal)) tmpTable.Add(tmpVal, tmpVal);
                // Half the BBIQ sample rate is offered as a suggestion, but it never raises
                // maxFreq because it is at most the full rate.
                tmpVal = tmpVal / 2;
                if (!tmpTable.Contains(tmpVal)) tmpTable.Add(tmpVal, tmpVal);
            }

            // Stepping starts one master-sequence step above the largest existing value, so an
            // empty existingSequence throws here.
            tmpVal = CommonPPDSequence.NextVal(existingSequence[existingSequence.Length - 1], 1, masterSequence, StepDirection.StepUp);

            // Extend the sequence.
            while (tmpVal < maxFreq)
            {
                if (!tmpTable.Contains(tmpVal)) tmpTable.Add(tmpVal, tmpVal);
                tmpVal = CommonPPDSequence.NextVal(tmpVal, 1, masterSequence, StepDirection.StepUp);
            }

            // Keys are copied first because a Hashtable cannot be changed while its key collection
            // is being enumerated.
            object[] keys = new object[tmpTable.Count];
            tmpTable.Keys.CopyTo(keys, 0);
            foreach (double d in keys)
            {
                // Drops candidates already present, so the merged result has no duplicates of
                // existing entries.
                if (Array.BinarySearch(existingSequence, d) > -1)
                {
                    tmpTable.Remove(d);
                }
            }

            double[] addedSeq = new double[tmpTable.Count];
            tmpTable.Keys.CopyTo(addedSeq, 0);
            Array.Sort(addedSeq);

            double[] newList = new double[existingSequence.Length + addedSeq.Length];

            int i = 0;
            int j = 0;

            // Two-pointer merge of two ascending arrays; the output stays ascending, for example
            // [1,4] plus [2,8] gives [1,2,4,8].
            foreach (double d in addedSeq)
            {
                while (i < existingSequence.Length && existingSequence[i] < d)
                {
                    newList[j++] = existingSequence[i++];
                }

                newList[j++] = d;
            }

            while (i < existingSequence.Length)
            {
                newList[j++] = existingSequence[i++];
            }

            return newList;           
        }

        /// <summary>
		/// Sets the quantizeres and steppers for the specified info bw parameter
		/// </summary>
		/// <param name="infoBw"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		static public void SetRpgStepQuantizer(IFrequencyParameter infoBw, IDataDictionary data)
		{
			Hashtable _PlatformDB = data.SafeGet<Hashtable>("PlatformDatabase");
            
            SetRpgStepQuantizer(infoBw, _PlatformDB);
		}

        /// <summary>
        /// Sets the quantizeres and steppers for the specified info bw parameter
        /// </summary>
        /// <param name="infoBw"></param>
        /// <param name="platformDB"></param>
        /// <returns></returns>
        static public void SetRpgStepQuantizer(IFrequencyParameter infoBw, Hashtable platformDB)
        {
		      
			// With arbitrary sample rates any value is accepted, so the quantizer is removed and
			// only PPD stepping is used; otherwise entries snap to the explicit list.
			if (IFPathStateHelpers.IsArbitrarySampleRateAvailable)
			{
				(infoBw as INumericParameter).StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
				(infoBw as INumericParameter).RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
				(infoBw as INumericParameter).EntryQuantizer = null;
			}
			else
			{
				// The ten-percent RBW set is extended with BBIQ limits and six-per-decade steps up
				// to the largest bandwidth; the same provider steps, turns and quantizes the
				// value.
				double[] seq = ExtendSequenceForBBIQ((double[])platformDB["RbwSetTenPercent"], platformDB, CommonPPDSequence.sixPPD);
				ExplicitSequenceProvider seqProvider = new ExplicitSequenceProvider(new ExplicitSequence(seq));
				(infoBw as INumericParameter).StepProvider = seqProvider;
				(infoBw as INumericParameter).RpgProvider = seqProvider;
				(infoBw as INumericParameter).EntryQuantizer = seqProvider;
			}            
        }

	    static public void AdjustIfDithering(IFrequencyParameter rbw, RbwShape rbwShape, IBooleanParameter ifDithering,double startFreq)
	    {
            if (ifDithering == null || rbw == null)
            {
                return;
            }
            double thresholdFreq = 0;
            bool tempIfDither = false;
            // Start frequency picks a threshold band: up to 70 MHz gives 20 MHz, up to 230 MHz
            // gives 40 MHz, up to 400 MHz gives 80 MHz, higher gives 160 MHz.
            if (startFreq <= 70 * 1000000)
            {
                thresholdFreq = 20 * 1000000;
            }
            else if (startFreq <= 230 * 1000000)
            {
                thresholdFreq = 40 * 1000000;
            }
            else if (startFreq <= 400 * 1000000)
            {
                thresholdFreq = 80 * 1000000;
            }
            else
            {
                thresholdFreq = 160 * 1000000;
            }
            // The RBW limit for dithering rises with the threshold band; for example Flattop2 at a
            // 100 MHz start (40 MHz band) allows dithering up to 5.6 MHz RBW.
            if (rbwShape == RbwShape.Flattop2)
            {
                if(thresholdFreq < 40 * 1000000)
                {
                    if(rbw.Value <= 1.8 * 1000000)
                    {
                        tempIfDither = true;
                    }
                }
                else if(thresholdFreq < 80 * 1000000)
                {
                    if(rbw.Value <= 5.6 * 1000000)
                    {
                        tempIfDither = true;
                    }
                }
                else 
                {
                    if(rbw.Value <= 13 * 1000000)
                    {
                        tempIfDither = true;
                    }
                }
            }
            else if(rbwShape == RbwShape.Flattop)
            {
                 if(thresholdFreq < 40 * 1000000)
                 {
                     if(rbw.Value <= 1 * 1000000)
                     {
                         tempIfDither = true;
                     }
                 }
                 else if(thresholdFreq < 80 * 1000000)
                 {
                     if(rbw.Value <= 3 * 1000000)
                     {
                         tempIfDither = true;
                     }
                 }
                 else 
                 {
                     if(rbw.Value <= 8 * 1000000)
                     {
                         tempIfDither = true;
                     }
                 }
            }

            // Any RBW shape other than Flattop and Flattop2 leaves the flag false, so dithering is
            // forced off.
            if (tempIfDither)
            {
                // Enabling does not change the current value; only the off path forces the value
                // to false.
                ifDithering.Enabled = true;
            }
            else
            {
                // The value is cleared before disabling so the parameter does not keep dithering
                // on while it is locked.
                ifDithering.Value = false;
                ifDithering.Enabled = false;
                ifDithering.DisabledErrorMessage = Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.AUTO_COUPLED_IF_DITHERING_NOT_AVAILABLE_416);
            }
	    }

	}
}
