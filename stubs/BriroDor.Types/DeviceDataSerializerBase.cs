// Stand-in for the host platform's data model: DeviceDataSerializerBase (BriroDor.Types), a serializer for
// data that belongs to an attached device.
namespace BriroDor.Types
{
    public class DeviceDataSerializerBase : BriroDor.Serialize.DataSerializerBase
    {
        public DeviceDataSerializerBase(DeviceDataType dataType) { DataType = dataType; }

        public DeviceDataType DataType { get; }

        public bool DoImport(string path, int index) => DoImport(path, index, null);
    }
}
