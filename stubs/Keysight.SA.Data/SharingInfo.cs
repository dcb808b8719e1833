// Stand-in for the host platform's data model: SharingInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SharingInfo
    {
        public SharingInfo(string scpiCommand) { }
        public SharingInfo(string scpiCommand, bool p1, bool p2) { }
        public SharingInfo(string scpiCommand, object p1, bool p2, bool p3) { }
        public SharingInfo(string scpiCommand, object p1, bool p2, bool p3, object p4) { }
        public SharingInfo(string scpiCommand, object p1, bool p2) { }
    }
}
