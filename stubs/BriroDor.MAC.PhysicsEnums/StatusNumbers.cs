// Stand-in for the host platform's measurement engines and signal processing: StatusNumbers (BriroDor.MAC.PhysicsEnums),
// the engines' names for the SCPI status numbers that a setting posts.
namespace BriroDor.MAC.PhysicsEnums
{
    public static class StatusNumbers
    {
        public const Keysight.Ccl.Api.ScpiStatusNumber OptRequiredForFunc = Keysight.Ccl.Api.ScpiStatusNumber.OptRequiredForFunc;
    }
}
