/*
 * Declares PUCCH settings with DeltaShift, N_CS, N_RB and N2 as ints, while FddScp IUplinkModel
 * holds the same-named values as decimals.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IPucchParam : IParam
    {
        bool CodingState { get; set; }
        int RNTI { get; set; }
        bool Scrambling { get; set; }

        HoppingType Hopping { get; set; }

        int DeltaShift { get; set; }
        int N_CS { get; set; }
        int N_RB { get; set; }
        int N2 { get; set; }
    }
}
