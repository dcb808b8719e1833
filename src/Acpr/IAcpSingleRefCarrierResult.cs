namespace BriroDor.Measurements;

public interface IAcpSingleRefCarrierResult
{
}
