// Stand-in for the host platform's VSA engine: IDraw (TallalorTrace).
namespace TallalorTrace
{
    public interface IDraw
    {
        TallalorTrace.TrcGraphType GraphType { get; set; }
        bool IsOnlySymbols { get; set; }
        TallalorTrace.TrcStateDrawType SymStateExtent { get; set; }
        bool IsMinMaxConnect { get; set; }
        int LineWidthPix { get; }
        TallalorTrace.TrcSymbolDrawType SymType { get; set; }
        bool IsBarBitRev { get; }
        TallalorTrace.TrcStateType SymStateShape { get; set; }
        TallalorTrace.TrcPointType PointType { get; set; }
        int BarBitRevMsb { get; }
        float AvgLineWidth { get; set; }
        TallalorTrace.TrcStateType SymPilotShape { get; set; }
        bool Visible { get; set; }
        float SymPilotSize { get; set; }
        uint SymColor { get; set; }
        TallalorTrace.TrcShape ShapeType { get; set; }
        uint Color { get; set; }
        int ShapeSize { get; set; }
        float SymStateSize { get; set; }
        float LineWidth { get; set; }
        uint AvgColor { get; set; }
    }
}
