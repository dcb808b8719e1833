/*
 * Defines the TOI zero-span setup: an on/off switch for the zero-span measurement, a zero-span RBW
 * with its auto flag, and a dwell time with its auto flag. The constructor gives each parameter
 * limits, a default and step sources, sets its value to that default, and registers it under both
 * the :TOI: and :TOINtercept: SCPI subsystems. Unlike the bandwidth state, none of the defaults
 * here depend on the passed state, which this constructor does not read.
 */
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Toi
{
    [DesignerCategory("")]
    public class MeasSetupStateAuto : StateFactoryBase
    {
        #region Data Members

        #region ZeroSpanMeasurement
        /// <summary>   
        /// The Zero Span Measurement parameter
        /// </summary>
        protected IBooleanParameter _ZeroSpanMeasurement;

        /// <summary>   
        /// The ZeroSpanRBW parameter
        /// </summary>
        protected IFrequencyParameter _ZeroSpanRBW;
        /// <summary>   
        /// The Zero Span RBW auto parameter
        /// </summary>
        protected IBooleanParameter _ZeroSpanRBWAuto;

        /// <summary>   
        /// DwellTime 
        /// </summary>
        protected ITimeParameter _DwellTime;
        /// <summary>   
        /// DwellTime 
        /// </summary>
        protected IBooleanParameter _DwellTimeAuto;
        #endregion

        #endregion

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        public MeasSetupStateAuto(IDataDictionary state) : base("MeasSetupStateAuto")
        {
            #region Zero Span Measurement
            _ZeroSpanMeasurement = new BooleanParameter();
            _ZeroSpanMeasurement.Key = "ZeroSpanMeasurement";
            // The zero-span measurement starts off, while every auto flag in this class starts on.
            _ZeroSpanMeasurement.DefaultValue = false;
            _ZeroSpanMeasurement.Value = _ZeroSpanMeasurement.DefaultValue;

            SetScpiCommand(_ZeroSpanMeasurement, "[:SENSe]:TOI:ZSPan:STATe");
            SetScpiCommand(_ZeroSpanMeasurement, "[:SENSe]:TOINtercept:ZSPan:STATe");

            _ZeroSpanRBW = new FrequencyParameter();
            _ZeroSpanRBW.Key = "ZeroSpanRBW";
            _ZeroSpanRBW.DisplayName = "Zero-Span RBW ";
            _ZeroSpanRBW.MinValue = 1;
            _ZeroSpanRBW.MaxValue = 8000000;
            // The zero-span RBW shares the 1 Hz to 8 MHz range of the RBW in the bandwidth state
            // but always defaults to 3 MHz. It is formatted with A13 rather than A2.
            _ZeroSpanRBW.DefaultValue = 3000000;
            _ZeroSpanRBW.Value = _ZeroSpanRBW.DefaultValue;
            _ZeroSpanRBW.FormatString = "{0:A13}Hz";
            _ZeroSpanRBW.Accuracy = AccuracyFactory.Complex(12, 0);
            _ZeroSpanRBW.StepProvider = StepFactory.PPD(SequenceTypeEnum.TwoPPD);
            _ZeroSpanRBW.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

            _ZeroSpanRBWAuto = new BooleanParameter();
            _ZeroSpanRBWAuto.Key = "ZeroSpanRBWAuto";
            _ZeroSpanRBWAuto.DefaultValue = true;
            _ZeroSpanRBWAuto.Value = _ZeroSpanRBWAuto.DefaultValue;

            SetScpiCommand(_ZeroSpanRBW, "[:SENSe]:TOI:ZSPan:BANDwidth");
            SetScpiCommand(_ZeroSpanRBWAuto, "[:SENSe]:TOI:ZSPan:BANDwidth:AUTO");

            SetScpiCommand(_ZeroSpanRBW, "[:SENSe]:TOINtercept:ZSPan:BANDwidth");
            SetScpiCommand(_ZeroSpanRBWAuto, "[:SENSe]:TOINtercept:ZSPan:BANDwidth:AUTO");

            // Legacy commands
            SetScpiCommand(_ZeroSpanRBW, "[:SENSe]:TOI:ZSPan:BWIDth");
            // The BWIDth spellings map onto the same two parameters, so either keyword reads and
            // writes the one value.
            SetScpiCommand(_ZeroSpanRBWAuto, "[:SENSe]:TOI:ZSPan:BWIDth:AUTO");

            SetScpiCommand(_ZeroSpanRBW, "[:SENSe]:TOINtercept:ZSPan:BWIDth");
            SetScpiCommand(_ZeroSpanRBWAuto, "[:SENSe]:TOINtercept:ZSPan:BWIDth:AUTO");

            #endregion

            #region DwellTime
            _DwellTime = new TimeParameter();
            _DwellTime.Key = "DwellTime";
            _DwellTime.DisplayName = "Dwell Time";
            // Dwell time may range from 0.0001 to 4000. Unlike the frequency parameters, it has no
            // format string or accuracy set.
            _DwellTime.MinValue = 0.0001;
            _DwellTime.MaxValue = 4000;
            _DwellTime.DefaultValue = 0.06626666667;
            _DwellTime.Value = _DwellTime.DefaultValue;
            _DwellTime.StepProvider = StepFactory.PPD(SequenceTypeEnum.ThreePPD);
            _DwellTime.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

            _DwellTimeAuto = new BooleanParameter();
            _DwellTimeAuto.Key = "DwellTimeAuto";
            _DwellTimeAuto.DefaultValue = true;
            _DwellTimeAuto.Value = _DwellTimeAuto.DefaultValue;

            // Dwell time is reached through the zero-span SWEep:TIME path, and the :AUTO form sets
            // its auto flag.
            SetScpiCommand(_DwellTime, "[:SENSe]:TOI:ZSPan:SWEep:TIME");
            SetScpiCommand(_DwellTimeAuto, "[:SENSe]:TOI:ZSPan:SWEep:TIME:AUTO");

            SetScpiCommand(_DwellTime, "[:SENSe]:TOINtercept:ZSPan:SWEep:TIME");
            SetScpiCommand(_DwellTimeAuto, "[:SENSe]:TOINtercept:ZSPan:SWEep:TIME:AUTO");
            #endregion
        }
        #endregion
    }
}
