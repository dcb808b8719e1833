// Stand-in for the host platform's data model: IUsbPACalData (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IUsbPACalData
    {
        double GetNfeImprovement(double frequency);
        double[] FreqTable { get; set; }
        double[] GainTable { get; set; }
        double[] MatchTable { get; set; }
        double[] NFTable { get; set; }
    }
}
