/*
 * Writes the preselector-use and low-band-switch-bypass MAC variables from values
 * MicrowavePathStateUtility derives from the data dictionary.
 */
using Keysight.SA.Data;
using BriroDor.MAC;
using BriroDor.Measurements;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Parameter setup for PathControl
    /// </summary>
    public class PathControlParameterAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// OnExecute
        /// </summary>
        /// <param name="setupAssistant"></param>
        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);
            // Both variables are indexed directly, without the presence checks used elsewhere.
            setupAssistant.MacVariables["UsePreSelector"].Value = MicrowavePathStateUtility.SetupUsePreselector(setupAssistant.DataDictionary);
            setupAssistant.MacVariables["LowBandSwitchBypass"].Value = MicrowavePathStateUtility.SetupLowBandSwitchBypass(setupAssistant.DataDictionary);
        }
    }
}
