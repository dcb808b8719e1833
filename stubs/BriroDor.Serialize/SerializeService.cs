// Stand-in for the host platform's data model: SerializeService (BriroDor.Serialize), which writes a table of
// saved values to a file and reads it back. Every file type is written in the binary formatter's format.
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace BriroDor.Serialize
{
    public static class SerializeService
    {
        public static void Save(Hashtable collection, string path, FileType fileType)
        {
            using (var stream = File.Create(path)) new BinaryFormatter().Serialize(stream, collection ?? new Hashtable());
        }

        public static Hashtable Recall(string path)
        {
            using (var stream = File.OpenRead(path)) return new BinaryFormatter().Deserialize(stream) as Hashtable;
        }
    }
}
