// Stand-in for the host platform's VSA engine: IRoleTimeCaptureBufEx (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IRoleTimeCaptureBufEx
    {
        bool IsTCapDone { get; set; }
        bool IsTCapSupported { get; set; }
        int ReadBlocksize { get; set; }
        int TCapPoints { get; set; }
        void EndPlayback();
        void GetNextBlockRandom(int p0, int p1, ref object p2, out bool p3);
        void StartPlayback();
        void StartTCap();
        void TCapSize(out int minLength, out int maxLength);
    }
}
