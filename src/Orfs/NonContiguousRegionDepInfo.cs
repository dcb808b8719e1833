namespace BriroDor.Measurements.Orfs
{
    using global::Common.DR;
    using Keysight.SA.Data;
    using InstInterfaces = BriroDor.InstInterfaces;

    /// <summary>
    /// A class to track the dependencies for the NonContiguousRegion
    /// </summary>
    public class NonContiguousRegionDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the NonContiguousRegionDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public NonContiguousRegionDepInfo(InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("NonContiguousRegion"))
        {
        }
    }
}
