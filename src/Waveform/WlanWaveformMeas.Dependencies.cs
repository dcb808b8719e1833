using BriroDor.Application;
using BriroDor.Measurements.Misc;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;


namespace              BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Infobw DepInfo for WLAN
    /// </summary>
    public class WLAN_Waveform_InfoBWDepInfo : DataObjDepInfo
    {

        private IFrequencyParameter m_infoBW = null;
        private IEnumParameter m_radioStd = null;
        static private System.Type[] m_superiors = new System.Type[] { typeof(WlanModeSetupRadioStdDepInfo) };

        /// <summary>
        ///Constructor
        /// </summary>
        /// <param name="data">The instance containing the externalObject.</param>
        public WLAN_Waveform_InfoBWDepInfo(IDataDictionary data)
            :base(data.SafeGet<IEnumParameter>("WLANRadioStd") , data, m_superiors)
        {
            m_infoBW = data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        /// <summary>
        /// The "Adjust" method - specific for each DataObjDepInfo.
        /// Because we know the type of the eB,  do not need to cast like  we did in SetConstraints.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            AdjustInfoBw();
        }

        /// <summary>
        /// Sets the information bandwidth from the WLAN radio standard, for example 3 MHz for 11ah
        /// at 1 or 2 MHz and 40 MHz for any 40 MHz standard. Any standard not listed gets 25 MHz,
        /// the same as the measurement default.
        /// </summary>
        private void AdjustInfoBw()
        {
            if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11ah_1MHz)
            {
                m_infoBW.DefaultValue = 3.0e6;
            }
            else if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11ah_2MHz)
            {
                m_infoBW.DefaultValue = 3.0e6;
            }
            else if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11ah_4MHz)
            {
                m_infoBW.DefaultValue = 4.0e6;
            }
            else if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11ah_8MHz)
            {
                m_infoBW.DefaultValue = 8.0e6;
            }
            else if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11ah_16MHz)
            {
                m_infoBW.DefaultValue = 16.0e6;
            }
            else if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11n_40MHz
                || ((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11ac_40MHz
                || ((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11ax_40MHz)
            {
                m_infoBW.DefaultValue = 40.0e6;
            }
            else if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11ac_80MHz
                || ((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11ax_80MHz)
            {
                m_infoBW.DefaultValue = 80.0e6;
            }
            else if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11ac_160MHz
                || ((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11ax_160MHz)
            {
                m_infoBW.DefaultValue = 160.0e6;
            }
            else if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11p_10MHz)
            {
                m_infoBW.DefaultValue = 10.0e6;
            }
            else if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11p_5MHz)
            {
                m_infoBW.DefaultValue = 5.0e6;
            }
            else if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11af_6MHz)
            {
                m_infoBW.DefaultValue = 6.0e6;
            }
            else if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11af_7MHz)
            {
                m_infoBW.DefaultValue = 7.0e6;
            }
            else if (((WLANRadioStandard)m_radioStd.Value) == WLANRadioStandard._11af_8MHz)
            {
                m_infoBW.DefaultValue = 8.0e6;
            }
            else
            {
                m_infoBW.DefaultValue = 25.0e6;
            }

            // The value follows the new default, so a change of standard overwrites any
            // information bandwidth the user entered.
            m_infoBW.Value = m_infoBW.DefaultValue;
        }
    }

    ///<summary>
    /// The adjust method sets the dependent data item <c>LoDither</c> based on
    /// the independent data item <c>InfoBW</c> and License.
    ///</summary>
    public class WlanLoDitherDepInfo : DataObjDepInfo
    {
        protected IBooleanParameter _loDither;
        protected IFrequencyParameter _infoBw;
        protected static System.Type[] _superiors = new System.Type[] { typeof(InfoBWDepInfo) };
        private System.Collections.Hashtable _pdb;

        /// <summary>
        ///Constructor
        /// </summary>
        /// <param name="data">The instance containing the externalObject.</param>
        public WlanLoDitherDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("LoDither"), data, _superiors)
        {
            _loDither = _externalObj as IBooleanParameter;
            _infoBw = data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            _pdb = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
        }

        /// <summary>
        /// Implement Adjust method
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            bool enable = false;
            // LO dither can be used only when AuxWB/DIF is available and the information bandwidth
            // is above 255 MHz, which in practice means the 80 and 160 MHz standards cannot reach
            // it.
            if (IsAuxWbDifAvailable() && _infoBw.Value > 255e6)
            {
                enable = true;
            }

            if (enable)
            {
                // Enabled is written only when it actually changes, to avoid setting it to the
                // same value again.
                if (_loDither.Enabled == false)
                {
                    _loDither.Enabled = true;
                }
            }
            else
            {
                if (_loDither.Enabled)
                {
                    _loDither.Enabled = false;
                }
            }
        }

        /// <summary>
        /// <c>true</c> if AuxWB / DIF is available for this model.
        /// </summary>
        private bool IsAuxWbDifAvailable()
        {
            bool retValue = false; // default

            // License must have AUXWBDIF installed
            // and the installed version must support AUXWBDIF
            if((bool)_pdb["AuxWBDIFAvailable"])
            {
                retValue = true;
            }
            return retValue;
        }
    }

    ///<summary>
    /// The adjust method sets the dependent data item <c>WAV_PhaseNoiseOptIQ</c> based on
    /// the independent data item(s) <c>InfoBW</c>.
    ///</summary>
    public class WlanPhaseNoiseOptDepInfo : DataObjDepInfo
    {
        private IIntParameter m_PhaseNoiseOpt;
        private IBooleanParameter _loDither;
        private IBooleanParameter _phaseNoiseAuto;
        private System.Collections.Hashtable _pdb;
        private string _orgDisabledMsg = string.Empty;

        /// <summary>
        ///Constructor
        /// </summary>
        /// <param name="data">The instance containing the externalObject.</param>
        public WlanPhaseNoiseOptDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Phase Noise Opt"), data,
            new System.Type[] { typeof(InfoBWDepInfo), typeof(WlanLoDitherDepInfo), typeof(WlanPhaseNoiseOptAutoDepInfo) })
        {
            m_PhaseNoiseOpt = _externalObj as IIntParameter;
            _loDither = data["LoDither"] as IBooleanParameter;
            _phaseNoiseAuto = data["Phase Noise Opt Auto"] as IBooleanParameter;
            _orgDisabledMsg = m_PhaseNoiseOpt.DisabledErrorMessage;
            _pdb = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
        }

        /// <summary>
        /// Implement Adjust method
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // When LO dither is on and allowed, phase noise optimization is forced to 4 and then
            // locked.
            if (_loDither != null && _loDither.Value && _loDither.Enabled)    ///< The lodither is enabled and Applied, and PhaseNoiseOpt must sent  to 4.
            {
                // This test is always true, because no value can equal both 1 and 4, so the value
                // is always set again to 4.
                if (  m_PhaseNoiseOpt.Value != 1 || m_PhaseNoiseOpt.Value != 4)
                {
                    m_PhaseNoiseOpt.Enabled = true;	                    ///< Unlock control.
                    m_PhaseNoiseOpt.Value = 4;	          ///< Change value.

                    // The advisory message is posted only when auto is off, because then the
                    // user's own choice was overridden.
                    if(_phaseNoiseAuto.Value == false)
                    {
                        // "Changed Phase Noise Optimization to Narrow as required by Lo Dither ON."
                        IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                        messageService.PostAdvisoryMsg(MessageResource.Common_PnoChangeWithLoDither);
                    }
                }
                m_PhaseNoiseOpt.DisabledErrorMessage = MessageResource.Common_PnoDisabledWithLoDither ;
            }
            else                                        ///< The lodither is disabled and Applied, and PhaseNoiseOpt must sent  to default value.
            {
                if (_phaseNoiseAuto.Value == true)
                {
                    m_PhaseNoiseOpt.Enabled = true;
                    ILoMapping lomap = (_pdb["LOMapping"] as ILoMapping);
                    // In auto, the value is set again from the platform's LO mapping rule, called
                    // with the argument 2.
                    m_PhaseNoiseOpt.Value = lomap.AutoRule_PhaseNoiseOptDefaultValue(2);
                }
                m_PhaseNoiseOpt.DisabledErrorMessage = _orgDisabledMsg;
            }
            // The lock is applied last, after the value has been written, because writing to a
            // disabled parameter would otherwise be blocked.
            m_PhaseNoiseOpt.Enabled = (_loDither != null && _loDither.Value && _loDither.Enabled) ? false : true;   ///< This must locked      at the end of this walk. 
        }
    }

    /// <summary>
    /// PhaseNoiseOpt Auto DepInfo.
    /// </summary>
    public class WlanPhaseNoiseOptAutoDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _phaseNoiseAuto;
        /// <summary>
        ///Constructor
        /// </summary>
        /// <param name="data">The instance containing the externalObject.</param>
        public WlanPhaseNoiseOptAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Phase Noise Opt Auto"), data, new System.Type[] { typeof(WlanPhaseNoiseOptDepInfo) })
        {
            _phaseNoiseAuto = _externalObj as IBooleanParameter;
        }

        /// <summary>
        /// Implement Adjust method
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // Auto is turned off only when this walk was started by the phase noise optimization
            // rule, which means a direct change of the value ends auto mode.
            if (this._dependencyResolver.Instigator != null
                && this._dependencyResolver.Instigator is WlanPhaseNoiseOptDepInfo)
            {
                _phaseNoiseAuto.Value = false;
            }
        }
    }
}
