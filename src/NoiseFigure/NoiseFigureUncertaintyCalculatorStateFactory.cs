/*
 * Builds the parameter set behind a noise figure uncertainty calculator: a noise source model
 * choice, numeric inputs for the noise source, the device under test and the instrument, an RSS
 * uncertainty result, and four hidden mismatch and uncertainty values. The constructor creates
 * each parameter in turn and gives it a key, display label, default, range, increments and, for
 * the visible ones, a SCPI path. The defaults for instrument noise figure and instrument gain
 * uncertainty come from protected virtual methods that test the runtime type of the injected
 * InstrumentNoiseFigureDatabase, so the database has to be stored before those parameters are
 * built. The instrument input match default and the RSS SCPI registration are further virtual
 * hooks, and the constructor runs them as well.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.PlatformDatabase;
using Keysight.Ccl.Api.UI;

#pragma warning disable 1591

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// StateFactory that supplies application (live) SCPI parameters related to Noise Figure Uncertainty Calculator.
    /// </summary>
    [DesignerCategory("")]
    public class NoiseFigureUncertaintyCalculatorStateFactory : StateFactoryBase
    {
        /// <summary>
        /// These sixteen parameter fields are protected so derived factories work on the same
        /// instances. Each one is created in the constructor, and this class never reassigns any of
        /// them afterwards.
        /// </summary>
        protected IEnumParameter m_NoiseSourceModel;
        protected IDoubleParameter m_ENRUncertainty;
        protected IDoubleParameter m_Match;
        protected IDoubleParameter m_DUTNoiseFigure;
        protected IDoubleParameter m_InstrNoiseFigure;
        protected IDoubleParameter m_InstrNoiseFigureUncertainty;
        protected IDoubleParameter m_DUTGain;
        protected IDoubleParameter m_InstrGainUncertainty;
        protected IDoubleParameter m_DUTInputMatch;
        protected IDoubleParameter m_InstrInputMatch;
        protected IDoubleParameter m_DUTOutputMatch;
        protected IDoubleParameter m_RssNoiseFigureUncertainty;
        /// <summary>
        /// The four values from here down are hidden from the customer, since CustomerVisible is
        /// set to false. They get no display name and no SCPI command in this class, and no
        /// MinValue, MaxValue or NanAllowed is set for them.
        /// </summary>
        protected IDoubleParameter m_NoiseSourceDUTMismatchValue;
        protected IDoubleParameter m_NoiseSourceMXAMismatchValue;
        protected IDoubleParameter m_MXAGainMeasUncertValue;
        protected IDoubleParameter m_NoiseSourceENRUncertValue;

        /// <summary>
        /// Only the type tests in GetInstrumentNF and GetInstrumentGainUncertainty read this field.
        /// The concrete type of the object picks the defaults, and its contents are not used here.
        /// </summary>
        protected InstrumentNoiseFigureDatabase m_InstNFDatabase;

        public NoiseFigureUncertaintyCalculatorStateFactory(InstrumentNoiseFigureDatabase instNFDatabase)
            : base("NoiseFigureUncertaintyCalculatorStateFactory")
        {
            // This assignment must come before any parameter is built, because GetInstrumentNF and
            // GetInstrumentGainUncertainty run further down and read the field. If it were still
            // unset, every type test would fail and the two methods would return 11.0 and 0.10.
            m_InstNFDatabase = instNFDatabase;

            // The noise source model is the only enum parameter. It is also the only one
            // registered through _scpiExtender directly, using the same path for the command and
            // the query, and it starts at the User member.
            m_NoiseSourceModel = new EnumParameter<NoiseFigureEnums.NoiseSourceModel>(trimComplexMemberNames: true, enumDisplayName: null);
            m_NoiseSourceModel.CustomerVisible = true;
            m_NoiseSourceModel.DefaultValue = NoiseFigureEnums.NoiseSourceModel.User;
            m_NoiseSourceModel.DisabledErrorMessage = "";
            m_NoiseSourceModel.DisplayName = NoiseFigureResources.NoiseSourceModelLabel;
            m_NoiseSourceModel.Enabled = true;
            m_NoiseSourceModel.Key = NameStrings.NoiseSourceModel;
            m_NoiseSourceModel.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            // Every parameter here copies DefaultValue into Value, so each one starts out at its
            // own default.
            m_NoiseSourceModel.Value = m_NoiseSourceModel.DefaultValue;
            _scpiExtender.SetScpiCommand(m_NoiseSourceModel, ":CALCulate:UNCertainty:SOURce:TYPE");
            _scpiExtender.SetScpiQuery(m_NoiseSourceModel, ":CALCulate:UNCertainty:SOURce:TYPE");

            // Values built as RelativeAmplitudeParameter set no FormatString and use two decimals.
            // The minimum of 0 keeps ENR uncertainty from going negative, while the upper limit is
            // 100.
            m_ENRUncertainty = new RelativeAmplitudeParameter();
            m_ENRUncertainty.Accuracy = AccuracyFactory.Fixed(2);
            m_ENRUncertainty.Key = NameStrings.ENRUncertainty;
            m_ENRUncertainty.DisplayName = NoiseFigureResources.ENRUncertaintyLabel;
            m_ENRUncertainty.CustomerVisible = true;
            m_ENRUncertainty.DisabledErrorMessage = "";
            m_ENRUncertainty.DefaultValue = 0.2;
            m_ENRUncertainty.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_ENRUncertainty.NanAllowed = false;
            m_ENRUncertainty.MinValue = 0.0;
            m_ENRUncertainty.MaxValue = 100.0;
            m_ENRUncertainty.Value = m_ENRUncertainty.DefaultValue;
            // This literal text has to be kept in step with DefaultValue by hand: 0.2 at two
            // decimals gives "0.20".
            m_ENRUncertainty.FormattedValue = "0.20";
            // RpgProvider moves the value by 0.01 and StepProvider by 0.1, the same pair used for
            // every numeric input that follows.
            m_ENRUncertainty.RpgProvider = new LinearSequenceProvider(0.01);
            m_ENRUncertainty.StepProvider = new LinearSequenceProvider(0.1);
            // Every input parameter passes true for both flags. Only the RSS result, in
            // AddUncertaintyScpi, passes false for the first one.
            SetScpiCommand(m_ENRUncertainty, ":CALCulate:UNCertainty:SOURce:ENR", true, true);

            // The match values are plain DoubleParameter with five decimals, and FormatString
            // "{0:F5}" turns 1.15 into "1.15000". Their range of -100 to 100 accepts negative
            // entries, unlike the uncertainty inputs, which stop at 0.
            m_Match = new DoubleParameter();
            m_Match.Accuracy = AccuracyFactory.Fixed(5);
            m_Match.Key = NameStrings.NoiseSourceMatch;
            m_Match.DisplayName = NoiseFigureResources.NoiseSourceMatchLabel;
            m_Match.CustomerVisible = true;
            m_Match.DisabledErrorMessage = "";
            m_Match.DefaultValue = 1.15;
            m_Match.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_Match.NanAllowed = false;
            m_Match.MinValue = -100.0;
            m_Match.MaxValue = 100.0;
            m_Match.Value = m_Match.DefaultValue;
            m_Match.FormatString = "{0:F5}";
            m_Match.FormattedValue = "1.15000";
            m_Match.RpgProvider = new LinearSequenceProvider(0.01);
            m_Match.StepProvider = new LinearSequenceProvider(0.1);
            SetScpiCommand(m_Match, ":CALCulate:UNCertainty:SOURce:MATCh", true, true);

            m_DUTNoiseFigure = new RelativeAmplitudeParameter();
            m_DUTNoiseFigure.Accuracy = AccuracyFactory.Fixed(2);
            m_DUTNoiseFigure.Key = NameStrings.DUTNoiseFigure;
            // The label is two resource strings joined with no separator, so any spacing or line
            // break has to be inside the resources themselves.
            m_DUTNoiseFigure.DisplayName = NoiseFigureResources.DUTNoiseFigureLabel1 + NoiseFigureResources.DUTNoiseFigureLabel2;
            m_DUTNoiseFigure.CustomerVisible = true;
            m_DUTNoiseFigure.DisabledErrorMessage = "";
            m_DUTNoiseFigure.DefaultValue = 3.0;
            m_DUTNoiseFigure.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_DUTNoiseFigure.NanAllowed = false;
            m_DUTNoiseFigure.MinValue = -100.0;
            m_DUTNoiseFigure.MaxValue = 100.0;
            m_DUTNoiseFigure.Value = m_DUTNoiseFigure.DefaultValue;
            m_DUTNoiseFigure.FormattedValue = "3.00";
            m_DUTNoiseFigure.RpgProvider = new LinearSequenceProvider(0.01);
            m_DUTNoiseFigure.StepProvider = new LinearSequenceProvider(0.1);
            SetScpiCommand(m_DUTNoiseFigure, ":CALCulate:UNCertainty:DUT:NFIGure", true, true);

            m_InstrNoiseFigure = new RelativeAmplitudeParameter();
            m_InstrNoiseFigure.Accuracy = AccuracyFactory.Fixed(2);
            m_InstrNoiseFigure.Key = NameStrings.InstrNoiseFigure;
            m_InstrNoiseFigure.DisplayName = NoiseFigureResources.InstrNoiseFigureLabel1 + NoiseFigureResources.InstrNoiseFigureLabel2;
            m_InstrNoiseFigure.CustomerVisible = true;
            m_InstrNoiseFigure.DisabledErrorMessage = "";
            // C# runs an override called from a base constructor before the derived constructor
            // body runs. An override of GetInstrumentNF can therefore rely only on state that is
            // ready by then, such as m_InstNFDatabase. For example, a PxaInstNFDatabase gives
            // 12.0, which is shown as "12.00".
            m_InstrNoiseFigure.DefaultValue = GetInstrumentNF();
            m_InstrNoiseFigure.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_InstrNoiseFigure.NanAllowed = false;
            m_InstrNoiseFigure.MinValue = -100.0;
            m_InstrNoiseFigure.MaxValue = 100.0;
            m_InstrNoiseFigure.Value = m_InstrNoiseFigure.DefaultValue;
            // This text comes from the model-dependent default above, shown to two decimals.
            m_InstrNoiseFigure.FormattedValue = string.Format("{0:F2}", m_InstrNoiseFigure.DefaultValue);
            m_InstrNoiseFigure.RpgProvider = new LinearSequenceProvider(0.01);
            m_InstrNoiseFigure.StepProvider = new LinearSequenceProvider(0.1);
            SetScpiCommand(m_InstrNoiseFigure, ":CALCulate:UNCertainty:INSTrument:NFIGure", true, true);

            m_InstrNoiseFigureUncertainty = new RelativeAmplitudeParameter();
            // This input uses three decimals of accuracy and, like the other uncertainty inputs,
            // cannot go below 0.
            m_InstrNoiseFigureUncertainty.Accuracy = AccuracyFactory.Fixed(3);
            m_InstrNoiseFigureUncertainty.Key = NameStrings.InstrNoiseFigureUncertainty;
            m_InstrNoiseFigureUncertainty.DisplayName = NoiseFigureResources.InstrNoiseFigureUncertaintyLabel;
            m_InstrNoiseFigureUncertainty.CustomerVisible = true;
            m_InstrNoiseFigureUncertainty.DisabledErrorMessage = "";
            m_InstrNoiseFigureUncertainty.DefaultValue = 0.03;
            m_InstrNoiseFigureUncertainty.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_InstrNoiseFigureUncertainty.NanAllowed = false;
            m_InstrNoiseFigureUncertainty.MinValue = 0.0;
            m_InstrNoiseFigureUncertainty.MaxValue = 100.0;
            m_InstrNoiseFigureUncertainty.Value = m_InstrNoiseFigureUncertainty.DefaultValue;
            m_InstrNoiseFigureUncertainty.FormattedValue = "0.03";
            m_InstrNoiseFigureUncertainty.RpgProvider = new LinearSequenceProvider(0.01);
            m_InstrNoiseFigureUncertainty.StepProvider = new LinearSequenceProvider(0.1);
            // The path puts UNCertainty under the instrument NFIGure node, which makes it a
            // separate command from the instrument noise figure itself.
            SetScpiCommand(m_InstrNoiseFigureUncertainty, ":CALCulate:UNCertainty:INSTrument:NFIGure:UNCertainty", true, true);

            m_DUTGain = new RelativeAmplitudeParameter();
            m_DUTGain.Accuracy = AccuracyFactory.Fixed(2);
            m_DUTGain.Key = NameStrings.DUTGain;
            m_DUTGain.DisplayName = NoiseFigureResources.DUTGainLabel;
            m_DUTGain.CustomerVisible = true;
            m_DUTGain.DisabledErrorMessage = "";
            m_DUTGain.DefaultValue = 20.0;
            m_DUTGain.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_DUTGain.NanAllowed = false;
            m_DUTGain.MinValue = -100.0;
            m_DUTGain.MaxValue = 100.0;
            m_DUTGain.Value = m_DUTGain.DefaultValue;
            m_DUTGain.FormattedValue = "20.00";
            m_DUTGain.RpgProvider = new LinearSequenceProvider(0.01);
            m_DUTGain.StepProvider = new LinearSequenceProvider(0.1);
            SetScpiCommand(m_DUTGain, ":CALCulate:UNCertainty:DUT:GAIN", true, true);

            m_InstrGainUncertainty = new RelativeAmplitudeParameter();
            m_InstrGainUncertainty.Accuracy = AccuracyFactory.Fixed(2);
            m_InstrGainUncertainty.Key = NameStrings.InstrGainUncertainty;
            m_InstrGainUncertainty.DisplayName = NoiseFigureResources.InstrGainUncertaintyLabel;
            m_InstrGainUncertainty.CustomerVisible = true;
            m_InstrGainUncertainty.DisabledErrorMessage = "";
            // The default depends on the database type. For example, a Cxa26GHzInstNFDatabase
            // gives 0.17, which the line below formats as "0.17".
            m_InstrGainUncertainty.DefaultValue = GetInstrumentGainUncertainty();
            m_InstrGainUncertainty.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_InstrGainUncertainty.NanAllowed = false;
            m_InstrGainUncertainty.MinValue = 0.0;
            m_InstrGainUncertainty.MaxValue = 100.0;
            m_InstrGainUncertainty.Value = m_InstrGainUncertainty.DefaultValue;
            // This text comes from the default returned by GetInstrumentGainUncertainty, shown to
            // two decimals.
            m_InstrGainUncertainty.FormattedValue = string.Format("{0:F2}", m_InstrGainUncertainty.DefaultValue);
            m_InstrGainUncertainty.RpgProvider = new LinearSequenceProvider(0.01);
            m_InstrGainUncertainty.StepProvider = new LinearSequenceProvider(0.1);
            SetScpiCommand(m_InstrGainUncertainty, ":CALCulate:UNCertainty:INSTrument:GAIN", true, true);

            m_DUTInputMatch = new DoubleParameter();
            m_DUTInputMatch.Accuracy = AccuracyFactory.Fixed(5);
            m_DUTInputMatch.Key = NameStrings.DUTInputMatch;
            m_DUTInputMatch.DisplayName = NoiseFigureResources.DUTInputMatchLabel1 + NoiseFigureResources.DUTInputMatchLabel2;
            m_DUTInputMatch.CustomerVisible = true;
            m_DUTInputMatch.DisabledErrorMessage = "";
            m_DUTInputMatch.DefaultValue = 1.5;
            m_DUTInputMatch.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_DUTInputMatch.NanAllowed = false;
            m_DUTInputMatch.MinValue = -100.0;
            m_DUTInputMatch.MaxValue = 100.0;
            m_DUTInputMatch.Value = m_DUTInputMatch.DefaultValue;
            m_DUTInputMatch.FormatString = "{0:F5}";
            m_DUTInputMatch.FormattedValue = "1.50000";
            m_DUTInputMatch.RpgProvider = new LinearSequenceProvider(0.01);
            m_DUTInputMatch.StepProvider = new LinearSequenceProvider(0.1);
            // In SCPI, a node in square brackets is optional, so this path accepts the command
            // with or without :INPut. The output match below has its own :OUTPut node.
            SetScpiCommand(m_DUTInputMatch, ":CALCulate:UNCertainty:DUT:MATCh[:INPut]", true, true);

            m_InstrInputMatch = new DoubleParameter();
            m_InstrInputMatch.Accuracy = AccuracyFactory.Fixed(5);
            m_InstrInputMatch.Key = NameStrings.InstrInputMatch;
            m_InstrInputMatch.DisplayName = NoiseFigureResources.InstrInputMatchLabel;
            m_InstrInputMatch.CustomerVisible = true;
            m_InstrInputMatch.DisabledErrorMessage = "";
            // The default comes from the virtual GetInstMatch. The literal text "1.75000" further
            // down matches the 1.75 returned by the base method formatted with F5, and is not
            // built from DefaultValue.
            m_InstrInputMatch.DefaultValue = GetInstMatch();
            m_InstrInputMatch.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_InstrInputMatch.NanAllowed = false;
            m_InstrInputMatch.MinValue = -100.0;
            m_InstrInputMatch.MaxValue = 100.0;
            m_InstrInputMatch.Value = m_InstrInputMatch.DefaultValue;
            m_InstrInputMatch.FormatString = "{0:F5}";
            m_InstrInputMatch.FormattedValue = "1.75000";
            m_InstrInputMatch.RpgProvider = new LinearSequenceProvider(0.01);
            m_InstrInputMatch.StepProvider = new LinearSequenceProvider(0.1);
            SetScpiCommand(m_InstrInputMatch, ":CALCulate:UNCertainty:INSTrument:MATCh[:INPut]", true, true);

            m_DUTOutputMatch = new DoubleParameter();
            m_DUTOutputMatch.Accuracy = AccuracyFactory.Fixed(5);
            m_DUTOutputMatch.Key = NameStrings.DUTOutputMatch;
            m_DUTOutputMatch.DisplayName = NoiseFigureResources.DUTOutputMatchLabel1 + NoiseFigureResources.DUTOutputMatchLabel2;
            m_DUTOutputMatch.CustomerVisible = true;
            m_DUTOutputMatch.DisabledErrorMessage = "";
            m_DUTOutputMatch.DefaultValue = 0.24;
            m_DUTOutputMatch.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_DUTOutputMatch.NanAllowed = false;
            m_DUTOutputMatch.MinValue = -100.0;
            m_DUTOutputMatch.MaxValue = 100.0;
            m_DUTOutputMatch.Value = m_DUTOutputMatch.DefaultValue;
            m_DUTOutputMatch.FormatString = "{0:F5}";
            m_DUTOutputMatch.FormattedValue = "0.24000";
            m_DUTOutputMatch.RpgProvider = new LinearSequenceProvider(0.01);
            m_DUTOutputMatch.StepProvider = new LinearSequenceProvider(0.1);
            SetScpiCommand(m_DUTOutputMatch, ":CALCulate:UNCertainty:DUT:MATCh:OUTPut", true, true);

            // The RSS result differs from the inputs in several ways. It accepts NaN, its upper
            // limit is Double.MaxValue, it carries a "dB" suffix, and it is given no Rpg or Step
            // provider.
            m_RssNoiseFigureUncertainty = new DoubleParameter();
            m_RssNoiseFigureUncertainty.Accuracy = AccuracyFactory.Fixed(2);
            m_RssNoiseFigureUncertainty.Key = NameStrings.RSSNoiseFigureUncertainty;
            m_RssNoiseFigureUncertainty.DisplayName = NoiseFigureResources.RSSUncertaintyLabel;
            m_RssNoiseFigureUncertainty.CustomerVisible = true;
            m_RssNoiseFigureUncertainty.DisabledErrorMessage = "";
            m_RssNoiseFigureUncertainty.DefaultValue = 0.2;
            m_RssNoiseFigureUncertainty.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_RssNoiseFigureUncertainty.NanAllowed = true;
            m_RssNoiseFigureUncertainty.MinValue = 0.0;
            m_RssNoiseFigureUncertainty.MaxValue = Double.MaxValue;
            m_RssNoiseFigureUncertainty.Value = m_RssNoiseFigureUncertainty.DefaultValue;
            m_RssNoiseFigureUncertainty.FormatString = "{0:F2}";
            m_RssNoiseFigureUncertainty.FormattedValue = "0.20";
            m_RssNoiseFigureUncertainty.FormattedValueSuffix = "dB";
            // This call must come after the RSS parameter is created, because the hook passes
            // m_RssNoiseFigureUncertainty to SetScpiCommand. Since the hook is virtual, a derived
            // factory can register another path in its place.
            AddUncertaintyScpi();

            // Like the three values below it, this one is formatted to four decimals with a "dB"
            // suffix. For example, 0.1336 shows as "0.1336" and 0.003 shows as "0.0030".
            m_NoiseSourceDUTMismatchValue = new DoubleParameter();
            m_NoiseSourceDUTMismatchValue.Accuracy = AccuracyFactory.Fixed(4);
            m_NoiseSourceDUTMismatchValue.Key = NameStrings.NoiseSourceDUTMismatch;
            m_NoiseSourceDUTMismatchValue.CustomerVisible = false;
            m_NoiseSourceDUTMismatchValue.DisabledErrorMessage = "";
            m_NoiseSourceDUTMismatchValue.DefaultValue = 0.1336;
            m_NoiseSourceDUTMismatchValue.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_NoiseSourceDUTMismatchValue.Value = m_NoiseSourceDUTMismatchValue.DefaultValue;
            m_NoiseSourceDUTMismatchValue.FormatString = "{0:F4}";
            m_NoiseSourceDUTMismatchValue.FormattedValue = "0.1336";
            m_NoiseSourceDUTMismatchValue.FormattedValueSuffix = "dB";

            m_NoiseSourceMXAMismatchValue = new DoubleParameter();
            m_NoiseSourceMXAMismatchValue.Accuracy = AccuracyFactory.Fixed(4);
            m_NoiseSourceMXAMismatchValue.Key = NameStrings.NoiseSourceMXAMismatch;
            m_NoiseSourceMXAMismatchValue.CustomerVisible = false;
            m_NoiseSourceMXAMismatchValue.DisabledErrorMessage = "";
            m_NoiseSourceMXAMismatchValue.DefaultValue = 0.003;
            m_NoiseSourceMXAMismatchValue.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_NoiseSourceMXAMismatchValue.Value = m_NoiseSourceMXAMismatchValue.DefaultValue;
            m_NoiseSourceMXAMismatchValue.FormatString = "{0:F4}";
            m_NoiseSourceMXAMismatchValue.FormattedValue = "0.0030";
            m_NoiseSourceMXAMismatchValue.FormattedValueSuffix = "dB";

            m_MXAGainMeasUncertValue = new DoubleParameter();
            m_MXAGainMeasUncertValue.Accuracy = AccuracyFactory.Fixed(4);
            m_MXAGainMeasUncertValue.Key = NameStrings.MXAGainMeasUncert;
            m_MXAGainMeasUncertValue.CustomerVisible = false;
            m_MXAGainMeasUncertValue.DisabledErrorMessage = "";
            m_MXAGainMeasUncertValue.DefaultValue = 0.0071;
            m_MXAGainMeasUncertValue.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_MXAGainMeasUncertValue.Value = m_MXAGainMeasUncertValue.DefaultValue;
            m_MXAGainMeasUncertValue.FormatString = "{0:F4}";
            m_MXAGainMeasUncertValue.FormattedValue = "0.0071";
            m_MXAGainMeasUncertValue.FormattedValueSuffix = "dB";

            m_NoiseSourceENRUncertValue = new DoubleParameter();
            m_NoiseSourceENRUncertValue.Accuracy = AccuracyFactory.Fixed(4);
            m_NoiseSourceENRUncertValue.Key = NameStrings.NoiseSourceENRUncert;
            m_NoiseSourceENRUncertValue.CustomerVisible = false;
            m_NoiseSourceENRUncertValue.DisabledErrorMessage = "";
            m_NoiseSourceENRUncertValue.DefaultValue = 0.199;
            m_NoiseSourceENRUncertValue.SaveRecallType = SaveRecallType.AllowSetOutsideOfSequencer;
            m_NoiseSourceENRUncertValue.Value = m_NoiseSourceENRUncertValue.DefaultValue;
            m_NoiseSourceENRUncertValue.FormatString = "{0:F4}";
            m_NoiseSourceENRUncertValue.FormattedValue = "0.1990";
            m_NoiseSourceENRUncertValue.FormattedValueSuffix = "dB";
        }


        /// <summary>
        /// Registers the RSS result at ":CALCulate:UNCertainty:RSS" with the first flag false,
        /// which differs from the inputs, where both flags are true.
        /// </summary>
        protected virtual void AddUncertaintyScpi()
        {
            SetScpiCommand(m_RssNoiseFigureUncertainty, ":CALCulate:UNCertainty:RSS", false, true);
        }

        /// <summary>
        /// Picks a default instrument gain uncertainty by testing the database type branch by
        /// branch, and the first branch that matches wins. The is operator also matches subclasses,
        /// and a null database fails every test, so it ends up with 0.10.
        /// </summary>
        protected virtual double GetInstrumentGainUncertainty()
        {
            double gainUncertaintyValue;

            // The PXA and UXA database types, both the standard and the 50 GHz ones, all get 0.07.
            if (m_InstNFDatabase is PxaInstNFDatabase || 
                m_InstNFDatabase is Pxa50GHzInstNFDatabase ||
                m_InstNFDatabase is UxaInstNFDatabase||
                m_InstNFDatabase is Uxa50GHzInstNFDatabase)
            {
                gainUncertaintyValue = 0.07;
            }
            else if (m_InstNFDatabase is Cxa7GHzInstNFDatabase || 
                     m_InstNFDatabase is Cxa26GHzInstNFDatabase)
            {
                gainUncertaintyValue = 0.17;
            }
            else if ((m_InstNFDatabase is ExaInstNFDatabase ||
                m_InstNFDatabase is Exa50GHzInstNFDatabase) &&
                !(m_InstNFDatabase is Mxa50GHzInstNFDatabase))
            {
                gainUncertaintyValue = 0.15;
            }
            else
            {
                // Any type not tested above, including a null database, gets 0.10.
                gainUncertaintyValue = 0.10;
            }

            return gainUncertaintyValue;
        }


        /// <summary>
        /// Picks a default net instrument noise figure from the database type, with the first
        /// branch that matches winning. Unlike GetInstrumentGainUncertainty, this method lists no
        /// UXA types, so those get 11.0. It also has no Mxa50GHzInstNFDatabase exclusion, so any
        /// object that passes an Exa test gets 15.0.
        /// </summary>
        protected virtual double GetInstrumentNF()
        {
            double netInstNF;

            if (m_InstNFDatabase is PxaInstNFDatabase || 
                m_InstNFDatabase is Pxa50GHzInstNFDatabase)
            {
                netInstNF = 12.0;
            }
            else if (m_InstNFDatabase is Cxa7GHzInstNFDatabase || 
                m_InstNFDatabase is Cxa26GHzInstNFDatabase)
            {
                netInstNF = 13.0;
            }
            else if (m_InstNFDatabase is ExaInstNFDatabase || 
                m_InstNFDatabase is Exa50GHzInstNFDatabase)
            {
                netInstNF = 15.0;
            }
            else
            {
                // This covers every other type and a null database.
                netInstNF = 11.0;
            }
            return netInstNF;
        }



        /// <summary>
        /// Returns the same fixed default whatever the database type. It is the only one of these
        /// hooks that does not read m_InstNFDatabase.
        /// </summary>
        protected virtual double GetInstMatch()
        {
            return 1.75;
        }
    }
}
