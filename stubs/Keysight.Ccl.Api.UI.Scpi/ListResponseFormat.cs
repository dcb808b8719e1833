// Stand-in for the host platform's command (SCPI) and UI layer: ListResponseFormat (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public enum ListResponseFormat
    {
        AcsiiOnly,
        Asci,
        Ascii,
        ASCII,
        AsciiCsv,
        AsciiData,
        AsciiList,
        AsciiSeparated,
        Asterisk,
        Binary,
        Binary32Float,
        Block,
        BlockData,
        BlockFormatAppropriateForListWidth,
        BlockResponse,
        BlocksOnly,
        Comma,
        CommaSeparated,
        CommaSeparatedNumeric,
        Csv,
        Decimal,
        FloatDigit,
        IeeeBlockWithDoubleHeader,
        IntAsciiWithCount,
        QuotedEmbedded,
        RawString,
        SeparatedValues,
        Text,
    }
}
