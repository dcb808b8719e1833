// Stand-in for the host platform's data model: SpectrumCollection (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SpectrumCollection
    {
        public object FindIndexOfZ(double p0) { return default(object); }
        public int GetTimeSlotIndex(object p0) { return default(int); }
        public bool StorageOn { get; set; }
    }
}
