// Stand-in for the host platform's services: EnumAnalysisTimeSlot (BriroDor.CSP.ImplementationExtensions).
namespace BriroDor.CSP.ImplementationExtensions
{
    public class EnumAnalysisTimeSlot
    {
        public static global::BriroDor.CSP.ImplementationExtensions.EnumAnalysisTimeSlot DwPTS { get; set; }
        public static global::BriroDor.CSP.ImplementationExtensions.EnumAnalysisTimeSlot TS0 { get; set; }
        public static global::BriroDor.CSP.ImplementationExtensions.EnumAnalysisTimeSlot TS1 { get; set; }
        public static global::BriroDor.CSP.ImplementationExtensions.EnumAnalysisTimeSlot TS2 { get; set; }
        public static global::BriroDor.CSP.ImplementationExtensions.EnumAnalysisTimeSlot TS3 { get; set; }
        public static global::BriroDor.CSP.ImplementationExtensions.EnumAnalysisTimeSlot TS4 { get; set; }
        public static global::BriroDor.CSP.ImplementationExtensions.EnumAnalysisTimeSlot TS5 { get; set; }
        public static global::BriroDor.CSP.ImplementationExtensions.EnumAnalysisTimeSlot TS6 { get; set; }
        public static global::BriroDor.CSP.ImplementationExtensions.EnumAnalysisTimeSlot UpPTS { get; set; }
    }
}
