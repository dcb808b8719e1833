// Stand-in for the host platform's physics and hardware layer: ActiveTrace (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class ActiveTrace
    {
        public static int ErrSummaryCCDF { get; set; }
    }
}
