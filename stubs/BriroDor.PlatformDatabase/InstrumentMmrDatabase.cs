// Stand-in for the host platform's services: InstrumentMmrDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class InstrumentMmrDatabase
    {
        public double[] Range2Attn10Hz { get; set; }
        public double[] Range2Attn1800Hz { get; set; }
        public double[] Range2Attn200Hz { get; set; }
        public double[] Range2Attn200kHz { get; set; }
        public double[] Range2Attn30kHz { get; set; }
        public double[] Range2Attn75Hz { get; set; }
        public double[] SnrThr10Hz { get; set; }
        public double[] SnrThr1800Hz { get; set; }
        public double[] SnrThr200Hz { get; set; }
        public double[] SnrThr200kHz { get; set; }
        public double[] SnrThr30kHz { get; set; }
        public double[] SnrThr75Hz { get; set; }
        public double[] WindowMargin10Hz { get; set; }
        public double[] WindowMargin1800Hz { get; set; }
        public double[] WindowMargin200Hz { get; set; }
        public double[] WindowMargin200kHz { get; set; }
        public double[] WindowMargin30kHz { get; set; }
        public double[] WindowMargin75Hz { get; set; }
    }
}
