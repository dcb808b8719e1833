/*
 * Extends the base assign operation for TOI. SetupKeyPairTable appends the TOI name/key pairs
 * after the base entries. Execute runs the base assignment first, then the phase noise
 * optimization assignment, then the software preselection assignment for the current trace type.
 */
using BriroDor.PlatformDatabase;
using BriroDor.Types;

namespace BriroDor.Measurements.Toi
{
    class ToiAssignOperation : AssignOperationBase
    {

        public override void SetupKeyPairTable(SetupAssistant setupAssistant)
        {
            base.SetupKeyPairTable(setupAssistant);
            setupAssistant.AddTableEntries(ToiKeyStringPair);
        }

        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);
            AssignOperationUtility.AssignPhaseNoiseOptimization(setupAssistant);

            // The Trace Type enum parameter's boxed value is cast to TraceType, so the stored
            // value must be of that enum type.
            TraceType traceType = (TraceType)setupAssistant.DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Trace Type").Value;
            AssignOperationUtility.AssignSwPreselection(setupAssistant, traceType);
        }

        /// <summary>
        /// Two-column table whose right column holds keys created by this measurement's factories,
        /// such as ForceSimulation in NoUiStateFactory and Lower Tone HW in FrequencyStateFactory.
        /// </summary>
        private static string[,] ToiKeyStringPair = 
		{
			{"SimulatedData", "ForceSimulation"},
			{"AutoToneScan", "Lower Tone Auto"},
			{"DoZSpan", "ZeroSpanMeasurement"}, 
			{"LowerToneFreq", "Lower Tone HW"}, 
			{"UpperToneFreq", "Upper Tone HW"}, 
			{"ZSResBW", "ZeroSpanRBW"},
            {"ZSSweepTime", "DwellTime"}
		};
    }
}
