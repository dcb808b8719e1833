using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of AF Spectrum Start Frequency  
    /// </summary>
    public class AFSpectrumStartDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// object for AF start frequency dependency
        /// </summary>
        IFrequencyParameter _afStartFreq;

        /// <summary>
        /// object for AF stop frequency dependency
        /// </summary>
        IFrequencyParameter _afStopFreq;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dict"></param>
        public AFSpectrumStartDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("AFStartFreq"))
        {
            _afStartFreq = dict.SafeGet<IFrequencyParameter>("AFStartFreq");
            _afStopFreq = dict.SafeGet<IFrequencyParameter>("AFStopFreq");
        }

        /// <summary>
        /// Method to keep the AF stop frequency at least 10 Hz above the start frequency
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Equality with a 10 Hz gap passes, so a span of exactly 10 Hz is allowed.
            if (_afStartFreq.Value + 10 > _afStopFreq.Value)
            {
                _afStopFreq.Value = _afStartFreq.Value + 10;
            }
        }
    }
}
