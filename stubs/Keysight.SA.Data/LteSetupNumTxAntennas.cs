// Stand-in for the host platform's data model: LteSetupNumTxAntennas (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteSetupNumTxAntennas
    {
        public static int FourTx { get; set; }
        public static int OneTx { get; set; }
        public static int TwoTx { get; set; }
    }
}
