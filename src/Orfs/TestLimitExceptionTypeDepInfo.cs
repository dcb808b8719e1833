namespace BriroDor.Measurements.Orfs
{
    using global::Common.DR;
    using Keysight.SA.Data;
    using InstInterfaces = BriroDor.InstInterfaces;

    /// <summary>
    /// A class to track the dependencies for the TestLimitExceptionType
    /// </summary>
    public class TestLimitExceptionTypeDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Initializes a new instance of the TestLimitExceptionTypeDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public TestLimitExceptionTypeDepInfo(InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("TestLimitExceptionType"))
        {
        }
    }
}
