// Stand-in for the host platform's VSA engine: IDisplayTraceInfo (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public interface IDisplayTraceInfo
    {
        object AnnotStyle { get; set; }
        short MkrCount { get; set; }
        int MkrTextColor { get; set; }
        AgtVsaDisplayLib.DsFixPos_Type XFixPosition { get; set; }
        void BndPwrResultAt(short p0, out double p1, out string p2);
        void TableSize(out int p0, out int p1);
        void ZStartStop(ref double p0, ref double p1);
        double get_BndPwrSpanAt(short index);
        bool get_BndPwrVisibleAt(short index);
        bool get_MkrMagPhsAt(short index);
        void set_BndPwrSpanAt(short index, double span);
        void set_BndPwrTypeAt(short index, object type);
        void set_BndPwrVisibleAt(short index, bool visible);
        void set_MkrMagPhsAt(short index, bool p1);
    }
}
