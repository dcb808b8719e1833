// Stand-in for the host platform's VSA engine: IDisplayTraceInfo (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public interface IDisplayTraceInfo
    {
        object AnnotStyle { get; set; }
        short MkrCount { get; set; }
        int MkrTextColor { get; set; }
        AgtVsaDisplayLib.DsFixPos_Type XFixPosition { get; set; }
        void BndPwrResultAt(short index, out double power, out string unit);
        void TableSize(out int width, out int height);
        void ZStartStop(ref double zStart, ref double zStop);
        double get_BndPwrSpanAt(short index);
        bool get_BndPwrVisibleAt(short index);
        bool get_MkrMagPhsAt(short index);
        void set_BndPwrSpanAt(short index, double span);
        void set_BndPwrTypeAt(short index, object type);
        void set_BndPwrVisibleAt(short index, bool visible);
        void set_MkrMagPhsAt(short index, bool p1);
    }
}
