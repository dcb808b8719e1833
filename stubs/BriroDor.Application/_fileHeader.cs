// Stand-in for the host platform's services: _fileHeader (BriroDor.Application). The uses of this name are the
// inherited field of the measurement and serializer bases; this empty type is left only for references elsewhere.
namespace BriroDor.Application
{
    public class _fileHeader
    {
        public static string Comment { get; set; }
        public static string Description { get; set; }
        public static string FileType { get; set; }
        public static object InstrumentVersion { get; set; }
        public static object ModelNumber { get; set; }
        public static object OptionList { get; set; }
    }
}
