/*
 * Registers a boolean parameter, found under the caller's key, as a dependency node with default
 * adjustment.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class FineTimingFlagDepInfo : DataObjDepInfo
    {
		public FineTimingFlagDepInfo(IDataDictionary data, string key)
            : base((IParameter)(IBooleanParameter)DDUtil.NullCheck(data, key))
        {
        }
    }
}
