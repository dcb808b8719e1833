// Stand-in for the host platform's data model: BbiqGainRange (BriroDor.Types).
namespace BriroDor.Types
{
    public enum BbiqGainRange
    {
        Low,
        PlusMinusBasebandInputPlusOrMinus500mV,
        PlusMinusBasebandInputPlusOrMinus250mV,
        PlusMinusBasebandInputPlusOrMinus125mV,
        IF,
    }
}
