/*
 * Builds the resolution bandwidth settings for the harmonics measurement. One is a frequency
 * parameter limited to 1 Hz through 8 MHz that starts at 3 kHz, and the other is a boolean auto
 * flag that starts true. Each parameter is registered under two SCPI command spellings,
 * HARMonics:BANDwidth and HARMonics:BWIDth, so either path addresses the same parameter.
 */
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Harmonics
{
    [System.ComponentModel.DesignerCategory("")]
    public class BandwidthStateAuto : BriroDor.Application.StateFactoryBase
    {
        protected IFrequencyParameter _RBW;
        protected IBooleanParameter _RBWAuto;

        public BandwidthStateAuto(IDataDictionary state)
            : base("BandwidthStateAuto")
        {
            _RBW = new FrequencyParameter();
            _RBW.Key = "Resolution Band Width";
            _RBW.DisplayName = "Res BW";
            _RBW.MinValue = 1;
            _RBW.MaxValue = 8.00E+06;
            // The 3000 Hz default lies inside the 1 to 8e6 limits set just above.
            _RBW.DefaultValue = 3000;
            _RBW.Value = _RBW.DefaultValue;
            _RBW.FormatString = "{0:A13}Hz";
            _RBW.Accuracy = AccuracyFactory.Complex(12, 0);
            // Step keys and the RPG use separate sequences, TwoPPD and Rpg24PPD, so each increment
            // can be changed without affecting the other.
            _RBW.StepProvider = StepFactory.PPD(SequenceTypeEnum.TwoPPD);
            _RBW.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

            _RBWAuto = new BooleanParameter();
            _RBWAuto.Key = "Resolution Bandwidth Auto";
            _RBWAuto.DefaultValue = true;
            _RBWAuto.Value = _RBWAuto.DefaultValue;
			//Scpi command setup
            SetScpiCommand(_RBW, "[:SENSe]:HARMonics:BANDwidth[:RESolution]");
            // The auto flag has its own AUTO node under the same command subtree as the bandwidth
            // value.
            SetScpiCommand(_RBWAuto, "[:SENSe]:HARMonics:BANDwidth[:RESolution]:AUTO");
            // Add the older version of the command so the new software will work with old firmware
            SetScpiCommand(_RBW, "[:SENSe]:HARMonics:BWIDth[:RESolution]");
            SetScpiCommand(_RBWAuto, "[:SENSe]:HARMonics:BWIDth[:RESolution]:AUTO");
        }
    }
}
