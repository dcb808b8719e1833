using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of RF Span  
    /// </summary>
    public class RfSpanDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dict"></param>
        public RfSpanDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("Span"))
        {
        }

        public override void FirstChange()
        {

        }
    }

}
