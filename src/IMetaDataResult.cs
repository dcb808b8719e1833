namespace BriroDor.Measurements
{
    /// <summary>
    /// Result of a meta data import, holding what was read and how its keys compare with the
    /// current result.
    /// </summary>
    public interface IMetaDataResult
    {
        IMetaDataCollection ImportedMetaData { get; }

        /// <summary>
        /// Contains all the meta data keys in the imported file that do not exist in the result. 
        /// </summary>
        string[] NoMatchKeys { get; }

        /// <summary>
        /// Contains all the meta data keys in the imported file that exist in the result but have a 
        /// different index.
        /// </summary>
        string[] DifferentKeys { get; }
    }
}
