// Stand-in for the host platform's data model: IValObject (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IValObject
    {
        double Value { get; set; }
    }
}
