/*
 * Copies Occupied BW settings from the data dictionary into MAC variables. SetupKeyPairTable adds
 * this measurement's name pairs after the base table entries. Execute runs the base step, then
 * three converters that each read one enum parameter by its display name and translate it into a
 * MAC value. Each converter writes only when the parameter is an IEnumParameter and the MAC
 * variable exists. Any enum value without a case leaves the MAC variable unchanged.
 */
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Types;
using Keysight.SA.Data;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.OccupiedBW
{
    using TraceType = BriroDor.Types.TraceType;
    /// <summary>operation object for Occupied BW measurement
    /// </summary>
    internal class ObwAssignOperation : AssignOperationBase
    {
        #region Overrides of AssignOperationBase

        public override void SetupKeyPairTable(SetupAssistant setupAssistant)
        {
          base.SetupKeyPairTable(setupAssistant);
          // Adds every row of the shared pair table below, after whatever entries the base call
          // registered.
          setupAssistant.AddTableEntries(ObwKeyStringPair);
        }
        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);

            //DataDictionary to MAC adaption if needed

            AssignResolutionBwType(setupAssistant);
            // The three assignments touch different MAC variables (ResolutionBWType,
            // SweepTimeAutoRule, AvgType), so their relative order has no effect.
            AssignSweepTimeRule(setupAssistant);
            AssignTraceType(setupAssistant);
        }

        #endregion

        #region Private Method (Assign data from datadictinary to MAC)

        private static void AssignResolutionBwType(SetupAssistant setupAssistant)
        {
            IEnumParameter bwType = setupAssistant.DataDictionary.SafeGet("Resolution Bandwidth Shape") as IEnumParameter;
            // The as-cast yields null for a non-enum result, and the method then leaves the MAC
            // untouched.
            if (bwType == null) return;

            // Guarded so a MAC that does not define this variable is skipped rather than indexed.
            if (setupAssistant.MacVariables.Contains("ResolutionBWType"))
            {
              // This MAC variable takes the shape name as a string, while the other two converters
              // store enum values; shapes other than Gaussian and Flattop write nothing.
              switch ((FilterType)bwType.Value)
              {
                  case FilterType.Gaussian:
                      setupAssistant.MacVariables["ResolutionBWType"].Value = "Gaussian";
                      break;
                  case FilterType.Flattop:
                      setupAssistant.MacVariables["ResolutionBWType"].Value = "Flattop";
                      break;
              }
            }
        }

        private static void AssignSweepTimeRule(SetupAssistant setupAssistant)
        {
            IEnumParameter sweepTimeRule = setupAssistant.DataDictionary.SafeGet("Auto Sweep Time Rules") as IEnumParameter;
            if (sweepTimeRule == null) return;

            if (setupAssistant.MacVariables.Contains("SweepTimeAutoRule"))
            {
                // Only Normal and Accuracy are mapped onto the physics enum; any other rule keeps
                // the current MAC value.
                switch ((SweepTimeRule)sweepTimeRule.Value)
                {
                    case SweepTimeRule.Normal:
                        setupAssistant.MacVariables["SweepTimeAutoRule"].Value = PhysicsEnums.SweepTimeAutoRule.Normal;
                        break;
                    case SweepTimeRule.Accuracy:
                        setupAssistant.MacVariables["SweepTimeAutoRule"].Value = PhysicsEnums.SweepTimeAutoRule.Accuracy;
                        break;
                }
            }
        }

        private static void AssignTraceType(SetupAssistant setupAssistant)
        {
            IEnumParameter traceType = setupAssistant.DataDictionary.SafeGet("Trace Type") as IEnumParameter;
            if (traceType == null) return;

            if (setupAssistant.MacVariables.Contains("AvgType"))
            {
                // Trace type picks the averaging mode, e.g. Average gives VideoAvg, Max gives
                // MaxHold, and unlisted types keep the previous AvgType.
                switch ((TraceType)traceType.Value)
                {
                    case TraceType.Average:
                        setupAssistant.MacVariables["AvgType"].Value = OccupiedBWCalcEngine.AverageTypeSelection.VideoAvg;
                        break;
                    case TraceType.WindowInstClear:
                        setupAssistant.MacVariables["AvgType"].Value = OccupiedBWCalcEngine.AverageTypeSelection.NoAvg;
                        break;
                    case TraceType.Max:
                        setupAssistant.MacVariables["AvgType"].Value = OccupiedBWCalcEngine.AverageTypeSelection.MaxHold;
                        break;
                    case TraceType.RmsAverage:
                        setupAssistant.MacVariables["AvgType"].Value = OccupiedBWCalcEngine.AverageTypeSelection.RmsAvg;
                        break;
                }
            }
        }

        #endregion

        #region Field

        /// <summary>
        /// Static table of two-column name pairs, one pair per row, shared by all instances and
        /// handed whole to AddTableEntries.
        /// </summary>
        private static string[,] ObwKeyStringPair = new[,]{
            {"Span", "Span"},
            {"ResolutionBW", "Resolution Band Width"},
            {"VideoBW", "Video Bandwidth"},
            {"IfGainAuto" , "IFGainAuto"},
            {"IfHighGain" , "IFGain"},
            {"ObwPercentagePwr" , "OBW Percent Pwr"},
            {"Xdb" , "x DB"},
            
            {"Average State", "Average State"},
            {"Average Counter", "Average Counter"}
          };

        #endregion
    }
}
