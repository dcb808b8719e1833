namespace BriroDor.Measurements.Ccdf
{
    /// <summary>
    /// The CCDF data dictionary keys under the name some variants use: the keys stand in
    /// NameStrings (CcdfEnums.cs).
    /// </summary>
    public class DataDictionaryNames : NameStrings
    {
    }
}
