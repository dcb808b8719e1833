namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// For LTE and WCDMA ACP Util functions.
    /// </summary>
    internal class CommonAcpMacUtil : AcpMacUtil
    {
    }
}
