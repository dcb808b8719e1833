/*
 * Translates gate, gate-source and periodic-frame trigger settings from the data dictionary into
 * MAC physics variables. SetupKeyPairTable adds a fixed table of key pairs to the setup assistant,
 * while Execute runs a fixed sequence of assign steps, each reading one or more parameters,
 * converting enum values to MAC or Types enums and writing a MAC variable. Nearly every step
 * returns when its parameter is absent and writes only when the target key exists; GateMethod is
 * written without that check. GateLevel is shared: it is fed either by the gate source level or by
 * the periodic-timer sync source level.
 */
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using Keysight.SA.Data;
using System.Collections;
using BriroDor.InstInterfaces;
using GateControl = BriroDor.Types.GateControl;
using TriggerSource = BriroDor.Types.TriggerSource;
using PeriodTrigSyncSource = BriroDor.Types.PeriodTrigSyncSource;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Parameter Setup for Gate
    /// </summary>
    public class GateParameterAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// Optionally set entries in a key-pair table. 
        /// Subclasses implementing this should "base.SetupKeyPairTable(). 
        /// At the end of adding key-pairs.
        /// 
        /// NOTE: Normally this won't be overridden.
        /// </summary>
        /// <param name="setupAssistant">SetupAssistant object, not null</param>
        public override void SetupKeyPairTable(SetupAssistant setupAssistant)
        {
            // Base entries come first, then the eleven gate key pairs from
            // GateSweptMeasKeyStringPair, such as GateDuration paired with GateLength.
            base.SetupKeyPairTable(setupAssistant);
            setupAssistant.AddTableEntries(GateSweptMeasKeyStringPair);
        }

        /// <summary>
        /// On Setup
        /// </summary>
        /// <param name="setupAssistant"></param>
        public override void Execute(SetupAssistant setupAssistant)
        {
            // Each step writes its own MAC variables; GateLevel is written at most once per run,
            // by whichever path the selected gate source takes.
            base.Execute(setupAssistant);
            AssignGateMethod(setupAssistant);
            AssignGateControl(setupAssistant);
            AssignGatePolarity(setupAssistant);
            AssignGateDeleyCompensation(setupAssistant);
            AssignGateSourceParameters(setupAssistant);
            AssignFrameTriggerOffsetOnce(setupAssistant);
            AssignFrameTrigSyncHoldoff(setupAssistant);
        }

        #region static methods

        private static void AssignGateMethod(SetupAssistant setupAssist)
        {
            // SafeGetValue reads the gate method, EnumMappingUtils.ToMac converts it to its MAC
            // form, and the result goes to GateMethod without a key-presence check.
            IDataDictionary dic = setupAssist.DataDictionary;
            var val = dic.SafeGetValue<Agilent.Physics.GateMethod>("GateMethod");
            Agilent.Physics.GateMethod macGateMethod = EnumMappingUtils.ToMac(val);
            setupAssist.MacVariables["GateMethod"].Value = macGateMethod;
        }

        private static void AssignGateControl(SetupAssistant setupAssistant)
        {
            // A missing or non-enum parameter ends this step.
            var gateControl = setupAssistant.DataDictionary.SafeGet("GateControl") as IEnumParameter;
            if (gateControl == null)
            {
                return;
            }
            if (((IDictionary)setupAssistant.MacVariables).Contains("GateControl"))
            {
                // NonInverting maps to Edge and Inverting to Level; any other value leaves
                // GateControl unchanged.
                switch ((GateControl)gateControl.Value)
                {
                    case GateControl.NonInverting:
                        setupAssistant.MacVariables["GateControl"].Value = Types.GateControl.Edge;
                        break;
                    case GateControl.Inverting:
                        setupAssistant.MacVariables["GateControl"].Value = Types.GateControl.Level;
                        break;
                }
            }
        }

        private static void AssignGatePolarity(SetupAssistant setupAssistant)
        {
            var gatePolarity = setupAssistant.DataDictionary.SafeGet("GatePolarity") as IEnumParameter;
            if (gatePolarity == null)
            {
                return;
            }
            if (((IDictionary)setupAssistant.MacVariables).Contains("GatePolarity"))
            {
                // Positive and Negative slopes map onto the matching MAC gate polarity; other
                // slope values write nothing.
                Slope smg = (Slope)gatePolarity.Value;
                switch (smg)
                {
                    case Slope.Positive:
                        setupAssistant.MacVariables["GatePolarity"].Value =
                            BriroDor.MAC.PhysicsEnums.GatePolarity.Positive;
                        break;
                    case Slope.Negative:
                        setupAssistant.MacVariables["GatePolarity"].Value =
                            BriroDor.MAC.PhysicsEnums.GatePolarity.Negative;
                        break;
                }
            }
        }

        private static void AssignGateDeleyCompensation(SetupAssistant setupAssistant)
        {
            // A missing or non-enum parameter ends this step.
            var gateDelayCompensation = setupAssistant.DataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;
            if (gateDelayCompensation == null)
            {
                return;
            }
            if (((IDictionary)setupAssistant.MacVariables).Contains("GateDelayCompensation"))
            {
                // Auto, Manual and Off each map one-to-one onto the physics delay-compensation
                // enum; other values write nothing.
                switch ((GateDelayCompensation)gateDelayCompensation.Value)
                {
                    case GateDelayCompensation.Auto:
                        setupAssistant.MacVariables["GateDelayCompensation"].Value =
                            BriroDor.MAC.PhysicsEnums.PhysicsGateDelayCompensation.Auto;
                        break;
                    case GateDelayCompensation.Manual:
                        setupAssistant.MacVariables["GateDelayCompensation"].Value =
                            BriroDor.MAC.PhysicsEnums.PhysicsGateDelayCompensation.Manual;
                        break;
                    case GateDelayCompensation.Off:
                        setupAssistant.MacVariables["GateDelayCompensation"].Value =
                            BriroDor.MAC.PhysicsEnums.PhysicsGateDelayCompensation.Off;
                        break;
                }
            }
        }

        private static void AssignGateSourceParameters(SetupAssistant setupAssistant)
        {
            // Without a gate source parameter neither the source nor any level is written.
            var gateSourceTypeParm = setupAssistant.DataDictionary.SafeGet("GateSource") as IEnumParameter;
            if (gateSourceTypeParm == null)
            {
                return;
            }

            IAmplitudeParameterArray temp;
            // The value -1 means no PXI line is known; it matches none of the 0 to 7 cases below,
            // so PXI-dependent choices then write nothing.
            var pxiLine = -1;
            // The line is read only when the key is present and holds an integer parameter.
            if (setupAssistant.DataDictionary.Contains("Pxi Backplane Trigger Line"))
            {
                var pxiLineParameter = setupAssistant.DataDictionary.SafeGet("Pxi Backplane Trigger Line") as IIntParameter;
                if (pxiLineParameter != null) pxiLine = pxiLineParameter.Value;
            }

            var tempVal = (TriggerSource)gateSourceTypeParm.Value;
            switch (tempVal)
            {
                // The RF source sets GateSource only, with no level.
                case TriggerSource.Rf:
                    AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.Rf);
                    break;

                // External2 takes its level from element 1 of the external trigger level array,
                // and External1 below from element 0.
                case TriggerSource.External2:
                    AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.External2);
                    temp = setupAssistant.DataDictionary.SafeGet("External Array Trigger Level") as IAmplitudeParameterArray;

                    AssignGateLevel(setupAssistant, temp[1]);
                    break;
                case TriggerSource.External1:
                    AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.External1);
                    temp = setupAssistant.DataDictionary.SafeGet("External Array Trigger Level") as IAmplitudeParameterArray;

                    AssignGateLevel(setupAssistant, temp[0]);
                    break;

                // Burst RF and video sources each take their level from a dedicated amplitude
                // parameter; a missing one leaves GateLevel as it was.
                case TriggerSource.BurstRf:
                    AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.BurstRf);
                    IAmplitudeParameter burstTrigLvl = setupAssistant.DataDictionary.SafeGet("RFBurst Trigger Level Abs") as IAmplitudeParameter;
                    AssignGateLevel(setupAssistant, burstTrigLvl);
                    break;

                case TriggerSource.Video:
                    AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.Video);
                    IAmplitudeParameter videoTrigLvl = setupAssistant.DataDictionary.SafeGet("Video Trigger Level") as IAmplitudeParameter;
                    AssignGateLevel(setupAssistant, videoTrigLvl);
                    break;

                // The periodic timer sets GateSource, then picks the frame trigger sync source;
                // for sync sources External1 to External4 and BurstRf it also writes that input's
                // trigger level into GateLevel, while Rf writes no level.
                case TriggerSource.PeriodicTimer:
                    AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.PeriodicTimer);

                    // Without a sync source parameter only GateSource changes.
                    var periodicTimerSyncParameter = setupAssistant.DataDictionary.SafeGet("Periodic Timer Sync Source") as IEnumParameter;
                    if (periodicTimerSyncParameter != null)
                    {
                        switch ((PeriodTrigSyncSource)periodicTimerSyncParameter.Value)
                        {
                            case PeriodTrigSyncSource.Rf:
                                AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.Rf);
                                break;
                            case PeriodTrigSyncSource.External1:
                                AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.External1);
                                AssignSyncSourceLevel(setupAssistant, "External1 Trigger Level");
                                break;
                            case PeriodTrigSyncSource.External2:
                                AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.External2);
                                AssignSyncSourceLevel(setupAssistant, "External2 Trigger Level");
                                break;
                            case PeriodTrigSyncSource.External3:
                                AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.External3);
                                AssignSyncSourceLevel(setupAssistant, "External3 Trigger Level");
                                break;
                            case PeriodTrigSyncSource.External4:
                                AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.External4);
                                AssignSyncSourceLevel(setupAssistant, "External4 Trigger Level");
                                break;
                            case PeriodTrigSyncSource.BurstRf:
                                AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.BurstRf);
                                AssignSyncSourceLevel(setupAssistant, "RFBurst Trigger Level Abs");
                                break;
                            case PeriodTrigSyncSource.Iqpwr:
                                switch (pxiLine)
                                {
                                    case 0:
                                        AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.IqPowerTriggerPxi0);
                                        break;
                                    case 1:
                                        AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.IqPowerTriggerPxi1);
                                        break;
                                    case 2:
                                        AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.IqPowerTriggerPxi2);
                                        break;
                                    case 3:
                                        AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.IqPowerTriggerPxi3);
                                        break;
                                    case 4:
                                        AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.IqPowerTriggerPxi4);
                                        break;
                                    case 5:
                                        AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.IqPowerTriggerPxi5);
                                        break;
                                    case 6:
                                        AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.IqPowerTriggerPxi6);
                                        break;
                                    case 7:
                                        AssignFrameTriggerSyncSource(setupAssistant, Types.PeriodTrigSyncSource.IqPowerTriggerPxi7);
                                        break;
                                }
                                break;
                        }
                    }
                    break;
                // Line and the four mask sources set GateSource only, with no level.
                case TriggerSource.Line:
                    AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.Line);
                    break;
                case TriggerSource.Mask1:
                    AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.RfMask1);
                    break;
                case TriggerSource.Mask2:
                    AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.RfMask2);
                    break;
                case TriggerSource.Mask3:
                    AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.RfMask3);
                    break;
                case TriggerSource.Mask4:
                    AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.RfMask4);
                    break;
                case TriggerSource.PxiLine:
                    switch (pxiLine)
                    {
                        case 0:
                            AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.Pxi0);
                            break;
                        case 1:
                            AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.Pxi1);
                            break;
                        case 2:
                            AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.Pxi2);
                            break;
                        case 3:
                            AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.Pxi3);
                            break;
                        case 4:
                            AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.Pxi4);
                            break;
                        case 5:
                            AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.Pxi5);
                            break;
                        case 6:
                            AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.Pxi6);
                            break;
                        case 7:
                            AssignGateSource(setupAssistant, MAC.PhysicsEnums.GateSource.Pxi7);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shared writer for GateSource, skipped when the engine has no such variable.
        /// </summary>
        private static void AssignGateSource(SetupAssistant setupAssistant, MAC.PhysicsEnums.GateSource gateSource)
        {
            if (((IDictionary)setupAssistant.MacVariables).Contains("GateSource"))
            {
                setupAssistant.MacVariables["GateSource"].Value = gateSource;
            }
        }
        /// <summary>
        /// Writes the amplitude value to GateLevel; a null parameter or an absent key leaves it
        /// unchanged.
        /// </summary>
        private static void AssignGateLevel(SetupAssistant setupAssistant, IAmplitudeParameter gateLevel)
        {
            if (gateLevel == null)
            {
                return;
            }
            if (((IDictionary)setupAssistant.MacVariables).Contains("GateLevel"))
            {
                setupAssistant.MacVariables["GateLevel"].Value = gateLevel.Value;
            }
        }

        /// <summary>
        /// Shared writer for FrameTriggerSync, skipped when the key is absent.
        /// </summary>
        private static void AssignFrameTriggerSyncSource(SetupAssistant setupAssistant, Types.PeriodTrigSyncSource syncSource)
        {
            if (((IDictionary)setupAssistant.MacVariables).Contains("FrameTriggerSync"))
            {
                setupAssistant.MacVariables["FrameTriggerSync"].Value = syncSource;
            }
        }

        /// <summary>
        /// Looks up the named level as an IDoubleParameter and writes it to GateLevel, the same
        /// variable the gate source levels use; a parameter of another type yields null and nothing
        /// is written.
        /// </summary>
        private static void AssignSyncSourceLevel(SetupAssistant setupAssistant, string key)
        {
            var trigLvl = setupAssistant.DataDictionary.SafeGet(key) as IDoubleParameter;
            if (trigLvl == null)
            {
                return;
            }
            if (((IDictionary)setupAssistant.MacVariables).Contains("GateLevel"))
            {
                setupAssistant.MacVariables["GateLevel"].Value = trigLvl.Value;
            }
        }

        /// <summary>
        /// Both the saved and the current manual offset must exist; the MAC value is their sum, so
        /// 0.001 and 0.0005 give 0.0015.
        /// </summary>
        private static void AssignFrameTriggerOffsetOnce(SetupAssistant setupAssistant)
        {
            var offsetManualSave = setupAssistant.DataDictionary.SafeGet("Periodic Timer Offset MUI Save") as ITimeParameter;
            if (offsetManualSave == null)
            {
                return;
            }
            var offsetManual = setupAssistant.DataDictionary.SafeGet("Periodic Timer Offset MUI") as ITimeParameter;
            if (offsetManual == null)
            {
                return;
            }
            if (((IDictionary)setupAssistant.MacVariables).Contains("FrameTrigOffsetOnce"))
            {
                setupAssistant.MacVariables["FrameTrigOffsetOnce"].Value = offsetManual.Value + offsetManualSave.Value;
            }
        }

        /// <summary>
        /// With the holdoff state on, the holdoff time goes to FrameTrigSyncGlichMaskLo; with it
        /// off the variable is forced to 0.0.
        /// </summary>
        private static void AssignFrameTrigSyncHoldoff(SetupAssistant setupAssistant)
        {
            var sHoldoff = setupAssistant.DataDictionary.SafeGet("GateFrameSyncHoldoffState") as IBooleanParameter;
            if (sHoldoff == null)
            {
                return;
            }
            if(((IDictionary)setupAssistant.MacVariables).Contains("FrameTrigSyncGlichMaskLo"))
            {
                if (sHoldoff.Value)
                {
                    var frameHoldoffSync = setupAssistant.DataDictionary.SafeGet("GateFrameSyncHoldoff") as ITimeParameter;
                    // State on but no holdoff time parameter leaves the variable unchanged.
                    if(frameHoldoffSync!=null)
                    {
                        setupAssistant.MacVariables["FrameTrigSyncGlichMaskLo"].Value = frameHoldoffSync.Value;
                    }
                }
                else
                {
                    setupAssistant.MacVariables["FrameTrigSyncGlichMaskLo"].Value = 0.0;
                }
            }
        }

        #endregion static methods

        #region fields

        /// <summary>
        /// field
        /// </summary>
        private static string[,] GateSweptMeasKeyStringPair = new string[,]
        {
            // Key, Value
            {"NeedZeroSpanTrace", "GateView"},
            {"ZeroSpanSweepTime", "GateViewSweepTime"},
            {"ZeroSpanStartTime", "GateViewStartTime"},
            {"GateState", "GateState"},
            {"GateDelay", "GateDelay"},
            {"GateDuration", "GateLength"},
            {"GateHoldoff", "GateHoldoff"},
            {"GateHoldoffAuto", "GateHoldoffAuto"},
            {"TriggerHoldoff", "Trigger Holdoff"},
            {"TriggerHoldoffMode", "Trigger Holdoff State"},
            {"FrameTriggerPeriod", "Periodic Timer Period"},

        };


        #endregion fields
    }
}
