/*
 * Runs the base assignment, then writes a net external gain into the AmplitudeAdjustment macro
 * variable, but only when that variable exists. The gain comes from whichever of three gain
 * parameters the ExternalGainValueSelection enum picks. The UI reference level offset is then
 * subtracted from it. Any parameter that is missing counts as zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using Agilent.TMFramework;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    internal class FreqScanAssignOperation : AssignOperationBase
    {
        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);
            AssignAmplitudeAdjustment(setupAssistant);
        }

        private static void AssignAmplitudeAdjustment(SetupAssistant setupAssistant)
        {
            // The cast reaches the non-generic Contains check, and when the variable is absent
            // nothing is written.
            if (((System.Collections.IDictionary)setupAssistant.MacVariables).Contains("AmplitudeAdjustment"))
            {
                double extGain = GetExtGainValue(setupAssistant.DataDictionary);
                IRelativeAmplitudeParameter referenceLevelOffsetUi
                    = setupAssistant.DataDictionary["ReferenceLevelOffsetUI"] as IRelativeAmplitudeParameter;
                if (referenceLevelOffsetUi != null)
                {
                    // Example: a selected gain of 10 dB with a 3 dB offset gives 7 dB, and with no
                    // offset parameter the raw 10 dB is used.
                    extGain -= referenceLevelOffsetUi.Value;
                }
                setupAssistant.MacVariables["AmplitudeAdjustment"].Value = extGain;
            }
        }

        /// <summary>
        /// Returns 0.0 when the selection parameter is missing, when the selected gain parameter is
        /// missing, or when the enum value matches none of the three cases.
        /// </summary>
        public static double GetExtGainValue(IDataDictionary dict)
        {
            IEnumParameter externalGainValueSelection = dict["ExternalGainValueSelection"] as IEnumParameter;
            if (externalGainValueSelection != null)
            {
                ExtGain gain = (ExtGain)externalGainValueSelection.Value;
                switch (gain)
                {
                    case ExtGain.GainBts:
                        IRelativeAmplitudeParameter extGainBtsDb = dict["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
                        return extGainBtsDb == null ? 0.0 : extGainBtsDb.Value;
                    case ExtGain.GainMs:
                        IRelativeAmplitudeParameter extGainMsDb = dict["ExtGainMsDb"] as IRelativeAmplitudeParameter;
                        return extGainMsDb == null ? 0.0 : extGainMsDb.Value;
                    case ExtGain.GainPreamp:
                        IRelativeAmplitudeParameter extGainPreampDb = dict["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
                        return extGainPreampDb == null ? 0.0 : extGainPreampDb.Value;
                }
            }
            return 0.0;
        }
    }
}
