// Stand-in for the host platform's data model: enumViewSelectDVBTH (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class enumViewSelectDVBTH
    {
        public static global::Keysight.SA.Data.enumViewSelectDVBTH ShoulderAtten { get; set; }
    }
}
