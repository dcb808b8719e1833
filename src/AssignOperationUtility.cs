/*
 * Static helpers that copy settings from the setup assistant's data dictionary into MAC variables
 * or onto the MAC engine, converting enums and looking up mapped values along the way. Most
 * helpers read an optional parameter, return quietly when it is absent, and write a MAC variable
 * only when that key exists; a few index the variables directly. The AssignSwPreselection
 * overloads turn any of the trace-type kinds into a GPSA trace type, then into an array that is
 * written together with the image-protect setting.
 */
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Helpers that assign MAC variables from the data dictionary
    /// </summary>
    public static class AssignOperationUtility
    {
        /// <summary>
        /// Setup Pre Amp mode
        /// </summary>
        /// <param name="setupAssistant"></param>
        public static void AssignPreAmpMode(SetupAssistant setupAssistant)
        {
            // A missing parameter, or one that is not a boolean parameter, ends the method with
            // PreAmpMode untouched.
            var preAmpState = setupAssistant.DataDictionary.SafeGet("Internal Preamp") as IBooleanParameter;
            if (preAmpState == null)
                return;

            // The non-generic IDictionary view gives a Contains test, so engines without a
            // PreAmpMode variable are skipped instead of indexed.
            bool hasAttribute = ((System.Collections.IDictionary)setupAssistant.MacVariables).Contains("PreAmpMode");
            if (hasAttribute)
            {
                var mac = setupAssistant.MacVariables["PreAmpMode"];
                if (preAmpState.Value)
                {
                    //PreAmp is turned on
                    var preAmpBand = setupAssistant.DataDictionary.SafeGet("Internal Preamp Band") as IEnumParameter;
                    // When the preamp is on but no band parameter exists, or the band is neither
                    // Low nor Full, PreAmpMode keeps its previous value; only the off case always
                    // writes.
                    if (preAmpBand != null)
                    {
                        var temp = (PreampBand)preAmpBand.Value;
                        switch (temp)
                        {
                            case PreampBand.Low:
                                mac.Value = MAC.PhysicsEnums.PreAmpMode.OnLowBand;
                                break;
                            case PreampBand.Full:
                                mac.Value = MAC.PhysicsEnums.PreAmpMode.OnFullBand;
                                break;
                        }
                    }
                }
                else
                {
                    mac.Value = MAC.PhysicsEnums.PreAmpMode.Off;
                }
            }
        }

        /// <summary>
        /// Center Frequency parameter Setup - from GPSA
        /// </summary>
        /// <param name="setupAssistant">Setup Assistant</param>
        public static void SetupCenterFrequency(SetupAssistant setupAssistant)
        {
            // Delegates to the engine-level overload below; without a frequency parameter nothing
            // changes.
            var cfParm = setupAssistant.DataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;
            if (cfParm != null)
            {
                SetupCenterFrequency(setupAssistant.MacEngine, cfParm);
            }
        }

        /// <summary>
        /// Setup LO Mode
        /// </summary>
        /// <param name="setupAssistant"></param>
        public static void AssignPhaseNoiseOptimization(SetupAssistant setupAssistant)
        {
            var optValueParm = setupAssistant.DataDictionary["Phase Noise Opt"] as IIntParameter;
            if (optValueParm != null)
            {
                // The LO mapping object comes from the PlatformDatabase hashtable under the
                // LOMapping key.
                var ht = setupAssistant.DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
                ILoMapping loMapping = (ILoMapping)ht["LOMapping"];
                var spanParm = setupAssistant.DataDictionary["Span"] as IFrequencyParameter;
                // A missing span parameter is mapped with a span of 0.
                var span = spanParm == null ? 0 : spanParm.Value;
                var mode = loMapping.Mapping(optValueParm.Value, AcquisitionTech.Analog, span, double.NaN, PNOMappingTable.PXA);
                // The mapped LO mode is converted to its MAC enum form before being written to
                // LOMode.
                var macLoMode = MacEnumConverter.ToMacEnum(mode);
                setupAssistant.MacVariables["LOMode"].Value = macLoMode;

                var phaseNosieVar = setupAssistant.MacVariables["PhaseNoiseOpt"];
                if (phaseNosieVar != null)
                {
                    // This assigns the parameter's Value, like the LOMode
                    // assignment above.
                    phaseNosieVar.Value = optValueParm.Value;
                }
            }
        }

        public static void SetupCenterFrequency(MacEngineBase mac, IFrequencyParameter cfParm)
        {
            // IQ engines take frequencies through typed properties rather than the variables
            // table.
            var iqMeas = mac as MacIQMeasBase;
            if (iqMeas != null)
            {
                // An input-frequency set holds one frequency per signal input: the baseband value
                // always comes from InputI, while the RF value follows the current input port,
                // using ExternalMixer when that port is selected and Imm for any other port.
                var iqfreq = cfParm as InputFreqSetParameter;
                if (iqfreq != null)
                {
                    // always set Center Frequency to IQ_Out freq
                    iqMeas.BBCenterFrequency = iqfreq.GetFreqParm(SignalInput.InputI).Value;
                    if (IoUtils.InputPortValue == SignalInput.ExternalMixer)
                    {
                        iqMeas.RFCenterFrequency = iqfreq.GetFreqParm(SignalInput.ExternalMixer).Value;
                    }
                    else
                    {
                        iqMeas.RFCenterFrequency = iqfreq.GetFreqParm(SignalInput.Imm).Value;
                    }

                }
                else
                {
                    // A plain frequency parameter on an IQ engine sets only CenterFrequency.
                    iqMeas.CenterFrequency = cfParm.Value;
                }
            }
            else if (mac.Variables != null && ((System.Collections.IDictionary)mac.Variables).Contains("CenterFrequency"))
            {
                // Engines that are not IQ engines are written only when they expose a variables
                // table containing CenterFrequency; otherwise the call has no effect.
                mac.Variables["CenterFrequency"].Value = cfParm.Value;
            }
        }
        /// <summary>
        /// Assigns the image protection setting and the active trace types
        /// </summary>
        /// <param name="setupAssistant"></param>
        /// <param name="traceTypeArray"></param>
        public static void AssignSwPreselection(SetupAssistant setupAssistant, GPSA.TraceType[] traceTypeArray)
        {
            // ImageProtect and ImageProtectState are combined into one physics value by
            // PhysicsTypeRules.ToPhysics.
            SWPreselectionEnum swPreselection = setupAssistant.DataDictionary.SafeGetValue<SWPreselectionEnum>("ImageProtect");
            bool swPreselectionAuto = setupAssistant.DataDictionary.SafeGet<IBooleanParameter>("ImageProtectState").Value;
            setupAssistant.MacVariables["ImageProtect"].Value = PhysicsTypeRules.ToPhysics(swPreselection, swPreselectionAuto);
            // The given array is stored as is, so the single-type overload can later compare
            // against its first element.
            setupAssistant.MacVariables["ActiveTraceType"].Value = traceTypeArray;
        }

        public static void AssignSwPreselection(SetupAssistant setupAssistant, GPSA.TraceType traceType)
        {
            GPSA.TraceType[] currentTraceTypes = (GPSA.TraceType[])setupAssistant.MacVariables["ActiveTraceType"].Value;
            // A stored array whose first element already matches is written back unchanged,
            // keeping any further trace types; otherwise it is replaced by a one-element array.
            // For example, stored {A, B} with A requested stays {A, B}, while B requested becomes
            // {B}.
            if (currentTraceTypes == null || traceType != currentTraceTypes[0])
            {
                // Measurements may not have updated the variable "ActiveTraceType"
                GPSA.TraceType[] traceTypeArray = { traceType };
                AssignSwPreselection(setupAssistant, traceTypeArray);
            }
            else
            {
                AssignSwPreselection(setupAssistant, currentTraceTypes);
            }
        }

        public static void AssignSwPreselection(SetupAssistant setupAssistant, TraceType traceType)
        {
            // Converts the measurement trace type to a GPSA trace type and reuses the single-type
            // overload.
            GPSA.TraceType newTracetype = TraceConversion.MeasTraceType2GpsaTraceType(traceType);
            AssignSwPreselection(setupAssistant, newTracetype);
        }

        public static void AssignSwPreselection(SetupAssistant setupAssistant, BriroDor.Types.TraceType traceType)
        {
            // Same path as above, starting from the Types trace type.
            GPSA.TraceType newTracetype = TraceConversion.TypesTraceType2GpsaTraceType(traceType);
            AssignSwPreselection(setupAssistant, newTracetype);
        }
    }
}
