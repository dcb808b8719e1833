using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of AF Spectrum Stop Frequency  
    /// </summary>
    public class AFSpectrumStopDepInfo : DataObjDepInfo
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
        public AFSpectrumStopDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("AFStopFreq"))
        {
            _afStartFreq = dict.SafeGet<IFrequencyParameter>("AFStartFreq");
            _afStopFreq = dict.SafeGet<IFrequencyParameter>("AFStopFreq");
        }

        /// <summary>
        /// Method to keep the AF start frequency at least 10 Hz below the stop frequency
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            if (_afStartFreq.Value + 10 > _afStopFreq.Value)
            {
                _afStartFreq.Value = _afStopFreq.Value - 10;
            }
        }
    }

}
