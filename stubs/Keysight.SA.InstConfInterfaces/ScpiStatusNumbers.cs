// Stand-in for the host platform's data model: ScpiStatusNumbers (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public enum ScpiStatusNumbers
    {
        Command_not_allowed_as_currently_selected,
        Marker_to_function_is_not_allowed_in_zero_span,
    }
}
