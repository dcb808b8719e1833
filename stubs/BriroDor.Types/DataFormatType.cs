// Stand-in for the host platform's data model: DataFormatType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DataFormatType
    {
        Int32,
        Ascii,
        Float32,
        Float64,
        Binary32,
        Binary32F,
        Binary64F,
        Real64,
        Real32,
        IEEE32,
        ASCiiCommaSeparated,
        IEEE32OrIEEE64,
        IEEE64,
    }
}
