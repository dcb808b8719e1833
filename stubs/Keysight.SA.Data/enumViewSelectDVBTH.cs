// Stand-in for the host platform's data model: enumViewSelectDVBTH (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum enumViewSelectDVBTH
    {
        ShoulderAtten,
    }
}
