// Stand-in for the host platform's data model: IViewInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IViewInfo
    {
        bool IsUserGen { get; set; }
        string Name { get; set; }
    }
}
