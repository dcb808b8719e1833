using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// handle the dependency of the Adc correction state.
    /// </summary>
    public class AdcCorrectionStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// constructor for adc correction dependency info
        /// </summary>
        /// <param name="data">Datadictionary</param>
        public AdcCorrectionStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(CE.Acq.AdcCorrectionStateTag), data)
        {
        }
        /// <summary>
        /// Do when Adc Correction is changed at the first time
        /// </summary>
        public override void FirstChange()
        {
            // On the first change in a resolution pass the correction state is forced on, whatever
            // value triggered it.
            base.FirstChange();
            _externalObj.Value = true;
        }
    }
}
