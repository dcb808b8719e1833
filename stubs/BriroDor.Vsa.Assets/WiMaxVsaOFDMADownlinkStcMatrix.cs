// Stand-in for the host platform's VSA engine: WiMaxVsaOFDMADownlinkStcMatrix (BriroDor.Vsa.Assets).
namespace BriroDor.Vsa.Assets
{
    public enum WiMaxVsaOFDMADownlinkStcMatrix
    {
        WiMaxVsaOFDMADownlinkStcMatrixTxNone,
        WiMaxVsaOFDMADownlinkStcMatrixA,
        WiMaxVsaOFDMADownlinkStcMatrixC,
        WiMaxVsaOFDMADownlinkStcMatrixB,
    }
}
