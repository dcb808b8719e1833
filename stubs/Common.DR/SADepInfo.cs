// Stand-in for the host platform's data model: SADepInfo (Common.DR).
namespace Common.DR
{
    public class SADepInfo
    {
        public SADepInfo(object p0) { }
        public SADepInfo(string[] p0, string p1) { }
        public void Adjust() { }
    }
}
