/*
 * Extends the base assign step with two more assignments. After the base Execute, it sets the
 * preamp mode through AssignOperationUtility. Then, when a MAC variable named
 * "AmplitudeAdjustment" exists, it writes the selected external gain minus the reference level
 * offset into that variable. GetExtGainValue reads the ExternalGainValueSelection enum and returns
 * one of three dB parameters. It falls back to 0 when the selection or the chosen parameter is
 * missing or has another type.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    internal class DanAssignOperation : AssignOperationBase
    {
        public override void Execute(SetupAssistant setupAssistant)
        {
            // The base Execute runs before the two assignments below, so their values are the last
            // ones this method writes.
            base.Execute(setupAssistant);
            //Modify the value of variable:PreampMode with the condition
            //which depended on the value which the user set on the UI.
          
            AssignOperationUtility.AssignPreAmpMode(setupAssistant);

            AssignAmplitudeAdjustment(setupAssistant);
        }

        private static void AssignAmplitudeAdjustment(SetupAssistant setupAssistant)
        {
            // When the MAC variable is absent, this step does nothing and no indexer lookup on
            // MacVariables is made.
            if (setupAssistant.MacVariables.Contains("AmplitudeAdjustment"))
            {
                double lExtGain = GetExtGainValue(setupAssistant.DataDictionary);
                var rlOffsetParam =
                    setupAssistant.DataDictionary["ReferenceLevelOffsetUI"] as IRelativeAmplitudeParameter;

                if (rlOffsetParam != null)
                {
                    // For example, BTS selected, ExtGainBtsDb = 20 and ReferenceLevelOffsetUI = 5
                    // gives an AmplitudeAdjustment of 15. If the offset parameter is missing, the
                    // full 20 is written.
                    lExtGain -= rlOffsetParam.Value;
                }

                setupAssistant.MacVariables["AmplitudeAdjustment"].Value = lExtGain;
            }
        }

        /// <summary>
        /// Each of the three cases returns its own parameter's Value, or 0 if that parameter is
        /// missing. Any other ExtGain value falls through the switch to the final return of 0.
        /// </summary>
        public static double GetExtGainValue(IDataDictionary dict)
        {
            IEnumParameter lExtGainSel =
                dict["ExternalGainValueSelection"] as IEnumParameter;

            if (lExtGainSel != null)
            {
                var lSel = (ExtGain)lExtGainSel.Value;

                switch (lSel)
                {
                    case ExtGain.Bts:
                        {
                            IRelativeAmplitudeParameter param = dict["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
                            return param == null ? 0 : param.Value;
                        }
                    case ExtGain.Ms:
                        {
                            IRelativeAmplitudeParameter param = dict["ExtGainMsDb"] as IRelativeAmplitudeParameter;
                            return param == null ? 0 : param.Value;
                        }
                    case ExtGain.Preamp:
                        {
                            IRelativeAmplitudeParameter param = dict["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
                            return param == null ? 0 : param.Value;
                        }
                }
            }

            return 0;
        }
    }
}
