// Stand-in for the host platform's data model: Enum_RhoCdma1xev_Meas_SpreadingRate (BriroDor.Types), the spreading
// rates that the 1xEV-DO forward link modulation accuracy compares the mode's physical layer subtype with. The
// platform's enum parameters give their value as an enum object, and such a comparison of an enum object with a
// spreading rate compares the two references (never the same); the stand-ins give the value as dynamic, so the
// spreading rates are a type of their own that compares the same way.
namespace BriroDor.Types
{
    public struct Enum_RhoCdma1xev_Meas_SpreadingRate
    {
        readonly int _value;
        Enum_RhoCdma1xev_Meas_SpreadingRate(int value) { _value = value; }
        public static readonly Enum_RhoCdma1xev_Meas_SpreadingRate SpreadingRate1NR = new Enum_RhoCdma1xev_Meas_SpreadingRate(0);
        public static readonly Enum_RhoCdma1xev_Meas_SpreadingRate SpreadingRate3 = new Enum_RhoCdma1xev_Meas_SpreadingRate(1);
        public static readonly Enum_RhoCdma1xev_Meas_SpreadingRate SpreadingRate1 = new Enum_RhoCdma1xev_Meas_SpreadingRate(2);
        public static bool operator ==(System.Enum left, Enum_RhoCdma1xev_Meas_SpreadingRate right) => ReferenceEquals(left, right);
        public static bool operator !=(System.Enum left, Enum_RhoCdma1xev_Meas_SpreadingRate right) => !(left == right);
        public override bool Equals(object obj) => obj is Enum_RhoCdma1xev_Meas_SpreadingRate other && other._value == _value;
        public override int GetHashCode() => _value;
    }
}
