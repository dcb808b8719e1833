// Stand-in for the host platform's command (SCPI) and UI layer: ListParameter (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // The data model's list parameter, typed by its elements.
    public class ListParameter<T> : Keysight.SA.Data.ListParameter
    {
    }
}
