/*
 * Sets up three harmonics frequency parameters: a fundamental from 1 Hz to 13.25 GHz that starts
 * at 1 GHz, a fundamental auto flag, and a frequency step from 1 Hz to 27 GHz that starts at 1
 * GHz. The fundamental's step and RPG providers are built from the FrequencyStep key in the state
 * dictionary. The step parameter is registered under that same key. Whether stepped buckets are
 * supported decides the auto flag's default and whether its SCPI command is registered at all.
 */
namespace BriroDor.Measurements.Harmonics
{
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.PlatformDatabase;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;
    using System.ComponentModel;

    [DesignerCategory("")]
    public class FrequencyStateAuto : StateFactoryBase
    {
        protected IFrequencyParameter _Fundamental;
        protected IBooleanParameter _FundamentalAuto;
        protected IFrequencyParameter _FreqStep;

        public FrequencyStateAuto(IDataDictionary state)
            : base("FrequencyStateAuto")
        {
            // This is queried once, before any parameter is built, because both the auto default
            // and the conditional SCPI registration below depend on it.
            bool isFeatureSteppedBuckets = InputOutputUtility.IsSteppedBucketsModeSupported(state);
            _Fundamental = new FrequencyParameter();
            _Fundamental.Key = "Fundamental";
            _Fundamental.DisplayName = "Fundamental";
            _Fundamental.MinValue = 1;
            _Fundamental.MaxValue = 13.25e9;
            _Fundamental.DefaultValue = 1e9; ;
            _Fundamental.Value = _Fundamental.DefaultValue;
            _Fundamental.FormatString = "{0:A13}Hz";
            _Fundamental.Accuracy = AccuracyFactory.Complex(12, 0);
            // The step provider is tied to the FrequencyStep key rather than a fixed sequence,
            // which links the fundamental's increment to the Freq Step parameter defined below.
            _Fundamental.StepProvider = StepFactory.Param(state, "FrequencyStep");
            // The RPG provider uses the same FrequencyStep key and passes 0.1 as an extra
            // argument.
            _Fundamental.RpgProvider = StepFactory.Param(state, "FrequencyStep", 0.1);

            _FundamentalAuto = new BooleanParameter();
            _FundamentalAuto.Key = "FundamentalAuto";
            // If stepped buckets are supported, auto defaults to off. Otherwise it defaults to on.
            _FundamentalAuto.DefaultValue = !isFeatureSteppedBuckets;
            _FundamentalAuto.Value = _FundamentalAuto.DefaultValue;

            //Scpi command setup
            SetScpiCommand(_Fundamental, "[:SENSe]:HARMonics:FREQuency:FUNDamental");
            // Without this registration, in stepped-buckets mode the auto flag has no SCPI command
            // of its own, while the fundamental value command above is always registered.
            if (!isFeatureSteppedBuckets)
            {
                SetScpiCommand(_FundamentalAuto, "[:SENSe]:HARMonics:FREQuency:FUNDamental:AUTO");
            }

            _FreqStep = new FrequencyParameter();
            _FreqStep.Key = "FrequencyStep";
            _FreqStep.DisplayName = "Freq Step";
            _FreqStep.MinValue = 1;
            // The 27e9 Hz maximum is larger than the fundamental's 13.25e9 Hz maximum.
            _FreqStep.MaxValue = 27000000000;
            _FreqStep.DefaultValue = 1e9;
            _FreqStep.Value = _FreqStep.DefaultValue;
            _FreqStep.FormatString = "{0:A13}Hz";
            _FreqStep.Accuracy = AccuracyFactory.Complex(12, 0);

            _FreqStep.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
            _FreqStep.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

            SetScpiCommand(_FreqStep, "[:SENSe]:HARMonics:FREQuency:STEP[:INCRement]");
        }
    }
}
