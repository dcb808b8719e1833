// Stand-in for the host platform's data model: LegacyDataSerializer (BriroDor.Serialize), a serializer for
// the older text file formats that start with a header block.
namespace BriroDor.Serialize
{
    public class LegacyDataSerializer : DataSerializerBase
    {
        protected string _importFileNameFilter;

        public virtual string FolderDirectory => _initialDirectory;
    }
}
