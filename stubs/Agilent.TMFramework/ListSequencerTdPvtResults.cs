// Stand-in for the host platform's services: ListSequencerTdPvtResults (Agilent.TMFramework), the results of one measurement
// in the list sequencer's result vector: first those its remote result registers, MaxValue their count.
namespace Agilent.TMFramework
{
    public enum ListSequencerTdPvtResults
    {
        Status,
        MeasStatus,
        AvgBurstPower,
        MaxBurstPower,
        MinBurstPower,
        UppTiming,
        DownTiming,
        DpchPwrCtrlStepAvg,
        DpchPwrCtrlStepMax,
        DpchPwrCtrlStepMin,
        DpchPwrCtrlStepMaxAbs,
        DpchPwrCtrlStepAvgMargin,
        DpchPwrCtrlStepMaxMargin,
        DpchPwrCtrlStepMinMargin,
        DpchPwrCtrlStepMaxAbsMargin,
        ControlPWRPassFail,
        MeanPower,
        MaxTimeDmainPower,
        MinTimeDmainPower,
        BeforeAfterPower,
        BurstWidth,
        BurstStartTime,
        BurstStartTimeMaxValue,
        RampUpTime,
        RampDownTime,
        TimeDomainTraceSampleInt,
        TimeDomainTraceSampleNum,
        BeforePowerLevel,
        NeedToMoveDownBeforeBurst,
        AfterPowerLevel,
        MaxValue,
    }
}
