/*
 * Abstract base for audio dependency objects. It binds the base dependency object to the
 * dictionary parameter named by the key. It also looks up the ratio reference, ratio mode,
 * reference mode, input autoranging state and the four ratio readout parameters, so subclasses can
 * change them in their change handlers.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Audio
{
    public abstract class AudioDepInfo : global::Common.DR.DataObjDepInfo
    {
        protected IDoubleParameter _ratioRef;
        protected IEnumParameter<EnumLogLin> _ratioMode;
        protected IBooleanParameter _ratioRefMode;
        protected IBooleanParameter _autorangeState;
        protected IDoubleParameter _audioRatioFreq;
        protected IDoubleParameter _audioRatioLevel;
        protected IDoubleParameter _audioRatioDist;
        protected IDoubleParameter _audioRatioSinad;

        /// <summary>
        /// Used by subclasses that have no superiors; it passes null for them.
        /// </summary>
        public AudioDepInfo(IDataDictionary data, string key)
            : this(data, key, null)
        {
      
        }

        public AudioDepInfo(IDataDictionary data, string key, string[] superiors)
            : base(data.SafeGet<IParameter>(key), data, superiors)
        {
            _ratioRef = data.SafeGet<IDoubleParameter>("RatioReference");
            _ratioMode = data.SafeGet<IEnumParameter<EnumLogLin>>("RatioMode");
            _ratioRefMode = data.SafeGet<IBooleanParameter>("RatioReferenceMode");
            _autorangeState = data.SafeGet<IBooleanParameter>("AudioInputRanging");
            _audioRatioFreq = data.SafeGet<IDoubleParameter>("AudioRatioFreq");
            _audioRatioLevel = data.SafeGet<IDoubleParameter>("AudioRatioLevel");
            _audioRatioDist = data.SafeGet<IDoubleParameter>("AudioRatioDist");
            _audioRatioSinad = data.SafeGet<IDoubleParameter>("AudioRatioSinad");
        }
    }
}
