/*
 * Sets the mac variable BandLimitExtension after the base assignment runs. It becomes true only
 * when GlobalBandLimitExtensionSupported is present and true and UseGlobalExtendBandLimit is
 * present and true. In every other case it is false.
 */
using BriroDor.Physics;
using BriroDor.Vsa;
using System;
using BriroDor.Instrument;
using BriroDor.Utils;
using BriroDor.MacUtilities;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// BandLimitExtensionAssignOperation
    /// </summary>
    public class BandLimitExtensionAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// Execute assignment. 
        /// assign data value to mac variables.
        /// </summary>
        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);
            AssignBandLimitExtension(setupAssistant);
        }

        private void AssignBandLimitExtension(SetupAssistant setupAssistant)
        {
            // A measurement whose mac variables lack this entry keeps them unchanged, and neither
            // parameter is looked up.
            if (!setupAssistant.MacVariables.Contains("BandLimitExtension"))
            {
                return;
            }

            var hw = setupAssistant.DataDictionary["GlobalBandLimitExtensionSupported"] as IBooleanParameter;
            var useGlobal = setupAssistant.DataDictionary.SafeGet<IBooleanParameter>("UseGlobalExtendBandLimit");
            var blex = false;
            // Worked cases: supported true with UseGlobal missing gives false, supported false
            // with UseGlobal true gives false, and supported true with UseGlobal true gives true.
            if (hw != null && hw.Value && useGlobal != null)
            {
                blex = useGlobal.Value;
            }

            setupAssistant.MacVariables["BandLimitExtension"].Value = blex;
        }
    }
}
