// Stand-in for the host platform's services: SaveRecallHelper (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class SaveRecallHelper
    {
        public static string GetDataDefaultDirectory(object a0) => default;
        public static string GetPersonalFolder() => default;
        public static string GetPersonalFolder(global::System.Environment.SpecialFolderOption a0) => default;
        public static string GetStateDefaultDirectory(string a0) => default;
        public static string PonPersistentFile { get; set; }
    }
}
