// Stand-in for the host platform's data model: IFormatAdapter (BriroDor.Types).
namespace BriroDor.Types
{
    public interface IFormatAdapter<T>
    {
        T FormattingUIAdapter { get; }
    }
}
