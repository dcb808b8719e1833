// Stand-in for the host platform's physics and hardware layer: IMeas (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public interface IMeas
    {
        void AddMeasListFromFile(string fileName);
        void ContinueMeas();
        void Initialize();
        void PauseMeas();
        void ResetAverage();
        void Update();
        void UserAbort();
        int LoopCount { get; set; }
        object MeasMessage { get; set; }
        object OperationalStatus { get; set; }
        Agilent.SAPhysics.Interfaces1.IMeasStepList Steps { get; set; }
    }
}
