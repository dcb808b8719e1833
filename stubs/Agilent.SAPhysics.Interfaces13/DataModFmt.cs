// Stand-in for the host platform's physics and hardware layer: DataModFmt (Agilent.SAPhysics.Interfaces13).
namespace Agilent.SAPhysics.Interfaces13
{
    public class DataModFmt
    {
        public static Agilent.SAPhysics.Interfaces13.DataModFmt BPSK { get; set; }
        public static Agilent.SAPhysics.Interfaces13.DataModFmt QAM1024 { get; set; }
        public static Agilent.SAPhysics.Interfaces13.DataModFmt QAM16 { get; set; }
        public static Agilent.SAPhysics.Interfaces13.DataModFmt QAM256 { get; set; }
        public static Agilent.SAPhysics.Interfaces13.DataModFmt QAM64 { get; set; }
        public static Agilent.SAPhysics.Interfaces13.DataModFmt QPSK { get; set; }
    }
}
