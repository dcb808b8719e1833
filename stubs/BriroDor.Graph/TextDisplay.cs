// Stand-in for the host platform's graphs and drawing engine: TextDisplay (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class TextDisplay
    {
        public string FormatType { get; set; }
        public string FormatedString { get; set; }
        public bool UseExternalFormat { get; set; }
        public double Value { get; set; }
        public bool Visible { get; set; } = true;
    }
}
