// Stand-in for the host platform's services: _statusBitsManager (BriroDor.Application).
namespace BriroDor.Application
{
    public class _statusBitsManager
    {
        public static void PublishBurstNotFoundStatus() { }
        public static void SetStatusBits(object a0) { }
        public static void SetStatusBitsWithCustomMessage(global::System.Collections.Hashtable a0) { }
        public static bool AdcOverloadState { get; set; }
        public static bool BurstNotFoundState { get; set; }
    }
}
