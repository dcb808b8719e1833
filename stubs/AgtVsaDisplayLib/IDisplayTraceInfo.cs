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
        double get_BndPwrSpanAt(short p0);
        bool get_BndPwrVisibleAt(short p0);
        bool get_MkrMagPhsAt(short p0);
        void set_BndPwrSpanAt(short p0, double p1);
        void set_BndPwrTypeAt(short p0, object p1);
        void set_BndPwrVisibleAt(short p0, bool p1);
        void set_MkrMagPhsAt(short p0, bool p1);
    }
}
