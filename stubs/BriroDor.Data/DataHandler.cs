// Stand-in for the host platform's data model: DataHandler (BriroDor.Data).
namespace BriroDor.Data
{
    public delegate void DataHandler();
}
