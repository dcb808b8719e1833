// Stand-in for the host platform's data model: SpecialCase (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SpecialCase
    {
        public static global::Keysight.SA.Data.SaveRecallType ROxChngTypOn { get; set; }
    }
}
