// Stand-in for the host platform's data model: DataSerializerEvent (BriroDor.Serialize), the handler
// of a serializer's import events: the serializer and the index of the item imported.
namespace BriroDor.Serialize
{
    public delegate void DataSerializerEvent(IDataSerializer sender, int index);
}
