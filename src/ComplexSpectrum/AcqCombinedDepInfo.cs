using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Handle the depedency of AcqCombined
    /// </summary>
    public class AcqCombinedDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// the constructor of the class
        /// </summary>
        /// <param name="data">datadictionary</param>
        /// <param name="acqCombinedManager">acqCombinedManager</param>
        public AcqCombinedDepInfo(IDataDictionary data, AcqCombinedManager acqCombinedManager)
            : base(data.SafeGet<IBooleanParameter>("AcqCombined"), data, _superiors)
        {
            // Flips AcqCombined whenever the sample rate is instigated, so observers see a value
            // change on each update.
            _acqCmbined = _externalObj as IBooleanParameter;
            _acqCombinedMgr = acqCombinedManager;
        }
        /// <summary>
        /// adjust the acqcombined parameter.
        /// </summary>
        public override void Adjust()
        {
            //When this dependsency is changed by other objects' adjust ( use the function of instigator)
            if (_dependencyResolver.Instigator == null)
            { return; }
            // The manager is updated before the flip, so it works with the new sample rate.
            _acqCombinedMgr.Update(AcqCombinedManager.Instigators.SampleRate);
            if (_acqCmbined.Value)
            {
                _acqCmbined.Value = false;
            }
            else
            {
                _acqCmbined.Value = true;
            }
        }
        /// <summary>
        /// the acquisition combined manager
        /// </summary>
        private AcqCombinedManager _acqCombinedMgr;
        /// <summary>
        /// The simple parameter
        /// </summary>
        private IBooleanParameter _acqCmbined;

        /// <summary>
        /// Depending on the SampleRateDepInfo
        /// </summary>
        private static System.Type[] _superiors = { typeof(SampleRateDepInfo) };
    }
}
