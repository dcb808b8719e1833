using System;
using System.Collections;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Graph;
using Keysight.SA.Data;

namespace BriroDor.Measurements.StripChart
{
    #region Dependency Information

    // Subscription to DependencyResolver - subscriptions determine at which timeslot
    // a call to "Adjust()" is performed by the resolver service
    // Look into DependencyResolver.ResolverService.cs to understand which events are handled already
    #region BlockDep

    public class RbwXDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// With an empty superior list, this object is adjusted only by its own changes.
        /// </summary>
        private static Type[] m_sups = new Type[] {};

        public RbwXDepInfo(IDataDictionary data)
            : base(data["Gaussian3dBRbw"], data, m_sups) { }
    }
    #endregion
    #region RbwDep
    public class RbwFilterBWDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = new Type[] { typeof(BriroDor.Measurements.StripChart.PresetEventDepInfo), typeof(EmcStandardDepInfo)};   
        private IEnumParameter m_rbwFilterBw;
        private IEnumParameter m_rbwShape;
        private IEnumParameter m_bwType;
        private System.Collections.Hashtable m_pdb;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        public RbwFilterBWDepInfo(IDataDictionary info)
            : base(info["Resolution Bandwidth Filter Bandwidth"], info, m_sups)
        {
            // These lookups run once at construction, so the dictionary must already hold these
            // names. The EMIReceiver resource manager supplies the disabled message.
            m_bwType = _data.SafeGet<IEnumParameter>("BW Type Bwcc");
            m_rbwFilterBw = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
            m_rbwShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            m_pdb = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = (ISAResourceManager)factory.GetResourceManager("EMIReceiver");
        }
        public override void FirstChange()
        {
        }

        public override void Adjust()
        {
            // if preset, revert back to auto RBW
            DependencyInfo instigator = _dependencyResolver.Instigator;
            // A preset restores Auto RBW first. The EMC standard branch below can still override
            // it.
            if (instigator != null && instigator is PresetEventDepInfo)
            {
                m_rbwFilterBw.Value = BriroDor.GPSA.RbwFilterBw.Auto;
            }
            
            IEnumParameter emcStd = _data.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
            // if an EMC standard is selected, the RBW is fixed by that standard.
            if (emcStd.Value != BriroDor.Types.EmcStandard.Other)
            {
                // EmcBand1 selects the band B filter with a 3 dB bandwidth type. Every other
                // standard except Other selects the band C/D filter with a 6 dB type.
                if (emcStd.Value == BriroDor.Types.EmcStandard.EmcBand1)
                {
                    // The parameter is enabled around the value write and disabled again
                    // afterwards. It is left disabled, with the standard's error message, while a
                    // standard is selected.
                    m_rbwFilterBw.Enabled = true;
                    m_rbwFilterBw.Value = BriroDor.GPSA.RbwFilterBw.Rbw_csiprBandB;  
                    m_bwType.Value = BriroDor.Types.BWTypeBwcc.ThreedB;
                }
                else
                {
                    m_rbwFilterBw.Enabled = true;
                    m_rbwFilterBw.Value = BriroDor.GPSA.RbwFilterBw.Rbw_csiprBandC_D;
                    m_bwType.Value = BriroDor.Types.BWTypeBwcc.SixdB;   
                }
           
                m_rbwFilterBw.Enabled = false;
                m_rbwFilterBw.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.FunctionUnavailableforEMCStd");
            }
            else
            {
                IBooleanParameter monitorMode = _data.SafeGet<IBooleanParameter>(BriroDor.Names.EmcStandardMonitor);

                // RBW LPFs > 100kHz are not yet tested with monitor mode coeficients.
                // if gaussian then reenable LPFs
                if (m_rbwShape.Value == BriroDor.GPSA.RbwShape.Gaussian)
                {
                    m_rbwFilterBw.Enabled = true;
                    if (monitorMode.Value)
                        m_rbwFilterBw.Value = BriroDor.GPSA.RbwFilterBw.Auto;
                }
            }
        }
    }
    #endregion

    #region RefLevelDep
    // This dependency info is associated with reference level, and is broken into two pieces:
    // 1. superiors: when a superior's value changes, this dependency info gets adjusted.
    // 2. external object: when reference level scrolls by the user, this object gets adjusted.
    //    Its value is subsequently reflected back into reference level via DependencyResolver service.
    public class RefLevelDepInfo : DataObjDepInfo
    {
        private IAmplitudeParameter m_refValue;
        private IAmplitudeParameter m_refValueUI;
        private IRelativeAmplitudeParameter m_offset;
        private IRelativeAmplitudeParameter m_extGainPreampDb;

        private static Type[] m_superiors = new Type[] {
            typeof(RefLevelOffsetDepInfo),
            typeof(ExtGainPreampDepInfo),
        };

        public RefLevelDepInfo(IDataDictionary info)
            : base(info["ReferenceLevel"], info, m_superiors)
        {
            m_refValue = (IAmplitudeParameter)_externalObj;

            m_refValue = _data.SafeGet<IAmplitudeParameter>("ReferenceLevel");
            m_offset = _data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_refValueUI = _data.SafeGet<IAmplitudeParameter>(NameStrings.YReferenceLevelUI);
            m_extGainPreampDb = _data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
        }

        /// <summary>
        /// The reference level limits are rebuilt here from the UI limits, shifted by the reference
        /// level offset and less the external preamp gain. For example, a UI minimum of -170 with
        /// an offset of 10 and a gain of 20 gives -180.
        /// </summary>
        public override void Adjust()
        {
            System.Collections.Hashtable m_pdb = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // update min/max in DD for auto coupling. 
            DependencyInfo instigator = _dependencyResolver.Instigator;
            double minBarRefLevel = m_refValueUI.MinValue + m_offset.Value - m_extGainPreampDb.Value;
            double maxBarRefLevel = m_refValueUI.MaxValue + m_offset.Value - m_extGainPreampDb.Value;
            // The order of the two writes depends on which way the range moves, so that MinValue
            // never passes MaxValue between the writes. When the new maximum is below the current
            // minimum, the minimum is lowered first. Otherwise the maximum is raised or set first,
            // then the minimum.
            if (maxBarRefLevel < m_refValue.MinValue)
            {
                m_refValue.MinValue = minBarRefLevel;
                m_refValue.MaxValue = maxBarRefLevel;

            }
            else
            {
                m_refValue.MaxValue = maxBarRefLevel;
                m_refValue.MinValue = minBarRefLevel;
            }
        }

    }
    #endregion

    #region MaxRefLevelDep

    public class MaxRefLevelDepInfo : DataObjDepInfo
    {

        private static Type[] m_superiors = new Type[] { typeof(MecAttenDepInfo), typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo),
            typeof(RefLevelOffsetDepInfo), typeof(SignalInputDepInfo), typeof(ExtGainPreampDepInfo),
            typeof(MicrowavePathControlDepInfo)
        };

        private IAmplitudeParameter m_maxRefLevel;
        private IRelativeAmplitudeParameter m_mechAtten;
        private IRelativeAmplitudeParameter m_offset;

        private IAmplitudeParameter m_maxMxrLvl;

        private IBooleanParameter m_preampState;
        private IEnumParameter m_preampBand; 
        private IRelativeAmplitudeParameter m_extGainPreampDb;
        private IEnumParameter m_microwavePathControl;


        private double m_IFHighGainDb;
        private double m_RFPreampGainDb;
        private double m_UWPreampGainDb;
        private double m_heatLimitedMaxRefLevel;
        private double m_maxMechAtten;
        private bool m_singleAtten;

        /// <summary>
        /// Maximum reference level.
        /// </summary>
        /// <param name="info"></param>
        public MaxRefLevelDepInfo(IDataDictionary info)
            : base(info[NameStrings.MaxReferenceLevel], info, m_superiors)
        {
            // information passed contains automatic binding to the external object - that which is the object of this class's dependency 
            // so I can do the assignment explictly, or utilize Data's SafeGet function which makes it easier and review more memory efficient
            m_maxRefLevel = (IAmplitudeParameter)_externalObj;


            // data object with dependency
            m_mechAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_offset = _data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_maxMxrLvl = _data.SafeGet<IAmplitudeParameter>("Max Mixer Level");
            m_preampState = _data.SafeGet<IBooleanParameter>("Internal Preamp");
            m_preampBand = _data.SafeGet<IEnumParameter>("Internal Preamp Band");
            m_extGainPreampDb = _data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_microwavePathControl = _data["Microwave Path Control"] as IEnumParameter;

            System.Collections.Hashtable m_pdb = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

            // The platform database entries are read and cast once here. A missing key or a
            // different boxed type fails at construction, not in Adjust.
            m_IFHighGainDb = BriroDor.Types.ExtensionMethods.SafeGet<double>(m_pdb, "MaxIfGainInDb");
            m_RFPreampGainDb = (double)m_pdb["PreampLowBandGainDb"];
            m_UWPreampGainDb = (double)m_pdb["PreampHighBandGainDb"];
            m_heatLimitedMaxRefLevel = (double)m_pdb["MaxRefLevel"];
            m_maxMechAtten = (double)m_pdb["MaxMechAttenuation"];
            m_singleAtten = (bool)m_pdb["SingleAttenuator"];
        }

        /// <summary>
        /// The maximum reference level is the smallest of several limits. Each limit is raised by
        /// the reference level offset and lowered by the external gain. The preamp gain and
        /// microwave path offset also lower the limits where they appear.
        /// </summary>
        public override void Adjust()
        {
            double ifGain = 0;
            double preampGain = 0;

            // get if gain
            if (m_extGainPreampDb.Enabled) { ifGain = m_extGainPreampDb.Value; }

            // get preamp gain
            if (m_preampState.Value)
            {
                if (m_preampBand.Value == BriroDor.Types.PreampBand.Low)
                {
                    preampGain =  m_RFPreampGainDb;
                }
                else
                {
                    preampGain = m_UWPreampGainDb;
                }
            }

            double singleAttenOffset = 0;

            double mechAtten = m_mechAtten.Value;
            double microwavePathOffset = 0;
            // The path control is looked up with "as" and may be absent from the dictionary. With
            // no path control, or a disabled one, the offset stays 0.
            if (m_microwavePathControl != null && m_microwavePathControl.Enabled)
            {
                // Path values not listed here add no offset.
                switch (m_microwavePathControl.Value)
                {
                    // Both the HDR and UWA require 10 dB of attenuation (per UK manual pg 62).
                    //CAT RM requirements sugguest that we have this for the other HDR level as well.
                    case BriroDor.Types.MicrowavePathControlType.MicrowavePresel15G:
                        microwavePathOffset = 10;
                        break;
                    case BriroDor.Types.MicrowavePathControlType.MicrowavePresel26G:
                        microwavePathOffset = 2;
                        break;
                    case BriroDor.Types.MicrowavePathControlType.MicrowavePathOptionHigh:
                        microwavePathOffset = 12;
                        break;
                }
            }
            

            // Max reference level is the minimum of the three limitations - heat limited, no clipping, no saturation
            // Don't worry about the mixer-limited level here - it's next
            double heatLimited = m_heatLimitedMaxRefLevel + m_offset.Value - ifGain;
            double noSaturationLimited = -10 + m_offset.Value - ifGain - preampGain - singleAttenOffset + mechAtten;
            // Takes into account the mixer damage level for attenuation
            double noClipLimited = m_maxMxrLvl.Value + mechAtten + m_offset.Value- ifGain - preampGain - singleAttenOffset - microwavePathOffset;
            double maxRefLevel = Math.Min(heatLimited, noSaturationLimited);
            maxRefLevel = Math.Min(maxRefLevel, noClipLimited);


            // This check runs only on single-attenuator platforms, as read from the platform
            // database at construction.
            if (m_singleAtten)
            {
                // For Single Attenuator, 20 dB attenuation is fixed when ATT 15 dB or ATT 20 dB
                double singleAtt = (mechAtten >= 15 ? 20 : 0);
                double fixedAttnLimited = 18 + singleAtt + m_offset.Value - ifGain;
                maxRefLevel = Math.Min(maxRefLevel, fixedAttnLimited);
            }

            m_maxRefLevel.Value = maxRefLevel;
        }
    }
    #endregion

    #region RF Preselector
    public class StripChartRFPreselectorDepInfo : RFPreselectorDepInfo
    {
        public StripChartRFPreselectorDepInfo(IDataDictionary dict) : base(dict, s_superiors)
        {
        }

        /// <summary>
        /// Adjust is empty so that the base preselector coupling never runs for this measurement.
        /// </summary>
        public override void Adjust()
        {
            // do nothing for StripChart
        }

        public override void FirstChange()
        {
            // do nothing for StripChart, "StripChartBar" is not a registered measurement, this will not get called
        }

        #region Private 
        /// <summary>
        /// With no superiors, no other change schedules this Adjust.
        /// </summary>
        static private string[] s_superiors = new string[] { };
        #endregion
    }
    #endregion
    #region TraceTypeDep
    /// <summary>
    /// Depinfo for trace type. This is to fix the problem where in the first instance of trace type
    /// is changed cached that trace as calculated so future data is placed on that trace as calculated.
    /// This class exists so that when trace type is changed we also change bargraph state so that if the trace
    /// is call calculated and then someone changes trace type the graph will be cleared.
    /// </summary>
    public class TraceTypeDepInfo : ParameterArrayDepInfo
    {
        private static readonly Type[] m_superiors = new Type[] { };
        private readonly IBooleanParameterArray m_bargraphStateArray;

        /// <summary>
        /// DepInfo for trace type.
        /// </summary>
        /// <param name="data">Measurment data.</param>
        public TraceTypeDepInfo(IDataDictionary data)
            : base(data.SafeGetIfExists<IEnumParameterArray>("Trace Type"), data, m_superiors)
        {
            // The bargraph state array is indexed with the trace type index, so both arrays must
            // have matching lengths.
            m_bargraphStateArray = data.SafeGet<IBooleanParameterArray>(BriroDor.Names.BargraphState);
        }

        /// <summary>
        /// The base handling runs first. The bargraph state at the same index is then set to true,
        /// so a trace whose type changes is treated as a bargraph again.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            m_bargraphStateArray[indexThatChanged].Value = true;
        }
    }
   #endregion

    #region ZScale refleveldep
    /// <summary>
    /// Dependency info class that updates the minimum of the X scale ref level when the X scale per division or the max duration changes
    /// </summary>
    public class XScaleRefLevelDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_xScaleRefLevel;
        private IDoubleParameter m_xScaleDiv;
        private ITimeParameter m_schMaxDuration;

        /// <summary>
        /// The superiors are named by type name, so renaming these classes changes the
        /// subscription.
        /// </summary>
        private static string[] m_superiors = new String[] { typeof(XScaleDivDepInfo).Name, typeof(MaxDurationDepInfo).Name};

        public XScaleRefLevelDepInfo(IDataDictionary data) : 
            base(data.SafeGet<IDoubleParameter>(NameStrings.XRefLevel), data, m_superiors)
        {
            m_xScaleRefLevel = _data.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_xScaleDiv = _data.SafeGet<IDoubleParameter>(NameStrings.XScalePerDiv);
            m_schMaxDuration = _data.SafeGet<ITimeParameter>(NameStrings.SchMaxDuration);
        }

        /// <summary>
        /// With no instigator, Adjust returns without touching the limit. The limit is updated only
        /// when a change drives the resolver.
        /// </summary>
        public override void Adjust()
        {
            DependencyInfo instigator = _dependencyResolver.Instigator;
            if (instigator == null) return;

            // The reference level may go back no further than the span left after ten divisions.
            // For example, a max duration of 100 with 5 per division gives a minimum of -50. A
            // division scale of a tenth of the duration gives a minimum of 0.
            m_xScaleRefLevel.MinValue = -(m_schMaxDuration.Value - (m_xScaleDiv.Value * 10));
        }
    }
    #endregion

    #region X scale div
    /// <summary>
    /// Dependency info class that updates the maximum of the X scale per division when the max duration changes
    /// </summary>
    public class XScaleDivDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_xScaleDiv;
        private ITimeParameter m_schMaxDuration;

        private static string[] m_superiors = new String[] { typeof(MaxDurationDepInfo).Name };

        public XScaleDivDepInfo(IDataDictionary data) : 
            base(data.SafeGet<IDoubleParameter>(NameStrings.XScalePerDiv), data, m_superiors)
        {
            m_xScaleDiv = _data.SafeGet<IDoubleParameter>(NameStrings.XScalePerDiv);
            m_schMaxDuration = _data.SafeGet<ITimeParameter>(NameStrings.SchMaxDuration);
        }

        public override void Adjust()
        {
            DependencyInfo instigator = _dependencyResolver.Instigator;
            if (instigator == null) return;

            // Ten divisions may cover at most the max duration. For example, a duration of 100
            // caps the per-division value at 10.
            m_xScaleDiv.MaxValue = m_schMaxDuration.Value / 10;
        }
    }
    #endregion
    #region max duration

    /// <summary>
    /// Dependency helper for the max duration parameter, so that other dependency infos
    /// can name it as a superior and get adjusted when it changes.
    /// </summary>
    public class MaxDurationDepInfo : DataObjDepInfo
    {
        #region Constructor

        /// <summary>
        /// Constructs the dependency helper class
        /// </summary>
        /// <param name="data">IDataDictionary of the measurement</param>
        public MaxDurationDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(NameStrings.SchMaxDuration), data)
        {
        }

        #endregion
    }
    #endregion

    #endregion
}
