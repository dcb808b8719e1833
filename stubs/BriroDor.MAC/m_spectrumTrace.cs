// Stand-in for the host platform's measurement engines and signal processing: m_spectrumTrace (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class m_spectrumTrace
    {
        public static void Resize(int p0) { }
        public static int Length { get; set; }
        private readonly System.Collections.Generic.Dictionary<int, double> _items = new System.Collections.Generic.Dictionary<int, double>();
        public double this[int key] { get { _items.TryGetValue(key, out var v); return v; } set { _items[key] = value; } }
    }
}
