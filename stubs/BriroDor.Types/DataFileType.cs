// Stand-in for the host platform's data model: DataFileType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DataFileType
    {
        MeasResult,
        ASCII,
        CSV,
        SA_BINARY,
        MeasReslt,
        SpectrumTrace,
        Limit,
        LogPlotCsv,
        CsvFile,
        HorizontalCsvFile,
        VerticalCsvFile,
        EnrTable,
        FreqList,
        S1P_DATA,
    }
}
