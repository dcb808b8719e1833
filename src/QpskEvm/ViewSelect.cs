/*
 * QPSK EVM views: IQPolar (1) maps to POLar and ErrorVsTime (2) maps to ERRor.
 */
namespace BriroDor.Measurements.QpskEvm
{
    using Keysight.Ccl.Api.UI;

    public enum ViewSelect
    {
        [ScpiName("POLar")]
        IQPolar = 1,
        [ScpiName("ERRor")]
        ErrorVsTime = 2
    }
}
