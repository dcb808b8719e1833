/*
 * Copies channel power settings from the data dictionary into the MAC variables used by the
 * measurement. SetupKeyPairTable adds the static key table to the SetupAssistant after the base
 * entries. Execute runs the base assignment first, then maps two enum settings by hand: the
 * resolution bandwidth filter shape and the sweep time auto rule. Each helper returns without
 * change when its source parameter or target variable is missing.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Measurements; 
using BriroDor.Utils;
using BriroDor.Measurements.ChannelPower;
using Common.DR;

namespace BriroDor.Measurements.ChannelPower
{
    public class ChpAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// Each row pairs a channel power key with a parameter name. The RRC filter state row uses
        /// literal strings instead of constants.
        /// </summary>
        private static string[,] ChpKeyStringPair = 
        {
            {Constants.ChpResolutionBw, FrequencyParameterNameStrings.ResBW},
            {Constants.ChpVideoBw, FrequencyParameterNameStrings.VideoBW},
            {Constants.ChpIfGainAuto, MicrowaveParameterNameStrings.IFGainAuto},
            {Constants.ChpIfHighGain, MicrowaveParameterNameStrings.IFGain},
            {"RRCFilterOnOff", "RRC Filter State"},
            {Constants.ChpRrcFilterBw, FrequencyParameterNameStrings.RrcFilterBw},
            {Constants.ChpRrcFilterAlpha, DoubleParameterNameStrings.RrcFilterAlpha},
        };

        public ChpAssignOperation(){}

        public override void SetupKeyPairTable(SetupAssistant setupAssistant)
        {
            base.SetupKeyPairTable(setupAssistant);

            setupAssistant.AddTableEntries(ChpKeyStringPair);
        }

        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);

            // These run after the base assignment, so their values are the last written for these
            // two variables.
            AssignResolutionBwType(setupAssistant);
            AssignSweepTimeRule(setupAssistant);
            
        }

        private static void AssignResolutionBwType(SetupAssistant setupAssistant)
        {
            // SafeGet returns null when the entry is missing. The "as" cast also gives null when
            // the entry is not an enum parameter.
            var resolutionBwType = setupAssistant.DataDictionary.SafeGet("Resolution Bandwidth Shape") as IEnumParameter;
            if (resolutionBwType == null) return;

            if (setupAssistant.MacVariables.Contains(Constants.ChpResolutionBwType))
            {
                switch ((FilterType)resolutionBwType.Value)
                {
                    case FilterType.Gaussian:
                        setupAssistant.MacVariables[Constants.ChpResolutionBwType].Value = Constants.Gaussian;
                        break;
                    case FilterType.Flattop:
                        setupAssistant.MacVariables[Constants.ChpResolutionBwType].Value = Constants.Flattop;
                        break;
                    // Filter shapes other than Gaussian and Flattop leave the MAC variable at its
                    // current value.
                    default:
                        return;
                }
            }
        }


        private static void AssignSweepTimeRule(SetupAssistant setupAssistant)
        {
            var sweepTimeAutoRuleEnumParam = setupAssistant.DataDictionary.SafeGet(EnumParameterNameStrings.SweepTimeAutoRules) as IEnumParameter;
            if (sweepTimeAutoRuleEnumParam == null) return;

            if (setupAssistant.MacVariables.Contains(Constants.ChpSweepTimeAutoRule))
            {
                // The instrument's SweepTimeRule is translated into the MAC's own
                // SweepTimeAutoRule enum. Rules other than Normal and Accuracy leave the variable
                // unchanged.
                switch ((SweepTimeRule)sweepTimeAutoRuleEnumParam.Value)
                {
                    case SweepTimeRule.Normal:
                        setupAssistant.MacVariables[Constants.ChpSweepTimeAutoRule].Value = BriroDor.MAC.PhysicsEnums.SweepTimeAutoRule.Normal;
                        break;
                    case SweepTimeRule.Accuracy:
                        setupAssistant.MacVariables[Constants.ChpSweepTimeAutoRule].Value = BriroDor.MAC.PhysicsEnums.SweepTimeAutoRule.Accuracy;
                        break;
                    default:
                        return;
                }
            }
        }
    }
}
