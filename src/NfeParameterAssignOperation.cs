/*
 * Copies the noise floor extension switches and the averaging settings into MAC variables, taking
 * the switches from the data dictionary and averaging from the current measurement, with each
 * write guarded by a key check.
 */
using BriroDor.MAC;
using BriroDor.Types;
using Keysight.SA.Data;
using System.Collections;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Parameter Setup for Noise Floor Extension
    /// </summary>
    public class NfeParameterAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// On Setup
        /// </summary>
        /// <param name="setupAssistant"></param>
        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);
            AssignNoiseFloorExtension(setupAssistant);
            AssignAveraging(setupAssistant);
        }

        private void AssignNoiseFloorExtension(SetupAssistant setupAssistant)
        {
            // The parameter is fetched with the plain indexer; a missing or non on/off parameter
            // ends the method before the adaptive setting is read.
            var noiseCorrections = setupAssistant.DataDictionary["NoiseCorrections"] as IOnOffParameter;
            if (noiseCorrections == null)
            {
                return;
            }
            if (((IDictionary)setupAssistant.MacVariables).Contains("Noise Corrections"))
            {
                // The MAC flag receives the opposite boolean: On writes false and Off writes true.
                switch (noiseCorrections.Value)
                {
                    case OnOffValue.On:
                        setupAssistant.MacVariables["Noise Corrections"].Value = false;
                        break;
                    case OnOffValue.Off:
                        setupAssistant.MacVariables["Noise Corrections"].Value = true;
                        break;
                }
            }

            //NFE adaptive
            var noiseCorrectionsAdaptive = setupAssistant.DataDictionary["NoiseCorrectionsAdaptive"] as IOnOffParameter;
            if (noiseCorrectionsAdaptive != null)
            {
                if (((IDictionary)setupAssistant.MacVariables).Contains("NoiseCorrectionsAdaptive"))
                {
                    // The adaptive flag follows the same inversion, On giving false and any other
                    // value true.
                    setupAssistant.MacVariables["NoiseCorrectionsAdaptive"].Value = (noiseCorrectionsAdaptive.Value == OnOffValue.On) ? false : true;
                }
            }
        }

        private void AssignAveraging(SetupAssistant setupAssistant)
        {
            // Average state and counter come from the measurement object rather than the data
            // dictionary; each is written only if its key exists.
            if (((IDictionary)setupAssistant.MacVariables).Contains("Average State"))
            {
                setupAssistant.MacVariables["Average State"].Value = setupAssistant.Measurement.AverageState.Value;
            }
            if (((IDictionary)setupAssistant.MacVariables).Contains("Average Counter"))
            {
                setupAssistant.MacVariables["Average Counter"].Value = setupAssistant.Measurement.AverageCounter.Value;
            }
        }
    }
}
