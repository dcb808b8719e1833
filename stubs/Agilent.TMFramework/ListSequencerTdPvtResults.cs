// Stand-in for the host platform's services: ListSequencerTdPvtResults (Agilent.TMFramework).
namespace Agilent.TMFramework
{
    public class ListSequencerTdPvtResults
    {
        public static object AfterPowerLevel { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults AvgBurstPower { get; set; }
        public static object BeforeAfterPower { get; set; }
        public static object BeforePowerLevel { get; set; }
        public static object BurstStartTime { get; set; }
        public static object BurstStartTimeMaxValue { get; set; }
        public static object BurstWidth { get; set; }
        public static object ControlPWRPassFail { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults DownTiming { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults DpchPwrCtrlStepAvg { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults DpchPwrCtrlStepAvgMargin { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults DpchPwrCtrlStepMax { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults DpchPwrCtrlStepMaxAbs { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults DpchPwrCtrlStepMaxAbsMargin { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults DpchPwrCtrlStepMaxMargin { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults DpchPwrCtrlStepMin { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults DpchPwrCtrlStepMinMargin { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults MaxBurstPower { get; set; }
        public static object MaxTimeDmainPower { get; set; }
        public static int MaxValue { get; set; }
        public static object MeanPower { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults MeasStatus { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults MinBurstPower { get; set; }
        public static object MinTimeDmainPower { get; set; }
        public static object NeedToMoveDownBeforeBurst { get; set; }
        public static object RampDownTime { get; set; }
        public static object RampUpTime { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults Status { get; set; }
        public static object TimeDomainTraceSampleInt { get; set; }
        public static object TimeDomainTraceSampleNum { get; set; }
        public static global::Agilent.TMFramework.ListSequencerTdPvtResults UppTiming { get; set; }
    }
}
