/*
 * Adds getter-only PUCCH and UL-SCH parameter objects to the shared uplink settings.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IAdvancedUplinkParam : IUplinkParam, ILinkParam
    {
        IPucchParam PucchInternal { get; }
        IULSchParam UlSchInternal { get; }
    }
}
