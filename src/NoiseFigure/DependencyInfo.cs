/*
 * Dependency rules for noise figure setup parameters. Each class wraps one parameter of the data
 * dictionary, passes it and a static list of superiors (class types or parameter names) to its
 * base, and caches the other parameters it reads by name in its constructor. Adjust recomputes
 * enabled state, allowed enum members and sometimes values from those cached parameters.
 * FirstChange and ElementFirstChanged react to a change of the wrapped parameter itself, and some
 * Adjust methods branch on the Instigator. The signal path classes keep the SignalPathConfig enum,
 * a four-element on/off array and the user-defined values in step, treating enum value 0 as
 * inactive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Types;
using DUTTypes = BriroDor.Types.DUTTypes;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NoiseFigure
{
    #region 
    /// <summary>
    /// Controls the LOFreqMode parameter and the enabled state of the LO fixed, start and stop
    /// frequency parameters. It works from the frequency mode, the DUT type, the LO mode itself and
    /// the frequency Context.
    /// </summary>
    public class LOModeDepInfo: NFDataObjDepInfo
    {
        private IEnumParameter m_DUT;
        private IEnumParameter m_LOMode;
        private IEnumParameter m_FrequencyMode;
        /// <summary>
        /// Which parameter holds the fixed LO frequency is chosen by NoiseFigureFunctions rather
        /// than by a fixed name, so Adjust fetches it again.
        /// </summary>
        private IFrequencyParameter m_LOFixedFrequency;
        private IFrequencyParameter m_LOStartFrequency;
        private IFrequencyParameter m_LOStopFrequency;
        private IEnumParameter m_Context;
        /// <summary>
        /// m_sups is static, so it is already initialised when it is passed to the base constructor
        /// here.
        /// </summary>
        public LOModeDepInfo(IDataDictionary dd):base(
            dd["LOFreqMode"], dd, m_sups,false, true)
        {
            m_DUT = dd.SafeGet<IEnumParameter>("DUT");
            m_LOMode = dd.SafeGet<IEnumParameter>("LOFreqMode");
            m_FrequencyMode = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            m_LOFixedFrequency = NoiseFigureFunctions.GetCurrentLOFixedFreq(dd);
            m_LOStartFrequency = dd.SafeGet<IFrequencyParameter>("LOFreqStart");
            m_LOStopFrequency = dd.SafeGet<IFrequencyParameter>("LOFreqStop");
            m_Context = dd.SafeGet<IEnumParameter>("Context");

        }

        public override void Adjust()
        {
            // Re-read on every Adjust, so the Enabled writes below act on whatever parameter the
            // helper returns now, not the one returned at construction.
            m_LOFixedFrequency = NoiseFigureFunctions.GetCurrentLOFixedFreq(_data);
            // In Fixed frequency mode a swept LO is not offered. The message is set first, then
            // the LO mode is forced Off and locked, and start/stop are disabled.
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed)
            {
                m_LOMode.DisabledErrorMessage = NoiseFigureResources.SweptLONotAvailableWithFixedFreqMode;
                m_LOMode.Value = BriroDor.Types.ExtLOMode.Off;
                m_LOMode.Enabled = false;
                m_LOStartFrequency.Enabled = false;
                m_LOStopFrequency.Enabled = false;
                // Only these three converter-type DUTs get the fixed LO frequency enabled. For any
                // other DUT its Enabled state is left as it was.
                if((DUTTypes)m_DUT.Value == DUTTypes.External || (DUTTypes)m_DUT.Value == DUTTypes.Downconverter || (DUTTypes)m_DUT.Value == DUTTypes.ExternalPreLNA)
                {
                    m_LOFixedFrequency.Enabled = true;
                }
            }
            else
            {
                // In the non-fixed modes the disabled message explains that the LO mode needs a
                // frequency converter, which matters when it ends up disabled for an Internal DUT
                // below.
                m_LOMode.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFreqConverter;

                if ((DUTTypes)m_DUT.Value == DUTTypes.Internal)
                {
                    // The parameter is enabled before Off is written and disabled again
                    // afterwards, so the value is written while enabled and the control still ends
                    // up locked.
                    m_LOMode.Enabled = true;
                    m_LOMode.Value = BriroDor.Types.ExtLOMode.Off;
                    m_LOMode.Enabled = false;

                }
                else
                {
                    m_LOMode.Enabled = true;
                    // With the LO Off only a single fixed LO frequency applies, so start/stop are
                    // disabled and fixed is enabled.
                    if ((ExtLOMode)m_LOMode.Value == ExtLOMode.Off)
                    {
                        m_LOFixedFrequency.Enabled = true;
                        m_LOStartFrequency.Enabled = false;
                        m_LOStopFrequency.Enabled = false;
                    }
                    else
                    {
                        // With a swept LO the fixed frequency is disabled. Start/stop are editable
                        // when the context is Lo or the DUT is External. Example: a Downconverter
                        // in Rf context leaves start/stop disabled.
                        m_LOFixedFrequency.Enabled = false;

                        BriroDor.Types.FrequencyContext context = (BriroDor.Types.FrequencyContext)m_Context.Value;

                        if (context == BriroDor.Types.FrequencyContext.Lo)
                        {
                            m_LOStartFrequency.Enabled = true;
                            m_LOStopFrequency.Enabled = true;
                        }
                        else if ((DUTTypes)m_DUT.Value == DUTTypes.External)
                        {
                            m_LOStartFrequency.Enabled = true;
                            m_LOStopFrequency.Enabled = true;
                        }
                        else
                        {
                            m_LOStartFrequency.Enabled = false;
                            m_LOStopFrequency.Enabled=false;

                        }

                    }
                }
            }
        }
        /// <summary>
        /// Superiors of this rule: the DUT type and frequency mode rules.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(DUTTypeDepInfo), typeof(FrequencyModeDepInfo)};
    }
    #endregion

    #region SysLOFreqModeDepInfo
    /// <summary>
    /// Controls the system downconverter LO mode (NFSysLOFreqMode): whether it is enabled, whether
    /// it is forced Off, and whether its Fixed member is offered.
    /// </summary>
    public class SysDownconvLOModeDepInfo : NFDataObjDepInfo
    {
        private IBooleanParameter m_SystemDownconv;
        private IEnumParameter m_NFSysLOFreqMode;
        private IEnumParameter m_FreqMode;
        private IEnumParameter m_DUTLOMode;
        private IBooleanParameter m_2FPLicense;
        private IEnumParameter m_DUT;


        public SysDownconvLOModeDepInfo(IDataDictionary dd) : base(
            dd[BriroDor.Names.NFSysLOFreqMode], dd, m_sups,false, true)
        {
            m_SystemDownconv = dd.SafeGet<IBooleanParameter>("SysDownConv");
            m_NFSysLOFreqMode = dd.SafeGet<IEnumParameter>(BriroDor.Names.NFSysLOFreqMode);
            m_FreqMode = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            m_DUTLOMode = dd.SafeGet<IEnumParameter>("LOFreqMode");
            m_2FPLicense = dd.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);
            m_DUT = dd.SafeGet<IEnumParameter>("DUT");

        }

        public override void Adjust()
        {
            // The base adjustment runs before the rules below overwrite Enabled and Value.
            base.Adjust();

            // With the 2FP license the system LO mode follows SysDownConv alone. Without it the
            // DUT must also be Internal. Example: no license, DUT External, SysDownConv true gives
            // disabled.
            if (m_2FPLicense.Value)
            {
                m_NFSysLOFreqMode.Enabled = m_SystemDownconv.Value;
            }
                      
            else
            {
                m_NFSysLOFreqMode.Enabled = (DUTTypes)m_DUT.Value == DUTTypes.Internal && m_SystemDownconv.Value;
            }
            // When disabled, the method returns early. The fixed-mode and Fixed-member rules below
            // are skipped, and the member keeps its last enabled state.
            if (!m_NFSysLOFreqMode.Enabled)
                return;

            // Fixed frequency mode forces Off and disables the parameter, but execution continues
            // into the DUT LO check below.
            if ((NoiseFigureEnums.FreqMode)m_FreqMode.Value == NoiseFigureEnums.FreqMode.Fixed)
            {
                m_NFSysLOFreqMode.DisabledErrorMessage = NoiseFigureResources.SweptLONotAvailableWithFixedFreqMode;
                m_NFSysLOFreqMode.Value = BriroDor.Types.ExtLOMode.Off;
                m_NFSysLOFreqMode.Enabled = false;
            }
            else
            {
                // When the parameter stays enabled no disabled message is needed, so it is
                // cleared.
                m_NFSysLOFreqMode.DisabledErrorMessage = string.Empty;
            }

            // When the DUT LO is Fixed, the system LO is forced Off and its Fixed member is
            // disabled. The else branch re-enables that member, so switching the DUT LO away from
            // Fixed restores the choice.
            if ((ExtLOMode)m_DUTLOMode.Value == ExtLOMode.Fixed)
            {
                //if dut lo is fixed then disable system lo fixed
                m_NFSysLOFreqMode.Value = BriroDor.Types.ExtLOMode.Off;
                m_NFSysLOFreqMode.Members[ExtLOMode.Fixed].Enabled = false;
            }
            else
            {
                m_NFSysLOFreqMode.Members[ExtLOMode.Fixed].Enabled = true;
            }

        }

        /// <summary>
        /// LOModeDepInfo is a superior because Adjust reads the DUT LOFreqMode.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(DUTTypeDepInfo), typeof(SysDownconvDepInfo), typeof(FrequencyModeDepInfo), typeof(LOModeDepInfo) };
    }
    #endregion

    #region FreqDiagramDepInfo
    /// <summary>
    /// Sets the frequency diagram visibility flag; it changes the Value, not Enabled. The diagram
    /// is hidden for an External DUT, or for an Internal DUT without a system downconverter.
    /// Example: Internal with SysDownConv true is shown, and Downconverter is shown.
    /// </summary>
    public class FreqDiagramDepInfo: DataObjDepInfo
    {

        private IEnumParameter m_DUT;
        private IBooleanParameter m_SystemDownconv;
        private IBooleanParameter m_FreqDiagramVisible;

        public FreqDiagramDepInfo(IDataDictionary dd)
            : base((IParameter)dd[NameStrings.FrequencyDiagramVisible], dd,m_sups)
        {
            m_DUT = dd.SafeGet<IEnumParameter>("DUT");
            m_SystemDownconv = dd.SafeGet<IBooleanParameter>("SysDownConv");
            m_FreqDiagramVisible = dd.SafeGet<IBooleanParameter>(NameStrings.FrequencyDiagramVisible);
        }

        public override void Adjust()
        {
            if ((((DUTTypes)m_DUT.Value == DUTTypes.Internal && m_SystemDownconv.Value == false) ||
                (DUTTypes)m_DUT.Value == DUTTypes.External))
            {
                m_FreqDiagramVisible.Value = false;
            }
            else
            {
                m_FreqDiagramVisible.Value = true;
            }
        }


        private static Type[] m_sups = new Type[] { typeof(DUTTypeDepInfo), typeof(SysDownconvDepInfo) };
    }
    #endregion

    #region FrequencyContextDepInfo
    /// <summary>
    /// Controls the frequency Context parameter (Rf, Lo, If): its enabled members and its value. It
    /// also keeps the user frequency list equal to the list of the selected context.
    /// </summary>
    public class FrequencyContextDepInfo : NFDataObjDepInfo
    {

        private IEnumParameter m_DUT;
        private IEnumParameter m_LOMode;
        private IEnumParameter m_FrequencyContext;
        private IEnumParameter m_FreqMode;
        /// <summary>
        /// The user list holds the values in use. The RF, LO and IF lists hold the values for each
        /// context and are copied into it.
        /// </summary>
        private IListParameter m_UserFrequencyList;
        private IListParameter m_RFFrequencyList;
        private IListParameter m_LOFrequencyList;
        private IListParameter m_IFFrequencyList;

        public FrequencyContextDepInfo(IDataDictionary dd)
            : base(dd["Context"], dd, m_sups, false, true)
        {
            m_DUT = dd.SafeGet<IEnumParameter>("DUT");
            m_LOMode = dd.SafeGet<IEnumParameter>("LOFreqMode");
            m_FrequencyContext = dd.SafeGet<IEnumParameter>("Context");
            m_FreqMode = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            m_UserFrequencyList = dd.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
            m_RFFrequencyList = dd.SafeGet<IListParameter>(NameStrings.RFFrequencyList);
            m_LOFrequencyList = dd.SafeGet<IListParameter>(NameStrings.LOFrequencyList);
            m_IFFrequencyList = dd.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
        }

        /// <summary>
        /// When the Context itself changes, frequency limits are resolved again. In List mode the
        /// new context's list is copied to the user list, sorted ascending. Example: LO list {3e9,
        /// 1e9, 2e9} becomes {1e9, 2e9, 3e9}.
        /// </summary>
        public override void FirstChange()
        {
            FrequencyResolveUtil.ResolveFrequencyLimits(_data);
            if((NoiseFigureEnums.FreqMode)m_FreqMode.Value == NoiseFigureEnums.FreqMode.List)
            {
                switch ((FrequencyContext)m_FrequencyContext.Value)
                {
                    case FrequencyContext.Rf:
                    // default shares the Rf case, so any context value not listed uses the RF
                    // list.
                    default:
                        {
                            double[] doubles = (double[])m_RFFrequencyList.Value.ToArray();
                            Array.Sort(doubles);
                            m_UserFrequencyList.Value = new ListValue(doubles);
                        }
                        break;
                    case FrequencyContext.Lo:
                        {
                            double[] doubles = (double[])m_LOFrequencyList.Value.ToArray();
                            Array.Sort(doubles);
                            m_UserFrequencyList.Value = new ListValue(doubles);
                        }
                        break;
                    case FrequencyContext.If:
                        {
                            double[] doubles = (double[])m_IFFrequencyList.Value.ToArray();
                            Array.Sort(doubles);
                            m_UserFrequencyList.Value = new ListValue(doubles);
                        }
                        break;
                }
            }
        }

        public override void Adjust()
        {
            // Only changes driven by the DUT type, frequency mode or LO mode rules, or with no
            // instigator, are handled. Any other instigator leaves the Context untouched.
            DependencyInfo instigator = _dependencyResolver.Instigator;
            if (instigator is DUTTypeDepInfo || instigator is FrequencyModeDepInfo || instigator is LOModeDepInfo || instigator == null)
            {
                if (!((DUTTypes)m_DUT.Value == DUTTypes.Internal))
                {
                    m_FrequencyContext.Enabled = true;
                    // For an External DUT, Rf and If are always offered and Lo only when the LO
                    // mode is not Off. For other converter DUTs, LO Off offers Rf and If, and an
                    // active LO offers Rf and Lo but not If.
                    if (DUTTypes.External.Equals(m_DUT.Value))
                    {
                        m_FrequencyContext.Members[FrequencyContext.Rf].Enabled = true;
                        m_FrequencyContext.Members[FrequencyContext.Lo].Enabled = !m_LOMode.Value.Equals(ExtLOMode.Off);
                        m_FrequencyContext.Members[FrequencyContext.If].Enabled = true;
                    }
                    else if (m_LOMode.Value.Equals(ExtLOMode.Off))
                    {
                        m_FrequencyContext.Members[FrequencyContext.Rf].Enabled = true;
                        m_FrequencyContext.Members[FrequencyContext.Lo].Enabled = false;
                        m_FrequencyContext.Members[FrequencyContext.If].Enabled = true;
                    }
                    else
                    {
                        m_FrequencyContext.Members[FrequencyContext.Rf].Enabled = true;
                        m_FrequencyContext.Members[FrequencyContext.Lo].Enabled = true;
                        m_FrequencyContext.Members[FrequencyContext.If].Enabled = false;
                    }

                    // The value is reset only when a superior triggered the change. A system
                    // downconverter gives Rf, LO Off gives If, otherwise Rf. With no instigator
                    // the current value is kept. Example: Downconverter, no system downconverter,
                    // LO Off gives If.
                    if (instigator != null)
                    {
                        if (NoiseFigureFunctions.IsSystemDownConvertor(_data))
                        {
                            m_FrequencyContext.Value = FrequencyContext.Rf;
                        }

                        else if (m_LOMode.Value.Equals(ExtLOMode.Off))
                        {
                            m_FrequencyContext.Value = FrequencyContext.If;
                        }
                        else
                        {
                            m_FrequencyContext.Value = FrequencyContext.Rf;
                        }
                    }

                }
                else
                {
                    
                    // For an Internal DUT the Lo and If members are re-enabled, the context is set
                    // to Rf and the whole parameter is locked. The Rf member's state is not
                    // touched here.
                    m_FrequencyContext.Members[FrequencyContext.Lo].Enabled = true;
                    m_FrequencyContext.Members[FrequencyContext.If].Enabled = true;
                    m_FrequencyContext.Value = FrequencyContext.Rf;
                    m_FrequencyContext.Enabled = false;
           
                }
                    
                // Limits are resolved after the context may have changed, so they match the final
                // value.
                FrequencyResolveUtil.ResolveFrequencyLimits(_data);
            }
        }
        private static Type[] m_sups = new Type[] { typeof(DUTTypeDepInfo), typeof(LOModeDepInfo) };
    }
    #endregion

    #region SignalPathConfigDepInfo Classes

    //This class handles the enabling and disabling of the SignalPathOnOff items 
    //based on the selection of the on-off parameter itself.
    //SignalPathOn Off: UsbPaOnly, IntPaOnly, Both are mutually exclusive.
    public class SignalPathOnOffListDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// The name-based superior: this rule depends on the SignalPathConfig enum.
        /// </summary>
        private static readonly string[] Superiors = new string[]
                {
                    NameStrings.SignalPathConfig
                };

        private IBooleanParameterArray _signalPathOnOffList;
        private IEnumParameter _signalPath;
        private IBooleanParameter _userDefinedOnOff;

        public SignalPathOnOffListDepInfo(IDataDictionary data)
            : base(data, NameStrings.SingalPathConfigOnOffList, Superiors, NameStrings.SingalPathConfigOnOffList)
        {
            // _externalObj is the wrapped on/off array passed to the base.
            _signalPathOnOffList = (IBooleanParameterArray)_externalObj;
            _signalPath = _data.SafeGet<IEnumParameter>(NameStrings.SignalPathConfig);
            _userDefinedOnOff = _data.SafeGet<IBooleanParameter>(NameStrings.UserDefinedOnOff);
        }

        /// <summary>
        /// Makes the array behave like radio buttons. The changed element is forced true, so
        /// clicking an on item cannot turn it off, and every other element is cleared. Example:
        /// index 2 gives [false, false, true, false], and the path becomes IntPaOnly.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            if (!_signalPathOnOffList[indexThatChanged].Value)
            {
                _signalPathOnOffList[indexThatChanged].Value = true;
            }

            for (int i = 0; i < _signalPathOnOffList.Size; ++i)
            {
                if (i != indexThatChanged)
                {
                    _signalPathOnOffList[i].Value = false;
                }
            }

            // The enum is updated before UserDefinedOnOff is cleared, because a preset was just
            // chosen.
            UpdateSignalPath();
            _userDefinedOnOff.Value = false;
        }

        public override void Adjust()
        {
            base.Adjust();

            NoiseFigureEnums.NfigSignalPath path = (NoiseFigureEnums.NfigSignalPath)_signalPath.Value;
            // Path value 0 counts as inactive: the signal path feature is off.
            bool isSignalPathActive = path != 0;

            if (isSignalPathActive)
            {
                foreach (IParameter param in _signalPathOnOffList)
                {
                    param.Enabled = true;
                }

                // Index order: 0 Both, 1 UsbPaOnly, 2 IntPaOnly, 3 None. For UserDefined all four
                // become false. Indexes 0–3 are written, so the array needs at least four
                // elements.
                _signalPathOnOffList[0].Value = path == NoiseFigureEnums.NfigSignalPath.Both;
                _signalPathOnOffList[1].Value = path == NoiseFigureEnums.NfigSignalPath.UsbPaOnly;
                _signalPathOnOffList[2].Value = path == NoiseFigureEnums.NfigSignalPath.IntPaOnly;
                _signalPathOnOffList[3].Value = path == NoiseFigureEnums.NfigSignalPath.None;

            }
            else
            {
                // Each true element is enabled before it is cleared, so the write happens while it
                // is enabled. Every element then ends disabled.
                foreach (IBooleanParameter param in _signalPathOnOffList)
                {
                    if (param.Value)
                    {
                        param.Enabled = true;
                        param.Value = false;
                    }
                    param.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Takes the first true element in index order. If none is true, the enum is left
        /// unchanged.
        /// </summary>
        private void UpdateSignalPath()
        {
            if (_signalPathOnOffList[0].Value)
            {
               _signalPath.Value = NoiseFigureEnums.NfigSignalPath.Both;
            }
            else if (_signalPathOnOffList[1].Value)
            {
                _signalPath.Value = NoiseFigureEnums.NfigSignalPath.UsbPaOnly;
            }
            else if (_signalPathOnOffList[2].Value)
            {
                _signalPath.Value = NoiseFigureEnums.NfigSignalPath.IntPaOnly;
            }
            else if (_signalPathOnOffList[3].Value)
            {
                _signalPath.Value = NoiseFigureEnums.NfigSignalPath.None;
            }
        }
    }

    //This class enables and diables the UserDefinedOnOff parameter
    //based on the sigal path config parameter. The UserDefined choice
    //in the signal path parameters takes priority over all selections
    //therefore it is enabled and disabled based on its selection.
    public class SignalPathUserDefinedOnOffDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Controls UserDefinedOnOff from SignalPathConfig and turns the user-defined choice into
        /// an enum value when it is clicked.
        /// </summary>
        private static readonly string[] Superiors = new string[]
                {
                    NameStrings.SignalPathConfig
                };

        private IBooleanParameterArray _signalPathOnOffList;
        private IBooleanParameter _userDefinedOnOff;
        private IEnumParameter _signalPath;

        public SignalPathUserDefinedOnOffDepInfo(IDataDictionary data)
            : base(
            (IParameter)data.SafeGet<IBooleanParameter>(NameStrings.UserDefinedOnOff),
            data,
            Superiors,
            NameStrings.UserDefinedOnOff)
        {

            _userDefinedOnOff = (IBooleanParameter)_externalObj;
            _signalPath = _data.SafeGet<IEnumParameter>(NameStrings.SignalPathConfig);
            _signalPathOnOffList = _data.SafeGet<IBooleanParameterArray>(NameStrings.SingalPathConfigOnOffList);
        }


        /// <summary>
        /// Choosing user-defined clears all preset elements. It forces the flag true, so clicking
        /// it cannot turn it off, and sets the enum to UserDefined.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            for (int i = 0; i < _signalPathOnOffList.Size; ++i)
            {
                _signalPathOnOffList[i].Value = false;
            }

            if (!_userDefinedOnOff.Value)
            {
                _userDefinedOnOff.Value = true;
            }

            _signalPath.Value = NoiseFigureEnums.NfigSignalPath.UserDefined;
        }

        public override void Adjust()
        {
            base.Adjust();

            NoiseFigureEnums.NfigSignalPath path = (NoiseFigureEnums.NfigSignalPath)_signalPath.Value;
            bool isSignalPathActive = path != 0;

            if (isSignalPathActive)
            {
                _userDefinedOnOff.Enabled = true;
                // The flag mirrors the enum: true only for UserDefined.
                _userDefinedOnOff.Value = path == NoiseFigureEnums.NfigSignalPath.UserDefined;
            }
            else
            {
                // The value is cleared while still enabled, then the flag is disabled.
                if (_userDefinedOnOff.Value == true)
                {
                    _userDefinedOnOff.Value = false;
                }
                _userDefinedOnOff.Enabled = false;
            }
        }
    }

    //This class handles the case where the SignalPathConfig parameter
    //is not UserDefined, meaning it has a preset.  We must disable
    //the value parameter and update the displayed values according to
    //the values associated with the different presets.
    public class SignalPathUserDefinedAttenDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superiors by name: the signal path enum and the mechanical attenuation parameter.
        /// </summary>
        private static readonly string[] Superiors =
                {
                    NameStrings.SignalPathConfig,
                    "Mechanical Atten"
                };

        private IEnumParameter _signalPath;
        private IParameter _mechAtten;
        /// <summary>
        /// Preset attenuation values, indexed in the same order as the on/off array.
        /// </summary>
        private IListParameter _sigPathAttenResults;

        public SignalPathUserDefinedAttenDepInfo(IDataDictionary data):
                base(data.SafeGet<IParameter>(NameStrings.UserDefinedAtten),
                data,
                Superiors,
                NameStrings.UserDefinedAtten
                )
        {
            _signalPath = data.SafeGet<IEnumParameter>(NameStrings.SignalPathConfig);
            _mechAtten = data.SafeGet<IParameter>("Mechanical Atten");
            _sigPathAttenResults = data.SafeGet<IListParameter>(NameStrings.SignalPathConfigAttenResults);
        }

        public override void Adjust()
        {
            base.Adjust();
            // The user-defined attenuation is editable whenever the signal path feature is active,
            // that is, non-zero.
            bool doEnable = ((NoiseFigureEnums.NfigSignalPath)_signalPath.Value) != 0;
                _externalObj.Enabled = doEnable;
            if (doEnable)
            {
                // A SignalPathConfig change loads the preset's attenuation. Any other instigator,
                // including none, copies the mechanical attenuation.
                if (Instigator != null && (Instigator.Name.Equals(NameStrings.SignalPathConfig)))
                {
                    UpdateFromSignalPathConfig();
                }
                else // If instigator is 'Mechanical Atten'
                {
                    _externalObj.Value = _mechAtten.Value;
                }
            }
        }

        private void UpdateFromSignalPathConfig()
        {
            NoiseFigureEnums.NfigSignalPath sigPath = (NoiseFigureEnums.NfigSignalPath)_signalPath.Value;

            if (sigPath == 0)
            {
                return;
            }

            int index = -1;

            // Maps the preset to its index in the results list. Both and unlisted values use 0.
            // UserDefined returns and keeps the user's value. Example: UsbPaOnly gives
            // _sigPathAttenResults.Value[1].
            switch (sigPath)
            {
                case NoiseFigureEnums.NfigSignalPath.Both:
                default:
                    index = 0;
                    break;
                case NoiseFigureEnums.NfigSignalPath.UsbPaOnly:
                    index = 1;
                    break;
                case NoiseFigureEnums.NfigSignalPath.IntPaOnly:
                    index = 2;
                    break;
                case NoiseFigureEnums.NfigSignalPath.None:
                    index = 3;
                    break;
                case NoiseFigureEnums.NfigSignalPath.UserDefined:
                    return;
            }
            _externalObj.Value = _sigPathAttenResults.Value[index];
        }
    }

    //This class handles the case where the SignalPathConfig parameter
    //is not UserDefined, meaning it has a preset.  We must disable
    //the value parameter and update the displayed values according to
    //the values associated with the different presets.
    public class SignalPathUserDefinedIntPaDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superiors by name: the signal path enum and the internal preamp parameter.
        /// </summary>
        private static readonly string[] Superiors = 
                {
                    NameStrings.SignalPathConfig,
                    "Internal Preamp"
                };

        private IEnumParameter _signalPath;
        private IParameter _intPreamp;

        public SignalPathUserDefinedIntPaDepInfo(IDataDictionary data) :
                base(data.SafeGet<IParameter>(NameStrings.UserDefinedIntPA),
                data,
                Superiors,
                NameStrings.UserDefinedIntPA
                )
        {
            _signalPath = data.SafeGet<IEnumParameter>(NameStrings.SignalPathConfig);
            _intPreamp = data.SafeGet<IParameter>("Internal Preamp");
        }

        public override void Adjust()
        {
            base.Adjust();
            bool doEnable = ((NoiseFigureEnums.NfigSignalPath)_signalPath.Value) != 0;
            _externalObj.Enabled = doEnable;
            if (doEnable)
            {
                // A SignalPathConfig change applies the preset's preamp state. Any other
                // instigator, including none, copies the Internal Preamp value.
                if (Instigator != null && (Instigator.Name.Equals(NameStrings.SignalPathConfig)))
                {
                    UpdateFromSignalPathConfig();
                }
                else // If instigator is 'Internal Preamp'
                {
                    _externalObj.Value = _intPreamp.Value;
                }
            }
        }

        private void UpdateFromSignalPathConfig()
        {
            NoiseFigureEnums.NfigSignalPath sigPath = (NoiseFigureEnums.NfigSignalPath)_signalPath.Value;

            if (sigPath == 0)
            {
                return;
            }

            // Both, IntPaOnly and any unlisted value turn the preamp on. UsbPaOnly and None turn
            // it off. UserDefined keeps the user's setting.
            switch (sigPath)
            {
                case NoiseFigureEnums.NfigSignalPath.Both:
                case NoiseFigureEnums.NfigSignalPath.IntPaOnly:
                default:
                    _externalObj.Value = true;
                    return;
                case NoiseFigureEnums.NfigSignalPath.UsbPaOnly:
                case NoiseFigureEnums.NfigSignalPath.None:
                    _externalObj.Value = false;
                    return;
                case NoiseFigureEnums.NfigSignalPath.UserDefined:
                    return;
            }
        }
    }

    #endregion
}
