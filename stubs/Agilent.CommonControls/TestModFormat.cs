// Stand-in for the host platform's services: TestModFormat (Agilent.CommonControls).
namespace Agilent.CommonControls
{
    public enum TestModFormat
    {
        Geran_QPSK,
    }
}
