/*
 * Defines dependency-info objects. Each one is bound to one parameter (its external object),
 * usually looked up by key in a data dictionary, and its Adjust or FirstChange override recomputes
 * that parameter or reacts to it. Some classes turn a frequency test into a boolean flag: the band
 * checks compare a derived start or stop frequency with a threshold. The RF preselector check sets
 * or clears an instrument status bit through a static flag that all its instances share. The gate
 * classes load the dictionary's gate settings into a gate utility in a fixed sequence, ask it for
 * a preview, and copy a result back, sometimes falling back to the plain gate value.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Agilent.Physics;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.UI;
using BriroDor.Utils;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.SweptBuckets;
using Common.DR;
using BriroDor.Application;
using Application = BriroDor.Application;
using Agilent.SAPhysics;
using Common;
using Keysight.SA.Data;
using IDataContainer = BriroDor.InstInterfaces.IDataContainer;
using Keysight.SA.Hooks;
using BriroDor.Serialize;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Writes the boolean "IsBandZero" entry: Adjust sets it true when the chosen frequency is at
    /// or below the literal 3600000000, and false otherwise.
    /// </summary>
    public class IsBandZeroDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_CenterFreq;
        private IFrequencyParameter m_SpanInfoBw;
        private IFrequencyParameter m_stopFreq;
        private IEnumParameter _viewMode;
        /// <summary>
        /// Selects the Adjust path: true derives the frequency from center plus half the span;
        /// false uses the view mode or the stop frequency.
        /// </summary>
        private bool m_CalculateStopFreq;
        /// <summary>
        /// The flag is set before Initialize because Initialize branches on it; reversing the two
        /// lines would always take the default false branch.
        /// </summary>
        public IsBandZeroDepInfo(IDataDictionary info, IFrequencyParameter spanInfoBw, params Type[] superiors)
            : base(info["IsBandZero"], info, superiors)
        {
            m_CalculateStopFreq = true;
            Initialize(info, spanInfoBw);
        }
        /// <summary>
        /// When CalculateStopFreq is false, spanInfoBw is ignored and the "Stop Frequency" entry is
        /// read from the dictionary instead.
        /// </summary>
        public IsBandZeroDepInfo(IDataDictionary info, IFrequencyParameter spanInfoBw, Type[] superiors, bool CalculateStopFreq)
            : base(info["IsBandZero"], info, superiors)
        {
            m_CalculateStopFreq = CalculateStopFreq;
            Initialize(info, spanInfoBw);
        }
        public IsBandZeroDepInfo(IDataDictionary info, IFrequencyParameter cf, IFrequencyParameter spanInfoBw, params Type[] superiors)
            : base(info["IsBandZero"], info, superiors)
        {
            m_CalculateStopFreq = true;
            Initialize(info, cf, spanInfoBw);
        }
        /// <summary>
        /// This is the only constructor that supplies a view mode, so it is the only way Adjust can
        /// use the center frequency path.
        /// </summary>
        public IsBandZeroDepInfo(IDataDictionary info, IFrequencyParameter cf, IFrequencyParameter stopFrequency, IEnumParameter vm, params Type[] superiors)
            : base(info["IsBandZero"], info, superiors)
        {
            m_CalculateStopFreq = false;
            Initialize(info, cf, stopFrequency, vm);
        }

        /// <summary>
        /// Fills either the center/span pair or the stop frequency, never both, so Adjust must take
        /// the branch that matches the flag.
        /// </summary>
        protected void Initialize(IDataDictionary info, IFrequencyParameter spanInfoBw)
        {
            if (m_CalculateStopFreq)
            {
                m_CenterFreq = (IFrequencyParameter)info["Center Frequency"];
                m_SpanInfoBw = spanInfoBw;
            }
            else
            {
                m_stopFreq = (IFrequencyParameter)info["Stop Frequency"];
            }
        }
        protected void Initialize(IDataDictionary info, IFrequencyParameter cf, IFrequencyParameter spanInfoBw)
        {
            if (m_CalculateStopFreq)
            {
                m_CenterFreq = cf;
                m_SpanInfoBw = spanInfoBw;
            }
            else
            {
                m_stopFreq = (IFrequencyParameter)info["Stop Frequency"];
            }
        }

        /// <summary>
        /// Stores all three parameters regardless of the flag, because Adjust picks between center
        /// and stop at run time using the view mode.
        /// </summary>
        protected void Initialize(IDataDictionary info, IFrequencyParameter cf, IFrequencyParameter stopFreq, IEnumParameter vm)
        {
            m_CenterFreq = cf;
            m_stopFreq = stopFreq;
            _viewMode = vm;
        }

        /// <summary>
        /// Example with the flag true: center 3000000000 and span 1000000000 give 3000000000 +
        /// 500000000 = 3500000000, which is at or below the limit, so the flag becomes true. Only
        /// the center passes through FreqAdjUtilities.GetRFValue; the span value is used as is.
        /// </summary>
        public override void Adjust()
        {
            double RevisedFreqValue;

            if (m_CalculateStopFreq)
            {
                RevisedFreqValue = (FreqAdjUtilities.GetRFValue(m_CenterFreq) + m_SpanInfoBw.Value / 2);
            }
            else if (_viewMode != null && (ViewMode)_viewMode.Value != ViewMode.Swept)
            {
                RevisedFreqValue = m_CenterFreq.Value;
            }
            else
            {
                RevisedFreqValue = m_stopFreq.Value;
            }

            // The comparison is inclusive: exactly 3600000000 still yields true.
            if ((RevisedFreqValue <= 3600000000))
            {
                _externalObj.Value = true;
            }
            else
            {
                _externalObj.Value = false;
            }
        }
    }
     
    /// <summary>
    /// Writes the "OnlyInHyraxBand" flag: true only when the second RF input is supported and the
    /// start frequency is strictly above the platform's "HyraxBand7StartFreq" value.
    /// </summary>
    public class IsHyraxBandDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_CenterFreq;
        private IFrequencyParameter m_SpanInfoBw;

        // If m_CalculateStartFreq is false, m_startFreq is a start frequency physics parameter is passed into this class
        // (Used by Measurements such as SaNoise which do not calculate the start frequency from the Center and Span) 
        private IFrequencyParameter m_startFreq;
        private bool m_CalculateStartFreq;
        /// <summary>
        /// Every constructor calls Initialize, which overwrites this default from the platform
        /// database before Adjust can run.
        /// </summary>
        private double _hyraxBand7StartFrequency = 50000000000.0;
        public IsHyraxBandDepInfo(IDataDictionary info,
                     IFrequencyParameter spanInfoBw, params Type[] superiors)
            : base(info["OnlyInHyraxBand"], info, superiors)
        {
            m_CalculateStartFreq = true;
            Initialize(info, spanInfoBw);
        }

        public IsHyraxBandDepInfo(IDataDictionary info,
                      IFrequencyParameter spanInfoBw, Type[] superiors, bool CalculateStartFreq)
            : base(info["OnlyInHyraxBand"], info, superiors)
        {
            m_CalculateStartFreq = CalculateStartFreq;
            Initialize(info, spanInfoBw);
        }

        /// <summary>
        /// The threshold comes from the system data service's "PlatformDatabase" hashtable, so a
        /// missing key or a non-double value makes the unboxing cast fail during construction.
        /// </summary>
        protected void Initialize(IDataDictionary info, IFrequencyParameter spanInfoBw)
        {
            ISystemDataService systemDataSvc = InstrumentServiceProvider.GetService<ISystemDataService>();
            Hashtable platformDatabase = systemDataSvc.DataDictionary["PlatformDatabase"] as Hashtable;
            _hyraxBand7StartFrequency = (double)platformDatabase["HyraxBand7StartFreq"];

            if (m_CalculateStartFreq)
            {
                m_CenterFreq = (IFrequencyParameter)info["Center Frequency"];
                m_SpanInfoBw = spanInfoBw;
            }
            else
            {
                m_startFreq = (IFrequencyParameter)info["Start Frequency"];
            }
        }

        /// <summary>
        /// Example, if the database threshold were 50000000000: center 52000000000 and span
        /// 2000000000 give 52000000000 − 1000000000 = 51000000000. That is above the threshold, so
        /// the flag is true. A start exactly equal to the threshold yields false.
        /// </summary>
        public override void Adjust()
        {
            // If the second RF input is not supported, show the tag unchecked
            if (InputOutputUtility.IsRfInput2SupportedByMeas(_data) == false)
            {
                _externalObj.Value = false;
                return;
            }

            double revisedFreqValue;

            // The start frequency is either derived from center minus half the span or taken from
            // the "Start Frequency" parameter, matching what Initialize filled in.
            if(m_CalculateStartFreq)
            {
                revisedFreqValue = (FreqAdjUtilities.GetRFValue(m_CenterFreq) - m_SpanInfoBw.Value / 2);
            }
            else
            {
                revisedFreqValue = m_startFreq.Value;
            }

            if (revisedFreqValue > _hyraxBand7StartFrequency)
            {
                _externalObj.Value = true;
            }
            else
            {
                _externalObj.Value = false;
            }
        }
    }

    /// <summary>
    /// Only wraps the center frequency parameter, with no Adjust override, so it exists to be named
    /// as a superior by other infos.
    /// </summary>
    public class PureSuperiorCenterFrequencyDepInfo : DataObjDepInfo
    {
        public PureSuperiorCenterFrequencyDepInfo(IFrequencyParameter centerFrequency)
            : base(centerFrequency)
        {
        }
    }

    /// <summary>
    /// Wraps the span parameter, with no Adjust override.
    /// </summary>
    public class PureSuperiorSpanDepInfo : DataObjDepInfo
    {
        public PureSuperiorSpanDepInfo(IFrequencyParameter span)
            : base(span)
        {  
        }

        /// <summary>
        /// Creates a span DependencyInfo with a unique name
        /// Useful when you want two spans of different objects of the same class
        /// </summary>
        /// <param name="span"></param>
        /// <param name="depInfoName"></param>
        public PureSuperiorSpanDepInfo(IFrequencyParameter span, string depInfoName)
            : base(span)
        {  
            // A null or empty name keeps whatever name the base constructor assigned.
            if (depInfoName != null && depInfoName != "")
            {
                _name = depInfoName;
            }
        }
    }

    /// <summary>
    /// Passes null superiors and an explicit name to the base, so this info depends on nothing and
    /// only reports changes of its parameter.
    /// </summary>
    public class InstigationDepInfo : DataObjDepInfo
    {
        public InstigationDepInfo(IParameter parameter, string DepInfoName)
            : base(parameter, (string[])null, DepInfoName)
        {
            // no body
        }

        /// <summary>
        /// Uses the parameter's Key as the dependency name, so two instigations on parameters with
        /// the same key share a name.
        /// </summary>
        public InstigationDepInfo(IParameter parameter)
            : this(parameter, parameter.Key)
        {
            // no body
        }
    }

    /// <summary>
    /// Derives from DependencyInfo rather than DataObjDepInfo and has no external object; it only
    /// forwards ValueChanged events from dictionary entries to OnChanged.
    /// </summary>
    public class PureSuperiorDictionaryDepInfo : DependencyInfo
    {
        // Keys listed one by one (a lone null third argument still means every entry).
        public PureSuperiorDictionaryDepInfo(IDataDictionary dictionary, string name, string key1, string key2, params string[] keys)
            : this(dictionary, name, Prepend(key1, key2, keys))
        {
        }

        /// <summary>
        /// Example: ("A", "B", ["C", "D"]) returns ["A", "B", "C", "D"]; the array is sized
        /// rest.Length + 2 so the copy starts at index 2.
        /// </summary>
        private static string[] Prepend(string first, string second, string[] rest)
        {
            var all = new string[rest.Length + 2];
            all[0] = first;
            all[1] = second;
            rest.CopyTo(all, 2);
            return all;
        }

        /// <summary>
        /// With keys null, every dictionary entry is visited. Entries that are neither a parameter
        /// nor a parameter array are skipped without error by AddEventHandler.
        /// </summary>
        public PureSuperiorDictionaryDepInfo(IDataDictionary dictionary, string name, string[] keys = null)
            : base((string[])null, name)
        {
            // One delegate instance is created and added to every subscribed parameter.
            var eventHandler = new EventHandler(OnChanged);

            if (keys == null)
            {
                foreach (DictionaryEntry dictEntry in dictionary)
                {
                    AddEventHandler(dictEntry.Value, eventHandler);
                }
            }
            else
            {
                foreach (string key in keys)
                {
                    AddEventHandler(dictionary[key], eventHandler);
                }
            }
        }

        /// <summary>
        /// The IParameter test runs first and returns, so an object that is also an IParameterArray
        /// gets only the single subscription. Each element of an array is subscribed separately.
        /// </summary>
        private static void AddEventHandler(object target, EventHandler eventHandler)
        {
            var parameter = target as IParameter;
            if (parameter != null)
            {
                parameter.ValueChanged += eventHandler;
                return;
            }

            var parameterArray = target as IParameterArray;
            if (parameterArray != null)
            {
                foreach (IParameter x in parameterArray)
                {
                    x.ValueChanged += eventHandler;
                }
            }
        }
    }

    /// <summary>
    /// Raises OnChanged whenever the dictionary fires its Recalled event; it has no external object
    /// or superiors.
    /// </summary>
    public class RecallEventDepInfo : DependencyInfo
    {
        public RecallEventDepInfo(IDataDictionary data)
        {
            data.Recalled += OnChanged;
        }
    }

    ///<summary>
    /// Strategy 
    /// for deciding if the RF preselector warning applies 
    /// when the X-Axis values are changed.
    /// </summary>
    public class RFPreselectorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Static, so it is shared by every instance: once any instance has set the
        /// MechanicalSwitch bit, another instance whose range no longer crosses is the one that
        /// clears it.
        /// </summary>
        private static bool s_conditionActive = false;

        /// <summary>
        /// Superiors are named by string here; the constructor appends any caller-supplied names to
        /// these five.
        /// </summary>
        private static string[] s_superiors = { "CenterFreqDepInfo", "CenterFrequencyDepInfo", "SpanDepInfo",
                            "CalSourStateDepInfo", "SettingsAlertSet"
                        };

        private IFrequencyParameter _centerFreq;
        private IFrequencyParameter _spanInfoBw;
        private IFrequencyParameter _startFreq;
        private IFrequencyParameter _stopFreq;
        private bool _haveFreqInfo;

        protected bool _rfPreselectorHwPresent;
        private IBooleanParameter _rfPreselectorState;
        protected double _cross;

        private IBooleanParameter _settingsAlertSet;

        /// <summary>
        /// The external object is the "EMIPreselectorState" boolean, which doubles as the on/off
        /// state tested in CheckWarningCondition.
        /// </summary>
        public RFPreselectorDepInfo(IDataDictionary info, String[] extraSuperiors)
            : base((IBooleanParameter)info["EMIPreselectorState"], s_superiors.Concat(extraSuperiors).ToArray())
        {
            ConnectDataTouchedEvent();

            _rfPreselectorState = (IBooleanParameter)_externalObj;

            //create the normal set of frequency Physics 
            _centerFreq = (IFrequencyParameter)info["Center Frequency"];
            _spanInfoBw = (IFrequencyParameter)info["Span"];
            // Start and stop are optional; they are assigned only when the dictionary returns a
            // non-null entry.
            object o = info["Start Frequency"];
            if (o != null)
            {
                _startFreq = (IFrequencyParameter)o;
            }
            o = info["Stop Frequency"];
            if (o != null)
            {
                _stopFreq = (IFrequencyParameter)o;
            }

            // Either a start/stop pair or a center/span pair is enough; without one, CrossesSwitch
            // always reports false.
            if ((_stopFreq != null && _startFreq != null) || (_centerFreq != null && _spanInfoBw != null))
            {
                _haveFreqInfo = true;
            }
            else
            {
                _haveFreqInfo = false;
            }
            // Hardware presence and the crossing frequency are read once here, so later changes to
            // the platform database are not seen by this instance.
            var db = (Hashtable)info["PlatformDatabase"];
            _rfPreselectorHwPresent = (bool)db["RF Preselector Avail"];
            _cross = (double)db["RFPreselFreqRange"];
            _settingsAlertSet = (IBooleanParameter)info["SettingsAlertSet"];
        }
        public RFPreselectorDepInfo(IDataDictionary info)
            : this(info, new string[] { })
        {
        }

        /// <summary>
        /// Also evaluates on FirstChange, after the base handling, so the status bit reflects the
        /// settings before any Adjust.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            CheckWarningCondition();
        }

        public override void Adjust()
        {
            CheckWarningCondition();
        }

        /// <summary>
        /// Sets the bit only when the preselector is on and the range crosses _cross. Since
        /// &amp;&amp; binds tighter than ||, the test reads (not active and alert present and alert
        /// false) or alert absent. Without a SettingsAlertSet parameter, the bit is set again on
        /// every matching call. Otherwise the bit is cleared only if the shared flag says it was
        /// set.
        /// </summary>
        protected void CheckWarningCondition()
        {
            if (!_rfPreselectorHwPresent)
            {
                return;
            }

            if (CrossesSwitch() && _rfPreselectorState.Value)
            {
                if (!s_conditionActive && _settingsAlertSet != null && !_settingsAlertSet.Value || _settingsAlertSet == null)
                {
                    IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                    msg.SetStatusBit(StatusQuestionableIntegrity.MechanicalSwitch);
                    s_conditionActive = true;
                    if (_settingsAlertSet != null)
                    {
                        _settingsAlertSet.Value = true;
                    }
                }
            }
            else
            {
                if (s_conditionActive)
                {
                    IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                    msg.ClearStatusBit(StatusQuestionableIntegrity.MechanicalSwitch);
                    s_conditionActive = false;
                    if (_settingsAlertSet != null)
                    {
                        _settingsAlertSet.Value = false;
                    }
                }
            }
        }

        /// <summary>
        /// Virtual, so a subclass can supply its own crossing test; the base requires
        /// _haveFreqInfo.
        /// </summary>
        protected virtual bool CrossesSwitch()
        {
            if (!_haveFreqInfo)
            {
                return false;
            }

            // one master method to determine if we are in or out of
            // the condition
            double f0, f1;
            // The start/stop pair takes precedence whenever a start parameter exists; the range is
            // otherwise center ± span/2.
            if (_startFreq != null)
            {
                f0 = _startFreq.Value;
                f1 = _stopFreq.Value;
            }
            else
            {
                double span = _spanInfoBw.Value;
                double cf = _centerFreq.Value;
                f0 = cf - span / 2.0;
                f1 = cf + span / 2.0;
            }

            // Strict on both ends. With _cross = 3000000000, start 1000000000 and stop 5000000000
            // cross; a start of exactly 3000000000 does not.
            return f0 < _cross && f1 > _cross;
        }
    }

    /// <summary>
    /// Uses the base overload that takes only the parameter, so _data is assigned afterwards for
    /// use by the base class.
    /// </summary>
    public class AllowRfPreselFftDepInfo : DataObjDepInfo
    {
        public AllowRfPreselFftDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("AllowRfPreselFft"))
        {
            _data = data;
        }
    }

    /// <summary>
    /// Keeps "Shadow Resolution Band Width" equal to "Resolution Band Width", with RbwDepInfo as
    /// its superior.
    /// </summary>
    public class ShadowRbwDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = { typeof(RbwDepInfo) };

        public ShadowRbwDepInfo(IDataDictionary info)
            : base(info.SafeGet("Shadow Resolution Band Width") as IFrequencyParameter, info, m_superiors)
        {
        }

        public override void Adjust()
        {
            // Both entries are looked up again on each Adjust. If either is missing or not a
            // frequency parameter, nothing is copied.
            var shadowRbw = _data.SafeGet("Shadow Resolution Band Width") as IFrequencyParameter;
            var rbw = _data.SafeGet("Resolution Band Width") as IFrequencyParameter;

            if (shadowRbw != null && rbw != null)
            {
                shadowRbw.Value = rbw.Value;
            }
        }
    }

    /// <summary>
    /// Bound to the parameter supplied by IoUtils.InputPort rather than to a dictionary key.
    /// </summary>
    public class SignalInputPortDepInfo : DataObjDepInfo
    {
        public SignalInputPortDepInfo(IDataDictionary data)
            : base(IoUtils.InputPort, data)
        { }
    }

    public class BbiqSignalInputDepInfo : DataObjDepInfo
    {
        public BbiqSignalInputDepInfo(IDataDictionary data)
            : base(IoUtils.BbiqSignalInput, data)
        { }
    }

    /// <summary>
    /// The empty Adjust keeps the "RF Signal Input" entry linked under CalSourStateDepInfo without
    /// this info changing the value itself.
    /// </summary>
    public class SignalInputDepInfo : DataObjDepInfo
    {
        public SignalInputDepInfo(IDataDictionary info)
            : base(info["RF Signal Input"], info, new Type[] { typeof(CalSourStateDepInfo) })
        {
        }

        public override void Adjust()
        {
        }
    }

    public class RFInputPortDepInfo : DataObjDepInfo
    {
        public RFInputPortDepInfo(IDataDictionary info)
            : base((IEnumParameter)info["RF Input Port"], info)
        {
        }
    }

    /// <summary>
    /// DataObjDependency info for Impedance parameter object
    /// </summary>
    public class ImpedanceDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">data dictionary object</param>
        public ImpedanceDepInfo(IDataDictionary info)
            : base((IImpedanceParameter)info["Impedance"], info)
        {
        }
    }

    /// <summary>
    /// Both overrides are empty, so changes of its superior leave "Input Aref" untouched.
    /// </summary>
    public class InputArefDepInfo : DataObjDepInfo
    {
        public InputArefDepInfo(IDataDictionary info)
            : base(info["Input Aref"], info, new Type[] { typeof(CalSourStateDepInfo) })
        {
        }

        public override void FirstChange()
        {
        }

        public override void Adjust()
        {
        }
    }
    
    /// <summary>
    /// Bound to "AmpRefAlias" with an empty superior list and empty overrides; other infos name it
    /// as a superior.
    /// </summary>
    public class CalSourStateDepInfo : DataObjDepInfo
    {
        public CalSourStateDepInfo(IDataDictionary info)
            : base(
                info["AmpRefAlias"],
                info,
                new Type[] { }
                )
        {
        }

        public override void FirstChange()
        {
        }

        public override void Adjust()
        {
        }
    }

    public class InputCouplingDepInfo : DataObjDepInfo
    {
        public InputCouplingDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Input Coupling"), data)
        {
        }
    }

    /// <summary>
    /// Adjust loads the dictionary's compensation mode, delay, length, RBW and filter type into the
    /// gate utility after ResetRequest, with Swept forced as the method. It then previews. A
    /// positive compensated delay is written to "CompensatedGateDelay"; zero or less copies
    /// "GateDelay" instead.
    /// </summary>
    public class CompensatedGateDelayDepInfo : DataObjDepInfo
    {
        private ISOAppsGateUtility _soAppsGateUtil;

        public CompensatedGateDelayDepInfo(IDataDictionary dict, params Type[] superiors)
            : base(dict.SafeGet<ITimeParameter>("CompensatedGateDelay"), dict, superiors)
        {
        }

        public CompensatedGateDelayDepInfo(IDataDictionary dict, string[] superiors, string name)
            : base(dict.SafeGet<ITimeParameter>("CompensatedGateDelay"), dict, superiors, name)
        {
        }

        /// <summary>
        /// Created on first use. Assigning a different utility makes Adjust use it, and assigning
        /// null makes the next read create a new SOAppsGateUtility.
        /// </summary>
        public ISOAppsGateUtility SOAppsGateUtilObj
        {
            get { return _soAppsGateUtil ?? (_soAppsGateUtil = new SOAppsGateUtility()); }
            set { _soAppsGateUtil = value; }
        }

        public override void Adjust()
        {
            SOAppsGateUtilObj.ResetRequest();
            SOAppsGateUtilObj.SetGateCompensationMode(_data);
            SOAppsGateUtilObj.SetGateDelay(_data);
            SOAppsGateUtilObj.SetGateLength(_data);
            SOAppsGateUtilObj.SetGateMethod(GateMethod.Swept);
            SOAppsGateUtilObj.SetRbw(_data);
            SetFilterType();

            var result = SOAppsGateUtilObj.PreviewSettings();
            var cgd = _externalObj as ITimeParameter;
            AssertUtil.DebugAssert("CompensatedGateDelayDepInfo.Adjust", cgd != null, "Couldn't get ExternalObject: Names.CompensatedGateDelay", "");

            if (result.CompensatedGateDelaySec > 0)
            {
                cgd.Value = result.CompensatedGateDelaySec;
            }
            else
            {
                cgd.Value = _data.SafeGet<ITimeParameter>("GateDelay").Value;
            }
        }

        /// <summary>
        /// Virtual step in the request sequence, so a subclass can load the filter type differently
        /// before the preview.
        /// </summary>
        protected virtual void SetFilterType()
        {
            SOAppsGateUtilObj.SetFilterType(_data);
        }
    }

    /// <summary>
    /// Computes "CompensatedGateLength" like the delay info, and also manages a SettingsAlert bit
    /// when the compensated duration is clipped while the gate is on.
    /// </summary>
    public class CompensatedGateLengthDepInfo : DataObjDepInfo
    {
        private ISOAppsGateUtility _soAppsGateUtil;
        private IMessageService _messageService;

        public CompensatedGateLengthDepInfo(BriroDor.Application.IMeasurement measurement, params Type[] superiors) : base(measurement.DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"), measurement.DataDictionary, superiors)
        {
            ParentMeasurement = measurement;
        }

        public CompensatedGateLengthDepInfo(BriroDor.Application.IMeasurement measurement, string[] superiors, string name)
            : base(measurement.DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"), measurement.DataDictionary, superiors, name)
        {
            ParentMeasurement = measurement;
        }

        protected BriroDor.Application.IMeasurement ParentMeasurement { get; set; }
        /// <summary>
        /// Per-instance guard, so each instance sets the SettingsAlert bit once and only clears a
        /// bit it set itself.
        /// </summary>
        public bool InSettingAlertCondition { get; protected set; }
        public ISOAppsGateUtility SOAppsGateUtilObj
        {
            get { return _soAppsGateUtil ?? (_soAppsGateUtil = new SOAppsGateUtility()); }
            set { _soAppsGateUtil = value; }
        }

        /// <summary>
        /// Looked up lazily from InstrumentServiceProvider; the setter lets another message service
        /// replace it.
        /// </summary>
        public IMessageService MessageService
        {
            get { return _messageService ?? (_messageService = InstrumentServiceProvider.GetService<IMessageService>()); }
            set { _messageService = value; }
        }

        /// <summary>
        /// An inactive measurement is skipped entirely, leaving the length and the alert state as
        /// they were.
        /// </summary>
        public override void Adjust()
        {
            if (ParentMeasurement.IsActive)
            {
                CalculateCompensatedGateLength();
            }
        }

        public virtual void CalculateCompensatedGateLength()
        {
            SOAppsGateUtilObj.ResetRequest();
            SOAppsGateUtilObj.SetGateCompensationMode(_data);
            SOAppsGateUtilObj.SetGateDelay(_data);
            SOAppsGateUtilObj.SetGateLength(_data);
            SOAppsGateUtilObj.SetGateMethod(GateMethod.Swept);
            SOAppsGateUtilObj.SetRbw(_data);
            SetFilterType();


            var result = SOAppsGateUtilObj.PreviewSettings();
            var cgd = _externalObj as ITimeParameter;
            AssertUtil.DebugAssert("CompensatedGateLengthDepInfo.Adjust", cgd != null, "Couldn't get ExternalObject: Names.CompensatedGateLength", "");
            // Zero or a negative preview result falls back to the dictionary's plain "GateLength".
            if (result.CompensatedGateDurationSec > 0)
            {
                cgd.Value = result.CompensatedGateDurationSec;
            }
            else
            {
                cgd.Value = _data.SafeGet<ITimeParameter>("GateLength").Value;
            }

            var gateState = _data.SafeGet<IBooleanParameter>("GateState");
            // The alert needs both a clipped result and the "GateState" flag on. Any other
            // combination clears an alert this instance raised.
            if (result.ClippedCompensatedGateDuration == true && gateState.Value == true)
            {
                SetSettingAlert();
            }
            else
            {
                ClearSettingAlert();
            }
        }
        protected virtual void SetFilterType()
        {
            SOAppsGateUtilObj.SetFilterType(_data);
        }

        private void SetSettingAlert()
        {
            if (!InSettingAlertCondition)
            {
                MessageService.SetStatusBit(StatusQuestionableIntegrity.SettingsAlert,
                    "can't apply full Delay Comp");
                InSettingAlertCondition = true;
            }
        }

        /// <summary>
        /// Public so callers can drop the alert without recomputing; it does nothing if this
        /// instance never set the bit.
        /// </summary>
        public void ClearSettingAlert()
        {
            if (InSettingAlertCondition)
            {
                MessageService.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);
                InSettingAlertCondition = false;
            }
        }

    }

    /// <summary>
    /// Uses the same request sequence but writes ReferenceOfGateDelaySec unconditionally, with no
    /// fallback value.
    /// </summary>
    public class GateReferenceDepInfo : DataObjDepInfo
    {
        private ISOAppsGateUtility _soAppsGateUtil;

        public GateReferenceDepInfo(IDataDictionary dataDictionary, params Type[] superiors)
            : base(dataDictionary.SafeGet<ITimeParameter>("GateReference"), dataDictionary, superiors)
        {
        }

        /// <summary>
        /// The string-superior overload names this info after its own class,
        /// "GateReferenceDepInfo".
        /// </summary>
        public GateReferenceDepInfo(IDataDictionary dataDictionary, params string[] superiors)
            : base(dataDictionary.SafeGet<ITimeParameter>("GateReference"), dataDictionary, superiors, typeof(GateReferenceDepInfo).Name)
        {
        }

        public ISOAppsGateUtility SOAppsGateUtilObj
        {
            get { return _soAppsGateUtil ?? (_soAppsGateUtil = new SOAppsGateUtility()); }
            set { _soAppsGateUtil = value; }
        }

        public override void Adjust()
        {
            SOAppsGateUtilObj.ResetRequest();
            SOAppsGateUtilObj.SetGateCompensationMode(_data);
            SOAppsGateUtilObj.SetGateDelay(_data);
            SOAppsGateUtilObj.SetGateLength(_data);
            SOAppsGateUtilObj.SetGateMethod(GateMethod.Swept);
            SOAppsGateUtilObj.SetRbw(_data);
            SetFilterType();
            var result = SOAppsGateUtilObj.PreviewSettings();
            var gateReference = _externalObj as ITimeParameter;
            AssertUtil.DebugAssert("GateReferenceDepInfo.Adjust", gateReference != null, "Couldn't get ExternalObject: Names.GateReference", "");
            gateReference.Value = result.ReferenceOfGateDelaySec;
        }
        protected virtual void SetFilterType()
        {
            SOAppsGateUtilObj.SetFilterType(_data);
        }
    }

    /// <summary>
    /// DependencyInfo class to update the active state of General UI pages like 
    /// GateTrigger when gate view changes
    /// </summary>
    public class GateViewDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Passes only the parameter; an entry that is missing or not boolean gives the base a
        /// null.
        /// </summary>
        public GateViewDepInfo(IDataDictionary dict) : base(dict.SafeGet("GateView") as IBooleanParameter)
        {}
    }

    /// <summary>
    /// DependencyInfo class to modify Periodic Timer SyncHoldoff paramenter values
    /// </summary>
    public class PeriodicTimerSyncHoldoffDepInfo : DataObjDepInfo
    {
        public PeriodicTimerSyncHoldoffDepInfo(IDataDictionary dict)
            : base(dict.SafeGet("GateFrameSyncHoldoff") as ITimeParameter,
                  dict)
        {}

        /// <summary>
        /// This method is called only once per outside stimulus after changing
        /// the underlying physicsparameters with SETTING_CHANGING_PHASE_ONLY
        /// </summary>
        public override void FirstChange()
        {
            // If the Gate Sync Holdoff parameter is changed to a new value, the state should be
            // set to on, as well.  The state may be independently set but will be turned on if
            // the holdoff value (i.e. the external object) is different the physics parameter
            var sync = _data.SafeGet("GateFrameSyncHoldoffState") as IBooleanParameter;
            // Turning the state on only when the "GateFrameSyncHoldoffState" entry exists makes
            // the holdoff value edit also enable the holdoff.
            if (sync != null)
            {
                sync.Value = true; 
            }
        }
    }

    public class PeriodicTimerSyncHoldoffStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Wraps the holdoff state boolean without a dictionary or an Adjust override.
        /// </summary>
        public PeriodicTimerSyncHoldoffStateDepInfo(IDataDictionary dict)
            : base(dict.SafeGet("GateFrameSyncHoldoffState") as IBooleanParameter)
        {}
    }

    /// <summary>
    /// DependencyInfo class to modify gate control parameter value based on source parameter value
    /// </summary>
    public class SOAppsGateControlDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Sets _name to GateControlDepInfo's type name, so this info is known under that name
        /// rather than its own.
        /// </summary>
        public SOAppsGateControlDepInfo(IDataDictionary dict)
            : base(dict.SafeGet("GateControl") as IEnumParameter, dict, m_superiors)
        {
            _name = typeof(GateControlDepInfo).Name;
        }

        private static Type[] m_superiors = { typeof(GateSourceDepInfo) };

        /// <summary>
        /// Exits without change if either the control or the "GateSource" entry is missing or not
        /// an enum; otherwise the control is derived from the source by
        /// SOAppsGateUtility.SetGateControl.
        /// </summary>
        public override void Adjust()
        {
            var control = _externalObj as IEnumParameter;
            if (control == null) { return; }

            var source = _data.SafeGet("GateSource") as IEnumParameter;
            if (source == null) { return; }
            
            SOAppsGateUtility.SetGateControl(control, source);
        }
    }

    /// <summary>
    /// Depinfo class to calculate gate length max value
    /// </summary>
    public class SOAppsGateLengthDepInfo : GateLengthDepInfo
    {
        /// <summary>
        /// Keeps GateLengthDepInfo's behaviour but takes the name GateLengthDepInfo, so it is known
        /// by that name.
        /// </summary>
        public SOAppsGateLengthDepInfo(IDataDictionary dict, string[] superiors)
            : base(dict, superiors)
        {
            _name = typeof(GateLengthDepInfo).Name;
        }
    }
}
