// Stand-in for the host platform's services: StatusBit (BriroDor.Application), a named bit of a SCPI status register.
namespace BriroDor.Application
{
    public class StatusBit
    {
        public StatusBit() { }
        public StatusBit(string name) { Name = name; }
        public string Name { get; }
        // The code a message posts when it sets this bit: the bit itself, by name.
        public string BitSetValue => Name;
        public static implicit operator StatusBit(string name) => new StatusBit(name);
        public override bool Equals(object obj) => obj is StatusBit b && (Name != null ? Name == b.Name : ReferenceEquals(this, b));
        public override int GetHashCode() => Name?.GetHashCode() ?? base.GetHashCode();
        public override string ToString() => Name ?? base.ToString();
    }
}
