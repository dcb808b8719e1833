// Stand-in for the host platform's VSA engine: IMarkers (TallalorTrace).
namespace TallalorTrace
{
    public interface IMarkers
    {
        short Count { get; }
        bool IsAnnotVisible { get; set; }
        bool IsBarConsolidate { get; set; }
        bool IsMouseEnable { get; set; }
        bool IsKeyEnable { get; set; }
        float LineWidth { get; set; }
        short Active { get; set; }
        uint Color { set; }
    }
}
