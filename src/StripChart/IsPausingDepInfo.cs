using Common.DR;

using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.StripChart
{
    /// <summary>
    /// Dependency for the stop (pause) state of the measurement
    /// </summary>
    public class IsPausingDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Drives on the IsStop boolean, which is true when the measurement is paused.
        /// </summary>
        public IsPausingDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameter>(NameStrings.IsStop))
        {
        }
    }
}
