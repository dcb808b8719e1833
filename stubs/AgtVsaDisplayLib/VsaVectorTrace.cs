// Stand-in for the host platform's VSA engine: VsaVectorTrace (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public interface VsaVectorTrace
    {
        TallalorVsaDataLib.IDataVector DataState { get; set; }
        short DispCord { get; set; }
        bool GridVisible { get; set; }
        TallalorTrace.ITraceThread IfcTraceThread { get; set; }
        short Index { get; set; }
        BriroDor.Data.VsaTraceStep MkrCounter { get; set; }
        bool MkrMagPhs { get; set; }
        AgtVsaDisplayLib.IDispTable MkrTblText { get; set; }
        string Name { get; set; }
        bool ObwVisible { get; set; }
        bool RefLineVisible { get; set; }
        string SegUnit { get; set; }
        bool TableHex { get; set; }
        int TrgRefLineVisible { get; set; }
        double XAxisOffset { get; set; }
        double XAxisScale { get; set; }
        string XAxisUnit { get; set; }
        bool XAxisUnitChan { get; set; }
        bool XAxisUnitSym { get; set; }
        AgtVsaDisplayLib.DsPos_Type XPosition { get; set; }
        AgtVsaDisplayLib.DsPos_Type XPositionPowerSpectrum { get; set; }
        string YAxisUnit { get; set; }
        string ZUnit { get; set; }
        void DispTrackClear();
        bool DispTrackCord(short p0);
        TallalorVsaDisplayLib.DsTxt_Type HitTest(int xPix, int yPix);
        void YChanged(object p0);
        bool get_InGrid(int xPix, int yPix);
        double get_SegExtValue(double p0);
        double get_SegIntValue(double p0);
        int get_XYPixToPnt(int xPix, int yPix);
    }
}
