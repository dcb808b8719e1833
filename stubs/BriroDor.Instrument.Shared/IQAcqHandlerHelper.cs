// Stand-in for the host platform's physics and hardware layer: IQAcqHandlerHelper (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class IQAcqHandlerHelper
    {
        // The IF capabilities of the hardware behind a data handler (a handler that is one gives itself).
        public static global::BriroDor.MAC.IFCapabilities GetIFCapabilities(object hwDataHandler) => hwDataHandler as global::BriroDor.MAC.IFCapabilities ?? new global::BriroDor.MAC.IFCapabilities();
    }
}
