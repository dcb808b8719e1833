using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements;
using AclrEnum = BriroDor.MAC.AclrEnum;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Fills the sweep engine's variables from the ACP measurement settings; each assignment step
    /// skips quietly when its source parameter or target variable is absent.
    /// </summary>
    internal class AcprAssignOperation : AssignOperationBase
    {
        #region AssignKeyPair

        /// <summary>
        /// Each row pairs a name with a second name and is handed to the key table as is. Two rows
        /// map onto the same second name: "AcpResolutionBandwidthHW" (rows 1 and 3) and "Video
        /// Bandwidth" (rows 2 and 4).
        /// </summary>
        private static string[,] AcprKeyStringPair = new string[,]
        {
            { "Span", "MeasSpan" },  // 0
            {"ResolutionBW", "AcpResolutionBandwidthHW"},  // 1
            {"VideoBW", "Video Bandwidth"},  // 2
            {"ResolutionBw_IbwSpeed", "AcpResolutionBandwidthHW"},  // 3
            {"VideoBw_IbwSpeed", "Video Bandwidth"},  // 4
            { "Average State", "Average State"},  // 5
        };
        #endregion

        /// <summary>
        /// This override passes in AcprKeyStringPair to setup the assign variables key table
        /// </summary>
        /// <param name="setupAssistant">The SetupAssistant helper class which encapsulates the execution context and current state</param>
        public override void SetupKeyPairTable(SetupAssistant setupAssistant)
        {
            // The base entries are added first so this table is appended after them.
            base.SetupKeyPairTable(setupAssistant);

            setupAssistant.AddTableEntries(AcprKeyStringPair);
        }
        /// <summary>
        /// This override calls get functions from helper class to set the values into setup assistant for following steps.
        /// </summary>
        /// <param name="setupAssistant">The SetupAssistant helper class which encapsulates the execution context and current state</param>
        public override void Execute(SetupAssistant setupAssistant)
        {
            // Base assignment runs first, and the three specific assignments then write over any
            // of the same variables it set.
            base.Execute(setupAssistant);
            AssignRbwShape(setupAssistant);
            AssignRbwType(setupAssistant);
            AssignSweepTimeAutoRule(setupAssistant);
        }

        /// <summary>
        /// Assign SetupAssistant variable : ResolutionBWType.
        /// Get parameter: "Resolution Bandwidth Shape".
        /// Convert RdbwFilterType to the filter shape name. 
        /// </summary>
        /// <param name="setupAssistant">The SetupAssistant helper class which encapsulates the execution context and current state</param>
        private static void AssignRbwShape(SetupAssistant setupAssistant)
        {

            // SafeGet with "as" gives null when the parameter is missing or is not an enum, and
            // the method then returns without touching the variable.
            IEnumParameter rdbwFilterType = setupAssistant.DataDictionary.SafeGet("Resolution Bandwidth Shape") as IEnumParameter;
            if (rdbwFilterType == null) return;

            // Writing is guarded by the key check so that no variable is created on an engine that
            // does not declare "ResolutionBWType".
            if (((System.Collections.IDictionary)setupAssistant.MacVariables).Contains("ResolutionBWType"))
            {
                FilterType rdbwFilterTypeLocal = (FilterType)(rdbwFilterType.Value);
                switch (rdbwFilterTypeLocal)
                {
                    case FilterType.Gaussian:
                        setupAssistant.MacVariables["ResolutionBWType"].Value = "Gaussian";
                        break;
                    case FilterType.Flattop:
                        setupAssistant.MacVariables["ResolutionBWType"].Value = "Flattop";
                        break;
						
                    // Any shape other than Gaussian or Flattop is written as "Gaussian".
                    default:
                        setupAssistant.MacVariables["ResolutionBWType"].Value = "Gaussian";
                        break;
				}
            }
        }

        /// <summary>
        /// Assign SetupAssistant variable : ResolutionBwType.
        /// Get parameter: "Resolution Bandwidth Shape".
        /// Convert RdbwFilterType to AclrEnum.FilterType. 
        /// </summary>
        /// <param name="setupAssistant">The SetupAssistant helper class which encapsulates the execution context and current state</param>
        private static void AssignRbwType(SetupAssistant setupAssistant)
        {

            var rdbwFilterType = setupAssistant.DataDictionary.SafeGet("Resolution Bandwidth Shape") as IEnumParameter;
            if (rdbwFilterType == null) return;

            // "ResolutionBwType" differs from "ResolutionBWType" only in case; this one receives
            // the enum value, the other receives the text.
            if (((System.Collections.IDictionary)setupAssistant.MacVariables).Contains("ResolutionBwType"))
            {
                FilterType rdbwFilterTypeLocal = (FilterType)(rdbwFilterType.Value);
                switch (rdbwFilterTypeLocal)
                {
                    case FilterType.Gaussian:
                        setupAssistant.MacVariables["ResolutionBwType"].Value = AclrEnum.FilterType.Gaussian;
                        break;
                    case FilterType.Flattop:
                        setupAssistant.MacVariables["ResolutionBwType"].Value = AclrEnum.FilterType.Flattop;
                        break;
						
                    // Any shape other than Gaussian or Flattop falls back to Gaussian here as
                    // well, so both variables always agree.
                    default:
                        setupAssistant.MacVariables["ResolutionBwType"].Value = AclrEnum.FilterType.Gaussian;
                        break;
                }
            }
        }

        /// <summary>
        /// Assign SetupAssistant variable : SweepTimeAutoRule.
        /// Get parameter: "AcpAutoSweepTimeRules".
        /// Convert AcpAutoSweepTimeRulesSelection to PhysicsEnums.SweepTimeAutoRule. 
        /// </summary>
        /// <param name="setupAssistant">The SetupAssistant helper class which encapsulates the execution context and current state</param>
        private static void AssignSweepTimeAutoRule(SetupAssistant setupAssistant)
        {

            var rules = setupAssistant.DataDictionary.SafeGet("AcpAutoSweepTimeRules") as IEnumParameter;
            if (rules == null) return;

            if (((System.Collections.IDictionary)setupAssistant.MacVariables).Contains("SweepTimeAutoRule"))
            {
                // The raw enum value is cast straight to AutoSweepTimeRulesSelection, so the two
                // enums must keep matching numeric values.
                AutoSweepTimeRulesSelection valLocal = (AutoSweepTimeRulesSelection)(rules.Value);
                switch (valLocal)
                {
                    case AutoSweepTimeRulesSelection.Norm:
                        setupAssistant.MacVariables["SweepTimeAutoRule"].Value = PhysicsEnums.SweepTimeAutoRule.Normal;
                        break;
                    case AutoSweepTimeRulesSelection.Accy:
                        setupAssistant.MacVariables["SweepTimeAutoRule"].Value = PhysicsEnums.SweepTimeAutoRule.Accuracy;
                        break;

                    // Any rule other than Norm or Accy is treated as Normal.
                    default:
                        setupAssistant.MacVariables["SweepTimeAutoRule"].Value = PhysicsEnums.SweepTimeAutoRule.Normal;
                        break;
                }
            }
        }
    }
}
