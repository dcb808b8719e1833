/*
 * Dependency node built on PeakThresholdOn with the two-argument base constructor.
 * PeakThreshLineStateDepInfo lists it as a superior.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// This class observes the peak threshold on/off state.
    /// </summary>
    public class PeakThresholdStateDepInfo : DataObjDepInfo
    {
        public PeakThresholdStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("PeakThresholdOn"), data)
        {
        }

        public override void FirstChange()
        {
            base.FirstChange();
            IBooleanParameter val = _externalObj as IBooleanParameter;
        }
    }
}
