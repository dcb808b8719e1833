/*
 * Creates the measurement-setup parameters for IF gain, ADC dither, phase noise optimization,
 * noise source, N dB bandwidth and a few ACP flags, binds them to SCPI commands, queries and
 * aliases, and gives typed access to a subset of them. MeasSetupParamFactory builds each parameter
 * under a fixed string key and then, as its last step, calls ConnectScpi, which picks some command
 * paths by measurement name. MeasSetupParamGroup later fetches parameters by those same keys from
 * a measurement's data dictionary, so the key strings in both classes must match character for
 * character. The range of the phase noise option depends on whether the platform's LO mapping
 * reports spur avoidance.
 */
using BriroDor.Application;
using BriroDor.AppCommon;
using BriroDor.Data;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Types;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using System.ComponentModel;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Holds references fetched once, in the constructor. If the dictionary later swaps an entry,
    /// the group still points at the old object unless a setter replaces it.
    /// </summary>
    public class MeasSetupParamGroup
    {
        #region Private Member Variables
        SweptIFGainEnumParam _sweptIFGain;
        IBooleanParameter _sweptIFGainScpi;
        IBooleanParameter _sweptIFGainAuto;

        FftIFGainEnumParam _fftIFGain;
        IBooleanParameter _fftIFGainAuto;

        AdcDitherEnumParam _adcDither;
        IBooleanParameter _adcDitherAuto;

        IIntParameter _phNoiseOpt;
        IBooleanParameter _phNoiseOptAuto;

        NoiseSourceTypeEnumParam _noiseSourceType;
        IOnOffParameter _noiseSourceState;

        IRelativeAmplitudeParameter _ndbValue;
        IBooleanParameter _ndbState;
        ITimeFreqParameter _ndbResult;

        /// <summary>
        /// Only the constructor uses this, to reach DataDictionary.
        /// </summary>
        IMeasurement _measurement;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// meas and its DataDictionary are dereferenced with no null check. The factory also
        /// creates ADC range, SNS Attached, the NdB left/right positions, the ACP flags, Meas
        /// Preset and the balance-low flag, but this group does not fetch them.
        /// </summary>
        public MeasSetupParamGroup(IMeasurement meas)
        {
            _measurement = meas;

            // Get all the parameters
            _sweptIFGain = _measurement.DataDictionary.SafeGet<SweptIFGainEnumParam>("Swept IF Gain");
            // Lookups use the exact string, so this key has no spaces while "Swept IF Gain Auto"
            // does. Copy keys verbatim from the factory.
            _sweptIFGainScpi = _measurement.DataDictionary.SafeGet<IBooleanParameter>("SweptIFGainScpi");
            _sweptIFGainAuto = _measurement.DataDictionary.SafeGet<IBooleanParameter>("Swept IF Gain Auto");

            _fftIFGain = _measurement.DataDictionary.SafeGet<FftIFGainEnumParam>("FftIFGain");
            _fftIFGainAuto = _measurement.DataDictionary.SafeGet<IBooleanParameter>("FftIFGainAuto");

            _adcDither = _measurement.DataDictionary.SafeGet<AdcDitherEnumParam>("Adc Dither");
            _adcDitherAuto = _measurement.DataDictionary.SafeGet<IBooleanParameter>("Adc Dither Auto");

            _phNoiseOpt = _measurement.DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            _phNoiseOptAuto = _measurement.DataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");

            // NdB Parameters
            _ndbValue = _measurement.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("NdBValue");
            _ndbState = _measurement.DataDictionary.SafeGet<IBooleanParameter>("NdBState");
            _ndbResult = _measurement.DataDictionary.SafeGet<ITimeFreqParameter>("NdBResult");

            // UN13.61.03 common NS params
            _noiseSourceType = _measurement.DataDictionary.SafeGet<NoiseSourceTypeEnumParam>(
                "NoiseSourceType");
            // The noise source state is an on/off parameter rather than a boolean, which matches
            // the type the factory creates.
            _noiseSourceState = _measurement.DataDictionary.SafeGet<IOnOffParameter>(
                "NoiseSourceState");
        }
        #endregion

        #region Public Properties
        public AdcDitherEnumParam AdcDither
        {
            get { return _adcDither; }
            // The setter replaces only the reference cached here. It writes nothing to the data
            // dictionary and does not change the parameter's value.
            set { _adcDither = value; }
        }

        public IBooleanParameter AdcDitherAuto
        {
            get { return _adcDitherAuto; }
            set { _adcDitherAuto = value; }
        }

        public SweptIFGainEnumParam SweptIFGain
        {
            get { return _sweptIFGain; }
            set { _sweptIFGain = value; }
        }

        /// <summary>
        /// Read-only. For SA it is reached through IF:GAIN:SWEPt, and for RTSA through the shorter
        /// IF:GAIN path.
        /// </summary>
        public IBooleanParameter SweptIFGainScpi
        {
            get { return _sweptIFGainScpi; }
        }

        /// <summary>
        /// Despite the generic name, this returns the swept auto flag stored under "Swept IF Gain
        /// Auto". The FFT auto flag is exposed separately as FftIFGainAuto.
        /// </summary>
        public IBooleanParameter IFGainAuto
        {
            get { return _sweptIFGainAuto; }
            set { _sweptIFGainAuto = value; }
        }

        public IBooleanParameter FftIFGainAuto
        {
            get { return _fftIFGainAuto; }
        }

        public FftIFGainEnumParam FftIFGain
        {
            get { return _fftIFGain; }
        }

        /// <summary>
        /// The factory creates this with minimum 1, maximum 3, or 5 with spur avoidance, and
        /// default and starting value 3.
        /// </summary>
        public IIntParameter PhaseNoiseOpt
        {
            get { return _phNoiseOpt; }
        }

        public IBooleanParameter PhaseNoiseOptAuto
        {
            get { return _phNoiseOptAuto; }
        }

        /// <summary>
        /// The factory registers the result only as a query, so remote clients can read it but not
        /// set it.
        /// </summary>
        public ITimeFreqParameter NdbResult
        {
            get { return _ndbResult; }
        }

        public IBooleanParameter NdbState
        {
            get { return _ndbState; }
        }

        public IRelativeAmplitudeParameter NdbValue
        {
            get { return _ndbValue; }
        }

        public NoiseSourceTypeEnumParam NoiseSourceType
        {
            get {
                return _noiseSourceType;
            }
        }

        public IOnOffParameter NoiseSourceState
        {
            get {
                return _noiseSourceState;
            }
        }
        #endregion
    }

    /// <summary>
    /// The empty designer category makes Visual Studio open the class as code instead of in a
    /// component designer.
    /// </summary>
    [DesignerCategory("")]
    public class MeasSetupParamFactory : BriroDor.Application.StateFactoryBase
    {
        #region Scpi Parameter Member Declarations
        /// <summary>
        /// These fields are the only references this class keeps to the parameters it creates.
        /// ConnectScpi binds them to SCPI strings.
        /// </summary>
        SweptIFGainEnumParam m_sweptIFGain;
        IBooleanParameter    m_sweptIFGainScpi;
        IBooleanParameter    m_sweptIFGainAuto;

        FftIFGainEnumParam   m_fftIFGain;
        IBooleanParameter    m_fftIFGainAuto;

        AdcDitherEnumParam   m_adcDither;
        IBooleanParameter    m_adcDitherAuto;

        IIntParameter        m_phNoiseOpt;
        IBooleanParameter    m_phNoiseOptAuto;

        IEnumParameter       m_adcRange;

        NoiseSourceTypeEnumParam m_noiseSourceType;
        IOnOffParameter          m_noiseSourceState;

        /// <summary>
        /// This gets only a query, and only when the measurement is SA.
        /// </summary>
        IBooleanParameter    m_SNSAttached;

        IRelativeAmplitudeParameter m_ndbValue;
        IBooleanParameter           m_ndbState;

        ITimeFreqParameter m_ndbResult;
        /// <summary>
        /// The left and right bandwidth positions are query-only, under both the BWIDth and
        /// BANDwidth spellings.
        /// </summary>
        ITimeFreqParameter m_ndbLeftX;
        ITimeFreqParameter m_ndbRightX;

        /// <summary>
        /// SCPI binding happens only for SA. m_acpFilterState and m_measPreset are created but not
        /// bound here.
        /// </summary>
        IBooleanParameter m_acpEnhancedDynamicRange;
        IBooleanParameter m_acpFilterState;
        IBooleanParameter m_measPreset;


        /// <summary>
        /// This is created with a computed default, but no SCPI binding is made for it here.
        /// </summary>
        IBooleanParameter m_phaseNoiseOptionBalanceLow;
        #endregion

        /// <summary>
        /// Creates the setup parameters under the keys MeasSetupParamGroup and the other readers
        /// look up, and registers their commands for the named measurement. The phase noise option
        /// and its balance-low flag follow PhaseNoiseOptionStateFactory.
        /// </summary>
        public MeasSetupParamFactory(IDataDictionary data, string measName, bool usePhaseNoiseBalanceLow)
            : base("MeasSetupParamFactory")
        {
            DataDictionary = data;
            // When SafeGet yields null, the ?. gives null. A Hashtable with no "LOMapping" entry
            // also gives null, as does an entry of another type through the as cast. In each of
            // these cases spurAvoidance ends up false.
            var loMapping = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase")?["LOMapping"] as BriroDor.PlatformDatabase.ILoMapping;
            bool spurAvoidance = loMapping != null && loMapping.HasSpurAvoidance;

            m_sweptIFGain = new SweptIFGainEnumParam { Key = "Swept IF Gain" };
            m_sweptIFGainScpi = new BooleanParameter { Key = "SweptIFGainScpi" };
            m_sweptIFGainAuto = new BooleanParameter { Key = "Swept IF Gain Auto" };

            m_fftIFGain = new FftIFGainEnumParam { Key = "FftIFGain" };
            m_fftIFGainAuto = new BooleanParameter { Key = "FftIFGainAuto" };

            m_adcDither = new AdcDitherEnumParam { Key = "Adc Dither" };
            m_adcDitherAuto = new BooleanParameter { Key = "Adc Dither Auto" };

            // Example: with spur avoidance the option accepts 1 to 5, and without it 1 to 3.
            // Either way it starts at 3, the top of the narrower range.
            m_phNoiseOpt = new IntParameter { Key = "Phase Noise Opt", MinValue = 1, MaxValue = spurAvoidance ? 5 : 3, DefaultValue = 3, Value = 3 };
            // Auto is on by default, so the option value starts under automatic control.
            m_phNoiseOptAuto = new BooleanParameter { Key = "Phase Noise Opt Auto", DefaultValue = true, Value = true };
            // The default is true only when the platform has spur avoidance and the caller passes
            // usePhaseNoiseBalanceLow true. Every other combination gives false.
            m_phaseNoiseOptionBalanceLow = new BooleanParameter { Key = "Phase Noise Option Balance Low", DefaultValue = spurAvoidance && usePhaseNoiseBalanceLow };
            // The initializer can set only DefaultValue, so Value is copied from it here so the
            // flag starts at its default.
            m_phaseNoiseOptionBalanceLow.Value = m_phaseNoiseOptionBalanceLow.DefaultValue;

            m_noiseSourceType = new NoiseSourceTypeEnumParam { Key = "NoiseSourceType" };
            m_noiseSourceState = new OnOffParameter { Key = "NoiseSourceState" };
            m_SNSAttached = new BooleanParameter { Key = "SNS Attached" };

            m_ndbValue = new RelativeAmplitudeParameter { Key = "NdBValue" };
            m_ndbState = new BooleanParameter { Key = "NdBState" };
            m_ndbResult = new TimeFreqParameter { Key = "NdBResult" };
            m_ndbLeftX = new TimeFreqParameter { Key = "NdBLeftX" };
            m_ndbRightX = new TimeFreqParameter { Key = "NdBRightX" };

            m_acpEnhancedDynamicRange = new BooleanParameter { Key = "ACPEnhancedDynamicRange" };
            m_acpFilterState = new BooleanParameter { Key = "ACPFilterState" };
            m_measPreset = new BooleanParameter { Key = "Meas Preset" };

            // This must run after every assignment above, because it passes the fields to the SCPI
            // extender and any field not yet created would be passed as null.
            ConnectScpi(measName);
        }

        // Local helper function -- connects state to scpi parser
        void ConnectScpi(string measName)
        {
            // _scpiExtender comes from the base class. When it is null, nothing is registered and
            // the parameters exist with no remote access.
            ScpiExtender se = _scpiExtender;
            if (se != null)
            {
                // C# string == is ordinal and case-sensitive, so "sa" or "Sa" skips both branches
                // and gets only the shared registrations below.
                if (measName == "SA")
                {
                    se.SetScpiCommand(m_sweptIFGainScpi,    "[:SENSe]:IF:GAIN:SWEPt[:STATe]");
                    se.SetScpiQuery(  m_sweptIFGainScpi,    "[:SENSe]:IF:GAIN:SWEPt[:STATe]");
                    
                    se.SetScpiCommand(m_sweptIFGainAuto,    "[:SENSe]:IF:GAIN:SWEPt:AUTO[:STATe]");
                    se.SetScpiQuery(  m_sweptIFGainAuto,    "[:SENSe]:IF:GAIN:SWEPt:AUTO[:STATe]");

                    se.SetScpiCommand(m_fftIFGain,          "[:SENSe]:IF:GAIN:FFT[:STATe]");
                    se.SetScpiQuery(  m_fftIFGain,          "[:SENSe]:IF:GAIN:FFT[:STATe]");

                    se.SetScpiCommand(m_fftIFGainAuto,      "[:SENSe]:IF:GAIN:FFT:AUTO[:STATe]");
                    se.SetScpiQuery(  m_fftIFGainAuto,      "[:SENSe]:IF:GAIN:FFT:AUTO[:STATe]");
                    // This alias gives the FFT auto flag a second command path under the display's
                    // log-range auto node, settable and queryable.
                    se.SetScpiAlias(  m_fftIFGainAuto, "DISPlay:WINDow:TRACe:Y[:SCALe]:LOG:RANGe:AUTO", true, true);

                    // AFEE NS code:
                    se.SetScpiCommand(m_noiseSourceType,                 ":SOURce:NOISe:TYPE");
                    se.SetScpiQuery(m_noiseSourceType,                   ":SOURce:NOISe:TYPE");       
                    se.SetScpiCommand(m_noiseSourceState,                ":SOURce:NOISe[:STATe]");
                    se.SetScpiQuery(m_noiseSourceState,                  ":SOURce:NOISe[:STATe]");
                    // Only a query is registered, so SNS Attached reports state and cannot be set
                    // remotely.
                    se.SetScpiQuery(m_SNSAttached,                       ":SOURce:NOISe:SNS:ATTached");

                    if (m_acpEnhancedDynamicRange != null)
                    {
                        // UN13.61.03
                        se.SetScpiCommand(m_acpEnhancedDynamicRange, "[:SENSe]:IF:EDRange");
                        se.SetScpiQuery(m_acpEnhancedDynamicRange,   "[:SENSe]:IF:EDRange");
                    }

                }
                else if (measName == "RTSA")
                {
                    // RTSA reuses the swept IF gain parameters under IF:GAIN without the SWEPt
                    // node. It gets no FFT gain, noise source or ACP commands.
                    se.SetScpiCommand(m_sweptIFGainScpi,    "[:SENSe]:IF:GAIN[:STATe]");
                    se.SetScpiQuery(m_sweptIFGainScpi,      "[:SENSe]:IF:GAIN[:STATe]");

                    se.SetScpiCommand(m_sweptIFGainAuto,    "[:SENSe]:IF:GAIN:AUTO[:STATe]");
                    se.SetScpiQuery(m_sweptIFGainAuto,      "[:SENSe]:IF:GAIN:AUTO[:STATe]");
                }
                // Everything from here on runs for every measurement name, including names matched
                // by neither branch.
                se.SetScpiCommand(m_adcDither,              "[:SENSe]:ADC:DITHer[:STATe]");
                se.SetScpiQuery(m_adcDither,                "[:SENSe]:ADC:DITHer[:STATe]");

                se.SetScpiCommand(m_adcDitherAuto,          "[:SENSe]:ADC:DITHer:AUTO[:STATe]");
                se.SetScpiQuery(m_adcDitherAuto,            "[:SENSe]:ADC:DITHer:AUTO[:STATe]");

                // The phase noise option is exposed as the frequency synthesis state, so remote
                // values must fall inside the 1 to 3 or 1 to 5 range set in the constructor.
                se.SetScpiCommand(m_phNoiseOpt,             "[:SENSe]:FREQuency:SYNThesis[:STATe]");
                se.SetScpiQuery(m_phNoiseOpt,               "[:SENSe]:FREQuency:SYNThesis[:STATe]");

                se.SetScpiCommand(m_phNoiseOptAuto,         "[:SENSe]:FREQuency:SYNThesis:AUTO[:STATe]");
                se.SetScpiQuery(m_phNoiseOptAuto,           "[:SENSe]:FREQuency:SYNThesis:AUTO[:STATe]");

                // Example: "CALCulate:BWIDth" + ":NDB" registers "CALCulate:BWIDth:NDB".
                string ndbScpi = "CALCulate:BWIDth";

                se.SetScpiCommand(m_ndbValue,               ndbScpi + ":NDB");
                se.SetScpiQuery(m_ndbValue,                 ndbScpi + ":NDB");

                se.SetScpiCommand(m_ndbState,               ndbScpi + "[:STATe]");
                se.SetScpiQuery(m_ndbState,                 ndbScpi + "[:STATe]");

                // The three results get queries only, because they are computed outputs.
                se.SetScpiQuery(m_ndbResult,                ndbScpi + ":RESult");
                se.SetScpiQuery(m_ndbLeftX,                 ndbScpi + ":RLEFt");
                se.SetScpiQuery(m_ndbRightX,                ndbScpi + ":RRIGht");

                // The variable is reused, so the BWIDth registrations must stay above this line or
                // they would register under BANDwidth.
                ndbScpi = "CALCulate:BANDwidth";

                // Re-Mnemonic NDB parameter GP-IB commands
                se.SetScpiAlias(m_ndbValue,          ndbScpi + ":NDB", true, true);
                se.SetScpiAlias(m_ndbState,         ndbScpi + "[:STATe]", true, true);
                // The first flag is true for the two settable parameters and false for the three
                // query-only results, which matches their primary registrations.
                se.SetScpiAlias(m_ndbResult,        ndbScpi + ":RESult", false, true);
                se.SetScpiAlias(m_ndbLeftX,         ndbScpi + ":RLEFt", false, true);
                se.SetScpiAlias(m_ndbRightX,        ndbScpi + ":RRIGht", false, true);

                se.SetScpiCommand(m_adcRange,               "[:SENSe]:ADC:RANGe");
                se.SetScpiQuery(m_adcRange,                 "[:SENSe]:ADC:RANGe");
            }
        }
    }
}
