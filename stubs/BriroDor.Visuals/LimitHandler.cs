// Stand-in for the host platform's services: LimitHandler (BriroDor.Visuals).
namespace BriroDor.Visuals
{
    public delegate void LimitHandler();
}
