/*
 * Fills the setup macro variables that hold the frequency regions to suppress. The operating band,
 * widened by fixed guards, is added only when that flag is set. The interference span is added
 * only when its flag is set and interference is present. The regions list and a state flag saying
 * whether the list is non-empty are then published.
 */
using System.Collections.Generic;
using BriroDor.Measurements;
using BriroDor.Measurements.Msr;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.SpuriousEmission
{
    public class MsrSuppressRegionsAssignOperation : AssignOperationBase
    {
        public MsrSuppressRegionsAssignOperation(bool suppressOperatingBandState, bool suppressInterferenceState)
        {
            SuppressOperatingBandState = suppressOperatingBandState;
            SuppressInterferenceState = suppressInterferenceState;
        }

        private bool SuppressOperatingBandState { get; set; }
        private bool SuppressInterferenceState { get; set; } 

        #region Overridable Function
        public override void Execute(SetupAssistant setupAssistant)
        {
            // The base assignments run first, and the suppress-region variables are written after
            // them.
            base.Execute(setupAssistant);

            // Assign Macro Variables
            AssignSuppressRegions(setupAssistant);            
        }
        #endregion

        #region private function
        private void AssignSuppressRegions(SetupAssistant setupAssistant)
        {
            // Suppress regions
            List<double[]> suppressRegions = new List<double[]>();

            // add operating band region?
            if (SuppressOperatingBandState)
            {
                // Extend the operating band by the bottom and top guards
                IFrequencyParameter OBStartFreq = setupAssistant.DataDictionary.SafeGet<IFrequencyParameter>("OBStartFreq");
                IFrequencyParameter OBStopFreq = setupAssistant.DataDictionary.SafeGet<IFrequencyParameter>("OBStopFreq");

                // Fixed 10 MHz guards widen the band, for example 1920 to 1980 MHz becomes 1910 to
                // 1990 MHz.
                double bottomGuard = 10e6;
                double topGuard = 10e6;

                suppressRegions.Add(new double[] { OBStartFreq.Value - bottomGuard, OBStopFreq.Value + topGuard });
            }

            // add interference region?
            if (SuppressInterferenceState && MsrEntireCarrierInfo.InterferencePresent)
            {
                // Interference bounds are read from static carrier info and added as given, with
                // no guard.
                suppressRegions.Add(new double[] { MsrEntireCarrierInfo.InterferenceStartFrequency, MsrEntireCarrierInfo.InterferenceStopFrequency });
            }

            // False only when no region was added, for example when both constructor flags are
            // false.
            setupAssistant.MacVariables["SuppressRegionsState"].Value = suppressRegions.Count > 0;
            // Each region is a two-element array, start then stop; the list is written even when
            // empty.
            setupAssistant.MacVariables["SuppressRegions"].Value = suppressRegions;
            
        }
        #endregion
    }
}
