/*
 * Declares the contracts of a noise figure uncertainty calculator. INFUncertCalculator ties
 * together a configuration, an input parameter set split into DUT, noise source, instrument and
 * external preamp groups, a sweep variant of those parameters, and a results object.
 * INFUncertCalculation takes the four groups in CalculateBasicParams and three flags in Calculate,
 * then exposes three uncertainty values; IUncertCalcResults consumes these through UpdateResults
 * and AddSweepResult. Change notification goes through EventHandler events on the configuration,
 * the parameters and the results.
 */
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.NoiseFigure
{
    public interface IUncertCalcConfig
    {
        IEnumParameter DUT { get; }
        IEnumParameter NoiseSource { get; }
        IEnumParameter Instrument { get; }
        IEnumParameter ExtPreamp { get; }
        IFrequencyParameter NoiseSourceFreq { get; }
        IFrequencyParameter InstrumentFreq { get; }
        IBooleanParameter AutomateSettings { get; }
        bool AutomationValid { get; set; }
        event EventHandler AutomationValidChangedEvent;
        NoiseFigureEnums.CalculatorErrorType ErrorType { get; set; }
        void Update(double freq);
    }

    public interface IUncertCalcParameters
    {
        event EventHandler ParameterChanged;
        IUncertCalcDutParameterGroup DUT { get; }
        IUncertCalcNSParameterGroup NoiseSource { get; }
        IUncertCalcInstParameterGroup Instrument { get; }
        IUncertCalcExtPreampParameterGroup ExtPreamp { get; }
        void Update(double freq);
        void Initialize();
    }

    public interface IUncertCalcDutParameterGroup
    {
        IDoubleParameter NF { get; }
        IDoubleParameter Gain { get; }
        IDoubleParameter InputMatch { get; }
        IDoubleParameter OutputMatch { get; }
        IEnumParameter InputMatchSpecStyle { get; }
        IEnumParameter OutputMatchSpecStyle { get; }
        IEnumParameter OutputMatchDist { get; }
        IEnumParameter InputMatchDist { get; }
        /// <summary>
        /// Unlike the other groups, whose Update takes frequencies, this one takes a double named
        /// index.
        /// </summary>
        void Update(double index);
    }

    public interface IUncertCalcNSParameterGroup
    {
        IDoubleParameter EnrUncertainty { get; }
        IDoubleParameter Match { get; }
        IEnumParameter MatchDist { get; }
        IEnumParameter MatchSpecStyle { get; }
        IEnumParameter NoiseSourceType { get; }
        /// <summary>
        /// The noise source update takes both a measurement and a calibration frequency; the
        /// instrument group below adds the instrument frequency as a third argument.
        /// </summary>
        void Update(double nsMeasFreq, double nsCalFreq);
    }

    public interface IUncertCalcInstParameterGroup
    {
        IDoubleParameter InstNF { get; }
        IDoubleParameter InstNFUncertainty { get; }
        IDoubleParameter InstGainUncertainty { get; }
        IDoubleParameter InstMatch { get; }
        IDoubleParameter InstNfeImprv { get; }
        IEnumParameter InstMatchSpecStyle { get; }
        IEnumParameter InstMatchDist { get; }
        IEnumParameter InstrumentType { get; }
        void Update(double nsMeasFreq, double nsCalFreq, double instFreq);
    }

    public interface IUncertCalcExtPreampParameterGroup
    {
        /// <summary>
        /// NF, Gain and NfeImprv here are relative-amplitude parameters, while the DUT group holds
        /// NF and Gain as plain double parameters.
        /// </summary>
        IRelativeAmplitudeParameter NF { get; }
        IRelativeAmplitudeParameter Gain { get; }
        IDoubleParameter InputMatch { get; }
        IRelativeAmplitudeParameter NfeImprv { get; }
        IEnumParameter InputMatchSpecStyle { get; }
        IEnumParameter InputMatchDist { get; }
        IEnumParameter ExtPreampType { get; }
        void Update(double freq);
    }

    public interface IUncertCalcResults
    {
        IDoubleParameter UserCalUncertainty { get; }
        IDoubleParameter IntCalUncertainty { get; }
        IDoubleParameter UnCalUncertainty { get; }

        /// <summary>
        /// Each scalar uncertainty above has a matching float list trace. ResetSweepResults takes a
        /// point count, and AddSweepResult takes a calculation plus an int index.
        /// </summary>
        SAListParameter<float> UserCalUncertaintyTrace { get; }
        SAListParameter<float> IntCalUncertaintyTrace { get; }
        SAListParameter<float> UnCalUncertaintyTrace { get; }

        bool IntCalValid { get; set; }

        void UpdateResults(INFUncertCalculation calculation);
        void UpdateSweepResults();
        void ResetSweepResults(int points);
        void AddSweepResult(INFUncertCalculation nfUncertCalculation, int index);

        event EventHandler TracesUpdated;
    }

    /// <summary>
    /// Inherits all of IUncertCalcParameters, so a sweep parameter set can be used wherever a plain
    /// parameter set is expected. It adds a point count, a sweep type, lower and upper bounds, and
    /// the Next and Reset calls.
    /// </summary>
    public interface IUncertCalcSweepParameters : IUncertCalcParameters
    {
        IIntParameter Points { get; }
        IEnumParameter SweepParamType { get; }
        IDoubleParameter Lower { get; }
        IDoubleParameter Upper { get; }
        IUncertCalcSweepParamUpperLowerResolver UpperLowerResolver { get; set; }
        void Next();
        void Reset();
    }

    /// <summary>
    /// Adds a settable sweep type on top of the DUT group.
    /// </summary>
    public interface IUncertCalcSweepDutParameterGroup : IUncertCalcDutParameterGroup
    {
        NoiseFigureEnums.UncertaintyCalcSweepParamType SweepParamType { get; set; }
    }

    public interface IUncertCalcSweepParamUpperLower
    {
        double GetUpper(NoiseFigureEnums.UncertaintyCalcSweepParamType sweepParamType, double currVal);
        double GetLower(NoiseFigureEnums.UncertaintyCalcSweepParamType sweepParamType, double currVal);
    }

    /// <summary>
    /// Repeats the GetUpper/GetLower pair of IUncertCalcSweepParamUpperLower but does not inherit
    /// that interface, so a resolver can't be passed as one unless its class implements both.
    /// </summary>
    public interface IUncertCalcSweepParamUpperLowerResolver
    {
        bool ChangingSweepParam { get; set; }
        bool Active { get; set; }
        double GetUpper(NoiseFigureEnums.UncertaintyCalcSweepParamType sweepParam, double val);
        double GetLower(NoiseFigureEnums.UncertaintyCalcSweepParamType sweepParam, double val);
    }

    public interface INFUncertCalculator
    {
        IUncertCalcConfig Configuration { get; }
        IUncertCalcParameters Parameters { get; }
        IFrequencyParameter SelectedFreq { get; }
        IFrequencyParameter CenterFreq { get; }
        IBooleanParameter AutomateSettings { get; }
        IUncertCalcResults Results { get; }
        IUncertCalcSweepParameters SweepParameters { get; }
        void UpdateAtCenterFreq();
        void UpdateAtSelectedFreq();
        bool IsAutomateSettings();
        void Calculate();
        void CalculateSweepResults();
        void Start();
        void Stop();
        void Initialize();
        void OnPresetted();
    }
    /// <summary>
    /// INFUncertCalculation has the basic calculator functions
    /// </summary>
    public interface INFUncertCalculation
    {
        
        /// <summary>
        /// There is one result per calibration case, named by each property; IUncertCalcResults
        /// mirrors the same three names as parameters and as traces.
        /// </summary>
        double UserCalUncertainty { get; }
        double IntCalUncertainty { get; }
        double UnCalUncertainty { get; }

        /// <summary>
        /// useUsbPreamp is taken both here and by Calculate, so callers supply it twice.
        /// </summary>
        void CalculateBasicParams(IUncertCalcDutParameterGroup dutParams, IUncertCalcNSParameterGroup nsParams,
            IUncertCalcInstParameterGroup instParams, IUncertCalcExtPreampParameterGroup extPreampParams, bool useUsbPreamp);

        void Calculate(bool useUsbPreamp, bool isConverter, bool internalCalAvailable);
        void InvalidateResults();
    }
}
