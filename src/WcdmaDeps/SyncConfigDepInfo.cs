/*
 * Registers an enum parameter found under the caller's key as a dependency node with default
 * adjustment.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class SyncConfigDepInfo : DataObjDepInfo
    {
		public SyncConfigDepInfo(IDataDictionary data, string key)
            : base((IParameter)(IEnumParameter)DDUtil.NullCheck(data, key))
        {
        }
    }
}
