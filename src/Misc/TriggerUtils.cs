using System;
using System.Collections.Generic;
using System.Linq;
using Weview = System.Windows;
using System.Collections;
using BriroDor.Graph.DrawEngine;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Dsp;
using BriroDor.Application;
using Keysight.SA.Data;
using Agilent.Physics;


namespace BriroDor.Measurements.Misc
{
    /// <summary>
    /// This helper has static members only. It turns the user's trigger settings into engine
    /// variables and manages trigger source defaults, enabled members and support levels for each
    /// input.
    /// </summary>
    public class TriggerUtils
    {
        #region Enums

        /// <summary>
        /// This enum provides finer grained control over measurements regarding the availability of a measurement
        /// setting in the user interface. It allows controls of a specific measurement to continue to be visible
        /// but perhaps grayed-out since the measurement may not actually support that specific set of options
        /// now displayed and available for configuration. It may be more appropriate for those controls to be
        /// closed/invisible.
        /// </summary>
        public enum MeasurementSupportLevel
        {
            FullSupport = 0,            // The measurement supports this setting
            DisabledButVisible,         // The measurement does NOT support this setting, don't allow user setting, but still display the setting.
            DisabledAndInvisible,       // The measurement does NOT support this setting, don't allow user setting, and don't display the setting.
        };

        #endregion

        #region Nested types

        /// <summary>
        /// Maps a signal input to the trigger source that should be used with it.
        /// </summary>
        public class InputToTriggerMapping
        {
            public SignalInput SigInput;
            public TriggerSource TrigSource;

            /// <summary>
            /// Pairs one input with the source it should use. SetAllTrigSrc* apply a pair only when
            /// the input supports that source.
            /// </summary>
            public InputToTriggerMapping(SignalInput sigInput, TriggerSource trigSource)
            {
                SigInput = sigInput;
                TrigSource = trigSource;
            }
        }

        #endregion

        #region Member variables

        /// <summary>
        /// These are the fallback defaults in priority order: RF Burst where the input supports it,
        /// otherwise baseband IQ magnitude.
        /// </summary>
        public static readonly TriggerSource[] StandardRFBurstTriggerSources  = new TriggerSource[] {
                TriggerSource.RFBurst,
                TriggerSource.BBIQMagnitude,
        };

        // Limits the TriggerSourceSet to RFBurst trigger source on the RF input.
        public static readonly TriggerUtils.InputToTriggerMapping ExplicitRfbOnRfTriggerSource = new TriggerUtils.InputToTriggerMapping(
            SignalInput.RFInput, TriggerSource.RFBurst);

        // Limits the TriggerSourceSet to BBIQMagnitude trigger source on the BBIQ input.
        public static readonly TriggerUtils.InputToTriggerMapping ExplicitIqmOnAiqTriggerSource = new TriggerUtils.InputToTriggerMapping(
            SignalInput.BaseBandIQInput, TriggerSource.BBIQMagnitude);
    
        // Create a simple array that includes the above two explicit mappings, this way
        // callers don't have to understand what "explicit" means.
        public static readonly TriggerUtils.InputToTriggerMapping[] ExplicitBurstTriggerSources = new TriggerUtils.InputToTriggerMapping[] {
            ExplicitRfbOnRfTriggerSource, ExplicitIqmOnAiqTriggerSource,
        };

        #endregion

        #region Public methods

        public static void SetAmplitudeUnits(IDataDictionary data)
        {
            // The RF Burst absolute level is given the Y-axis unit parameter, so that level is
            // shown in the current axis unit.
            IAmplitudeUnitParameter amplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            IAmplitudeParameter amplitudeParm = data.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs");
            amplitudeParm.AmplitudeUnit = amplitudeUnit;
        }

        /// <summary>
        /// Sets MAC data based on current settings
        /// </summary>
        /// <param name="macMeas"></param>
        public static void SetMacParameters(IMacEngine macMeas, IDataDictionary dict)
        {
            // Passes -999.0 as the peak power, which is below the -200 threshold that
            // SetRfBurstTrigLevel treats as "peak power not determined". A relative RF Burst level
            // then falls back to the absolute level instead of being offset from a measured peak.
            SetMacParameters(macMeas, dict, -999.0);
        }

        /// <summary>
        /// Sets MAC data based on current settings, adjusts trigger level if peakPower provided.
        /// </summary>
        /// <param name="macMeas"></param>
        public static void SetMacParameters(IMacEngine macMeas, IDataDictionary data, double peakPower)
        {
            // The steps are ordered: the source is set before the level, because for Periodic and
            // Aux magnitude the source step also writes the sync and Aux settings, and the level
            // depends on the same source.
            TriggerSource trigSource = data.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource").Value;
            SetTriggerSource(data, macMeas, trigSource);
            SetTriggerLevel(data, macMeas, trigSource, peakPower);
            SetTriggerDelay(data, macMeas);
            SetTriggerSlope(data, macMeas);
            SetOtherTriggerParameters(data, macMeas);
        }

        /// <summary>
        /// Sets MAC data based on current settings, using the RF Burst trigger source.
        /// </summary>
        public static void SetMacParametersForWlanEvmFftSem(IMacEngine macMeas, IDataDictionary data, double peakPower)
        {
            SetTriggerSource(data, macMeas, TriggerSource.RFBurst);
            // The RF Burst level type is still honored here, so a relative level uses peakPower in
            // the same way as in SetMacParameters.
            SetRfBurstTrigLevel(data, macMeas, peakPower);

            IBooleanParameter triggerDelayState = data.SafeGet<IBooleanParameter>("RFBurst Trigger Delay State");
            // This stores the bool Value, as SetTriggerDelay does.
            macMeas.Variables["TriggerDelayState"].Value = triggerDelayState.Value;
            // When the RF Burst delay is off, the engine delay is forced to 0.0. The delay time is
            // still read from the shared "Trigger Delay" entry.
            macMeas.Variables["TriggerDelay"].Value = triggerDelayState.Value ? 
                data.SafeGet<ITimeParameter>("Trigger Delay").Value 
                : 0.0;

            SetTriggerSlope(data, macMeas);
            SetOtherTriggerParameters(data, macMeas);
        }

        /// <summary>
        /// Sets MAC data based on current settings, using the Video trigger source.
        /// </summary>
        public static void SetMacParametersForWlanEvmFftSemBeagle1(IMacEngine macMeas, IDataDictionary data, double peakPower)
        {
            SetTriggerSource(data, macMeas, TriggerSource.Video);
            // The video level is taken from "Video Trigger Level" with no gain or offset applied.
            SetTriggerLevel(data, macMeas, TriggerSource.Video, peakPower);

            IBooleanParameter triggerDelayState = data.SafeGet<IBooleanParameter>("Video Trigger Delay State");
            macMeas.Variables["TriggerDelayState"].Value = triggerDelayState.Value;
            // When the Video delay is off, the engine delay is forced to 0.0. The delay time is
            // still read from the shared "Trigger Delay" entry.
            macMeas.Variables["TriggerDelay"].Value = triggerDelayState.Value ?
                data.SafeGet<ITimeParameter>("Trigger Delay").Value
                : 0.0;

            SetTriggerSlope(data, macMeas);
            SetOtherTriggerParameters(data, macMeas);
        }

        /// <summary>
        /// Sets MAC data based on current settings
        /// </summary>
        public static void SetMacParametersForTdscdmaIqSweep(IMacEngine macMeas, IDataDictionary data)
        {
            // Source, level and delay are not written here. The engine keeps whatever values it
            // already holds for them.
            SetTriggerSlope(data, macMeas);
            SetOtherTriggerParameters(data, macMeas);
        }

        private static void SetTriggerSource(IDataDictionary data, IMacEngine macMeas, TriggerSource trigSource)
        {
            // A source not listed here writes nothing, and the engine keeps its previous trigger
            // source.
            switch (trigSource)
            {
                case TriggerSource.Free_Run:
                case TriggerSource.Line:
                case TriggerSource.External1:
                case TriggerSource.External2:
                case TriggerSource.Video:
                case TriggerSource.RFBurst:
                case TriggerSource.TV:
                case TriggerSource.Polarity:
                case TriggerSource.EnvelopePeak:
                case TriggerSource.BBPower:
                case TriggerSource.BBIQMagnitude:
                case TriggerSource.BBIInput:
                case TriggerSource.BBQInput:
                case TriggerSource.BBIQAux:
                case TriggerSource.Wideband:
                case TriggerSource.Auxiliary:
                case TriggerSource.External3:
                case TriggerSource.External4:
                case TriggerSource.ProtocolOccurrence:
                case TriggerSource.ChannelDetection:
                case TriggerSource.ProtocolFrameAligned:
                case TriggerSource.PxiBackplane:
                case TriggerSource.Internal:
                    // Video and RFBurst both map to the engine's Video source. What sets them
                    // apart is the level written later by SetTriggerLevel.
                    macMeas.Variables["TriggerSource"].Value = ConvertTriggerSource(data, trigSource);
                    return;

                case TriggerSource.Periodic:
                    // A periodic source also needs its sync source, period, offset and burst
                    // bandwidth written, and those depend on the engine exposing the matching
                    // variables.
                    macMeas.Variables["TriggerSource"].Value = ConvertTriggerSource(data, trigSource);
                    SetPeriodTrigSyncSource(data, macMeas);
                    return;

                case TriggerSource.BBIQAuxMagnitude:
                    macMeas.Variables["TriggerSource"].Value = ConvertTriggerSource(data, trigSource);
                    // The Aux magnitude source also needs the Aux channel center frequency and
                    // bandwidth sent to the engine.
                    SetAuxTriggerCfAndBW(data, macMeas);
                    return;
            }
        }

        /// <summary>
        /// Convert the trigger source enum used by SA Client into the type used by MAC
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        /// <param name="trigSource">Trigger source parameter</param>
        /// <returns>Converted Enum</returns>
        public static Types.TriggerSource ConvertTriggerSource(IDataDictionary data, IEnumParameter<TriggerSource> trigSource)
        {
            return ConvertTriggerSource(data, trigSource.Value);
        }


        /// <summary>
        /// Convert the trigger source enum used by SA Client into the type used by MAC
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        /// <param name="trigSource">Trigger source parameter</param>
        /// <returns>Converted Enum</returns>
        public static Types.TriggerSource ConvertTriggerSource(IDataDictionary data, TriggerSource trigSource)
        {
            switch (trigSource)
            {
                case TriggerSource.Free_Run:
                    return Types.TriggerSource.FreeRun;

                case TriggerSource.Line:
                    return Types.TriggerSource.Line;

                case TriggerSource.External1:
                    return Types.TriggerSource.External_1;

                case TriggerSource.External2:
                    return Types.TriggerSource.External_2;

                case TriggerSource.Video:
                // RFBurst shares the engine's Video source. The burst threshold is carried only by
                // the trigger level.
                case TriggerSource.RFBurst:
                    return Types.TriggerSource.Video;

                case TriggerSource.Periodic:
                    return Types.TriggerSource.Periodic;

                case TriggerSource.Polarity:
                    return Types.TriggerSource.Polarity;

                case TriggerSource.EnvelopePeak:
                    return Types.TriggerSource.EnvelopePeak;

                case TriggerSource.BBPower:
                    return Types.TriggerSource.BBPower;

                case TriggerSource.BBIQMagnitude:
                    return Types.TriggerSource.BBIQMagnitude;

                case TriggerSource.BBIInput:
                    return Types.TriggerSource.BBIInput;

                case TriggerSource.BBQInput:
                    return Types.TriggerSource.BBQInput;

                case TriggerSource.BBIQAuxMagnitude:
                    return Types.TriggerSource.BBIQAuxMagnitude;
                    
                case TriggerSource.BBIQAux:
                    return Types.TriggerSource.BBIQAux;

                case TriggerSource.External3:
                    return Types.TriggerSource.External_3;

                case TriggerSource.External4:
                    return Types.TriggerSource.External_4;

                case TriggerSource.PxiBackplane:
                    IIntParameter pxiTriggerSource =  data.SafeGet("Pxi Backplane Trigger Line") as IIntParameter;
                    // A missing line parameter gives -1. That value, and any line outside 0 to 7,
                    // leaves the result at Free Run.
                    int trigLine = pxiTriggerSource != null ? pxiTriggerSource.Value :-1;

                    Types.TriggerSource retVal = Types.TriggerSource.FreeRun;

                    switch (trigLine)
                    {
                        case 0:
                            retVal = Types.TriggerSource.PxiTriggerBus0;
                            break;
                        case 1:
                            retVal = Types.TriggerSource.PxiTriggerBus1;
                            break;
                        case 2:
                            retVal = Types.TriggerSource.PxiTriggerBus2;
                            break;
                        case 3:
                            retVal = Types.TriggerSource.PxiTriggerBus3;
                            break;
                        case 4:
                            retVal = Types.TriggerSource.PxiTriggerBus4;
                            break;
                        case 5:
                            retVal = Types.TriggerSource.PxiTriggerBus5;
                            break;
                        case 6:
                            retVal = Types.TriggerSource.PxiTriggerBus6;
                            break;
                        case 7:
                            retVal = Types.TriggerSource.PxiTriggerBus7;
                            break;

                    }

                    return retVal;

                case TriggerSource.Internal:
                    return Types.TriggerSource.InternalTrigger;

                default:
                    // Any other value is cast by its number, which relies on the two enums sharing
                    // numbering for those members.
                    return (Types.TriggerSource)trigSource;
            }

        }


        private static void SetTriggerLevel(IDataDictionary data, IMacEngine macMeas, TriggerSource trigSource, double peakPower)
        {
            if (trigSource == TriggerSource.RFBurst)
            {
                SetRfBurstTrigLevel(data, macMeas, peakPower);
            }
            else if (trigSource == TriggerSource.Line)
            {
                // Line trigger doesn't apply here, set to 0
                macMeas.Variables["TriggerLevel"].Value = 0.0;
            }
            else if (trigSource == TriggerSource.BBIQMagnitude || trigSource == TriggerSource.BBIQAuxMagnitude)
            {
                // Each magnitude source has its own level parameter, and the level is sent to the
                // engine in dBm whatever unit the user chose.
                string triggerLevelVarName = (trigSource == TriggerSource.BBIQMagnitude) ? "BBIQ Mag Trigger Level" : "BBIQ Aux Mag Trigger Level";
                IAmplitudeParameter triggerLevel = data[triggerLevelVarName] as IAmplitudeParameter;
                if (triggerLevel != null)
                {
                    macMeas.Variables["TriggerLevel"].Value = triggerLevel.GetValue(AntennaAmplitudeUnit.Dbm);
                }
                else
                {
                    // This is the fallback used when the level parameter is missing or is not an
                    // amplitude parameter.
                    macMeas.Variables["TriggerLevel"].Value = 0.01257; // 19dB below full scale (7dBm)
                }
            }
            else if (trigSource == TriggerSource.Video)
            {
                // The video level is sent as stored, with no external gain or reference offset
                // applied. GetVideoLevel applies those separately.
                macMeas.Variables["TriggerLevel"].Value = data.SafeGet<IAmplitudeParameter>("Video Trigger Level").Value;
            }
            else if (trigSource == TriggerSource.Periodic)
            {
                IEnumParameter<PeriodTrigSyncSource> periodicTimerSyncSource = data["Periodic Timer Sync Source"] as IEnumParameter<PeriodTrigSyncSource>;
                // A periodic trigger synced to RF Burst takes the absolute RF Burst level instead
                // of the generic trigger level.
                if (periodicTimerSyncSource != null && periodicTimerSyncSource.Value == PeriodTrigSyncSource.RFBurst)
                {
                    SetRfBurstTrigLevelAbs(data, macMeas);
                }
                else
                {
                    macMeas.Variables["TriggerLevel"].Value = data.SafeGet<IDoubleParameter>("Trigger Level").Value;
                }
            }
            else
            {
                macMeas.Variables["TriggerLevel"].Value = data.SafeGet<IDoubleParameter>("Trigger Level").Value;
            }
        }

        /// <summary>
        /// Calculate video level equivalence of the amp max level for baseband modes
        /// </summary>
        public static double GetVideoLevel(IDataDictionary data)
        {
            //280364 - Take the external gain & offset into account
            return data.SafeGet<IAmplitudeParameter>("Video Trigger Level").Value
                   + GetExternalGain(data) - GetReferenceLevelOffset(data);
        }

        /// <summary>
        /// Obtain the reference level offset, considering if the reference level offset
        /// is turned on. This works like CalcExternalOffset. 
        /// </summary>
        /// <returns>
        /// Returns 0.0, if reference level offset state is off.
        /// Reference level offset otherwise.
        /// </returns>
        /// <seealso cref="CalcExternalOffset"/>
        public static double GetReferenceLevelOffset(IDataDictionary data)
        {
            //280364 - Take into account the reference level offset
            IBooleanParameter referenceLevelOffsetState = data["ReferenceLevelOffsetState"] as IBooleanParameter;
            IRelativeAmplitudeParameter refLevelOffset = data["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;

            // The offset applies only when its state is on and both parameters exist with the
            // expected types. Otherwise the result is 0 dB.
            if (referenceLevelOffsetState != null && referenceLevelOffsetState.Value && refLevelOffset != null)
            {
                return refLevelOffset.Value;
            }
            return 0.0;
        }

        /// <summary>
        /// Computes the Total external gain to be applied   
        /// based on the External Gain Switch Position
        /// </summary>
        public static double GetExternalGain(IDataDictionary data)
        {
            // Defaults to 0 dB when the selector exists but the selected gain parameter is
            // missing.
            double externalGainValue = 0.0;

            IEnumParameter<ExtGain> extGainSel = data["ExternalGainValueSelection"] as IEnumParameter<ExtGain>;
            if (extGainSel != null)
            {
                // radio buttons select which gain we use
                string gainVarName = "ExtGainDb";
                switch (extGainSel.Value)
                {
                    case ExtGain.Preamp:
                        gainVarName = "ExtGainPreampDb";
                        break;
                    case ExtGain.BTS:
                        gainVarName = "ExtGainBtsDb";
                        break;
                    case ExtGain.MS:
                        gainVarName = "ExtGainMsDb";
                        break;
                }
                IRelativeAmplitudeParameter curGain = data[gainVarName] as IRelativeAmplitudeParameter;
                if (curGain != null)
                {
                    externalGainValue = curGain.Value;
                }
            }
            else
            {
                // No radio buttons -> There is only one gain
                externalGainValue = data.SafeGet<IRelativeAmplitudeParameter>("ExtGainDb").Value;
            }
            return externalGainValue;
        }


        private static void SetTriggerDelay(IDataDictionary data, IMacEngine macMeas)
        {
            // The delay state is chosen per trigger source, so each source keeps its own on/off
            // setting.
            IBooleanParameter triggerDelayState = GetTriggerDelayState(data);
            macMeas.Variables["TriggerDelayState"].Value = triggerDelayState.Value;

            IEnumParameter<TriggerSource> trigger = data.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            // The sync source is read even when the trigger is not periodic, so the dictionary
            // must always hold this entry.
            IEnumParameter<PeriodTrigSyncSource> itPeriodicTimerSyncSource = data.SafeGet<IEnumParameter<PeriodTrigSyncSource>>("Periodic Timer Sync Source");
            bool isFreeRun = trigger.Value.Equals(TriggerSource.Free_Run);
            // A periodic timer with a Free Run sync has no event to delay from, so it is grouped
            // with Free Run.
            bool isPeriodicTimerMode = trigger.Value.Equals(TriggerSource.Periodic) && itPeriodicTimerSyncSource.Value.Equals(PeriodTrigSyncSource.Free_Run);

            // Setting the Delay to 0.0 if the Trigger Type
            // doesn't allow it or if it is set to Off (input value = false)
            if (!triggerDelayState.Value || isFreeRun || isPeriodicTimerMode)
                macMeas.Variables["TriggerDelay"].Value = 0.0;
            else
                macMeas.Variables["TriggerDelay"].Value = data.SafeGet<ITimeParameter>("Trigger Delay").Value;
        }


        private static IBooleanParameter GetTriggerDelayState(IDataDictionary data) 
        {
            IEnumParameter<TriggerSource> trigger = data.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            IBooleanParameter triggerDelayState = null;
            switch (trigger.Value)
            {
                case TriggerSource.Video:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("Video Trigger Delay State");
                    break;
                case TriggerSource.Line:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("Line Trigger Delay State");
                    break;
                case TriggerSource.RFBurst:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("RFBurst Trigger Delay State");
                    break;
                case TriggerSource.Periodic:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("Periodic Timer Trigger Delay State");
                    break;
                case TriggerSource.ProtocolOccurrence:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("Protocol Event Delay State");
                    break;
                case TriggerSource.ChannelDetection:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("Protocol ChanDetection Event Delay State");
                    break;
                case TriggerSource.ProtocolFrameAligned:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("Protocol FrameAligned Event Delay State");
                    break;
                case TriggerSource.External1:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("External1 Trigger Delay State");
                    break;
                case TriggerSource.External2:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("External2 Trigger Delay State");
                    break;
                case TriggerSource.External3:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("External3 Trigger Delay State");
                    break;
                case TriggerSource.External4:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("External4 Trigger Delay State");
                    break;
                case TriggerSource.PxiBackplane:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("Pxi Backplane Trigger Delay State");
                    break;
                case TriggerSource.Internal:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("Internal Trigger Delay State");
                    break;
                case TriggerSource.BBIQMagnitude:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("BBIQ Mag Trigger Delay State");
                    break;
                case TriggerSource.BBIInput:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("BBIQ I Trigger Delay State");
                    break;
                case TriggerSource.BBQInput:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("BBIQ Q Trigger Delay State");
                    break;
                case TriggerSource.BBPower:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("BBIQ I Input Trigger Delay State");
                    break;
                case TriggerSource.BBIQAux:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("BBIQ Q Input Trigger Delay State");
                    break;
                case TriggerSource.BBIQAuxMagnitude:
                    triggerDelayState = data.SafeGet<IBooleanParameter>("BBIQ Aux Mag Trigger Delay State");
                    break;
                default:
                    // Sources without a dedicated delay state fall back to the shared "Trigger
                    // Delay State" entry.
                    triggerDelayState = data.SafeGet<IBooleanParameter>("Trigger Delay State");
                    break;
            }
            return triggerDelayState;
        }

        private static void SetTriggerSlope(IDataDictionary data, IMacEngine macMeas)
        {
            //trigger slope could be null if this is Video trigger and Free Run
            if (macMeas.Variables["TriggerSlope"] != null)
            {
                IEnumParameter<Slope> triggerSlope = data.SafeGet<IEnumParameter<Slope>>("Trigger Slope");
                // Slope values other than FALLING and RISING leave the engine's slope unchanged.
                switch (triggerSlope.Value)
                {
                    case Slope.FALLING:
                        macMeas.Variables["TriggerSlope"].Value = BriroDor.MAC.PhysicsEnums.TriggerSlope.Falling;
                        break;

                    case Slope.RISING:
                        macMeas.Variables["TriggerSlope"].Value = BriroDor.MAC.PhysicsEnums.TriggerSlope.Rising;
                        break;

                }   //switch
            }
        }

        private static void SetOtherTriggerParameters(IDataDictionary data, IMacEngine macMeas)
        {
            // Engines that have a holdoff-mode variable receive the time and on/off state
            // separately. Other engines get a holdoff of 0.0 to mean off.
            if (macMeas.Variables.Contains("TriggerHoldoffMode"))
            {
                macMeas.Variables["TriggerHoldoff"].Value = data.SafeGet<ITimeParameter>("Trigger Holdoff").Value;
                macMeas.Variables["TriggerHoldoffMode"].Value = data.SafeGet<IBooleanParameter>("Trigger Holdoff State").Value;
            }
            else
            {
                IBooleanParameter tophTriggerHoldoffState = data.SafeGet<IBooleanParameter>("Trigger Holdoff State");
                if (tophTriggerHoldoffState.Value)
                {
                    macMeas.Variables["TriggerHoldoff"].Value = data.SafeGet<ITimeParameter>("Trigger Holdoff").Value;
                }
                else
                {
                    macMeas.Variables["TriggerHoldoff"].Value = 0.0;
                }
            }

            // The holdoff type is written only when both the engine and the dictionary define it.
            if (macMeas.Variables.Contains("TriggerHoldoffType") && data.Contains("Trigger Holdoff Type"))
            {
                IEnumParameter<TriggerHoldoffType> tophTrigHoldoffType = data.SafeGet<IEnumParameter<TriggerHoldoffType>>("Trigger Holdoff Type");
                macMeas.Variables["TriggerHoldoffType"].Value = tophTrigHoldoffType.Value;
            }

            macMeas.Variables["AutoTriggerTime"].Value = data.SafeGet<ITimeParameter>("Automatic Trigger Time").Value;
            macMeas.Variables["AutoTrigger"].Value = data.SafeGet<IBooleanParameter>("Automatic Trigger Time State").Value;

            if (macMeas.Variables.Contains("RfBurstTriggerLevelType"))
            {
                IEnumParameter<RfBurstTriggerLevelType> levelType = data.SafeGet<IEnumParameter<RfBurstTriggerLevelType>>("RFBurst Trigger Level Type");
                if (levelType.Value == RfBurstTriggerLevelType.ABSOLUTE)
                {
                    macMeas.Variables["RfBurstTriggerLevelType"].Value = RfBurstTriggerLevelType.ABSOLUTE;
                }
                else
                {
                    Hashtable PlatformDatabase = data.SafeGet("PlatformDatabase") as Hashtable;
                    // The relative type is sent to the engine only when the platform supports
                    // relative levels. Otherwise the engine is told ABSOLUTE, because the level
                    // was already converted to absolute in software.
                    if (PlatformDatabase != null && (bool)PlatformDatabase["RFBurst Trigger Rel Available"])
                    {
                        macMeas.Variables["RfBurstTriggerLevelType"].Value = RfBurstTriggerLevelType.RELATIVE;
                    }
                    else
                    {
                        macMeas.Variables["RfBurstTriggerLevelType"].Value = RfBurstTriggerLevelType.ABSOLUTE;
                    }
                }
            }

            if (macMeas.Variables["RfBurstTriggerBandwidth"] != null)
            {
                IEnumParameter<RfBurstTriggerBandwidth> triggerBandwidth = data.SafeGet<IEnumParameter<RfBurstTriggerBandwidth>>("RFBurst Trigger Bandwidth");
                macMeas.Variables["RfBurstTriggerBandwidth"].Value = triggerBandwidth.Value;
            }

            IBooleanParameter tvTriggerAvailable = data.SafeGet<IBooleanParameter>("TV Trigger Available");
            // TV settings are written only when the TV trigger is available and the engine defines
            // all three TV variables.
            if (tvTriggerAvailable.Value && macMeas.Variables.Contains("TV Trigger Line")
                   && macMeas.Variables.Contains("TV Trigger Field") && macMeas.Variables.Contains("TV Trigger Standard"))
            {     // TV Trigger may not exist yet
                
                // set TV value
                macMeas.Variables["TV Trigger Line"].Value = data.SafeGet<IIntParameter>("TV Trigger Line").Value;
                macMeas.Variables["TV Trigger Field"].Value = data.SafeGet<IEnumParameter<TVTriggerField>>("TV Trigger Field").Value;
                macMeas.Variables["TV Trigger Standard"].Value = data.SafeGet<IEnumParameter<TVTriggerStandard>>("TV Trigger Standard").Value;
            }
        }

        private static void SetPeriodTrigSyncSource(IDataDictionary data, IMacEngine macMeas)
        {
            // Each periodic-timer variable is written only if the engine defines it. Engines
            // without that variable are left unchanged.
            if (macMeas.Variables["FrameTriggerSync"] != null)
            {
                IEnumParameter<PeriodTrigSyncSource> syncSource = data.SafeGet<IEnumParameter<PeriodTrigSyncSource>>("Periodic Timer Sync Source");

                switch (syncSource.Value)
                {
                    case PeriodTrigSyncSource.Free_Run:
                        macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.FreeRun;
                        break;

                    case PeriodTrigSyncSource.External1:
                        macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.External1;
                        break;

                    case PeriodTrigSyncSource.External2:
                        macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.External2;
                        break;

                    case PeriodTrigSyncSource.Video:
                        macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.Video;
                        break;

                    case PeriodTrigSyncSource.RFBurst:
                        macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.RFBurst;
                        break;

                    case PeriodTrigSyncSource.PxiBackplane:
                        {
                            IIntParameter pxiTriggerSource = data.SafeGet("Pxi Backplane Trigger Line") as IIntParameter;
                            // A missing line parameter, or a line outside 0 to 7, leaves the frame
                            // sync unchanged.
                            int trigLine = pxiTriggerSource != null ? pxiTriggerSource.Value : -1;
                            switch (trigLine)
                            {

                                case 0:
                                    macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.PxiTriggerBus0;
                                    break;
                                case 1:
                                    macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.PxiTriggerBus1;
                                    break;
                                case 2:
                                    macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.PxiTriggerBus2;
                                    break;
                                case 3:
                                    macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.PxiTriggerBus3;
                                    break;
                                case 4:
                                    macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.PxiTriggerBus4;
                                    break;
                                case 5:
                                    macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.PxiTriggerBus5;
                                    break;
                                case 6:
                                    macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.PxiTriggerBus6;
                                    break;
                                case 7:
                                    macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.PxiTriggerBus7;
                                    break;
                            }
                        } break;

                    case PeriodTrigSyncSource.Internal:
                        macMeas.Variables["FrameTriggerSync"].Value = Types.PeriodTrigSyncSource.Internal;
                        break;

                }
            }

            if (macMeas.Variables["FrameTriggerPeriod"] != null)
            {
                macMeas.Variables["FrameTriggerPeriod"].Value = data.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
            }

            if (macMeas.Variables["FrameTrigOffsetOnce"] != null)
            {
                // Calculate periodic timer offset (MUI), including the start delay
                ITimeParameter periodicTimerOffsetMUISave = data.SafeGet<ITimeParameter>("Periodic Timer Offset MUI Save");
                ITimeParameter periodicTimerOffsetMUI = data.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");

                double startDelay = periodicTimerOffsetMUISave.Value; // No math, just to be clear conceptually
                double offset = periodicTimerOffsetMUI.Value; 

                // The one-time offset is the user offset plus the saved start delay. For example,
                // an offset of 1 ms with a saved start delay of 0.5 ms gives 1.5 ms.
                macMeas.Variables["FrameTrigOffsetOnce"].Value = offset + startDelay;
            }

            if (macMeas.Variables["FrameTrigSyncRfBurstBandwidth"] != null)
            {
                IEnumParameter<RfBurstTriggerBandwidth> triggerBandwidth = data.SafeGet<IEnumParameter<RfBurstTriggerBandwidth>>("Period Timer RfBurst Trigger Bandwidth");
                macMeas.Variables["FrameTrigSyncRfBurstBandwidth"].Value = triggerBandwidth.Value;
            }
        }

        /// <summary>
        /// Sets the MAC trigger level according to the Measurement Settings.
        /// </summary>
        /// <param name="data">The data dictionary</param>
        /// <param name="macMeas">The mac engine to set the trigger level for</param>
        /// <param name="peakPower">The peak power of the acquired data in dBm.  If &lt; -200, then peak power was not determined.</param>
        private static void SetRfBurstTrigLevel(IDataDictionary data, IMacEngine macMeas, double peakPower)
        {
            IEnumParameter<RfBurstTriggerLevelType> levelType = data.SafeGet<IEnumParameter<RfBurstTriggerLevelType>>("RFBurst Trigger Level Type");

            // Level types other than ABSOLUTE and RELATIVE leave the engine level unchanged.
            switch (levelType.Value)
            {
                case RfBurstTriggerLevelType.ABSOLUTE:
                {
                    SetRfBurstTrigLevelAbs(data, macMeas);
                    break;
                }
                case RfBurstTriggerLevelType.RELATIVE:
                {
                    // The relative level is written to the engine as-is only when the platform
                    // reports "RFBurst Trigger Rel Available". Otherwise the relative setting is
                    // turned into an absolute level in software from the measured peak power.
                    Hashtable PlatformDatabase = data.SafeGet("PlatformDatabase") as Hashtable;
                    if (PlatformDatabase != null && (bool)PlatformDatabase["RFBurst Trigger Rel Available"])
                    {
                        macMeas.Variables["TriggerLevel"].Value = data.SafeGet<IRelativeAmplitudeParameter>("RFBurst Trigger Level Rel").Value;
                        break; 
                    }

                    // Auto trigger is forced on whenever the relative level is computed in
                    // software. SetOtherTriggerParameters later writes "AutoTrigger" from the user
                    // setting, so the caller's order decides which value the engine keeps.
                    macMeas.Variables["AutoTrigger"].Value = true;
                    // Any peak power of -200 or below counts as "not measured". The overload
                    // without a peak power passes -999.0 to land here, so the absolute level is
                    // used instead.
                    if (peakPower > -200)
                    {
                        AdjustRfBurstRel(macMeas, data, peakPower);
                    }
                    else
                    {
                        SetRfBurstTrigLevelAbs(data, macMeas);
                    }
                    break;
                }
            }
        }

        private static void SetRfBurstTrigLevelAbs(IDataDictionary data, IMacEngine macMeas)
        {
            macMeas.Variables["TriggerLevel"].Value = data.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs").Value;
        }
        
        /// <summary>
        /// Without a measured peak power, -999.0 is passed, so a relative level falls back to the
        /// absolute one.
        /// </summary>
        public static double GetRfBurstTrigLevel(IDataDictionary data)
        {
            return GetRfBurstTrigLevel(data, -999.0);
        }

        /// <summary>
        /// This returns the level without writing to the engine. A level type other than ABSOLUTE
        /// or RELATIVE gives 0.0.
        /// </summary>
        public static double GetRfBurstTrigLevel(IDataDictionary data, double peakPower)
        {
            double retVal = 0.0;
            IEnumParameter<RfBurstTriggerLevelType> levelType = data.SafeGet<IEnumParameter<RfBurstTriggerLevelType>>("RFBurst Trigger Level Type");

            switch (levelType.Value)
            {
                case RfBurstTriggerLevelType.ABSOLUTE:
                {
                    retVal = GetRfBurstTrigLevelAbs(data);
                    break;
                }
                case RfBurstTriggerLevelType.RELATIVE:
                {
                    Hashtable PlatformDatabase = data.SafeGet("PlatformDatabase") as Hashtable;
                    if (PlatformDatabase != null && (bool)PlatformDatabase["RFBurst Trigger Rel Available"]) 
			        {
                        retVal = data.SafeGet<IRelativeAmplitudeParameter>("RFBurst Trigger Level Rel").Value;
                        break; 
			        }

                    if (peakPower > -200)
                    {
                        // For example, a 5 dBm peak with a -20 dB relative level returns -15 dBm.
                        // This follows the same arithmetic as AdjustRfBurstRel, but this method
                        // only returns the value and writes nothing to the engine.
                        retVal = peakPower + data.SafeGet<IRelativeAmplitudeParameter>("RFBurst Trigger Level Rel").Value;
                    }
                    else
                    {
                        // The absolute level is read here through the amplitude
                        // interface, while GetRfBurstTrigLevelAbs reads the "Hw" variant. The two
                        // paths can therefore return different absolute values.
                        retVal = data.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs").Value;
                    }
                    break;
                }
            }
            return retVal;
        }


        /// <summary>
        /// Get the RFBurst Absolute Trigger Level
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double GetRfBurstTrigLevelAbs(IDataDictionary data)
        {
            // Use the hardware trigger level instead of the trigger level UI setting - 
            // the absolute trigger level UI setting may have been overridden by external gain.
            // See documentation for "RFBurst Trigger Level Abs" for more information.
            return data.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs Hw").Value;
        }


        /// <summary>
        /// Adjust the RfBurst Trigger Lev cached value based on current peak power.
        /// </summary>
        /// <param name="macMeas">MAC Engine</param>
        /// <param name="data">The data dictionary</param>        
        /// <param name="peakPower">Peak powerlevel</param>
        /// <seealso cref="AdjustRfBurstRel&lt;T>(IMacEngine, IDataDictionary, IList&lt;T>, bool)"/>
        public static void AdjustRfBurstRel(IMacEngine macMeas, IDataDictionary data, double peakPower)
        {
            Hashtable PlatformDatabase = data.SafeGet("PlatformDatabase") as Hashtable;
            // When the platform handles relative levels itself, the engine already holds the
            // relative value and nothing is changed. Otherwise the level becomes peak plus offset.
            // For example, a -10 dBm peak with a -25 dB relative level gives -35 dBm.
            if (PlatformDatabase != null && (bool)PlatformDatabase["RFBurst Trigger Rel Available"])
            {
                return;
            }

            double trigLev = data.SafeGet<IRelativeAmplitudeParameter>("RFBurst Trigger Level Rel").Value;
            double val = peakPower + trigLev;
            macMeas.Variables["TriggerLevel"].Value = val;
        }

        /// <summary>
        /// Determine the current peak power and call AdjustRfBurstRel 
        /// to adjust the RFBurst trigger level. The current peak power is determined 
        /// from a supplied trace. 
        /// </summary>
        /// <typeparam name="T">The trace item type, it may be complex, double or uint32</typeparam>
        /// <param name="macMeas">MAC Engine</param>
        /// <param name="data">The data dictionary</param>
        /// <param name="trace">The trace to determine the peak power level from</param>
        /// <param name="isIQtrace">
        /// <c>true</c>if the trace was in IQ; <c>false</c> otherwise.
        /// </param>
        /// <seealso cref="AdjustRfBurstRel(IMacEngine, IDataDictionary, double)"/>
        public static void AdjustRfBurstRel<T>(IMacEngine macMeas, IDataDictionary data, IList<T> trace, bool isIQtrace = false)
        {
            double peakPower = GetPeakPower(trace, isIQtrace);
            // The detected peak is stored in the dictionary before the level is adjusted, so it
            // can be read back even when AdjustRfBurstRel leaves the engine untouched.
            data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value = peakPower;
            AdjustRfBurstRel(macMeas, data, peakPower);
        }

        /// <summary>
        /// Determine the current peak power and call AdjustRfBurstRel 
        /// to adjust the RFBurst trigger level. The current peak power is determined 
        /// from a supplied trace of specified range. 
        /// </summary>
        /// <typeparam name="T">The trace item type, it may be complex, double or uint32</typeparam>
        /// <param name="macMeas">MAC Engine</param>
        /// <param name="data">The data dictionary</param>
        /// <param name="trace">The trace to determine the peak power level from</param>
        /// <param name="range">The range of the trace to consider when calculating the peak power level</param>
        /// <param name="isIQtrace">
        /// <c>true</c> if the trace was of IQ type; <c>false</c> otherwise
        /// </param>
        /// <remarks>
        /// This overload should be used when specifying the trace range. 
        /// If the trace range is bigger than the trace, the trace range will be set to the trace count.
        /// </remarks>
        /// <seealso cref="AdjustRfBurstRel(IMacEngine, IDataDictionary, double)"/>
        public static void AdjustRfBurstRel<T>(IMacEngine macMeas, IDataDictionary data, IList<T> trace, int range, bool isIQtrace)
        {
            if (isIQtrace)
            {
                range *= 2;
            }
            if (range > trace.Count)
            {
                range = trace.Count;
            }
            double peakPower = GetPeakPower(trace, range, isIQtrace);
            data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value = peakPower;
            AdjustRfBurstRel(macMeas, data, peakPower);
        }

        /// <summary>
        /// Checks if the RF Burst trigger source is relative
        /// </summary>
        /// <param name="data">The dictionary containing the required values</param>
        /// <returns>TRUE if RF Burst trigger source is relative; FALSE otherwise</returns>
        public static bool IsRfBurstRel(IDataDictionary data)
        {
            bool retVal = false;

            TriggerSource triggerSource = data.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource").Value;
            RfBurstTriggerLevelType levelType = data.SafeGet<IEnumParameter<RfBurstTriggerLevelType>>("RFBurst Trigger Level Type").Value;
            if ((triggerSource == TriggerSource.RFBurst) && (levelType == RfBurstTriggerLevelType.RELATIVE))
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Get the peak power level in dBm from a given trace (in full data size)
        /// </summary>
        /// <typeparam name="T">The trace item type, it may be complex, double or uint32</typeparam>
        /// <param name="trace">The trace to reference the peak power level</param>
        /// <param name="isIQtrace">
        /// <c>true</c> if the trace is IQ trace; <c>false</c> otherwise
        /// </param>
        /// <returns>The peak power level</returns>
        private static double GetPeakPower<T>(IList<T> trace, bool isIQtrace)
        {
            return GetPeakPower(trace, trace.Count, isIQtrace);
        }

        /// <summary>
        /// Get the peak power level in dBm from a given trace
        /// </summary>
        /// <typeparam name="T">The trace item type, it may be complex, double or uint32</typeparam>
        /// <param name="trace">The trace to reference the peak power level</param>
        /// <param name="traceLength">Length of the trace to consider</param>
        /// <param name="isIqTrace">
        /// <c>true</c> if the trace is IQ trace; <c>false</c> otherwise
        /// </param>
        /// <returns>The peak power level</returns>
        private static double GetPeakPower<T>(IList<T> trace, int traceLength, bool isIqTrace)
        {
            double dblPeakPower;
            if (isIqTrace)
            {
                // For an IQ trace the peak is the largest squared magnitude, converted to dBm. For
                // other traces the largest raw value is taken as the peak in dBm, with no
                // conversion.
                double magSqrMax = MathUtilities.MagSqrMax(trace, traceLength);
                dblPeakPower = CalcCompPeakMethod.MagSqToDBm(magSqrMax);
            }
            else
            {
                dblPeakPower = MathUtilities.Max(trace, traceLength);
            }
            return dblPeakPower;
        }


        private static void SetAuxTriggerCfAndBW(IDataDictionary data, IMacEngine macMeas)
        {
            // Both lookups use "as". A missing entry gives null and would throw when Value is read
            // below.
            IFrequencyParameter bbAuxMagTriggerBW = data["BBIQ Aux Mag Trigger BW"] as IFrequencyParameter;
            IFrequencyParameter bbAuxMagTriggerCF = data["BBIQ Aux Mag Trigger CF"] as IFrequencyParameter;

            // Update double value in parameter, since it may have been set to default(NaN) on a previous BB run 
            if (macMeas.Variables.Contains("BBAuxChannelBandwidth"))
            {
                macMeas.Variables["BBAuxChannelBandwidth"].Value = bbAuxMagTriggerBW.Value;
                // The bandwidth is read back from the engine into the parameter, so the parameter
                // holds whatever value the engine accepted. The center frequency is not read back.
                bbAuxMagTriggerBW.Value = (double)macMeas.Variables["BBAuxChannelBandwidth"].Value;
            }
            if (macMeas.Variables.Contains("BBAuxChannelCenterFrequency"))
            {
                macMeas.Variables["BBAuxChannelCenterFrequency"].Value = bbAuxMagTriggerCF.Value;
            }
        }


        /// <summary>
        /// Check to see if a given trigger source is supported based on a given input
        /// </summary>
        /// <param name="signalInput"></param>
        /// <param name="triggerSource"></param>
        /// <returns></returns>
        public static bool InputSupportsTriggerSource(SignalInput signalInput, TriggerSource triggerSource)
        {
            switch (signalInput)
            {
                case SignalInput.BaseBandIQInput:
                    switch (triggerSource)
                    {
                        // Supported Trigger Sources...
                        case TriggerSource.Free_Run:
                        case TriggerSource.External1:
                        case TriggerSource.External2:
                        case TriggerSource.BBPower:
                        case TriggerSource.BBIInput:
                        case TriggerSource.BBQInput:
                        case TriggerSource.BBIQMagnitude:
                        case TriggerSource.BBIQAux:
                        case TriggerSource.BBIQAuxMagnitude:
                        case TriggerSource.External3:
                        case TriggerSource.External4:
                        case TriggerSource.PxiBackplane:
                        case TriggerSource.Internal:
                            return true;

                        // Unsupported Trigger Sources...
                        case TriggerSource.Line:
                        case TriggerSource.Video:
                        case TriggerSource.RFBurst:
                        case TriggerSource.Periodic:
                        case TriggerSource.TV:
                        case TriggerSource.Polarity:
                        case TriggerSource.EnvelopePeak:
                        case TriggerSource.Wideband:
                        case TriggerSource.Auxiliary:
                        case TriggerSource.ProtocolOccurrence:
                        case TriggerSource.ChannelDetection:
                        case TriggerSource.ProtocolFrameAligned:
                            return false;
                    }
                    // A trigger source not listed for this input falls through to the final return
                    // false.
                    break;

                case SignalInput.RFInput:
                case SignalInput.Second_RF_Input:
                case SignalInput.RFInput_12dB_Preamp:
                    switch (triggerSource)
                    {
                        // Supported Trigger Sources...
                        case TriggerSource.Free_Run:
                        case TriggerSource.Line:
                        case TriggerSource.External1:
                        case TriggerSource.External2:
                        case TriggerSource.Video:
                        case TriggerSource.RFBurst:
                        case TriggerSource.TV:
                        case TriggerSource.Polarity:
                        case TriggerSource.EnvelopePeak:
                        case TriggerSource.Periodic:
                        case TriggerSource.Wideband:
                        case TriggerSource.Auxiliary:
                        case TriggerSource.External3:
                        case TriggerSource.External4:
                        case TriggerSource.ProtocolOccurrence:
                        case TriggerSource.ChannelDetection:
                        case TriggerSource.ProtocolFrameAligned:
                        case TriggerSource.PxiBackplane:
                        case TriggerSource.Internal:
                            return true;

                        // Unsupported Trigger Sources...
                        case TriggerSource.BBPower:
                        case TriggerSource.BBIInput:
                        case TriggerSource.BBQInput:
                        case TriggerSource.BBIQMagnitude:
                        case TriggerSource.BBIQAuxMagnitude:
                        case TriggerSource.BBIQAux:
                            return false;
                    }
                    break;

                case SignalInput.Stepped_IQ_Input:
                // These stepped IQ inputs reject every trigger source, including Free Run.
                case SignalInput.Stepped_RF_IQ_Input:
                    // No trigger source is supported on the stepped IQ inputs.
                    return false;

                default:
                    return false;
            }
            // Unsupported
            return false;
        }

        /// <summary>
        /// Check to see if a given trigger source is supported based on a given BBIQ input
        /// </summary>
        /// <param name="bbiqInput"></param>
        /// <param name="triggerSource"></param>
        /// <returns></returns>
        public static bool BbiqInputSupportsTriggerSource(BbiqSignalInput bbiqInput, TriggerSource triggerSource)
        {
            // The Aux magnitude trigger is not available when the BBIQ input is the Aux path.
            if (bbiqInput == BbiqSignalInput.AuxPath && triggerSource == TriggerSource.BBIQAuxMagnitude)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determine whether protocol frame aligned event triggers are available with this instrument
        /// </summary>
        public static bool ProtocolTriggerAvailable(IDataDictionary data)
        {
            // A direct cast is used here, so a missing platform database or key throws instead of
            // returning false.
            Hashtable PlatformDatabase = (Hashtable)data.SafeGet("PlatformDatabase");
            return (bool)PlatformDatabase["Protocol FrameAligned Event Available"];
        }

        /// <summary>
        /// Determine whether protocol channel detection event triggers are available with this instrument
        /// </summary>
        public static bool ProtocolChanDetEventAvail(IDataDictionary data)
        {
            Hashtable PlatformDatabase = (Hashtable)data.SafeGet("PlatformDatabase");
            return (bool)PlatformDatabase["Protocol ChanDetection Event Available"];
        }

        /// <summary>
        /// Determine whether protocol event triggers are available with this instrument
        /// </summary>
        public static bool ProtocolEventAvail(IDataDictionary data)
        {
            Hashtable PlatformDatabase = (Hashtable)data.SafeGet("PlatformDatabase");
            return (bool)PlatformDatabase["Protocol Event Available"];
        }


        /// <summary>
        /// Determine if 2 External Trigger Pulse State and Width are available
        /// </summary>
        public static bool ExtTriggerPulseSetAvailable(IDataDictionary data)
        {
            Hashtable PlatformDatabase = (Hashtable)data.SafeGet("PlatformDatabase");
            return (bool)PlatformDatabase["External1 Trigger Pulse Set"];
        }

        /// <summary>
        /// Determine if auto holdoff is available.
        /// </summary>
        public static bool TrigAutoHoldoffAvailable(IDataDictionary data)
        {
            // The stepped-buckets mode check runs first, so auto holdoff is reported unavailable
            // there without reading the platform database.
            if (InputOutputUtility.IsSteppedBucketsModeSupported(data)) { return false; }

            Hashtable PlatformDatabase = (Hashtable)data.SafeGet("PlatformDatabase");
            return (bool)PlatformDatabase["Trig Auto-Holdoff Available"];
        }


        // Check to see whether the periodic timer is available
        public static bool PeriodicTimerAvailable(IDataDictionary data)
        {
            Hashtable PlatformDatabase = (Hashtable)data.SafeGet("PlatformDatabase");
            return (bool)PlatformDatabase["Periodic Timer Available"];
        }


        /// <summary>
        /// Does this instrument have the PXI backplane trigger capabilities?
        /// </summary>        
        /// <param name="data">The dictionary containing the required values</param>
        /// <returns>
        /// True if the PXI backplane trigger is available; false otherwise.
        /// </returns>
        public static bool PxiBackplaneTriggerAvailable(IDataDictionary data)
        {
            Hashtable PlatformDatabase = (Hashtable) data.SafeGet("PlatformDatabase");
            return (bool)PlatformDatabase["Pxi Backplane Trigger Available"];
        }

        /// <summary>
        /// Does this instrument have the Internal Trigger capabilities?
        /// </summary>        
        /// <param name="data">The dictionary containing the required values</param>
        /// <returns>
        /// True if the internal trigger is available; false otherwise.
        /// </returns>
        public static bool InternalTriggerAvailable(IDataDictionary data)
        {
            Hashtable PlatformDatabase = (Hashtable) data.SafeGet("PlatformDatabase");
            return (bool)PlatformDatabase["Internal Trigger Available"];
        }

        /// <summary>
        /// Does this instrument have the ZeroSpan delay comp capabilities?
        /// </summary>        
        /// <param name="data">The dictionary containing the required values</param>
        /// <returns>
        /// Returns true only if ZeroSpanDelayComp is Available, false otherwise.
        /// </returns>
        public static bool ZeroSpanDelayCompAvailable(IDataDictionary data)
        {
            Hashtable PlatformDatabase = (Hashtable) data.SafeGet("PlatformDatabase");
            return (bool)PlatformDatabase["ZeroSpanAvailable"];
        }

        /// <summary>
        /// Check to see if a given trigger source is supported based on a given input
        /// </summary>
        /// <param name="signalInput"></param>
        /// <param name="bbiqInput"></param>
        /// <param name="triggerSource"></param>
        /// <returns></returns>
        public static bool SignalPathSupportsTriggerSource(SignalInput signalInput, BbiqSignalInput bbiqInput, TriggerSource triggerSource)
        {
            if (!InputSupportsTriggerSource(signalInput, triggerSource)) return false;

            // The BBIQ path check applies only to the baseband IQ input. RF inputs ignore
            // bbiqInput.
            if ((signalInput == SignalInput.BaseBandIQInput) && (!BbiqInputSupportsTriggerSource(bbiqInput, triggerSource))) return false;

            return true;
        }

        /// <summary>
        /// Check to see if a given trigger source is supported based on wideband RBW
        /// </summary>        
        /// <param name="widebandRbw"></param>
        /// <param name="triggerSource"></param>
        /// <returns></returns>
        public static bool RbwSupportsTriggerSource(IBooleanParameter widebandRbw, TriggerSource triggerSource)
        {
            // Only the Wideband source is blocked, and only when a wideband RBW parameter exists
            // and is on. A null parameter allows every source.
            if ((widebandRbw != null) && (widebandRbw.Value) && (triggerSource == TriggerSource.Wideband)) return false;

            return true;
        }

        /// <summary>
        /// Creates a message for unavailable trigger on given signal input.
        /// </summary>        
        /// <param name="ts">The trigger</param>
        /// <param name="si">The signal input</param>
        /// <returns>The message string</returns>
        public static string FormatTriggerNotAvailableWithInputMsg(TriggerSource ts, SignalInput si)
        {
            // The GUI name is used when one is defined. Otherwise the enum member name is shown.
            string triggerName = BriroDor.Utils.EnumUtils.GetGuiName(ts) ?? ts.ToString();
            string inputName = BriroDor.Utils.EnumUtils.GetGuiName(si) ?? si.ToString();
            // The built-in text is used when no resource message is found. It expects the trigger
            // name in {0} and the input name in {1}.
            string msg = ApplicationResourceHelper.GetMessage(CommonResources.TriggerNotAvailableOnRF)
                ?? "{0} trigger is not available with {1} input";
            return string.Format(msg, triggerName, inputName);
        }

        /// <summary>
        /// Creates a message for unavailable trigger on wideband RBW.  
        /// </summary>        
        /// <param name="ts">The trigger</param>
        /// <returns>The message string</returns>
        public static string FormatTriggerNotAvailableWithWidebandMsg(TriggerSource ts)
        {
            string triggerName = BriroDor.Utils.EnumUtils.GetGuiName(ts) ?? ts.ToString();            
            string msg = ApplicationResourceHelper.GetMessage(CommonResources.TriggerNotAvailableWithWideband)
                ?? "{0} trigger is not available with {1} input";
            return string.Format(msg, triggerName);
        }

        /// <summary>
        /// This function will initialize all instances of the trigger source parameter to the same default value if supported.
        /// </summary>
        /// <param name="trigSrcParam">The trigger source parameter, which may be a TriggerSetParameter</param>
        /// <param name="trigSrc">TriggerSource value to be used based on supportability of the input.</param>
        public static void SetAllTrigSrcDefaultValues(IEnumParameter<TriggerSource> trigSrcParam, TriggerSource trigSrc)
        {
            SetAllTrigSrcDefaultValues(trigSrcParam, null, new TriggerSource[] { trigSrc });
        }

        /// <summary>
        /// This function will initialize all instances of the trigger source parameter to the same default value if supported.
        /// </summary>
        /// <param name="trigSrcParam">The trigger source parameter, which may be a TriggerSetParameter</param>
        /// <param name="explicitMappings">A set of explicit mappings that will be used if the signal input matches.</param>
        /// <param name="trigSrc">TriggerSource value to be used based on supportability of the input.</param>
        public static void SetAllTrigSrcDefaultValues(IEnumParameter<TriggerSource> trigSrcParam, InputToTriggerMapping[] explicitMappings, TriggerSource trigSrc)
        {
            SetAllTrigSrcDefaultValues(trigSrcParam, explicitMappings, new TriggerSource[] { trigSrc });
        }

        /// <summary>
        /// This function will initialize all instances of the trigger source parameter to the same default value if supported.
        /// </summary>
        /// <param name="trigSrcParam">The trigger source parameter, which may be a TriggerSetParameter</param>
        /// <param name="trigSrc">An array of TriggerSource values to be used based on supportability of the input.</param>
        public static void SetAllTrigSrcDefaultValues(IEnumParameter<TriggerSource> trigSrcParam, TriggerSource[] trigSrc)
        {
            SetAllTrigSrcDefaultValues(trigSrcParam, null, trigSrc);
        }

        /// <summary>
        /// The two values are tried in turn, as the two entries of the array form are.
        /// </summary>
        public static void SetAllTrigSrcDefaultValues(IEnumParameter<TriggerSource> trigSrcParam, TriggerSource trigSrc, TriggerSource altTrigSrc)
        {
            SetAllTrigSrcDefaultValues(trigSrcParam, null, new TriggerSource[] { trigSrc, altTrigSrc });
        }

        /// <summary>
        /// This function will initialize all instances of the trigger source parameter to the same default value if supported.
        /// </summary>
        /// <param name="trigSrcParam">The trigger source parameter, which may be a TriggerSetParameter</param>
        /// <param name="explicitMappings">A set of explicit mappings that will be used if the signal input matches.</param>
        /// <param name="trigSrc">An array of TriggerSource values to be used based on supportability of the input.</param>
        public static void SetAllTrigSrcDefaultValues(IEnumParameter<TriggerSource> trigSrcParam, InputToTriggerMapping[] explicitMappings, TriggerSource[] trigSrc)
        {
            TriggerSourceSetParameter trigSetParam = trigSrcParam as TriggerSourceSetParameter;

            // For a plain parameter only the first array entry is used, with no support check. An
            // empty array throws here.
            if (trigSetParam == null)   // If it's not a set, the default is easy
            {
                trigSrcParam.DefaultValue = trigSrc[0];
                return;
            }

            // Each input key in the set gets its own default, so inputs in the same set can have
            // different defaults.
            foreach (object key in trigSetParam.GetKeys())
            {
                IEnumParameter<TriggerSource> trigParm = trigSetParam.GetTrigSrcParm(key);
                // The keys of a trigger-source set are SignalInput values. Any other key type
                // makes this cast throw.
                SignalInput sigInput = (SignalInput)key;

                bool trigDefSet = false;
                if (explicitMappings != null)
                {
                    // Check whether we have an explicit mapping for this input
                    foreach (InputToTriggerMapping map in explicitMappings)
                    {
                        if (sigInput == map.SigInput && InputSupportsTriggerSource(sigInput, map.TrigSource))
                        {
                            trigParm.DefaultValue = map.TrigSource;
                            trigDefSet = true;
                            break;
                        }
                    }
                }
                
                if (!trigDefSet)
                {
                    // For this input, find the first supported (valid) trigger value in the array provided
                    for (int k = 0; k < trigSrc.Length; ++k)
                    {
                        if (InputSupportsTriggerSource(sigInput, trigSrc[k]))
                        {
                            trigParm.DefaultValue = trigSrc[k];
                            break;      // done with this key so go to the next SIGIN
                        }
                    }
                }
            } // end foreach loop
        }


        /// <summary>
        /// This function will set all instances of the trigger source parameter to the same value if supported.
        /// </summary>
        /// <param name="trigSrcParam">The trigger source parameter, which may be a TriggerSetParameter</param>
        /// <param name="trigSrc">TriggerSource value to be used based on supportability of the input.</param>
        public static void SetAllTrigSrcValues(IEnumParameter<TriggerSource> trigSrcParam, TriggerSource trigSrc)
        {
            SetAllTrigSrcValues(trigSrcParam, null, new TriggerSource[] { trigSrc });
        }

        /// <summary>
        /// This function will set all instances of the trigger source parameter to the same value if supported.
        /// </summary>
        /// <param name="trigSrcParam">The trigger source parameter, which may be a TriggerSetParameter</param>
        /// <param name="explicitMappings">A set of explicit mappings that will be used if the signal input matches.</param>
        /// <param name="trigSrc">TriggerSource value to be used based on supportability of the input.</param>
        public static void SetAllTrigSrcValues(IEnumParameter<TriggerSource> trigSrcParam, InputToTriggerMapping[] explicitMappings, TriggerSource trigSrc)
        {
            SetAllTrigSrcValues(trigSrcParam, explicitMappings, new TriggerSource[] { trigSrc });
        }
  
        /// <summary>
        /// This function will set all instances of the trigger source parameter to the same value if supported.
        /// </summary>
        /// <param name="trigSrcParam">The trigger source parameter, which may be a TriggerSetParameter</param>
        /// <param name="trigSrc">An array of TriggerSource values to be used based on supportability of the input.</param>
        public static void SetAllTrigSrcValues(IEnumParameter<TriggerSource> trigSrcParam, TriggerSource[] trigSrc)
        {
            SetAllTrigSrcValues(trigSrcParam, null, trigSrc);
        }

        /// <summary>
        /// The two values are tried in turn, as the two entries of the array form are.
        /// </summary>
        public static void SetAllTrigSrcValues(IEnumParameter<TriggerSource> trigSrcParam, TriggerSource trigSrc, TriggerSource altTrigSrc)
        {
            SetAllTrigSrcValues(trigSrcParam, null, new TriggerSource[] { trigSrc, altTrigSrc });
        }

        /// <summary>
        /// This function will set all instances of the trigger source parameter to the same value if supported.
        /// </summary>
        /// <param name="trigSrcParam">The trigger source parameter, which may be a TriggerSetParameter</param>
        /// <param name="explicitMappings">A set of explicit mappings that will be used if the signal input matches.</param>
        /// <param name="trigSrc">An array of TriggerSource values to be used based on supportability of the input.</param>
        public static void SetAllTrigSrcValues(IEnumParameter<TriggerSource> trigSrcParam, InputToTriggerMapping[] explicitMappings, TriggerSource[] trigSrc)
        {
            TriggerSourceSetParameter trigSetParam = trigSrcParam as TriggerSourceSetParameter;

            // For a plain parameter only the first array entry is used, with no support or licence
            // check. An empty array throws here.
            if (trigSetParam == null) // If it's not a set, the value is easy
            {
                trigSrcParam.Value = trigSrc[0];
                return;
            }

            foreach (object key in trigSetParam.GetKeys())
            {
                // This fetches the per-input parameter through GetParameter, while the
                // default-value loop uses GetTrigSrcParm. A null result would throw on assignment.
                IEnumParameter<TriggerSource> trigParm = trigSetParam.GetParameter(key) as IEnumParameter<TriggerSource>;
                SignalInput sigInput = (SignalInput)key;

                bool trigValSet = false;
                if (explicitMappings != null)
                {
                    // Check whether we have an explicit mapping for this input
                    foreach (InputToTriggerMapping map in explicitMappings)
                    {
                        if (sigInput == map.SigInput && InputSupportsTriggerSource(sigInput, map.TrigSource))
                        {
                            trigParm.Value = map.TrigSource;
                            trigValSet = true;
                            break;
                        }
                    }
                }    

                if (!trigValSet)
                {
                    // For this input, find the first supported (valid) trigger value in the array provided
                    for (int k = 0; k < trigSrc.Length; ++k)
                    {
                        // The licence check applies only to the fallback list, not to the explicit
                        // mappings above. An unlicensed input keeps its current value.
                        if (BriroDor.Utils.IoUtils.SignalInputIsLicensed(sigInput) && InputSupportsTriggerSource(sigInput, trigSrc[k]))
                        {
                            trigParm.Value = trigSrc[k];
                            break;      // done with this key so go to the next SIGIN
                        }
                    }
                }
            } // end foreach loop
        }


        /// <summary>
        /// Determines the level of support for a specific trigger source for the current measurement.
        /// </summary>
        /// <param name="data">The dictionary containing the measurement list.</param>
        /// <param name="triggerSource">The trigger source to check</param>
        /// <returns>The support level</returns>
        public static MeasurementSupportLevel MeasurementSupportsTriggerSource(IDataDictionary data, TriggerSource triggerSource)
        {
            // If the list doesn't exist (not all measurements use it) assume full support.
            if (!data.Contains("Meas Trigger Source Support")) { return MeasurementSupportLevel.FullSupport; }

            // If the list somehow isn't the correct data type, assume full support.
            Hashtable triggerSourceSupport = data["Meas Trigger Source Support"] as Hashtable;
            if (triggerSourceSupport == null) { return MeasurementSupportLevel.FullSupport; }

            // If the trigger source isn't listed (not all are), assume full support.
            if (!triggerSourceSupport.Contains(triggerSource)) { return MeasurementSupportLevel.FullSupport; }

            // The stored value is cast straight to MeasurementSupportLevel.
            // SetMeasurementSupportsTriggerSource only ever stores that enum type.
            return (MeasurementSupportLevel)triggerSourceSupport[triggerSource];
        }

        /// <summary>
        /// See overload for higher granularity of what's supported, when not supported
        /// </summary>
        /// <param name="data"></param>
        /// <param name="triggerSource"></param>
        /// <param name="suppportsTrigSource"></param>
        public static void SetMeasurementSupportsTriggerSource(IDataDictionary data, TriggerSource triggerSource, bool suppportsTrigSource)
        {
            // A false flag maps to DisabledAndInvisible, never to DisabledButVisible. Use the
            // other overload to keep the control visible while it is disabled.
            SetMeasurementSupportsTriggerSource(data, triggerSource,
                suppportsTrigSource ? MeasurementSupportLevel.FullSupport : MeasurementSupportLevel.DisabledAndInvisible);
        }
   

        /// <summary>
        /// Enables measurement support for a given trigger source.
        /// </summary>
        /// <param name="data">The dictionary containing the list.</param>
        /// <param name="triggerSource">The trigger source to set</param>
        /// <param name="supportLevel">Specifies what level of support is given</param>
        public static void SetMeasurementSupportsTriggerSource(IDataDictionary data, TriggerSource triggerSource, MeasurementSupportLevel supportLevel)
        {
            // If the list doesn't exist (not all measurements use it) create it.
            if (!data.Contains("Meas Trigger Source Support")) { data.Add("Meas Trigger Source Support", new Hashtable()); }

            Hashtable triggerSourceSupport = data["Meas Trigger Source Support"] as Hashtable;
            // An existing entry is overwritten instead of added again. Hashtable.Add throws on a
            // duplicate key.
            if (!triggerSourceSupport.Contains(triggerSource)) { triggerSourceSupport.Add(triggerSource, supportLevel); }
            else { triggerSourceSupport[triggerSource] = supportLevel; }
        }


        /// <summary>
        /// Indicates whether the specified support level indicates that the trigger source should
        /// be enabled for the measurement.
        /// </summary>
        /// <param name="supportLevel">The level of support</param>
        /// <returns>True if it should be enabled.</returns>
        public static bool IsEnabledForMeasurement(MeasurementSupportLevel supportLevel)
        {
            // Only full support enables the control. DisabledButVisible keeps it shown but not
            // enabled.
            return supportLevel == MeasurementSupportLevel.FullSupport;
        }

        /// <summary>
        /// Indicates whether the specified support level indicates that the trigger source should
        /// be visible for the measurement.
        /// </summary>
        /// <param name="supportLevel">The level of support</param>
        /// <returns>True if it should be visible.</returns>
        public static bool IsVisibleForMeasurement(MeasurementSupportLevel supportLevel)
        {
            return supportLevel != MeasurementSupportLevel.DisabledAndInvisible;
        }

        public static void UpdateEnabledTrigSrcList(TriggerSourceSetParameter trigSrcObj, TriggerSource defaultTrigSrc, List<TriggerSource> activeTrigSrcList, List<TriggerSource> allTrigSrcList)
        {
            // With the baseband IQ input selected, nothing is updated and the enabled list is left
            // as it is.
            if (IoUtils.InputPortValue == SignalInput.BaseBandIQInput)
            {
                return;
            }

            TriggerSource curVal = trigSrcObj.Value;
            TriggerSource prevValue = trigSrcObj.PreviousValue;

            // When the value has not changed, the previous value is treated as Free Run. prevValue
            // is not used again afterward.
            if (prevValue == curVal)
            {
                prevValue = TriggerSource.Free_Run;
            }

            // A current value that is no longer active falls back to Free Run, which is assumed
            // always to be available.
            if (!activeTrigSrcList.Contains(curVal))
            {
                trigSrcObj.Value = TriggerSource.Free_Run;
            }

            EnumMemberInfo[] enumMembers = trigSrcObj.Members.GetEnumMemberInfo();

            // The default is moved to Free Run when the requested default is inactive. Otherwise
            // the requested source is re-enabled first, so the default never names a disabled
            // member.
            if (!activeTrigSrcList.Contains(defaultTrigSrc))
            {
                trigSrcObj.DefaultValue = TriggerSource.Free_Run;  // The default is no longer enabled.
            }
            else if (trigSrcObj.DefaultValue != defaultTrigSrc)
            {
                EnableTrigSource(trigSrcObj, defaultTrigSrc);
                trigSrcObj.DefaultValue = defaultTrigSrc;
            }

            foreach (EnumMemberInfo emi in enumMembers)
            {
                TriggerSource ts = (TriggerSource)emi.EnumValue;

                // Only members listed in allTrigSrcList are toggled. Sources outside that list
                // keep their enabled state untouched.
                if (allTrigSrcList.Contains(ts))
                {
                    if (!activeTrigSrcList.Contains(ts))
                    {
                        if (emi.Enabled)
                        {
                            emi.Enabled = false;
                        }
                    }
                    else
                    {
                        if (!emi.Enabled)
                        {
                            emi.Enabled = true;
                        }
                    }
                }
            }
        }


        public static void EnableTrigSource(TriggerSourceSetParameter trigSrcObj, TriggerSource trigSrc)
        {
            EnumMemberInfo[] enumMembers = trigSrcObj.Members.GetEnumMemberInfo();

            foreach (EnumMemberInfo emi in enumMembers)
            {
                TriggerSource ts = (TriggerSource)emi.EnumValue;

                // Only the first matching member is enabled. A member that is already enabled is
                // left untouched.
                if (ts == trigSrc && !emi.Enabled)
                {
                    emi.Enabled = true;
                    break;
                }
            }

            return;
        }

        
        public static void SetDisabledMessagesForIFPathSelection(IDataDictionary data, Func<String> getDisableMsg)
        {
            // Disabled-state messages are set only while the RF input is selected.
            if (IoUtils.InputPortValue != SignalInput.RFInput)
            {
                return;
            }

            IEnumParameter trigParm = data.SafeGet<IEnumParameter>("TriggerSource");
            ActiveIFDatabase database = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            List<TriggerSource> rfTrgList = database.GetSupportedTrigSourceList();
            List<TriggerSource> rfTrgListAll = database.TrigSrcListRfAll;

            // These are the RF sources the active IF path excludes: present in the full RF list
            // but missing from the supported list.
            var excludedSrcs = from trgSrc in rfTrgListAll
                               where !rfTrgList.Contains(trgSrc)
                               select trgSrc;

            foreach (TriggerSource trgSrc in excludedSrcs)
            {
                // The callback is called once for each excluded source. Its string must contain a
                // {0} placeholder to receive the source's GUI name.
                string disableMsg = getDisableMsg();
                string msg = String.Format(disableMsg, EnumUtils.GetGuiName(trgSrc));
                EnumMemberInfo emi = trigParm.Members[trgSrc];
                emi.DisabledErrorMessage = msg;
            }
        }
        
        #endregion
     
    }

}
