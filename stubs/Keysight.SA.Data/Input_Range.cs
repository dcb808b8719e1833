// Stand-in for the host platform's data model: Input_Range (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Input_Range
    {
        public static int input_Range_Dynamic { get; set; }
    }
}
