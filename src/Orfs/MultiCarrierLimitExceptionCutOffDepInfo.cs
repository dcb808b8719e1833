namespace BriroDor.Measurements.Orfs
{
    using global::Common.DR;
    using Keysight.SA.Data;
    using InstInterfaces = BriroDor.InstInterfaces;

    /// <summary>
    /// A class to track the dependencies for the MultiCarrierLimitExceptionCutOff
    /// </summary>
    public class MultiCarrierLimitExceptionCutOffDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Initializes a new instance of the MultiCarrierLimitExceptionCutOffDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public MultiCarrierLimitExceptionCutOffDepInfo(InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>("MultiCarrierLimitExceptionCutOff"))
        {
        }
    }
}
