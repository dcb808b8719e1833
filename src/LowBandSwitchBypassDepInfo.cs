/*
 * Dependency-info classes that each bind one instrument parameter from a data dictionary and
 * recompute it in Adjust from other parameters and platform settings, plus one sweep setup step
 * for an LTE-Advanced ACPR measurement. Each class passes its controlled parameter, the dictionary
 * and a superiors list to the DataObjDepInfo base, where the list holds other dependency-info
 * types or names, often merged with the class's own list through GenerateMergedSuperiors. The
 * low-band switch bypass logic is layered: the base class handles the lock and the path selection
 * and asks two virtual hooks, the middle class answers them from preamp state and center
 * frequency, and the CF/span class widens the frequency test to both span edges. Several classes
 * read the shared "PlatformDatabase" hashtable, where a missing microwave threshold becomes -1 and
 * turns the frequency test off.
 */
using System;
using BriroDor.Vsa;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.Types;
using System.Collections;
using BriroDor.Measurement;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.Acpr;
using BriroDor.GpsaEngine;
using BriroDor.MAC;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Runs the ACPR measurement's AdjustScale when the "AcpAutoScaling" boolean first changes and
    /// is on; it has no superiors and no Adjust override.
    /// </summary>
    internal class AutoScaleDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Measurement whose scale is adjusted; set once in the constructor and used only by
        /// FirstChange.
        /// </summary>
        AcprMeasurement m_meas;

        public AutoScaleDepInfo(InstInterfaces.IDataDictionary data, AcprMeasurement meas)
            : base(GetExternalObject(data), data, m_superiors)
        {
            m_meas = meas;
        }

        /// <summary>
        /// Looks up the controlled parameter; an entry that is not a boolean parameter yields null
        /// through the as cast rather than throwing.
        /// </summary>
        static private Keysight.SA.Data.IBooleanParameter GetExternalObject(InstInterfaces.IDataDictionary data)
        {
            Keysight.SA.Data.IBooleanParameter obj = data["AcpAutoScaling"] as Keysight.SA.Data.IBooleanParameter;
            return obj;
        }

        public override void FirstChange()
        {
            Keysight.SA.Data.IBooleanParameter obj = ExternalObject as Keysight.SA.Data.IBooleanParameter;
            // Scaling is triggered only when the parameter exists as a boolean and is on; a false
            // value or a null object does nothing.
            if (obj != null && obj.Value)
            {
                m_meas.AdjustScale();
            }
        }

        /// <summary>
        /// Empty superiors array; being static, it is initialized before the constructor passes it
        /// to the base.
        /// </summary>
        static private Type[] m_superiors = new Type[0];
    }

    public class LteAdvAcprSweepParameterAssignOperation : SweepParameterAssignOperation
    {        
        /// <summary>
        /// The base sweep assignments run first, then the detector, the center frequency and the
        /// preamp mode are applied in that order.
        /// </summary>
        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);

            AssignDetector(setupAssistant);
            SetupCenterFrequency(setupAssistant);
            AssignOperationUtility.AssignPreAmpMode(setupAssistant);
        }


        /// <summary>
        /// Copies the LTE-Advanced RF bandwidth center frequency into the MAC engine's
        /// "CenterFrequency" variable; if the parameter is missing or not a frequency parameter, or
        /// the engine has no variables or no such entry, nothing is written.
        /// </summary>
        static private void SetupCenterFrequency(SetupAssistant setupAssistant)
        {
            Keysight.SA.Data.IFrequencyParameter param = setupAssistant.DataDictionary.SafeGet("LteAdvRFBWCenterFrequency") as Keysight.SA.Data.IFrequencyParameter;
            if (param != null)
            {
                BriroDor.MAC.MacEngineBase macEngine = setupAssistant.MacEngine;
                if ((macEngine.Variables != null) && macEngine.Variables.Contains("CenterFrequency"))
                {
                    macEngine.Variables["CenterFrequency"].Value = param.Value;
                }
            }
        }
    }

    /// <summary>
    /// After the normal adjustment, the controlled value is forced to false whenever the adjustment
    /// was started by the dependency info named "AdcDitherStateDepInfo".
    /// </summary>
    public abstract class AdcDitherAutoDepInfoBase : global::Common.DR.DataObjDepInfo
    {
        public AdcDitherAutoDepInfoBase(Keysight.SA.Data.IParameter param, InstInterfaces.IDataDictionary dict, Type[] superiors)
            : base(param, dict, superiors)
        {
        }

        public override void Adjust()
        {
            base.Adjust();
            if (Instigator != null && Instigator.Name == "AdcDitherStateDepInfo") //prevent a loop
            {
                _externalObj.Value = false;
            }
        }
    }

    public abstract class AdcDitherStateDepInfoBase : global::Common.DR.DataObjDepInfo
    {
        //This virtual class can process 2 different types of IfGainStates, Boolean and Enum.
        //Constructor is here to distinguish the arguments are Boolean or Enum type.
        readonly bool m_useAdcDitherAutoState;
        /// <summary>
        /// Needed only when m_useAdcDitherAutoState is true; then Adjust acts only while this flag
        /// is on.
        /// </summary>
        Keysight.SA.Data.IBooleanParameter m_adcDitherAuto;
        Keysight.SA.Data.IFrequencyParameter m_ifBW;
        Keysight.SA.Data.IParameter m_ifGain;
        /// <summary>
        /// Assigned in the public constructor body, which runs after the private constructor has
        /// already called ConnectDataTouchedEvent; it is only called from Adjust.
        /// </summary>
        System.Func<Keysight.SA.Data.IParameter, bool> m_isIFGainLow;
        Keysight.SA.Data.IEnumParameter m_signalInputPort;

        //Boolean type: IF Gain State
        public AdcDitherStateDepInfoBase(Keysight.SA.Data.IParameter param, InstInterfaces.IDataDictionary dict, bool useAdcDitherAutoState, Keysight.SA.Data.IBooleanParameter adcDitherAuto, Keysight.SA.Data.IFrequencyParameter ifBW, Keysight.SA.Data.IBooleanParameter ifGain, Keysight.SA.Data.IEnumParameter signalInputPort, params Type[] superiors)
            : this(param, dict, useAdcDitherAutoState, adcDitherAuto, ifBW, (Keysight.SA.Data.IParameter)ifGain, signalInputPort, superiors)
        {
            //IF Gain State = false: "Low"
            m_isIFGainLow = delegate (Keysight.SA.Data.IParameter ifGainState)
            {
                return (bool)ifGainState.Value == false;
            };
        }

        //Enum type: Auto IF Gain State
        public AdcDitherStateDepInfoBase(Keysight.SA.Data.IParameter param, InstInterfaces.IDataDictionary dict, bool useAdcDitherAutoState, Keysight.SA.Data.IBooleanParameter adcDitherAuto, Keysight.SA.Data.IFrequencyParameter ifBW, Keysight.SA.Data.IEnumParameter ifGain, Keysight.SA.Data.IEnumParameter signalInputPort, params Type[] superiors) : this(param, dict, useAdcDitherAutoState, adcDitherAuto, ifBW, (Keysight.SA.Data.IParameter)ifGain, signalInputPort, superiors)
        {
            //IF Gain State = AutoIfGainState.Low: "Low"
            m_isIFGainLow = delegate (Keysight.SA.Data.IParameter ifGainState)
            {
                return (AutoIfGainState)ifGainState.Value == AutoIfGainState.Low;
            };
        }

        /// <summary>
        /// Shared constructor that both public overloads chain to; it stores the parameters and
        /// connects the data-touched event.
        /// </summary>
        private AdcDitherStateDepInfoBase(Keysight.SA.Data.IParameter param, InstInterfaces.IDataDictionary dict, bool useAdcDitherAutoState, Keysight.SA.Data.IBooleanParameter adcDitherAuto, Keysight.SA.Data.IFrequencyParameter ifBW, Keysight.SA.Data.IParameter ifGain, Keysight.SA.Data.IEnumParameter signalInputPort, Type[] superiors)
            : base(param, dict, superiors)
        {
            m_useAdcDitherAutoState = useAdcDitherAutoState;

            string widgetName = "AdcDitherStateDepInfoBase:constructor";

            // adcDitherAuto may be null when the auto state is not used, so it is asserted only in
            // that case.
            if (m_useAdcDitherAutoState)
            {
                AssertUtil.DebugAssert(widgetName, adcDitherAuto != null, "adcDitherAuto is null.");
            }
            AssertUtil.DebugAssert(widgetName, ifBW != null, "ifBW is null.");
            AssertUtil.DebugAssert(widgetName, ifGain != null, "ifGain is null.");
            AssertUtil.DebugAssert(widgetName, signalInputPort != null, "signalInputPort is null.");

            m_adcDitherAuto = adcDitherAuto;
            m_ifBW = ifBW;
            m_ifGain = ifGain;
            m_signalInputPort = signalInputPort;

            ConnectDataTouchedEvent();
        }

        public override void Adjust()
        {
            base.Adjust();

            // Adjustment happens when the auto state is ignored, or when it is used and the auto
            // flag is on; with auto off the dither state keeps its current value.
            if (m_useAdcDitherAutoState == false 
                || (m_adcDitherAuto != null && m_adcDitherAuto.Value == true))
            {
                // The input port decides the result; the cases that return without writing leave
                // the dither state unchanged.
                Types.SignalInput signalInputPort = (Types.SignalInput)m_signalInputPort.Value;
                Keysight.SA.Data.IBooleanParameter param = _externalObj as Keysight.SA.Data.IBooleanParameter;
                switch (signalInputPort)
                {
                    //No Port 1
                    case Types.SignalInput.Input1:
                        return;

                    //No Port 4
                    case Types.SignalInput.AWD_I:
                        return;

                    //Port 5 or Port_6_7
                    case Types.SignalInput.AWD_Q:
                    case Types.SignalInput.AWD_Ixq:
                    case Types.SignalInput.AWD_Qxi:
                        {
                            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
                            bool adcDitherAutoDependsInfoBW = platformDatabase.SafeGet<bool>("AdcDitherAutoDependsInfoBW");

                            // Example with the platform flag set: an IF bandwidth of 5e6 and a low
                            // IF gain give true, while a bandwidth of 10e6 or a gain that is not
                            // low gives false. When the flag is false, these three ports get true.
                            if (adcDitherAutoDependsInfoBW)
                            {
                                if (m_ifBW.Value <= 8e6
                                    && m_isIFGainLow(m_ifGain))
                                {
                                    param.Value = true;
                                }
                                else
                                {
                                    param.Value = false;
                                }
                            }
                            else
                            {
                                param.Value = true;
                            }

                            return;
                        }

                    //Port 1_9
                    case Types.SignalInput.AWD_I_Minus_Ixq:
                        param.Value = true;
                        return;
                }
                // Reached only for a port not listed in the switch; the value is left unchanged
                // and a debug assertion reports the port.
                AssertUtil.DebugAssert("AdcDitherStateDepInfoBase.Adjust", false, "Not-supported SignalInputPort:" + signalInputPort);
            }
        }
    }

    /// <summary>
    /// Wraps the "ExtGainDb" parameter with no superiors and a fixed name; it adds no adjustment of
    /// its own.
    /// </summary>
    public class ExtGainDbDepInfo : global::Common.DR.DataObjDepInfo
    {
        public ExtGainDbDepInfo(InstInterfaces.IDataDictionary dict) : 
            base(dict.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("ExtGainDb"), dict, null, "ExtGainDbDepInfo")
        {
        }
    }


    public class ExtGainEnumDepInfo : global::Common.DR.DataObjDepInfo
    {
        public ExtGainEnumDepInfo(InstInterfaces.IDataDictionary data, System.Type[] superiors) : 
            base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("ExtGainEnum"), data, superiors)
        {
        }

        /// <summary>
        /// Derives the external gain setting from "Radio Device": BTS gives Plus30 and UE gives On.
        /// Any other device value leaves the setting unchanged, and a missing or differently typed
        /// "Radio Device" entry gives Off.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            
            Keysight.SA.Data.IEnumParameter<Types.RadioDevice> obj = _data["Radio Device"] as Keysight.SA.Data.IEnumParameter<Types.RadioDevice>;
            if (obj != null)
            {
                switch (obj.Value)
                {
                    case Types.RadioDevice.BTS:
                        _externalObj.Value = Types.ExtGain.Plus30;
                        break;

                    case Types.RadioDevice.UE:
                        _externalObj.Value = Types.ExtGain.On;
                        break;
                }
            }
            else
            {
                _externalObj.Value = Types.ExtGain.Off;
            }
        }
    }

    /// <summary>
    /// Wraps the "Radio Device" enum parameter with no superiors and a fixed name, adding no
    /// adjustment of its own.
    /// </summary>
    public class RadioDeviceDepInfo : global::Common.DR.DataObjDepInfo
    {
        public RadioDeviceDepInfo(InstInterfaces.IDataDictionary dict) :
            base(dict.SafeGet<Keysight.SA.Data.IEnumParameter<Types.RadioDevice>>("Radio Device"), dict, null, "RadioDeviceDepInfo")
        {
        }
    }

    /// <summary>
    /// Controls "Mechanical Atten Bypass" from the mechanical attenuation and the microwave path,
    /// with MicrowavePathControlDepInfo merged into the caller's superiors.
    /// </summary>
    public class MechAttenBypassDepInfo : global::Common.DR.DataObjDepInfo
    {
        Keysight.SA.Data.IBooleanParameter m_mechAttenBypass;
        Keysight.SA.Data.IEnumParameter m_microwavePathControl;
        Keysight.SA.Data.IRelativeAmplitudeParameter m_mechAtten;

        public MechAttenBypassDepInfo(InstInterfaces.IDataDictionary info, Type[] superiors) :
            base(info.SafeGet<Keysight.SA.Data.IBooleanParameter>("Mechanical Atten Bypass"), info,
            global::Common.DR.DependencyInfo.GenerateMergedSuperiors(m_superiors, superiors))
        {
            // Typed copy of the controlled parameter, so Adjust can read Enabled and write Value
            // without casting.
            m_mechAttenBypass = (Keysight.SA.Data.IBooleanParameter)_externalObj;
            m_microwavePathControl = info.SafeGet<Keysight.SA.Data.IEnumParameter>("Microwave Path Control");
            m_mechAtten = info.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("Mechanical Atten");
        }

        /// <summary>
        /// Left empty, so nothing is computed on the first change; the value is recomputed only in
        /// Adjust.
        /// </summary>
        public override void FirstChange()
        {
        }

        /// <summary>
        /// Only acts while the bypass parameter is enabled. Bypass turns on only when the
        /// attenuation is exactly 0 and not NaN and the enabled path control is LowNoise or
        /// FullPreselect_LowNoise; for example 0 with LowNoise gives true, while 10 or NaN gives
        /// false.
        /// </summary>
        public override void Adjust()
        {
            if (m_mechAttenBypass.Enabled)
            {
                if (!(Double.IsNaN(m_mechAtten.Value))
                    && (m_mechAtten.Value == 0)
                    && m_microwavePathControl.Enabled
                    && ((m_microwavePathControl.Value.Equals(MicrowavePathEnum.LowNoise))
                    || (m_microwavePathControl.Value.Equals(MicrowavePathEnum.FullPreselect_LowNoise))))
                {
                    m_mechAttenBypass.Value = true;
                }
                else
                {
                    m_mechAttenBypass.Value = false;
                }
            }
        }

        /// <summary>
        /// Static superiors merged in the constructor; static initialization completes before the
        /// base call reads this field.
        /// </summary>
        static Type[] m_superiors = new Type[] { typeof(MicrowavePathControlDepInfo) };
    }

    /// <summary>
    /// Variant whose microwave test checks both span edges instead of the center frequency alone.
    /// </summary>
    public class LowBandSwitchBypassCFSpanDepInfo : LowBandSwitchBypassDepInfo
    {
        Keysight.SA.Data.IFrequencyParameter m_span;
        double startUWMin;
        /// <summary>
        /// The body is empty because the base constructor already calls the overridden
        /// InitializeCustomDataObjects, which fills this class's fields.
        /// </summary>
        public LowBandSwitchBypassCFSpanDepInfo(InstInterfaces.IDataDictionary dataDictionary, Type[] superiors) :
            base(dataDictionary, superiors)
        {
        }
        /// <summary>
        /// Runs from the base constructor, before this class's constructor body. It sets
        /// CenterFrequencyHw and StopUwMin like the base version and also reads the span and the
        /// start threshold, using -1 for a missing key.
        /// </summary>
        protected override void InitializeCustomDataObjects(InstInterfaces.IDataDictionary dataDictionary)
        {
            CenterFrequencyHw = _data["Center Frequency"] as Keysight.SA.Data.IFrequencyParameter;
            m_span = (Keysight.SA.Data.IFrequencyParameter)dataDictionary["Span"];
            startUWMin = this.PlatformDatabase.ContainsKey("UWStartFreqMin") ? (double)(this.PlatformDatabase)["UWStartFreqMin"] : -1;
            StopUwMin = this.PlatformDatabase.ContainsKey("UWStopFreqMin") ? (double)(this.PlatformDatabase)["UWStopFreqMin"] : -1;

        }
        /// <summary>
        /// Example: a CF of 6e9 and a span of 2e9 give edges at 5e9 and 7e9, so with both
        /// thresholds at 4e9 the result is true. A span wide enough to push the left edge to or
        /// below startUWMin gives false, and either threshold at -1 gives false.
        /// </summary>
        public override bool IsMicrowavePath()
        {
            bool IsMicrowavePath = false;            
            if (startUWMin >= 0 && StopUwMin >= 0)
            {
                double leftmostFreq = CenterFrequencyHw.Value - m_span.Value / 2;
                double rightmostFreq = CenterFrequencyHw.Value + m_span.Value / 2;
                if (leftmostFreq > startUWMin && rightmostFreq > StopUwMin)
                {
                    IsMicrowavePath = true;
                }
            }
            return IsMicrowavePath;
        }
    }

    /// <summary>
    /// Reports a full-band preamp and a microwave path from the preamp state, the center frequency
    /// and the platform thresholds, which the base Adjust uses when the low-noise path is selected
    /// and not locked.
    /// </summary>
    public class LowBandSwitchBypassDepInfo : BaseLowBandSwitchBypassDepInfo
    {
        private Keysight.SA.Data.IFrequencyParameter _centerFrequencyHw;
        private double _stopUWMin;
        /// <summary>
        /// Superiors for the single-argument constructor only; the other Type[] constructors merge
        /// the caller's list with m_superiors instead.
        /// </summary>
        private static Type[] m_superiorsCommon = new Type[]
        { typeof(MicrowavePathControlDepInfo), 
            typeof(InternalPreampBandDepInfo),
            typeof(InternalPreampOnOffDepInfo),
            typeof(CenterFreqDepInfo),
            typeof(SpanDepInfo)};

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataDictionary"></param>
        public LowBandSwitchBypassDepInfo(InstInterfaces.IDataDictionary dataDictionary)
            : base(dataDictionary, m_superiorsCommon)
        {
            // Virtual call from the constructor, so a derived override runs before the derived
            // constructor body.
            InitializeCustomDataObjects(dataDictionary);
        }

        //Constructor for derived types.
        public LowBandSwitchBypassDepInfo(InstInterfaces.IDataDictionary dataDictionary, Type[] superiors) :
            base(dataDictionary, global::Common.DR.DependencyInfo.GenerateMergedSuperiors(m_superiors, superiors))
        {
            InitializeCustomDataObjects(dataDictionary);
        }

        //Constructor for derived types with string superiors.
        public LowBandSwitchBypassDepInfo(InstInterfaces.IDataDictionary dataDictionary, string[] superiors) :
            base(dataDictionary, superiors)
        {
            InitializeCustomDataObjects(dataDictionary);
        }

        //Constructor for derived types with a given center frequency.
        public LowBandSwitchBypassDepInfo(InstInterfaces.IDataDictionary dataDictionary, Keysight.SA.Data.IFrequencyParameter cf, Type[] superiors) :
            base(dataDictionary, global::Common.DR.DependencyInfo.GenerateMergedSuperiors(m_superiors, superiors))
        {
            // Uses the supplied center-frequency parameter instead of the dictionary's "Center
            // Frequency" entry.
            InitializeCustomDataObjects(cf);
        }

        /// <summary>
        /// Looked up on every access, so the result is null when the entry is missing or not
        /// boolean; PreampFull checks for that.
        /// </summary>
        Keysight.SA.Data.IBooleanParameter PreampOn
        {
            get
            {
                return _data["Internal Preamp"] as Keysight.SA.Data.IBooleanParameter;
            }
        }

        Keysight.SA.Data.IEnumParameter PreampBand
        {
            get
            {
                return _data["Internal Preamp Band"] as Keysight.SA.Data.IEnumParameter;
            }
        }

        /// <summary>
        /// Unboxes the platform entry directly, so "PreampMaxFreq" must be present and stored as a
        /// double, or the getter throws.
        /// </summary>
        double PreampMaxFreq
        {
            get { return (double)PlatformDatabase["PreampMaxFreq"]; }
        }

        static Type[] m_superiors = new Type[] { typeof(MicrowavePathControlDepInfo) };
        /// <summary>
        /// Fetched from the dictionary on each access rather than cached.
        /// </summary>
        protected internal Hashtable PlatformDatabase
        {
            get { return _data.SafeGet<Hashtable>("PlatformDatabase"); }
        }
        protected internal double StopUwMin
        {
            get { return _stopUWMin; }
            set { _stopUWMin = value; }
        }
        protected internal Keysight.SA.Data.IFrequencyParameter CenterFrequencyHw
        {
            get { return _centerFrequencyHw; }
            set { _centerFrequencyHw = value; }
        }
        protected virtual void InitializeCustomDataObjects(InstInterfaces.IDataDictionary dataDictionary)
        {
            CenterFrequencyHw = _data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency");
            // A missing "UWStopFreqMin" stores -1, which IsMicrowavePath treats as having no
            // threshold.
            StopUwMin = this.PlatformDatabase.ContainsKey("UWStopFreqMin") ? (double)(this.PlatformDatabase)["UWStopFreqMin"] : -1;
        }
        protected virtual void InitializeCustomDataObjects(Keysight.SA.Data.IFrequencyParameter cf)
        {
            CenterFrequencyHw = cf;
            StopUwMin = this.PlatformDatabase.ContainsKey("UWStopFreqMin") ? (double)(this.PlatformDatabase)["UWStopFreqMin"] : -1;
        }
        /// <summary>
        /// True only when the platform preamp maximum frequency is nonzero, the preamp band is
        /// enabled and FULLBAND, and the preamp is enabled and on; any missing or disabled piece
        /// gives false.
        /// </summary>
        public override bool PreampFull()
        {
            bool preampFull = false;
            if (PreampMaxFreq != 0
                && PreampBand != null
                && PreampBand.Enabled
                && PreampBand.Value.Equals(Types.PreampBand.FULLBAND)
                && PreampOn != null
                && PreampOn.Enabled
                && PreampOn.Value)
            {
                preampFull = true;
            }
            return preampFull;
        }


        /// <summary>
        /// Example: with "UWStopFreqMin" at 3.6e9, a CF of 5e9 gives true, while 3e9 or exactly
        /// 3.6e9 gives false. With the key absent the threshold is -1 and the result is false.
        /// </summary>
        public override bool IsMicrowavePath()
        {
            if (StopUwMin >= 0 && CenterFrequencyHw.Value > StopUwMin)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Decides "LowBand Switch Bypass" from the low-noise path lock and the path selection. Both
    /// virtual hooks return false here, so this class on its own sets the bypass to true only
    /// through a LowBand lock.
    /// </summary>
    public class BaseLowBandSwitchBypassDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Both constructors merge LowNoisePathLockDepInfo into the caller's superiors, one as a
        /// type and one as a type name, and store the dictionary for the lookups below.
        /// </summary>
        public BaseLowBandSwitchBypassDepInfo(InstInterfaces.IDataDictionary dataDictionary, Type[] superiors) :
            base(dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("LowBand Switch Bypass"), dataDictionary,
            global::Common.DR.DependencyInfo.GenerateMergedSuperiors(_superiors, superiors))
        {
            Constructor(dataDictionary);
        }

        public BaseLowBandSwitchBypassDepInfo(InstInterfaces.IDataDictionary dataDictionary, string[] superiors) :
            base(dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("LowBand Switch Bypass"), dataDictionary,
            global::Common.DR.DependencyInfo.GenerateMergedSuperiors(_stringSuperiors, superiors), typeof(BaseLowBandSwitchBypassDepInfo).Name)
        {
            Constructor(dataDictionary);
        }

        private void Constructor(BriroDor.InstInterfaces.IDataDictionary dataDictionary)
        {
            DataDictionary = dataDictionary;
        }

        /// <summary>
        /// Set after the base constructor returns; the path-lock and path-control properties read
        /// through it on each access.
        /// </summary>
        BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; set; }

        Keysight.SA.Data.IBooleanParameter LowBandSwitchBypass
        {
            get { return (Keysight.SA.Data.IBooleanParameter)_externalObj; }
        }

        Keysight.SA.Data.IEnumParameter<Types.MicrowavePathEnum> MicrowavePathControl
        {
            get { return DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter<Types.MicrowavePathEnum>>("Microwave Path Control"); }
        }

        static Type[] _superiors = new Type[] { typeof(LowNoisePathLockDepInfo) };
        static string[] _stringSuperiors = new string[] { typeof(LowNoisePathLockDepInfo).Name };

        Keysight.SA.Data.IEnumParameter<Types.LowNoisePathLockEnum> LowNoisePathLock
        {
            get { return DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter<Types.LowNoisePathLockEnum>>("LowNoisePathLock"); }
        }

        /// <summary>
        /// Computes the value immediately on the first change instead of waiting for a later
        /// Adjust.
        /// </summary>
        public override void FirstChange()
        {
            Adjust();
        }

        /// <summary>
        /// A lock takes precedence: a LowBand lock gives true and any other lock gives false. When
        /// unlocked, the bypass is true only if the low-noise path is selected, the preamp is not
        /// full band and the path is microwave; otherwise it is false.
        /// </summary>
        public override void Adjust()
        {
            if (IsLowNoisePathLocked())
            {
                if (LowNoisePathLock.Value == Types.LowNoisePathLockEnum.LowBand)
                {
                    LowBandSwitchBypass.Value = true;
                }
                else
                {
                    LowBandSwitchBypass.Value = false;
                }
                return;
            }

            if (LowNoisePathIsSelected())
            {
                LowBandSwitchBypass.Value = !PreampFull() && IsMicrowavePath();
            }
            else
            {
                LowBandSwitchBypass.Value = false;
            }
        }

        /// <summary>
        /// Locked means the lock parameter is enabled and not None; a disabled lock parameter
        /// counts as unlocked whatever its value.
        /// </summary>
        public virtual bool IsLowNoisePathLocked()
        {
            bool preampFull = false;

            if (LowNoisePathLock.Enabled && LowNoisePathLock.Value != Types.LowNoisePathLockEnum.None)
            {
                preampFull = true;
            }

            return preampFull;
        }

        /// <summary>
        /// Requires the LowNoise member of the path-control enum to be enabled and the current path
        /// to be LowNoise or FullPreselect_LowNoise.
        /// </summary>
        bool LowNoisePathIsSelected()
        {
            return (MicrowavePathControl.GetEnumMemberInfo(Types.MicrowavePathEnum.LowNoise).Enabled 
                && (MicrowavePathControl.Value == Types.MicrowavePathEnum.LowNoise 
                    || MicrowavePathControl.Value == Types.MicrowavePathEnum.FullPreselect_LowNoise));
        }

        /// <summary>
        /// Hook for derived classes; here no preamp check is made.
        /// </summary>
        public virtual bool PreampFull()
        {
            return false;
        }

        public virtual bool IsMicrowavePath()
        {
            return false;
        }
    }

    /// <summary>
    /// Sets "Microwave Preselector Bypass BWC" from the microwave path control, and restores the
    /// previous value when the matching BWC path is not enabled.
    /// </summary>
    public class MicrowavePreselectorBypassBWCDepInfo : global::Common.DR.DataObjDepInfo
    {
        Keysight.SA.Data.IBooleanParameter m_microwavePreselectorBypassBWC;
        Keysight.SA.Data.IEnumParameter m_microwavePathControl;
        /// <summary>
        /// Entries keyed by path enum that hold booleans; read by CheckForError.
        /// </summary>
        Hashtable m_implementedList;
        BriroDor.Application.MeasurementBase m_measurement;

        /// <summary>
        /// Subscribes OnDataPresetted to the Presetted events of both the dictionary and its
        /// parent, so a preset of either one runs it; both must implement ISaveRecallable, or the
        /// cast throws.
        /// </summary>
        public MicrowavePreselectorBypassBWCDepInfo(BriroDor.InstInterfaces.IDataDictionary info, BriroDor.Application.MeasurementBase measurement) :
            base(info.SafeGet<Keysight.SA.Data.IBooleanParameter>("Microwave Preselector Bypass BWC"), info, m_superiors)
        {
            m_microwavePreselectorBypassBWC = (Keysight.SA.Data.IBooleanParameter)_externalObj;
            m_microwavePathControl = info.SafeGet<Keysight.SA.Data.IEnumParameter>("Microwave Path Control");
            m_implementedList = info.SafeGet<Hashtable>("Microwave Path Implemented");

            m_measurement = measurement;

            ((BriroDor.Serialize.ISaveRecallable)info).Presetted += OnDataPresetted;
            ((BriroDor.Serialize.ISaveRecallable)info.Parent).Presetted += OnDataPresetted;
        }

        public override void FirstChange()
        {
            CheckForError();
        }

        /// <summary>
        /// When enabled, the value is false for NoPreselect and true for every other path, and is
        /// then checked. When disabled, the value is left as it is, but it is still checked during
        /// a state recall.
        /// </summary>
        public override void Adjust()
        {

            if (m_microwavePreselectorBypassBWC.Enabled)
            {
                if ((Types.MicrowavePathEnum)m_microwavePathControl.Value == Types.MicrowavePathEnum.NoPreselect)
                {
                   m_microwavePreselectorBypassBWC.Value = false;
                }
                else
                {
                    m_microwavePreselectorBypassBWC.Value = true;
                }
                CheckForError();

            }
            else if (m_measurement.ParentApplication.IsStateRecalling)
            {
                CheckForError();
            }
        }

        /// <summary>
        /// Passes the dictionary and the controlled parameter to MicrowavePathStateUtility after
        /// each preset.
        /// </summary>
        private void OnDataPresetted(object sender, EventArgs e)
        {
            MicrowavePathStateUtility.SetPersistentEnabledStatesBWC(_data, m_microwavePreselectorBypassBWC);
        }
        /// <summary>
        /// Runs when the parameter is enabled or a state recall is in progress. A value whose BWC
        /// path is not enabled is replaced by the previous value, and an error is posted whose
        /// argument is false during a recall.
        /// </summary>
        private void CheckForError()
        {
            bool isStateRecalling = m_measurement.ParentApplication.IsStateRecalling;

            if (m_microwavePreselectorBypassBWC.Enabled | isStateRecalling)
            {
                // During a recall, a disabled parameter is enabled only around the write of the
                // previous value and then disabled again, so its enabled state is unchanged
                // afterwards.
                bool storeStateChange = isStateRecalling && !m_microwavePreselectorBypassBWC.Enabled;

                if (m_microwavePreselectorBypassBWC.Value)  //is MicrowavePreselectorBypassBWC true?
                {
                    if (!MicrowavePathStateUtility.GetPreselOnBWCPathEnabled(_data))
                    {
                        if (!MicrowavePathStateUtility.GetPreselOnBWCPathEnabled(_data))
                        {                            
                            if (storeStateChange)
                            {
                                m_microwavePreselectorBypassBWC.Enabled = true;
                            }
                            m_microwavePreselectorBypassBWC.Value = m_microwavePreselectorBypassBWC.PreviousValue;
                            if (storeStateChange)
                            {
                                m_microwavePreselectorBypassBWC.Enabled = false;
                            }
                            MicrowavePathStateUtility.PostErrorMsg_HwMissingOptionNotInstalled(!isStateRecalling);
                        }
                        else if (!(bool)m_implementedList[Types.MicrowavePathEnum.FullPreselect]) //If the specified preselector path is not installed, do not change the state of the device, and check the state of the control code
                        {
                            if (storeStateChange)
                            {
                                m_microwavePreselectorBypassBWC.Enabled = true;
                            }
                            m_microwavePreselectorBypassBWC.Value = m_microwavePreselectorBypassBWC.PreviousValue;
                            if (storeStateChange)
                            {
                                m_microwavePreselectorBypassBWC.Enabled = false;
                            }
                        }
                    }
                }
                else // if MicrowavePreselectorBypassBWC is false
                {
                    // Same handling for a false value, checked against the preselector-off BWC
                    // path.
                    if (!MicrowavePathStateUtility.GetPreselOffBWCPathEnabled(_data))
                    {
                        if (!MicrowavePathStateUtility.GetPreselOffBWCPathEnabled(_data))
                        {
                            if (storeStateChange)
                            {
                                m_microwavePreselectorBypassBWC.Enabled = true;
                            }
                            m_microwavePreselectorBypassBWC.Value = m_microwavePreselectorBypassBWC.PreviousValue;
                            if (storeStateChange)
                            {
                                m_microwavePreselectorBypassBWC.Enabled = false;
                            }
                            MicrowavePathStateUtility.PostErrorMsg_HwMissingOptionNotInstalled(!isStateRecalling);
                        }
                        else if (!(bool)m_implementedList[Types.MicrowavePathEnum.NoPreselect]) //If the specified preselector path is not installed, do not change the state of the device, and check the state of the control code
                        {
                            if (storeStateChange)
                            {
                                m_microwavePreselectorBypassBWC.Enabled = true;
                            }
                            m_microwavePreselectorBypassBWC.Value = m_microwavePreselectorBypassBWC.PreviousValue;
                            if (storeStateChange)
                            {
                                m_microwavePreselectorBypassBWC.Enabled = false;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Superiors passed directly to the base constructor, with no merging.
        /// </summary>
        static Type[] m_superiors = new Type[] { typeof(MicrowavePathControlDepInfo) };
    }
}
