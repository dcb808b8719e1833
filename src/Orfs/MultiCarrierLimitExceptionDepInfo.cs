namespace BriroDor.Measurements.Orfs
{
    using global::Common.DR;
    using Keysight.SA.Data;
    using InstInterfaces = BriroDor.InstInterfaces;

    /// <summary>
    /// A class to track the dependencies for the MultiCarrierLimitException
    /// </summary>
    public class MultiCarrierLimitExceptionDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Initializes a new instance of the MultiCarrierLimitExceptionDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public MultiCarrierLimitExceptionDepInfo(InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>("MultiCarrierLimitException"))
        {
        }
    }
}
