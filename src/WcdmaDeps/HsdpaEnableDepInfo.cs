/*
 * Registers "Hsdpa Enable" as a dependency node; other nodes name it as a superior by this class
 * name.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class HsdpaEnableDepInfo : DataObjDepInfo
    {
        public HsdpaEnableDepInfo(IDataDictionary data)
            : base((IParameter)(IBooleanParameter)DDUtil.NullCheck(data, "Hsdpa Enable"))
        {
        }
    }
}
