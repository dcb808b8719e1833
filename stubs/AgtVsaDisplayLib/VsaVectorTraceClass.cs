// Stand-in for the host platform's VSA engine: VsaVectorTraceClass (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public class VsaVectorTraceClass : VsaVectorTrace
    {
        public TallalorVsaDataLib.IDataVector DataState { get; set; }
        public short DispCord { get; set; }
        public bool GridVisible { get; set; }
        public TallalorTrace.ITraceThread IfcTraceThread { get; set; }
        public short Index { get; set; }
        public BriroDor.Data.VsaTraceStep MkrCounter { get; set; }
        public bool MkrMagPhs { get; set; }
        public AgtVsaDisplayLib.IDispTable MkrTblText { get; set; }
        public string Name { get; set; }
        public bool ObwVisible { get; set; }
        public bool RefLineVisible { get; set; }
        public string SegUnit { get; set; }
        public bool TableHex { get; set; }
        public int TrgRefLineVisible { get; set; }
        public double XAxisOffset { get; set; }
        public double XAxisScale { get; set; }
        public string XAxisUnit { get; set; }
        public bool XAxisUnitChan { get; set; }
        public bool XAxisUnitSym { get; set; }
        public AgtVsaDisplayLib.DsPos_Type XPosition { get; set; }
        public AgtVsaDisplayLib.DsPos_Type XPositionPowerSpectrum { get; set; }
        public string YAxisUnit { get; set; }
        public string ZUnit { get; set; }
        public void DispTrackClear() { }
        public bool DispTrackCord(short p0) { return default; }
        public TallalorVsaDisplayLib.DsTxt_Type HitTest(int xPix, int yPix) { return default; }
        public void YChanged(object p0) { }
        public bool get_InGrid(int xPix, int yPix) { return default; }
        public double get_SegExtValue(double p0) { return default; }
        public double get_SegIntValue(double p0) { return default; }
        public int get_XYPixToPnt(int xPix, int yPix) { return default; }
    }
}
