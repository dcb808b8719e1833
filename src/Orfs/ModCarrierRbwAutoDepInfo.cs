namespace BriroDor.Measurements.Orfs
{
    using global::Common.DR;
    using Keysight.SA.Data;
    using InstInterfaces = BriroDor.InstInterfaces;

    /// <summary>
    /// A class to track the dependencies for the ModCarrierRbwAuto
    /// </summary>
    public class ModCarrierRbwAutoDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the ModCarrierRbwAutoDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public ModCarrierRbwAutoDepInfo(InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>("ModCarrierRbwAuto"))
        {
        }
    }
}
