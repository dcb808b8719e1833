// Stand-in for the host platform's data model: AmpcorHandler (BriroDor.Data).
namespace BriroDor.Data
{
    public delegate void AmpcorHandler();
}
