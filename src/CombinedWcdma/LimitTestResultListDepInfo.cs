/*
 * Wraps the Mag Error Vector list parameter as a dependency object with no rules of its own.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    class LimitTestResultListDepInfo : DataObjDepInfo
    {
        public LimitTestResultListDepInfo(IDataDictionary data) : base(data.SafeGet<IListParameter>("Mag Error Vector")) { }
    }
}
