namespace BriroDor.Measurements.Orfs
{
    using global::Common.DR;
    using Keysight.SA.Data;
    using InstInterfaces = BriroDor.InstInterfaces;

    /// <summary>
    /// A class to track the dependencies for the phase noise optimization
    /// </summary>
    public class OrfsPhNoiseOptDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Initializes a new instance of the OrfsPhNoiseOptDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public OrfsPhNoiseOptDepInfo(InstInterfaces.IDataDictionary dict) : base(dict.SafeGet<IIntParameter>("Phase Noise Opt"))
        {
        }
    }
}
