// Stand-in for the host platform's command and UI layer: LimitTestType (Keysight.Ccl.Api.UI). Its number is
// also the count of the limit lines of that kind: the analog demod measurement makes that many tabular limits
// and handles six (its limit-line buffers and its rebuild loop).
namespace Keysight.Ccl.Api.UI
{
    public enum LimitTestType
    {
        LimitTypeTabular = 6,
    }
}
