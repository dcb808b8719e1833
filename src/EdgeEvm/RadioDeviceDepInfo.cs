/*
 * Wraps the "Radio Device" entry as a typed IEnumParameter<RadioDevice> node, fetched by the
 * indexer and cast through object instead of SafeGet.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class RadioDeviceDepInfo : DataObjDepInfo
    {
        public RadioDeviceDepInfo(IDataDictionary data)
            : base((IEnumParameter<RadioDevice>) (object) data["Radio Device"], data)
        {
        }
    }
}
