// Stand-in for the host platform's data model: FormattingUIAdapter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FormattingUIAdapter
    {
    }
}
