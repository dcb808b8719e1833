/*
 * Pushes the gate polarity into the slope parameter that matches the current gate source. The base
 * class receives the polarity and gate source parameters plus the superior names. FirstChange then
 * writes the polarity value either through the mux's selected slope or, for the periodic timer
 * source, into the slope of the periodic timer's sync source.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Handles the superiors GateSource, VideoTriggerSlope.
    /// </summary>
    public class GatePolarityDepInfo : TriggerSlopeDepInfo
    {
        /// <summary>
        /// These superior names cover the gate source, the periodic sync source and each per-source
        /// trigger slope dependency that FirstChange may read or write.
        /// </summary>
        private static string[] m_sups = new string[] {"GateSourceDepInfo",
                                                        "VideoTriggerSlopeDepInfo",
                                                        "LineTriggerSlopeDepInfo",
                                                        "RfBurstTriggerSlopeDepInfo",
                                                        "External1TriggerSlopeDepInfo",
                                                        "External2TriggerSlopeDepInfo",
                                                        "PeriodicTriggerSyncSourceDepInfo",
                                                        "PxiBackplaneTriggerSlopeDepInfo"};
        public GatePolarityDepInfo(IDataDictionary dict)
            : base(dict, dict.SafeGet<IEnumParameter>("GatePolarity"),
                   dict.SafeGet<IEnumParameter>("GateSource"), m_sups)
        {
        } // constructor

        /// <summary>
        /// The mux selector is read as a trigger source. For every source except the periodic
        /// timer, the polarity is copied straight into the slope the mux currently selects.
        /// </summary>
        public override void FirstChange()
        {
            // Sync trig case requires special handling
            if ((TriggerSource)m_mux.Selector.Value != TriggerSource.PeriodicTimer)
            {
                // Default case
                m_mux.Selected.Value = _externalObj.Value;
            }
            else
            {
                // Sync trig case; update the post-mux controls instead
                IEnumParameter periodicSync =
                    _data.SafeGet("Periodic Timer Sync Source") as IEnumParameter;
                // A missing periodic sync parameter, or one of another type, makes the "as" cast
                // yield null, and then nothing is written.
                if (periodicSync != null)
                {
                    IEnumParameter syncSlope = null;
                    switch ((PeriodTrigSyncSource)periodicSync.Value)
                    {
                        // With no sync source there is no slope to update, so the polarity goes
                        // nowhere.
                        case PeriodTrigSyncSource.None:
                            syncSlope = null;
                            break;
                        case PeriodTrigSyncSource.External1:
                            syncSlope = _data.SafeGet("External1 Trigger Slope")
                                    as IEnumParameter;
                            break;
                        case PeriodTrigSyncSource.External2:
                            syncSlope = _data.SafeGet("External2 Trigger Slope")
                                    as IEnumParameter;
                            break;
                        case PeriodTrigSyncSource.RfBurst:
                            syncSlope = _data.SafeGet("RFBurst Trigger Slope")
                                    as IEnumParameter;
                            break;
                        case PeriodTrigSyncSource.PxiBackplane:
                            syncSlope = _data.SafeGet("Pxi Backplane Trigger Slope")
                                    as IEnumParameter;
                            break;
                        default:
                            break;
                    } // switch

                    // syncSlope stays null for None, for unlisted enum values, or when the
                    // looked-up slope parameter is absent; in each of those cases the write is
                    // skipped.
                    if (syncSlope != null)
                    {
                        syncSlope.Value = _externalObj.Value;
                    } // if not null
                }
            } // end of sync trig if-else case

        } // FirstChange()
    }
}
