/*
 * Registers the "Center Frequency" parameter with the base class, with no superiors and no
 * adjustment logic of its own.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
namespace BriroDor.Measurements
{
    public class ISDBTCenterFreqDepInfo : DataObjDepInfo
    {
        public ISDBTCenterFreqDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data)
        {
        }
    }

}
