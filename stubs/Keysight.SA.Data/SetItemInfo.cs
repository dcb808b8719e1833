// Stand-in for the host platform's data model: SetItemInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SetItemInfo<T>
    {
        public global::Keysight.SA.Data.IFrequencyParameter TypedParm { get; set; }
    }
}
