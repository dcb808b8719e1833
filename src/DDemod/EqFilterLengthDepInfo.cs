/*
 * Registers EqualizerLength with the dependency resolver, passing the dictionary to the base and
 * adding no behavior.
 */
namespace BriroDor.Measurements.DDemod
{
    public class EqFilterLengthDepInfo : global::Common.DR.DataObjDepInfo
    {
        public EqFilterLengthDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IIntParameter>("EqualizerLength"),
            data)
        {
        } 
    }
}
