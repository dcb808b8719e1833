/*
 * Copies spurious emission settings from the data dictionary into MAC variables. SetupKeyPairTable
 * adds three direct key-to-parameter pairs after the base table entries. Execute runs the base
 * assignment and then maps average mode, report mode, preamp mode and the external-gain amplitude
 * adjustment. The average and limit-test mappings write only when their source parameter is found
 * and the MAC holds the target variable, while the amplitude adjustment needs only the MAC
 * variable. GetExtGainValue is public and static, so the gain lookup works on any dictionary.
 */
using System;
using BriroDor.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using SdfData = Keysight.SA.Data;

using BriroDor.MAC;
using static BriroDor.MAC.SpuriousEmission;


namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// SpuriousEmissionAssignOperation sets values to MAC
    /// </summary>
    internal class SpuriousEmissionAssignOperation : AssignOperationBase
    {
        #region Variables

        /// <summary>
        /// Key/StringNames pair
        /// </summary>
        private static string[,] SpuriousEmissionKeyStringPair = { { "PreSelectorOffset", "Preselector Adjust" },
                                                                    { "AverageState", "Average State" },
                                                                    { "AverageNumber", "Average Number" }
                                                                  };
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Initializes Key and String Name pair.
        /// </summary>
        /// <param name="setupAssistant">Provides service to modify MAC</param>
        public override void SetupKeyPairTable(SetupAssistant setupAssistant)
        {
            base.SetupKeyPairTable(setupAssistant);

            setupAssistant.AddTableEntries(SpuriousEmissionKeyStringPair);
        }

        /// <summary>
        /// Assign meas parameter to MAC for execution
        /// </summary>
        /// <param name="setupAssistant">Provides service to modify MAC</param>
        public override void Execute(SetupAssistant setupAssistant)
        {
            // The base assignment runs first, so the mappings below overwrite any value it set for
            // the same MAC variables.
            base.Execute(setupAssistant);
            AssignAverageMode(setupAssistant);
            AssignLimitTest(setupAssistant);
            AssignOperationUtility.AssignPreAmpMode(setupAssistant);
            AssignAmplitudeAdjustment(setupAssistant);
        }

        /// <summary>
        /// Assigns the average mode parameter to MAC.
        /// </summary>
        /// <param name="setupAssistant">The setup assistant.</param>
        private static void AssignAverageMode(SetupAssistant setupAssistant)
        {
            // The as-cast yields null when the result is not an IExpRepeatParameter, and the
            // method then leaves the MAC untouched.
            SdfData.IExpRepeatParameter paraAverageMode = setupAssistant.DataDictionary.SafeGet("Average Mode") as SdfData.IExpRepeatParameter;

            if (paraAverageMode == null) return;

            if (setupAssistant.MacVariables.Contains("AverageMode"))
            {
                // Only Expanding and Repeat are mapped; any other value keeps the MAC variable's
                // previous value.
                switch (paraAverageMode.Value)
                {
                    case SdfData.ExpRepeatParameter.ExpRepeat.Expanding:
                        setupAssistant.MacVariables["AverageMode"].Value = AverageModeSelection.Expanding;
                        break;
                    case SdfData.ExpRepeatParameter.ExpRepeat.Repeat:
                        setupAssistant.MacVariables["AverageMode"].Value = AverageModeSelection.Repeat;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Assigns the limit test Variable to MAC.
        /// </summary>
        /// <param name="setupAssistant">The setup assistant.</param>
        private static void AssignLimitTest(SetupAssistant setupAssistant)
        {
            SdfData.IEnumParameter report = setupAssistant.DataDictionary.SafeGet(
                SpuriousEmissionNameStrings.ReportModeSelection) as SdfData.IEnumParameter;

            if (report == null) return;

            if (setupAssistant.MacVariables.Contains("LimitTest"))
            {
                // All and MinimumMargin turn the limit test off and LimitTest turns it on; other
                // report modes leave the variable unchanged.
                switch ((ReportMode)report.Value)
                {
                    case ReportMode.All:
                    case ReportMode.MinimumMargin:
                        setupAssistant.MacVariables["LimitTest"].Value = false;
                        break;
                    case ReportMode.LimitTest:
                        setupAssistant.MacVariables["LimitTest"].Value = true;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Assigns the Amplitude Adjustment Variable to MAC.
        /// </summary>
        /// <param name="setupAssistant"></param>
        private static void AssignAmplitudeAdjustment(SetupAssistant setupAssistant)
        {
            // The variable is written only when present; otherwise no gain lookup is made.
            if(setupAssistant.MacVariables.Contains("AmplitudeAdjustment"))
            {
                // get the ext gain value for the ampadj mac variable
                double gain = GetExtGainValue(setupAssistant.DataDictionary);

                // subtract out the trace level value to avoid doupe counting it
                var rLOffsetUi = setupAssistant.DataDictionary["ReferenceLevelOffsetUI"] as SdfData.IRelativeAmplitudeParameter;
                if (rLOffsetUi != null)
                {
                    // For example, an external gain of 10 with a reference level offset of 3 gives
                    // 7. If the offset entry is not a relative amplitude parameter, the raw gain
                    // is used.
                    gain = gain - rLOffsetUi.Value;
                }

                setupAssistant.MacVariables["AmplitudeAdjustment"].Value = gain;
            }
        }

        /// <summary>
        /// return the current ext gain value of teh current ext gain parameters
        /// </summary>
        /// <param name="dict"></param>
        /// <returns></returns>
        public static double GetExtGainValue(IDataDictionary dict)
        {
            // Returns the value of the parameter chosen by the selection; for example, selection
            // MsDb reads ExtGainMsDb. A non-enum selection, an unlisted selection value, or a
            // chosen entry that is not a relative amplitude parameter all fall through to 0.0.
            var gainSel = dict["ExternalGainValueSelection"] as SdfData.IEnumParameter;
            if (gainSel != null)
            {
                var gainSelType = (BriroDor.Types.ExtGain)gainSel.Value;
                switch (gainSelType)
                {
                    case BriroDor.Types.ExtGain.BtsDb:
                        var gainBtsDb = dict["ExtGainBtsDb"] as SdfData.IRelativeAmplitudeParameter;
                        if (gainBtsDb != null)
                            return gainBtsDb.Value;
                        break;

                    case BriroDor.Types.ExtGain.MsDb:
                        var gainMsDb = dict["ExtGainMsDb"] as SdfData.IRelativeAmplitudeParameter;
                        if (gainMsDb != null)
                            return gainMsDb.Value;
                        break;

                    case BriroDor.Types.ExtGain.PreampDb:
                        var gainPreampDb = dict["ExtGainPreampDb"] as SdfData.IRelativeAmplitudeParameter;
                        if (gainPreampDb != null)
                            return gainPreampDb.Value;
                        break;
                }
            }
            return 0.0;
        }
        #endregion
    }
}
