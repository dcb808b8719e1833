// Stand-in for the host platform's measurement engines: LteCevmMacFdd and LteCevmMacTdd (BriroDor.MAC), the
// LTE composite EVM's bit error rate engines of each duplex mode (the LteCevmMac stand-in's behaviour).
namespace BriroDor.MAC
{
    public class LteCevmMacFdd : LteCevmMac { }

    public class LteCevmMacTdd : LteCevmMac { }
}
