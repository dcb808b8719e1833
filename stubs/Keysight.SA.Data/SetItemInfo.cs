// Stand-in for the host platform's data model: SetItemInfo (Keysight.SA.Data), one item of a
// parameter set, and whether it follows the settings broadcast to the set.
namespace Keysight.SA.Data
{
    public class SetItemInfo<T>
    {
        public global::Keysight.SA.Data.IFrequencyParameter TypedParm { get; set; }
        public bool ReceiveBroadcastSettings { get; set; } = true;
    }
}
