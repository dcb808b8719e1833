// Stand-in for the host platform's data model: TestLimit (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TestLimit
    {
        public static object FailIcon { get; set; }
        public static object FailWhen { get; set; }
        public static object LineStyle { get; set; }
        public static object UserRef { get; set; }
        public static object YRef { get; set; }
    }
}
