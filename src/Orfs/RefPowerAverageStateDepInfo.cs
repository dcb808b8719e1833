namespace BriroDor.Measurements.Orfs
{
    using global::Common.DR;
    using Keysight.SA.Data;
    using InstInterfaces = BriroDor.InstInterfaces;

    /// <summary>
    /// A class to track the dependencies for the RefPowerAverageState
    /// </summary>
    public class RefPowerAverageStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the RefPowerAverageStateDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public RefPowerAverageStateDepInfo(InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>("RefPowerAverageState"))
        {
        }
    }
}
