/*
 * Registers MeasInterval with the dependency base class through the dictionary constructor and
 * adds no FirstChange or Adjust behaviour of its own.
 */
namespace BriroDor.Measurements.DDemod
{
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    using DataDepInfo = global::Common.DR.DataObjDepInfo;


    public class MeasIntervalDepInfo : DataDepInfo
    {
        public MeasIntervalDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IIntParameter>("MeasInterval"), dict)
        {
           
        }
     
    }
}
