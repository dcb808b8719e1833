/*
 * Holds the nodes that keep the RF envelope display's X (time) and Y (power) scale parameters in
 * step. Each class wraps one parameter taken from the shared data dictionary and hands it to
 * DataObjDepInfo, some with a list of related node types. In Adjust, each node reads the
 * dependency resolver's instigator and reacts to it. On the X side, the reference level and
 * per-division values follow the actual acquisition time while X auto scaling is on. Editing
 * either of them turns X auto scaling off, and a change in acquisition time turns it back on. On
 * the Y side, the reference level and per-division values are recomputed only when the Y
 * auto-scale node instigates, and a manual edit switches Y auto scaling off. NameStrings supplies
 * the dictionary keys for every lookup.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Hooks;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedFixWimax
{
    /// <summary>
    /// Auto adjust XScaleRefLevel.
    /// </summary>
    public class XScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Node types handed to the base constructor alongside the reference-level parameter: the
        /// position choice, the auto-scale flag and the acquisition time this node's Adjust reads.
        /// </summary>
        private static Type[] m_superiors = new Type[]{
            typeof(XScaleRefPosRfEnvDepInfo),
            typeof(XAutoScalingRfEnvDepInfo),
            typeof(ActualAcqTimeDepInfo),
        };
        private readonly IDoubleParameter m_xScaleRefLevel;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly ITimeParameter m_ActualAcqTime;

        public XScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.XRefLevel_RfEnv),
                   data,
                   m_superiors)
        {
            // The same parameter given to the base is kept here as a typed reference, so Adjust
            // can write Value directly.
            m_xScaleRefLevel = data.SafeGet <Keysight.SA.Data.IDoubleParameter>(NameStrings.XRefLevel_RfEnv);
            m_xScaleRefPos = data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.XRefPosition_RfEnv);
            m_xAutoScaling = data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.XAutoScale_RfEnv);
            m_ActualAcqTime = data.SafeGet<Keysight.SA.Data.ITimeParameter>(NameStrings.ActualAcqTime);
        }

        public override void Adjust()
        {
            // With no instigator, nothing has changed that this node should react to, so the
            // reference level is left as it is.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            } 

            string instigatorName = _dependencyResolver.Instigator.Name;
               
            // The reference level is overwritten only while X auto scaling is on. When it is off,
            // a user-entered value survives every Adjust.
            if(m_xAutoScaling.Value)
            {
                // assume pulse in anywhere on screen
                double xMin = 0;
                // The time axis is taken to run from 0 to the acquisition time. For example, with
                // 2 ms acquired, Left gives 0, Center 1 ms and Right 2 ms.
                double xCenter = m_ActualAcqTime.Value / 2;
                double xMax = m_ActualAcqTime.Value;
                int posIndex = (int)m_xScaleRefPos.Value;
                double value = 0.0;
                // The enum parameter's value is cast straight to XRefPosition. Left and any value
                // not listed both fall to the default case and yield 0.
                switch ((XRefPosition)m_xScaleRefPos.Value)
                {
                    case XRefPosition.Center:
                        value = xCenter;
                        break;
                    case XRefPosition.Right:
                        value = xMax;
                        break;
                    case XRefPosition.Left:
                    default:
                        value = xMin;
                        break;
                }
                m_xScaleRefLevel.Value = value;
            }
                     
        }  
    }

    /// <summary>
    /// Auto adjsut XScalePerDiv
    /// </summary>
    public class XScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superiors are the auto-scale flag and the acquisition time, the two inputs that the
        /// per-division calculation reads.
        /// </summary>
        private static Type[] m_superiors = new Type[]{
            typeof(XAutoScalingRfEnvDepInfo),
            typeof(ActualAcqTimeDepInfo),
        };

        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly ITimeParameter m_ActualAcqTime;

        public XScaleDivRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.XScalePerDiv_RfEnv),
                   data,
                   m_superiors)
        {
            m_xScaleDiv = data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.XScalePerDiv_RfEnv);
            m_xAutoScaling = data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.XAutoScale_RfEnv);
            m_ActualAcqTime = data.SafeGet<Keysight.SA.Data.ITimeParameter>(NameStrings.ActualAcqTime);
        }

        /// <summary>
        /// Runs on every call without checking the instigator. The only gate is the auto-scale
        /// flag.
        /// </summary>
        public override void Adjust()
        {
            if(m_xAutoScaling.Value)
            {
                    // Autoscaling parameter logic
                    double xMin = 0;
                    double xMax = m_ActualAcqTime.Value;
                    // Splits the full acquisition span over ten divisions. For example, 5 ms
                    // acquired gives 0.5 ms per division, so the whole capture fills the screen.
                    m_xScaleDiv.Value = (xMax - xMin) / 10;
            }
            
        }
    }

    /// <summary> Auto Adjust XScalePosition. </summary>
    public class XScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Only supplies the X reference-position enum as a node. It has no superiors and no Adjust
        /// override, so its value is used as set.
        /// </summary>
        public XScaleRefPosRfEnvDepInfo(IDataDictionary data) :
            base(data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.XRefPosition_RfEnv), data)
        {
        }
    }

    /// <summary>
    /// Owns the X auto-scale flag and flips it according to which node caused the current
    /// adjustment.
    /// </summary>
    public class XAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_XAutoScaleRfEnv;
        ITimeParameter m_ActualAcqTime;
        
        // Used to gate superiors
        private static Type[] m_superiors = new Type[] 
        { 
            typeof(XScaleDivRfEnvDepInfo), 
            typeof(XScaleRefLevelRfEnvDepInfo), 
            typeof(ActualAcqTimeDepInfo) 
        };

        /// <summary>
        /// Superiors are the two X scale nodes and the acquisition time; they are the instigators
        /// that Adjust tests for by name.
        /// </summary>
        public XAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.XAutoScale_RfEnv), 
                data,
                m_superiors)
        {
            m_XAutoScaleRfEnv = data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.XAutoScale_RfEnv);
            // Fetched through the base's _data indexer with a direct cast instead of SafeGet. A
            // non-null entry of another type throws InvalidCastException here, in the constructor.
            m_ActualAcqTime = (ITimeParameter)_data[NameStrings.ActualAcqTime];
        }

        public override void Adjust()
        {
            // The base adjustment runs first, and the flag changes below are applied after it.
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Instigators are told apart by comparing this name with the simple type names of the
            // node classes. A renamed class therefore stops matching.
            string instigatorName = _dependencyResolver.Instigator.Name;

            // A direct edit of per-division or reference level turns auto scaling off. Otherwise
            // the X scale nodes, which recompute only while the flag is on, would overwrite the
            // user's value.
            if (instigatorName == typeof(XScaleDivRfEnvDepInfo).Name ||
                instigatorName == typeof(XScaleRefLevelRfEnvDepInfo).Name)
            {
                m_XAutoScaleRfEnv.Value = false;
            }
            // A new acquisition time turns auto scaling back on, so the X scale again follows the
            // captured span. An instigator can match only one of the two tests, so both never fire
            // together.
            if(instigatorName == typeof(ActualAcqTimeDepInfo).Name)
            {
                m_XAutoScaleRfEnv.Value = true;
            }         
        }
    }

    /// <summary>
    /// Actual acquisition time.
    /// </summary>
    public class ActualAcqTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Wraps the acquisition-time parameter so the X nodes can name it as a superior. It has no
        /// Adjust of its own.
        /// </summary>
        public ActualAcqTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>(NameStrings.ActualAcqTime),
                   data)
        {

        }    
    }
    
    
    /// <summary>
    /// Auto adjust YScaleRefLevel.
    /// </summary>
    public class YScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superiors are the Y position and the Y auto-scale flag. Only the auto-scale node's
        /// instigation leads to a change in Adjust.
        /// </summary>
        private static Type[] m_superiors = new Type[]{
            typeof(YScaleRefPosRfEnvDepInfo),
            typeof(YAutoScalingRfEnvDepInfo)
        };
        private IDoubleParameter m_YScaleRefLevel;
        private IEnumParameter m_YScaleRefPos;
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;

        
        /// <summary>
        /// Maximum current envelope power, the input from which the auto reference level is
        /// derived.
        /// </summary>
        private IAmplitudeParameter m_MaxCurPwr;

        public YScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.YRefLevel_RfEnv),
                   data,
                  m_superiors)
        {
            m_YScaleRefLevel = data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.YRefLevel_RfEnv);
            m_YScaleDiv = data.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>(NameStrings.YScalePerDiv_RfEnv);
            m_YScaleRefPos = data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.YRefPosition_RfEnv);
            m_YAutoScaling = data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.YAutoScale_RfEnv);
            m_MaxCurPwr = data.SafeGet<Keysight.SA.Data.IAmplitudeParameter>(NameStrings.MaxCurrentRfEnvPwr);
        }

        public override void Adjust()
        {
            base.Adjust();
            
            // execute starts false, so the instigator check always runs. The auto logic proceeds
            // only when the Y auto-scale node is the instigator, whatever the superiors did.
            bool execute = false;
            // Execute Autoscaling logic independent of superiors
            if (execute == false)
            {
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }

                string instigatorName = _dependencyResolver.Instigator.Name;
                if (instigatorName == typeof(YAutoScalingRfEnvDepInfo).Name)
                {
                    execute = true;
                }
            }

            if (execute)
            {
                if (m_YAutoScaling.Value)
                {
                    // The search grid starts at 50 and steps down in 10-unit bands.
                    double startLevel = 50;
                    bool levelIsFound = false;
                    // check anomolies in power levels and set referenceLevel to default if |power| > 500
                    double maxPowerLevel = m_MaxCurPwr.Value;

                    // A NaN or out-of-range power restores the parameter's default instead. NaN
                    // fails every comparison in the loop below, so no band would ever be found for
                    // it.
                    if (double.IsNaN(maxPowerLevel) || Math.Abs(maxPowerLevel) > 500)
                    {
                        m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
                        return;
                    }
                    // Steps the band down until the power lies in [startLevel - 10, startLevel).
                    // For example, -23 stops at startLevel -20, because -23 < -20 and -23 >= -30.
                    while (!levelIsFound)
                    {
                        double nextPossibleLowLevel = startLevel - 10;
                        // find leveel where max power is between startLevel and startLevel - 10
                        if (maxPowerLevel < startLevel && maxPowerLevel >= nextPossibleLowLevel)
                        {
                            levelIsFound = true;
                        }
                        else
                        {
                            startLevel -= 10;
                        }
                    }
                    // make reflevel 10 dB larger than level
                    startLevel += 10;
                    // Continuing the example, -20 + 10 sets the reference level to -10. A power of
                    // exactly -20 stops at -10, since bands include their lower edge, and gives 0.
                    m_YScaleRefLevel.Value = startLevel;
                }
            }            
        }
    }

    /// <summary>
    /// Auto adjust YScalePerDiv
    /// </summary>
    public class YScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The only superior is the Y auto-scale flag, matching the sole instigator Adjust responds
        /// to.
        /// </summary>
        private static Type[] m_superiors = new Type[]{
            typeof(YAutoScalingRfEnvDepInfo)
        };      

        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;

        public YScaleDivRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>(NameStrings.YScalePerDiv_RfEnv),
                   data,
                  m_superiors)
        {
            m_YScaleDiv = data.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>(NameStrings.YScalePerDiv_RfEnv);
            m_YAutoScaling = data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.YAutoScale_RfEnv);            
        }

        public override void Adjust()
        {
            // As in the Y reference-level node, execute starts false, so only an instigation by
            // the Y auto-scale node can change the per-division value.
            base.Adjust();
            // Execute Autoscaling logic independent of superiors
            bool execute = false;
            if (execute == false)
            {
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }

                string instigatorName = _dependencyResolver.Instigator.Name;
                if (instigatorName == typeof(YAutoScalingRfEnvDepInfo).Name)
                {
                    execute = true;
                }
            }

            if (execute)
            {
                // While Y auto scaling is on, the per-division value is fixed at 10, whatever
                // reference level was chosen.
                if (m_YAutoScaling.Value)
                {
                    // Hardcode the scale div because it should not change depending on the value of
                    // the level reference
                    m_YScaleDiv.Value = 10;
                }
            }
        }
    }

    /// <summary> Auto Adjust YScalePosition. </summary>
    public class YScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Only supplies the Y reference-position enum as a node. It has no superiors and no Adjust
        /// override.
        /// </summary>
        public YScaleRefPosRfEnvDepInfo(IDataDictionary data) :
            base(data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.YRefPosition_RfEnv), data)
        {
        }
    }

    /// <summary>
    /// Owns the Y auto-scale flag. Unlike the X flag, nothing here turns it back on; it is only
    /// cleared.
    /// </summary>
    public class YAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_YAutoScaleRfEnv;

        // Used to gate superiors
        private static Type[] m_superiors = new Type[] 
        { 
            typeof(YScaleDivRfEnvDepInfo), 
            typeof(YScaleRefLevelRfEnvDepInfo) 
        };

        /// <summary>
        /// Superiors are the two Y scale nodes, which are the instigators Adjust checks.
        /// </summary>
        public YAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.YAutoScale_RfEnv), 
                data,
                m_superiors)
        {
            m_YAutoScaleRfEnv = data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.YAutoScale_RfEnv);
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string instigatorName = _dependencyResolver.Instigator.Name;

            // A manual change to the Y per-division or reference level clears the flag, so the
            // user's value stays in place.
            if (instigatorName == typeof(YScaleDivRfEnvDepInfo).Name ||
                instigatorName == typeof(YScaleRefLevelRfEnvDepInfo).Name)
            {
                m_YAutoScaleRfEnv.Value = false;
            }            
        }
    }

    /// <summary>
    /// Dictionary keys used with SafeGet and the _data indexer. Lookups match on the string value,
    /// not on the constant's name.
    /// </summary>
    public class NameStrings
    {
        // MSK Parameter Names
        public const string PassFail = "PassFail";
        public const string PresetMask = "PresetMask";
        public const string CurrentMaskIndex = "CurrentMaskIndex";
        

        public const string RfEnvelopeTrace = "RfEnvelopeTrace";
        public const string RfEnvTraceLength = "RfEnvTraceLength";
        public const string RFEnvelopeSelect = "RFEnvelopeSelect";

        public const string MeasMethod = "MeasMethod";
        // TX Power
        public const string TXpowerEnable = "TXpowerEnable";
        public const string TxPowerAverageState = "TxPowerAverageState";
        public const string TxPowerStartBurst = "TxPowerStartBurst";
        public const string TxPowerStopBurst = "TxPowerStopBurst";
        public const string TxPowerBurstStateArray = "TxPowerBurstStateArray";

        // TX Output power
        public const string TXOutputEnable = "TXOutputEnable";
        public const string TxOutputStartBurst = "TxOutputStartBurst";
        public const string TxOutputStopBurst = "TxOutputStopBurst";
        public const string TxOutputBurstStateArray = "TxOutputBurstStateArray";


        // SEM
        public const string NumOfOffset = "NumOfOffset";
        public const string NumOfRealOffset = "NumOfRealOffset";
        public const string SemConflictFlag = "SemConflictFlag";
        public const string TOSPLimitDataArray = "TOSPLimitDataArray";

        // Modulation Accuracy
        public const string ModAccuracyEnable = "ModAccuracyEnable";
        public const string ModStartBurst = "ModStartBurst";
        public const string ModStopBurst = "ModStopBurst";
        public const string ModBurstStateArray = "ModBurstStateArray";
        public const string ModMeasInterval = "ModMeasInterval";
        public const string ModMeasOffset = "ModMeasOffset";
        public const string ModMaxResLength = "ModMaxResLength";
        public const string ModResLength = "ModResLength";
        public const string ModResLengthSel = "ModResLengthSel";
        public const string ModSearchLength = "ModSearchLength";
        public const string ModSymTimeAdj = "ModSymTimeAdj";
        public const string ModGuardInterval = "ModGuardInterval";
        public const string ModSubCarrier = "ModSubCarrier";
        public const string ModSubCarrierNo = "ModSubCarrierNo";
        public const string ModMirror = "ModMirror";
        public const string ModTrackAmp = "ModTrackAmp";
        public const string ModTrackPhase = "ModTrackPhase";
        public const string ModTrackTiming = "ModTrackTiming";
        public const string ModEqTraining = "ModEqTraining";
        public const string ModUplinkIndex = "ModUplinkIndex";
        public const string ModFormat = "ModFormat";

        public const string EvmUpperLimitArray = "EvmUpperLimitArray";
        public const string EvmLowerLimitArray = "EvmLowerLimitArray";

        public const string ModFlatnessUpperArray = "ModFlatnessUpperArray";
        public const string ModFlatnessLowerArray = "ModFlatnessLowerArray";
        public const string ModDiffFlatnessUpper = "ModDiffFlatnessUpper";
        public const string ModDiffFlatnessLower = "ModDiffFlatnessLower";


        public const string SemFreqHoppingEnable = "SemFreqHoppingEnable";
        public const string SymbolTime = "SymbolTime";
        public const string InfoBw = "InfoBw";
        public const string VideoDecimation = "VideoDecimation";

        public const string UserRBW = "UserRBW";
        public const string ModBWRatioDouble = "ModBWRatioDouble";

        public const string SemAvailable = "SemAvailable";                         

        // Used for Aquistion offset
        public const string BurstCount = "BurstCount";
        public const string BurstType = "BurstType";
        public const string CaptureOffset = "CaptureOffset";
        public const string BurstIndex = "BurstIndex";

        public const string BurstCenterFreqArray = "BurstCenterFreqArray";
        public const string BurstAttenuationArray = "BurstAttenuationArray";
        public const string BurstGateSourceArray = "BurstGateSourceArray";
        public const string BurstPrefixArray = "BurstPrefixArray";
        public const string BurstLengthArray = "BurstLengthArray";
        public const string BurstSuffixArray = "BurstSuffixArray";

        /// <summary>
        /// The key text, with spaces, differs from the constant name; the dictionary entry must
        /// carry exactly this text.
        /// </summary>
        public const string ATU = "Arrival Time Uncertainty";

        public const string ActualAcqTime = "ActualAcqTime";
        public const string ActualSampleInterval = "ActualSampleInterval";
        /// <summary>
        /// The key text is "SampleInterval", not a form of the constant name, and it is distinct
        /// from the ActualSampleInterval key.
        /// </summary>
        public const string ActualIFBW = "SampleInterval";
        public const string ActualNumOfSamples = "ActualNumOfSamples";
        public const string SemResultArray = "SemResultArray";
        /// <summary>
        /// The key contains a space and differs from the constant name; lookups use the text as
        /// given.
        /// </summary>
        public const string ViewSelect = "View Selection";

        public const string ViewBurstIndex = "ViewBurstIndex";


        // In Combined file:
        public const string XRefLevel_RfEnv = "XRefLevel_RfEnv";
        public const string XScalePerDiv_RfEnv = "XScalePerDiv_RfEnv";
        public const string XRefPosition_RfEnv = "XRefPosition_RfEnv";
        public const string XAutoScale_RfEnv = "XAutoScale_RfEnv";
        
        /// <summary>
        /// Keys for the RF envelope Y scale parameters read and written by the Y nodes above.
        /// </summary>
        public const string YRefLevel_RfEnv = "YRefLevel_RfEnv";
        public const string YScalePerDiv_RfEnv = "YScalePerDiv_RfEnv";
        public const string YRefPosition_RfEnv = "YRefPosition_RfEnv";
        public const string YAutoScale_RfEnv = "YAutoScale_RfEnv";      
      
        /// <summary>
        /// Key of the maximum envelope power that the Y reference-level search starts from.
        /// </summary>
        public const string MaxCurrentRfEnvPwr = "MaxCurrentRfEnvPwr";
    }
}
