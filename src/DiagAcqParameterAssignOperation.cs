/*
 * Copies three data-source settings from a diagnostic acquisition parameter group, held since
 * construction, into MAC variables when Execute runs. Each setting is written only when the MAC
 * variable table holds its key, so engines lacking some of these variables simply skip them.
 */
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Parameter Setup for DiagAcq param group
    /// </summary>
    public class DiagAcqParameterAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="diagDataAcqParamGroup"></param>
        public DiagAcqParameterAssignOperation(ParamGroupDiagAcq diagDataAcqParamGroup)
        {
            // The group's properties are read in Execute, so the values written reflect the group
            // at that time.
            _diagDataAcqParamGroup = diagDataAcqParamGroup;
        }

        /// <summary>
        /// On setup
        /// </summary>
        /// <param name="setupAssistant"></param>
        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);
            // The three assignments are independent; each writes a different MAC variable.
            AssignDataSourceLocationType(setupAssistant, _diagDataAcqParamGroup);
            AssignDataSourceLocation(setupAssistant, _diagDataAcqParamGroup);
            AssignDataSourceSimulationType(setupAssistant, _diagDataAcqParamGroup);
        }

        private static void AssignDataSourceLocationType(SetupAssistant setupAssistant,
                                                         ParamGroupDiagAcq diagDataAcqParamGroup)
        {
            // Location type is taken from the group's physics form of the setting.
            if (((System.Collections.IDictionary)setupAssistant.MacVariables).Contains("DataSourceLocationType"))
                setupAssistant.MacVariables["DataSourceLocationType"].Value =
                    diagDataAcqParamGroup.PhysicsSourceLocationType;
        }

        private static void AssignDataSourceLocation(SetupAssistant setupAssistant,
                                                     ParamGroupDiagAcq diagDataAcqParamGroup)
        {
            if (((System.Collections.IDictionary)setupAssistant.MacVariables).Contains("DataSourceLocation"))
                setupAssistant.MacVariables["DataSourceLocation"].Value =
                    diagDataAcqParamGroup.PhysicsSourceLocation;
        }

        private static void AssignDataSourceSimulationType(SetupAssistant setupAssistant,
                                                           ParamGroupDiagAcq diagDataAcqParamGroup)
        {
            // The simulation type is copied directly from the group without conversion.
            if (((System.Collections.IDictionary)setupAssistant.MacVariables).Contains("DataSourceSimulationType"))
                setupAssistant.MacVariables["DataSourceSimulationType"].Value = diagDataAcqParamGroup.SimulationType;
        }

        /// <summary>
        /// field
        /// </summary>
        private ParamGroupDiagAcq _diagDataAcqParamGroup;
    }
}
