/*
 * Gates the ADC dither auto flag on IF path support: the constructor passes the flag to the base
 * with AdcDitherStateDepInfo as its only listed superior and caches the active IF database, and
 * each Adjust runs the base logic before reevaluating availability.
 */
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// The information of Adc Dither Auto dependency
    /// </summary>
    public class AdcDitherAutoDepInfo : AdcDitherAutoDepInfoBase
    {
        private IBooleanParameter _adcDitherAuto;
        private ActiveIFDatabase _activeIfDb;
        /// <summary>
        /// Constructure
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AdcDitherAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(CE.Acq.AdcDitherAutoTag), data, new System.Type[] { typeof(AdcDitherStateDepInfo) })
        {
            _adcDitherAuto = _externalObj as IBooleanParameter;
            _adcDitherAuto.DisabledErrorMessage = CustomMessage.FeatureNotInIFPath;
            _activeIfDb = data.SafeGet<ActiveIFDatabase>(IOCE.ActiveIFDB);
        }

        /// <summary>
        /// Adjust the Adc Dither Auto value
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // Enabled is recomputed on every Adjust rather than latched, so it can turn back on
            // once the current path offers dither.
            _adcDitherAuto.Enabled = _activeIfDb.IsFeatureAvailableForCurrentPath(ActiveIFDatabase.AvailableFeatures.AdcDither);
        }
    }
}
