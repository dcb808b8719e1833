namespace BriroDor.Measurements.Orfs
{
    using global::Common.DR;
    using Keysight.SA.Data;
    using InstInterfaces = BriroDor.InstInterfaces;

    /// <summary>
    /// A class to track the dependencies for the BandExtensionForMC
    /// </summary>
    public class TxBandExtensionForMcDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Initializes a new instance of the TxBandExtensionForMcDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public TxBandExtensionForMcDepInfo(InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("BandExtensionForMC"))
        {
        }
    }
}
