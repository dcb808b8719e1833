using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// NFUncertCalcConfig
    /// </summary>
    public class NFUncertCalcConfig : IUncertCalcConfig
    {
        /// <summary>
        /// Starts true so the first use of the dialog shows valid values, and is reset to true when
        /// automation is turned off.
        /// </summary>
        private bool m_AutomationValid = true;
        private IDataDictionary m_Data;
        private IEnumParameter m_UncertCalcDUT;
        private IEnumParameter m_UncertCalcNoiseSource;
        private IEnumParameter m_UncertCalcInstrument;
        private IEnumParameter m_UncertCalcExtPreamp;
        private IFrequencyParameter m_UncertCalcNoiseSourceFreq;
        private IFrequencyParameter m_UncertCalcInstrumentFreq;
        private IBooleanParameter m_AutomateSettings;
        private IEnumParameter m_MeasDut;
        private IBooleanParameter m_SnsAttached;
        private IEnumParameter m_NoiseSourcePreference;
        private IBooleanParameter m_UsbPreampConnection;
        private IBooleanParameter m_SystemDownconv;
        private NoiseFigureEnums.CalculatorErrorType m_ErrorType;

        /// <summary>
        /// Raised when AutomationValid changes
        /// </summary>
        public event EventHandler AutomationValidChangedEvent;

        /// <summary>
        /// Constructor for NFUncertCalcConfig
        /// </summary>
        /// <param name="dataDictionary"></param>
        public NFUncertCalcConfig(IDataDictionary dataDictionary)
        {
            m_Data = dataDictionary;
            m_UncertCalcDUT = m_Data.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcDut);
            m_UncertCalcNoiseSource = m_Data.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcNoiseSource);
            m_UncertCalcInstrument = m_Data.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcInstrument);
            m_UncertCalcExtPreamp = m_Data.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcExtPreamp);
            m_UncertCalcNoiseSourceFreq = m_Data.SafeGet<IFrequencyParameter>(NameStrings.UncertaintyCalcNoiseSourceFreq);
            m_UncertCalcInstrumentFreq = m_Data.SafeGet<IFrequencyParameter>(NameStrings.UncertaintyCalcInstrumentFreq);
            m_AutomateSettings = m_Data.SafeGet<IBooleanParameter>(NameStrings.UncertaintyCalcAutomateSettings);
            // These lookups use literal keys rather than NameStrings, so renaming the stored
            // parameters would break them here.
            m_MeasDut = m_Data.SafeGet<IEnumParameter>("DUT");
            m_SnsAttached = m_Data.SafeGet<IBooleanParameter>("SNS Attached");
            m_NoiseSourcePreference =m_Data.SafeGet<IEnumParameter>(NameStrings.NoiseSourcePreference);
            m_UsbPreampConnection = m_Data.SafeGet<IBooleanParameter>("External Usb Preamp Connected");
            m_SystemDownconv = m_Data.SafeGet<IBooleanParameter>("SysDownConv");

            // Handlers are attached before the noise-source options are set, so the Auto member's
            // enabled state reflects the current SNS state from the start.
            ConnectEvents();
            UpdateNoiseSourceOptions();
        }

       

        #region IUncertCalcConfig

        private void ConnectEvents()
        {
            m_AutomateSettings.ValueChanged += AutomateSettingsValueChanged;
            m_SnsAttached.ValueChanged += SnsAttachedValueChanged;
            m_NoiseSourcePreference.ValueChanged += NoiseSourcePreferenceValueChanged;
            m_UsbPreampConnection.ValueChanged += UsbPreampConnectionValueChanged;
        }

        /// <summary>
        /// Auto is offered only while a USB preamp is connected. On disconnect, an Auto selection
        /// is moved to None before Auto is disabled, so the value never points to a disabled
        /// member.
        /// </summary>
        void UsbPreampConnectionValueChanged(object sender, EventArgs e)
        {
            if (m_UsbPreampConnection.Value)
            {
                m_UncertCalcExtPreamp.Members[NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto].Enabled = true;
            }
            else
            {
                //If External preamp is not connected then ext preamp will be auto
                if ((NoiseFigureEnums.UncertaintyCalcExtPreamp) m_UncertCalcExtPreamp.Value == NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto)
                {
                    m_UncertCalcExtPreamp.Value = NoiseFigureEnums.UncertaintyCalcExtPreamp.None;
                }
                m_UncertCalcExtPreamp.Members[NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto].Enabled = false;
            }



        }

        private void NoiseSourcePreferenceValueChanged(object sender, EventArgs e)
        {
            UpdateNoiseSourceOptions();
        }

        private void SnsAttachedValueChanged(object sender, EventArgs e)
        {
            UpdateNoiseSourceOptions();
        }

        /// <summary>
        /// Turning automation on disables manual DUT choice, sets Instrument to Auto, and updates
        /// the noise source and ext preamp. Turning it off re-enables manual entry of both
        /// frequencies.
        /// </summary>
        void AutomateSettingsValueChanged(object sender, EventArgs e)
        {
            if (!m_AutomateSettings.Value)
            {
                // When automation box is turned off, reset m_AutomationValid.  Otherwise, 
                // every subsequent usage of the dialog defaults to an invalid automation setting.
                AutomationValid = true;
            }

            // Uncertainty Calculator DUT is flipped when AutomateSettings is turned on or off.
            m_UncertCalcDUT.Enabled = !m_AutomateSettings.Value;
            if (m_AutomateSettings.Value)
            {
                // Update pull down menus
                Instrument.Value = NoiseFigureEnums.UncertaintyCalcInstrument.Auto;
                UpdateNoiseSource();
                UpdateExtPreamp();
            }

            // Update frequency boxes using new DUT preference
            EnableNSAndInstFreq(!m_AutomateSettings.Value);
        }

        /// <summary>
        /// DUT
        /// </summary>
        public IEnumParameter DUT
        {
            get
            {
                return m_UncertCalcDUT;
            }
        }

        /// <summary>
        /// NoiseSource
        /// </summary>
        public IEnumParameter NoiseSource
        {
            get
            {
                return m_UncertCalcNoiseSource;
            }
        }

        /// <summary>
        /// Instrument
        /// </summary>
        public IEnumParameter Instrument
        {
            get
            {
                return m_UncertCalcInstrument;
            }
        }

        /// <summary>
        /// ExtPreamp
        /// </summary>
        public IEnumParameter ExtPreamp
        {
            get
            {
                return m_UncertCalcExtPreamp;
            }
        }

        /// <summary>
        /// Frequency of Noise Source
        /// </summary>
        public IFrequencyParameter NoiseSourceFreq
        {
            get
            {
                return m_UncertCalcNoiseSourceFreq;
            }
        }

        /// <summary>
        /// Frequency of Instrument
        /// </summary>
        public IFrequencyParameter InstrumentFreq
        {
            get
            {
                return m_UncertCalcInstrumentFreq;
            }
        }

        /// <summary>
        /// AutomateSettings
        /// </summary>
        public IBooleanParameter AutomateSettings
        {
            get
            {
                return m_AutomateSettings;
            }
        }


        /// <summary>
        /// Calculator Error Type
        /// </summary>
        public NoiseFigureEnums.CalculatorErrorType ErrorType
        {
            get { return m_ErrorType; }
            set { m_ErrorType = value; }
        }

        /// <summary>
        /// This value specifies if the auto mode for instrument settings is valid or not.
        /// If it is invalid, we will output an invalid freq message box indicating that.
        /// This value is initially true so the dialog populates with valid values. If 
        /// not set true every usage is expected to be invalid.
        /// </summary>
        public bool AutomationValid
        {
            get
            {
                return m_AutomationValid;
            }
            set
            {
                // The event fires only on an actual change, so repeated assignments of the same
                // value raise nothing.
                if (m_AutomationValid != value)
                {
                    m_AutomationValid = value;
                    if (AutomationValidChangedEvent != null)
                    {
                        AutomationValidChangedEvent(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="freq"></param>
        public void Update(double freq)
        {
            // UpdateDut must run before the frequency lookups, because GetInstFreq and GetNSFreq
            // read the DUT setting from the data dictionary.
            UpdateDut(); // update the DUT settings first our  if automation is disabled the DUT will be converter which will lead to an incorrect instrument freq
			
            bool freqValid = UncertCalcUtils.IsSelectedFreqValid(freq, m_Data);
            if (freqValid)
            {
                double instFreq = UncertCalcUtils.GetInstFreq(freq, m_Data);
                double nsFreq = UncertCalcUtils.GetNSFreq(freq, m_Data);
                UpdateInstAndNSFreq(instFreq, nsFreq);
            }
            else
            {
                // An invalid frequency leaves the existing frequency values untouched and records
                // InvalidFreq for the caller to report.
                AutomationValid = false;
                m_ErrorType = NoiseFigureEnums.CalculatorErrorType.InvalidFreq;
            }
        }

        private void UpdateInstAndNSFreq(double instFreq, double nsFreq)
        {
            // NaN or negative frequencies mark automation invalid. A frequency of exactly zero is
            // still accepted.
            if (Double.IsNaN(instFreq) || Double.IsNaN(nsFreq) || instFreq < 0 || nsFreq < 0)
            {
                m_ErrorType = NoiseFigureEnums.CalculatorErrorType.InvalidNsAndInstFreq;
                AutomationValid = false;
            }
            else
                AutomationValid = true;

            // Enable the NS and Inst freq paramters so that they can be updated
            EnableNSAndInstFreq(true);

            // If automation is invalid then defaults will be set. No need to set
            // preexisting freq values.
            if (AutomationValid)
            {
                InstrumentFreq.Value = instFreq;
                NoiseSourceFreq.Value = nsFreq;
            }

            // Disable the freqs as they should be automatically  set 
            EnableNSAndInstFreq(false);
        }  
        #endregion

        #region private methods  
        private void UpdateNoiseSource()
        {
            // Noise source is forced to Auto only when an SNS is connected and in use; otherwise
            // the user's selection is kept.
            if (UncertCalcUtils.IsSnsConnectedAndInUse(m_Data))
            {
                NoiseSource.Value = NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto;
            }
        }

        private void UpdateExtPreamp()
        {
            if (m_UsbPreampConnection.Value)
            {
                m_UncertCalcExtPreamp.Value = NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto;
            }
        }

        /// <summary>
        /// Mirrors the preamp rule: Auto is valid only with an SNS in use, and an Auto value falls
        /// back to Manual before Auto is disabled.
        /// </summary>
        private void UpdateNoiseSourceOptions()
        {
            // if SNS connected, set the cal source to SNS
            if (UncertCalcUtils.IsSnsConnectedAndInUse(m_Data))
            {
                m_UncertCalcNoiseSource.Members[NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto].Enabled = true;
            }
            else
            {
                if ((NoiseFigureEnums.UncertaintyCalcNoiseSource) m_UncertCalcNoiseSource.Value ==
                    NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto)
                {
                    m_UncertCalcNoiseSource.Value = NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual;
                }
                
                m_UncertCalcNoiseSource.Members[NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto].Enabled = false;
            }
        }



        /// <summary>
        /// Temporarily enables DUT so its value can be written even while automation keeps it
        /// disabled, then restores the prior enabled state. Any measurement DUT other than
        /// Amplifier maps to Converter.
        /// </summary>
        private void UpdateDut()
        {
            bool enabled = m_UncertCalcDUT.Enabled;
            m_UncertCalcDUT.Enabled = true;
            DUTTypes measDut = (DUTTypes) m_MeasDut.Value;
            if (measDut == DUTTypes.Amplifier)
            {
                DUT.Value = NoiseFigureEnums.UncertaintyCalcDut.Amplifier;
            }
            else
            {
                // in case it doesn't contain convertor for future DUT types
                DUT.Value = NoiseFigureEnums.UncertaintyCalcDut.Converter;
            }
            if (!enabled)
            {
                m_UncertCalcDUT.Enabled = false;
            }
        }

        private void EnableNSAndInstFreq(bool enabled)
        {
            NoiseSourceFreq.Enabled = enabled;
            InstrumentFreq.Enabled = enabled;
        }
        #endregion
    }
}
