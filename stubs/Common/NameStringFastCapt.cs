// Stand-in for the host platform's services: NameStringFastCapt (Common).
namespace Common
{
    public class NameStringFastCapt
    {
        public const string FastCaptureBitPacking = "CaptureBitPacking";
        public const string FastCaptureLength = "FastCaptureLength";
        public const string FastCaptureBlockMax = "FastCaptureBlockMax";
        public const string FastCaptureBlock = "FastCaptureBlock";
        public const string FastCapturePointer = "FastCapturePointer";
    }
}
