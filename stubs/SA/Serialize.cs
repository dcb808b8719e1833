// Stand-in for the host platform's services: Serialize (SA).
namespace SA
{
    public class Serialize
    {
        // The serialize service under this name writes as the data model's does.
        public static class SerializeService
        {
            public static void Save(System.Collections.Hashtable collection, string path, global::BriroDor.Serialize.FileType fileType)
            {
                global::BriroDor.Serialize.SerializeService.Save(collection, path, fileType);
            }
        }
        public static class SaveRecallType
        {
            public const int PreserveMask = 0x1;
            public const int FileHeader = 0x2;
        }
    }
}
