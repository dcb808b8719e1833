// Stand-in for the host platform's services: SaveRecallHelper (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class SaveRecallHelper
    {
        /// <summary>
        /// All four path getters return null here.
        /// </summary>
        public static string GetDataDefaultDirectory(object modeName) => default;
        public static string GetPersonalFolder() => default;
        public static string GetPersonalFolder(global::System.Environment.SpecialFolderOption option) => default;
        public static string GetStateDefaultDirectory(string modeName) => default;
        public static string PonPersistentFile { get; set; }
    }
}
