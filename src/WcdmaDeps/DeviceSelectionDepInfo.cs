/*
 * Registers the "Radio Device" enum parameter, looked up through DDUtil.NullCheck, as a dependency
 * node.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class DeviceSelectionDepInfo : DataObjDepInfo
    {
        public DeviceSelectionDepInfo(IDataDictionary data)
            : base((IParameter)(IEnumParameter)DDUtil.NullCheck(data, "Radio Device"))
        {
        }
    }
}
