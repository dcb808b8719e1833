// Stand-in for the host platform's physics and hardware layer: GainRangeSetting (Agilent.SAPhysics.MMRXInputDigitizer).
namespace Agilent.SAPhysics.MMRXInputDigitizer
{
    public class GainRangeSetting
    {
        public static Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting PN12_M15 { get; set; }
        public static Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting PN14_M13 { get; set; }
        public static Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting PN22_M5 { get; set; }
        public static Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting PN2_M25 { get; set; }
        public static Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting PN32_PN5 { get; set; }
    }
}
