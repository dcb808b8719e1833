// Stand-in for the host platform's services: DataFileHeader (BriroDor.Application).
namespace BriroDor.Application
{
    /// <summary>
    /// Constructors, LoadData and GetVersion do nothing here; fileType is ignored.
    /// </summary>
    public class DataFileHeader
    {
        public string FileType { get; set; }
        public object GetVersion() => default;
        public void LoadData() { }
        public string DataHeaderLine1 { get; set; }
        public string DataHeaderLine2 { get; set; }
        public string DataHeaderLine3 { get; set; }
        public string DataHeaderLine4 { get; set; }
        public string FileDescription { get; set; }
        public DataFileHeader(global::BriroDor.Types.DataFileType fileType) { }
        public DataFileHeader() { }
    }
}
