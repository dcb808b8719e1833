// Stand-in for the host platform's data model: ScpiStatusNumbers (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class ScpiStatusNumbers
    {
        public static object Command_not_allowed_as_currently_selected { get; set; }
        public static object Marker_to_function_is_not_allowed_in_zero_span { get; set; }
    }
}
