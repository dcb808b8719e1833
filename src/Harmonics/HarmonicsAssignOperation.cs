/*
 * Adds harmonics-specific steps to the base assign operation. SetupKeyPairTable appends one key
 * pair to the setup assistant's table after the base entries. Execute, after the base work,
 * derives the PeakHarmonics flag and the software preselection from the "Trace Type" setting.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Types;

namespace BriroDor.Measurements.Harmonics
{
    class HarmonicsAssignOperation : AssignOperationBase
    {
        public override void SetupKeyPairTable(SetupAssistant setupAssistant)
        {
            base.SetupKeyPairTable(setupAssistant);
            setupAssistant.AddTableEntries(HarmonicsKeyStringPair);
        }

        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);

            AssignTraceType(setupAssistant);
            TraceType traceType = setupAssistant.DataDictionary.SafeGetValue<TraceType>("Trace Type");
            AssignOperationUtility.AssignSwPreselection(setupAssistant, traceType);
        }

        private static void AssignTraceType(SetupAssistant setupAssistant)
        {
            TraceType type = (TraceType)setupAssistant.DataDictionary.SafeGet<IEnumParameter>("Trace Type").Value;
            // PeakHarmonics is true only for MaxHold; any other trace type sets it to false.
            setupAssistant.MacVariables["PeakHarmonics"].Value = (type == TraceType.MaxHold);
        }

        /// <summary>
        /// Each row pairs two keys; the table holds one pair.
        /// </summary>
        static string[,] HarmonicsKeyStringPair = new string[,] 
        { 
            {"SimulatedData", "ForceSimulation" },
        };
    }
}
