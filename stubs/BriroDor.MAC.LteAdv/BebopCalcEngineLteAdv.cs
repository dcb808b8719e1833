// Stand-in for the host platform's measurement engines and signal processing: BebopCalcEngineLteAdv (BriroDor.MAC.LteAdv).
namespace BriroDor.MAC.LteAdv
{
    public class BebopCalcEngineLteAdv : global::BriroDor.MAC.BebopCalcEngine
    {
        public bool AcqInAggregatedBW { get; set; }
        public int CalcEngineID { get; set; }
        public int AverageMode { get; set; }
        public int AverageType { get; set; }
        public System.Collections.Generic.List<BriroDor.MAC.LteAdv.BebopCalcEngineLteAdv> CalcEngineList { get; set; }
        public double CaptureMargin { get; set; }
        public int CurrentCC { get; set; }
        public bool IsAllocated { get; set; }
        public bool IsAllocationTraceActive { get; set; }
        public bool IsCAInbandEmissionActive { get; set; }
        public bool IsCTEActive { get; set; }
        public bool IsCopyAutoToManualVectorsCached { get; set; }
        public bool IsDLRbErrorMagSpectrum1Active { get; set; }
        public bool IsDLRbErrorMagTime1Active { get; set; }
        public bool IsDLRbErrorPowerSpectrum1Active { get; set; }
        public bool IsDLRbErrorPowerTime1Active { get; set; }
        public bool IsDecodedSymbolTableActive { get; set; }
        public bool IsDerotatedIqMeasTimeTraceActive { get; set; }
        public bool IsDerotatedIqMeasTraceActive { get; set; }
        public bool IsDerotatedIqRefTimeTraceActive { get; set; }
        public bool IsDerotatedIqRefTraceActive { get; set; }
        public bool IsDlDecodeInfoTableActive { get; set; }
        public bool IsEqChanFreqRespActive { get; set; }
        public bool IsEqChanFreqRespDiffActive { get; set; }
        public bool IsEqChanFreqRespDiffInstActive { get; set; }
        public bool IsEqChanFreqRespInstActive { get; set; }
        public bool IsEqImpulseResponseActive { get; set; }
        public bool IsErrorVectorSpectrumTraceActive { get; set; }
        public bool IsErrorVectorTimeTraceActive { get; set; }
        public bool IsFrameSummaryTraceActive { get; set; }
        public bool IsFreqErrPerSlotActive { get; set; }
        public bool IsIQOffsetPerSlotActive { get; set; }
        public bool IsInBandEmissionActive { get; set; }
        public bool IsIqFreqMeasTraceActive { get; set; }
        public bool IsIqFreqRefTraceActive { get; set; }
        public bool IsIqMeasTimeTraceActive { get; set; }
        public bool IsIqMeasTraceActive { get; set; }
        public bool IsIqRefTimeTraceActive { get; set; }
        public bool IsIqRefTraceActive { get; set; }
        public bool IsMaster { get; set; }
        public bool IsMimoCTEActive { get; set; }
        public bool IsMimoEqChFreqRespActive { get; set; }
        public bool IsMimoEqChFreqRespDiffActive { get; set; }
        public bool IsMimoEqImplsRespActive { get; set; }
        public bool IsMimoInfoTableActive { get; set; }
        public bool IsPerSlotEqChanFreqRespActive { get; set; }
        public bool IsPreDemodSpectrumActive { get; set; }
        public bool IsPreDemodSpectrumInstActive { get; set; }
        public bool IsPreDemodTimeActive { get; set; }
        public bool IsRmsErrorVectorSpectrumTraceActive { get; set; }
        public bool IsRmsErrorVectorTimeTraceActive { get; set; }
        public bool IsSymbolTableActive { get; set; }
        public bool IsUERSWeightsActive { get; set; }
        public bool IsULRbErrorMagSpectrum1Active { get; set; }
        public bool IsULRbErrorMagTime1Active { get; set; }
        public bool IsULRbErrorPowerSpectrum1Active { get; set; }
        public bool IsULRbErrorPowerTime1Active { get; set; }
        public bool IsUlDecodeInfoTableActive { get; set; }
        public int MaxRbIndex { get; set; }
        public System.Collections.Hashtable NonBebopParameterData { get; set; }
        public double TimeScaleFactor { get; set; }
        public BriroDor.Types.TriggerSource TriggerSource { get; set; }
    }
}
