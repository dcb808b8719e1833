using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of Center Frequency  
    /// </summary>
    public class CenterFreqDepInfo : DataObjDepInfo
    {      
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dict"></param>
        public CenterFreqDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("Center Frequency"))
        {
          
        }
    }
}
