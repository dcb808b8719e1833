// Stand-in for the host platform's measurement engines and signal processing: IVariables (BriroDor.MAC).
namespace BriroDor.MAC
{
    public interface IVariables
    {
        void Add(string p0, object p1);
        bool Contains(object p0);
        object this[string key] { get; set; }
        object this[object key] { get; set; }
    }
}
