/*
 * Builds the resolution-bandwidth, video-bandwidth and span-to-RBW-ratio settings of the TOI
 * measurement, each as a value parameter paired with a Boolean auto flag. The constructor creates
 * every parameter, gives it limits, a default, a display format and step sources, then sets its
 * current value to that default. Each parameter is then registered under several SCPI paths, so
 * one object answers more than one spelling: the :TOI: and :TOINtercept: forms for RBW and span
 * ratio, and both the BANDwidth and BWIDth keywords for the bandwidths. The only thing read from
 * the passed state is whether stepped buckets mode is supported, which picks the RBW default.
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
    public class BandwidthStateAuto : StateFactoryBase
    {
        #region Data Members
        #region RBW
        /// <summary>   
        /// The Resolution Bandwidth parameter
        /// </summary>
        protected IFrequencyParameter _RBW;
        /// <summary>   
        /// The Resolution Bandwidth auto parameter
        /// </summary>
        protected IBooleanParameter _RBWAuto;
        #endregion

        #region VBW
        /// <summary>
        /// stores the value of Video Bandwidth.
        /// </summary>
        protected IFrequencyParameter _VBW;
        /// <summary>
        /// Flag indicating Bandwidth VideoBandwidth AUTO
        /// </summary>
        protected IBooleanParameter _VBWAuto;
        /// <summary>
        /// Ratio of video bandwidth to resolution bandwidth
        /// </summary>
        protected IDoubleParameter _VbwRbwRatio;
        /// <summary>
        /// Flag indicating video to resolution bandwidth ratio AUTO
        /// </summary>
        protected IBooleanParameter _VbwRbwAuto;
        #endregion

        #region SpanRbwRatio
        /// <summary>
        /// Stores the pointer for span to rbw ratio.
        /// </summary>
        protected IIntParameter _SpanRbwRatio;
        /// <summary>
        /// Flag indicating span to rbw ratio AUTO
        /// </summary>
        protected IBooleanParameter _SpanRbwRatioAuto;
        #endregion
        #endregion

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        public BandwidthStateAuto(IDataDictionary state) : base("BandwidthStateAuto")
        {
            #region RBW
            _RBW = new FrequencyParameter();
            _RBW.Key = "Resolution Band Width";
            _RBW.DisplayName = "Res BW";
            _RBW.MinValue = 1;
            _RBW.MaxValue = 8000000;
            // The default depends on the instrument state: RBW starts at 1000000 Hz (1 MHz) when
            // stepped buckets mode is supported, and at 3000000 Hz (3 MHz) otherwise. Both lie
            // inside the 1 Hz to 8 MHz range set above.
            _RBW.DefaultValue = InputOutputUtility.IsSteppedBucketsModeSupported(state) ? 1000000 : 3000000;
            // Value starts at the default, so a fresh instance reports the same RBW as a preset.
            // Every parameter in this file follows the same pattern.
            _RBW.Value = _RBW.DefaultValue;
            _RBW.FormatString = "{0:A2}Hz";
            _RBW.Accuracy = AccuracyFactory.Complex(12, 0);
            _RBW.StepProvider = StepFactory.PPD(SequenceTypeEnum.TwoPPD);
            _RBW.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

            _RBWAuto = new BooleanParameter();
            _RBWAuto.Key = "Resolution Bandwidth Auto";
            _RBWAuto.DefaultValue = true;
            _RBWAuto.Value = _RBWAuto.DefaultValue;

            // Square brackets mark optional SCPI nodes and upper-case letters the short form, so
            // this path accepts both :TOI:BAND and :SENS:TOI:BANDWIDTH:RES. The value and its auto
            // flag get sibling paths, the flag's ending in :AUTO.
            SetScpiCommand(_RBW, "[:SENSe]:TOI:BANDwidth[:RESolution]");
            SetScpiCommand(_RBWAuto, "[:SENSe]:TOI:BANDwidth[:RESolution]:AUTO");

            // Registering the same objects again under :TOINtercept: means both subsystem names
            // read and write one shared RBW and one shared auto state.
            SetScpiCommand(_RBW, "[:SENSe]:TOINtercept:BANDwidth[:RESolution]");
            SetScpiCommand(_RBWAuto, "[:SENSe]:TOINtercept:BANDwidth[:RESolution]:AUTO");

            // Legacy commands
            SetScpiCommand(_RBW, "[:SENSe]:TOI:BWIDth[:RESolution]");
            // The BWIDth spelling maps onto the same two parameters, so setting RBW through either
            // keyword changes the one value.
            SetScpiCommand(_RBWAuto, "[:SENSe]:TOI:BWIDth[:RESolution]:AUTO");

            SetScpiCommand(_RBW, "[:SENSe]:TOINtercept:BWIDth[:RESolution]");
            SetScpiCommand(_RBWAuto, "[:SENSe]:TOINtercept:BWIDth[:RESolution]:AUTO");
            #endregion

            #region VBW
            _VBW = new FrequencyParameter();
            _VBW.Key = "Video Bandwidth";
            _VBW.DisplayName = "Video BW";
            _VBW.MinValue = 1;
            _VBW.MaxValue = 50000000;
            // Unlike RBW, the VBW default is fixed at 3 MHz whatever the state. Its 50 MHz ceiling
            // is above the 8 MHz RBW ceiling.
            _VBW.DefaultValue = 3000000;
            _VBW.Value = _VBW.DefaultValue;
            _VBW.FormatString = "{0:A2}Hz";
            _VBW.Accuracy = AccuracyFactory.Complex(12, 0);
            _VBW.StepProvider = StepFactory.PPD(SequenceTypeEnum.TwoPPD);
            _VBW.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

            _VBWAuto = new BooleanParameter();
            _VBWAuto.Key = "Video Bandwidth Auto";
            _VBWAuto.DefaultValue = true;
            _VBWAuto.Value = _VBWAuto.DefaultValue;

            // Video bandwidth commands are registered only under :TOI:, in both the BANDwidth and
            // BWIDth spellings, and not under :TOINtercept:.
            SetScpiCommand(_VBW, "[:SENSe]:TOI:BANDwidth:VIDeo");
            SetScpiCommand(_VBWAuto, "[:SENSe]:TOI:BANDwidth:VIDeo:AUTO");
            SetScpiCommand(_VBW, "[:SENSe]:TOI:BWIDth:VIDeo");
            SetScpiCommand(_VBWAuto, "[:SENSe]:TOI:BWIDth:VIDeo:AUTO");

            _VbwRbwRatio = new DoubleParameter();
            _VbwRbwRatio.Key = "Video Bandwidth Resolution Bandwidth Ratio";
            _VbwRbwRatio.DisplayName = "VBW:3dB RBW";
            // The ratio is a plain double between 0.00001 and 3000000 with a default of 1. It has
            // no Accuracy setting, and its format string carries no unit.
            _VbwRbwRatio.MinValue = 0.00001;
            _VbwRbwRatio.MaxValue = 3000000;
            _VbwRbwRatio.DefaultValue = 1;
            _VbwRbwRatio.Value = _VbwRbwRatio.DefaultValue;
            _VbwRbwRatio.FormatString = "{0:A2} ";
            _VbwRbwRatio.StepProvider = StepFactory.PPD(SequenceTypeEnum.TwoPPD);
            _VbwRbwRatio.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

            _VbwRbwAuto = new BooleanParameter();
            _VbwRbwAuto.Key = "Video Bandwidth Resolution Bandwidth Auto";
            _VbwRbwAuto.DefaultValue = true;
            _VbwRbwAuto.Value = _VbwRbwAuto.DefaultValue;

            SetScpiCommand(_VbwRbwRatio, "[:SENSe]:TOI:BANDwidth:VIDeo:RATio");
            SetScpiCommand(_VbwRbwAuto, "[:SENSe]:TOI:BANDwidth:VIDeo:RATio:AUTO");
            SetScpiCommand(_VbwRbwRatio, "[:SENSe]:TOI:BWIDth:VIDeo:RATio");
            SetScpiCommand(_VbwRbwAuto, "[:SENSe]:TOI:BWIDth:VIDeo:RATio:AUTO");
            #endregion

            #region SpanRbwRatio
            _SpanRbwRatio = new IntParameter();
            _SpanRbwRatio.Key = "Span Rbw Ratio";
            _SpanRbwRatio.DisplayName = "Span:3dB RBW";
            _SpanRbwRatio.MinValue = 2;
            _SpanRbwRatio.MaxValue = 10000;
            // The span-to-RBW ratio is an integer kept between 2 and 10000 and defaults to 106. It
            // uses a ThreePPD step sequence rather than the TwoPPD used for the bandwidths.
            _SpanRbwRatio.DefaultValue = 106;
            _SpanRbwRatio.Value = _SpanRbwRatio.DefaultValue;
            _SpanRbwRatio.StepProvider = StepFactory.PPD(SequenceTypeEnum.ThreePPD);
            _SpanRbwRatio.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

            _SpanRbwRatioAuto = new BooleanParameter();
            _SpanRbwRatioAuto.Key = "Span Rbw Ratio Auto";
            _SpanRbwRatioAuto.DefaultValue = true;
            _SpanRbwRatioAuto.Value = _SpanRbwRatioAuto.DefaultValue;

            // Unlike the video settings, the ratio and its auto flag answer under both :TOI: and
            // :TOINtercept:, with the RESolution node optional.
            SetScpiCommand(_SpanRbwRatio, "[:SENSe]:TOI:FREQuency:SPAN:BANDwidth[:RESolution]:RATio");
            SetScpiCommand(_SpanRbwRatioAuto, "[:SENSe]:TOI:FREQuency:SPAN:BANDwidth[:RESolution]:RATio:AUTO");

            SetScpiCommand(_SpanRbwRatio, "[:SENSe]:TOINtercept:FREQuency:SPAN:BANDwidth[:RESolution]:RATio");
            SetScpiCommand(_SpanRbwRatioAuto, "[:SENSe]:TOINtercept:FREQuency:SPAN:BANDwidth[:RESolution]:RATio:AUTO");
            #endregion
        }
        #endregion
    }
}
