// Stand-in for the host platform's data model: IInt64Parameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IInt64Parameter : INumericParameter<long>
    {
    }
}
