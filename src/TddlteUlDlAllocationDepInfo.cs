namespace BriroDor.Measurements
{
    using Keysight.SA.Data;
    using BriroDor.Utils;
    using BriroDor.InstInterfaces;
    using global::Common.DR;

    /// <summary>
    /// Defines a dependency relationship for <see cref="TddlteUlDlAllocationDepInfo"/> on <see cref="IDataDictionary"/>.
    /// </summary>
    public class TddlteUlDlAllocationDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructs a new LTE UL/DL allocation upon allocation object from the "DemodLTEUlDlAllocation" object
        /// </summary>
        /// <param name="data">LTE Measurement DataDictionary</param>
        public TddlteUlDlAllocationDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("DemodLTEUlDlAllocation"), data)
        {
        }
    }
}
