// Stand-in for the host platform's physics and hardware layer: IMeasStepList (Agilent.SAPhysics.Interfaces1).
namespace Agilent.SAPhysics.Interfaces1
{
    public interface IMeasStepList
    {
        void AddStep(Keysight.SA.Data.IMeasStep step);
        void ClearList();
        int Count { get; set; }
        object this[object key] { get; set; }
    }
}
