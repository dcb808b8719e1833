/*
 * After the base assignment, copies "IF Dithering" and "Image Protection" into the IfDithering and
 * ImageProtection mac variables. Each is copied only when IoUtils reports that feature available,
 * passing true as Extract's last argument.
 */
using BriroDor.Data;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
    public class SteppedBucketParameterAssignOperation : AssignOperationBase
    {
        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);

            if (IoUtils.IsIfDitheringAvailable)
            {
                // Skipped entirely when the feature is unavailable, so the mac variable keeps its
                // previous value.
                setupAssistant.MacVariables["IfDithering"].Value = Extract<bool>(setupAssistant.DataDictionary, "IF Dithering", true);
            }

            if (IoUtils.IsImageProtectionAvailable)
            {
                setupAssistant.MacVariables["ImageProtection"].Value = Extract<bool>(setupAssistant.DataDictionary, "Image Protection", true);
            }
        }
    }
}
