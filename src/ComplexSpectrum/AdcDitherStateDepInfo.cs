/*
 * Gates the ADC dither state on IF path support. The base receives the state flag with the auto
 * flag, IF bandwidth, IF gain state, input port and a fixed true argument, and lists the auto, IF
 * bandwidth, IF gain and input port dep infos as superiors. Adjust lets the base settle the value
 * first, then sets Enabled from the active IF database.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// The information of Adc Dither State dependency
    /// </summary>
    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        private IBooleanParameter _adcDitherState;
        private ActiveIFDatabase _activeIfDb;

        /// <summary>
        /// Constructure
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AdcDitherStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(CE.Acq.AdcDitherStateTag),
            data,
            true,
            data.SafeGet<IBooleanParameter>(CE.Acq.AdcDitherAutoTag),
            data.SafeGet<IFrequencyParameter>(CE.Acq.IFBwTag),
            data.SafeGet<IEnumParameter>(HMD.IFGainState),
            IoUtils.InputPort,
            new System.Type[] {typeof(AdcDitherAutoDepInfo),
                               typeof(IFBwDepInfo),
                               typeof(IFGainDepInfo),
                               typeof(SignalInputPortDepInfo)})
        {
            // The tag must resolve to a boolean parameter; otherwise the as-cast yields null and
            // the next line fails.
            _adcDitherState = _externalObj as IBooleanParameter;
            _adcDitherState.DisabledErrorMessage = CustomMessage.FeatureNotInIFPath;
            _activeIfDb = data.SafeGet<ActiveIFDatabase>(IOCE.ActiveIFDB);

        }
        /// <summary>
        /// Adjust the Adc Dither State value
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            _adcDitherState.Enabled = _activeIfDb.IsFeatureAvailableForCurrentPath(ActiveIFDatabase.AvailableFeatures.AdcDither);
        }
    }
}
