/*
 * Holds a folder name and a relative path; the doubled backslash is one separator character.
 */
namespace BriroDor.Measurements
{
    public class WiMaxOfdmaPresetMaskNames
    {
        public const string DefaultFolderName = "masks";
        public const string DefaultFilePathName = "WIMAXOFDMA\\data";
    }
}
