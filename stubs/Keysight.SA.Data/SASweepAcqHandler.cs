// Stand-in for the host platform's data model: SASweepAcqHandler (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public delegate void SASweepAcqHandler();
}
