// Stand-in for the host platform's data model: IDataSerializer (BriroDor.Serialize), a file
// serializer that tells when an import starts and when it has succeeded.
namespace BriroDor.Serialize
{
    public interface IDataSerializer
    {
        event DataSerializerEvent Importing;
        event DataSerializerEvent Imported;
    }
}
