/*
 * Prepares the IF monitor spectrum setup by running the base assignment, then the shared pre-amp
 * mode assignment, and then writing an amplitude adjustment into a setup variable. The adjustment
 * is the selected external gain in dB minus the reference level offset, both read from the setup's
 * data dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.IFMonitorSpectrum
	{
	internal class MonitorSpecAssignOperation : AssignOperationBase
		{
		public override void Execute (SetupAssistant setupAssistant)
			{
			base.Execute (setupAssistant);
            AssignOperationUtility.AssignPreAmpMode(setupAssistant);
            AssignAmplitudeAdjustment(setupAssistant);
			}

        /// <summary>
        /// Only writes the variable when it already exists in MacVariables, so it never adds a new
        /// entry. For example, with a 10 dB external gain and a 3 dB reference level offset, the
        /// value written is 7.
        /// </summary>
        private static void AssignAmplitudeAdjustment(SetupAssistant setupAssistant)
			{
             // The cast to the non-generic IDictionary is how the key test is made here, before
             // indexing into MacVariables.
             if (((System.Collections.IDictionary)setupAssistant.MacVariables).Contains("AmplitudeAdjustment"))
                {
                double ptr1 = GetExtGainValue(setupAssistant.DataDictionary);
                IRelativeAmplitudeParameter refLevelParam = setupAssistant.DataDictionary["ReferenceLevelOffsetUI"] as IRelativeAmplitudeParameter;
                if (refLevelParam != null)
                    ptr1 -= refLevelParam.Value;
               
                setupAssistant.MacVariables["AmplitudeAdjustment"].Value = ptr1;
                }
			}

        /// <summary>
        /// Reads the gain selection first and then returns the one dB parameter it names (BTS, MS
        /// or Preamp).
        /// </summary>
        public static double GetExtGainValue(BriroDor.InstInterfaces.IDataDictionary dict)
        {
            // First, get the mode.
            IEnumParameter selParam = dict["ExternalGainValueSelection"] as IEnumParameter;
            if (selParam != null)
            {
                switch ((ExtGain)selParam.Value)
                {
                    case ExtGain.BTS:
                        IRelativeAmplitudeParameter extGainParamBts = dict["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
                        if (extGainParamBts != null)
                            return extGainParamBts.Value;
                        return 0;
                    case ExtGain.MS:
                        IRelativeAmplitudeParameter extGainParamMs = dict["ExtGainMsDb"] as IRelativeAmplitudeParameter;
                        if (extGainParamMs != null)
                            return extGainParamMs.Value;
                        return 0;
                    case ExtGain.Preamp:
                        IRelativeAmplitudeParameter extGainParamPreamp = dict["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
                        if (extGainParamPreamp != null)
                            return extGainParamPreamp.Value;
                        return 0;
                    default:
                        break;
                }
            }
            // A missing selection parameter, a missing gain parameter or any other selection value
            // all give 0 dB.
            return 0;
        }
		}

	}
