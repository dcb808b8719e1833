using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Gives the sweep setup the tracking source's conversion settings: outside normal mode the
    /// standard tracking generator sweeps up to the conversion frequency at the conversion
    /// amplitude. The parameters belong to the source and are looked up when read, so they need
    /// not exist before tracking is turned on.
    /// </summary>
    public class SourceMathFunctionality
    {
        readonly IDataDictionary _data;

        public SourceMathFunctionality(IDataDictionary data)
        {
            _data = data;
        }

        public IFrequencyParameter ConversionFrequency
        {
            get { return _data.SafeGet<IFrequencyParameter>("ConversionFrequency"); }
        }

        public IAmplitudeParameter ConversionAmplitude
        {
            get { return _data.SafeGet<IAmplitudeParameter>("ConversionAmplitude"); }
        }
    }
}
