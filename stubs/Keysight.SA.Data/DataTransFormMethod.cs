// Stand-in for the host platform's data model: DataTransFormMethod (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum DataTransFormMethod
    {
        dtLINEAR,
        dtLOG_10,
        dtREAL,
    }
}
