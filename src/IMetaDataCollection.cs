/*
 * Read-only keyed set of MetaData values, with a count, key lookup and an indexer, plus CSV and
 * MDF writers through StreamWriterEx and a parser for text lines.
 */
namespace BriroDor.Measurements
{
    public interface IMetaDataCollection
    {
        int Count { get; }
        bool ContainsKey(string key);
        MetaData this[string key] { get; }
        MetaData[] Values { get; }
        void ToCsvString(BriroDor.Serialize.StreamWriterEx sw);
        void ToCsvString(int[] arrayIndexes, BriroDor.Serialize.StreamWriterEx sw);
        void ToMdfString(int[] arrayIndexes, BriroDor.Serialize.StreamWriterEx sw);
        MetaData[] Parse(string[] metaDataLines);
    }
}
