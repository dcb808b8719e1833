/*
 * Enumerations for IF monitor spectrum views, limit results, traces, peak search and markers, some
 * tagged with ScpiName, GuiName or EnumGuiName.
 */
using System;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public enum ViewType
    {
        SpectrumView,
        LimitsTableEditorView,
        SpectrumFreqScanView,
		SpectrumFSWithLTableEditorView
    }

    public enum LimitPassEnum
    {
        Pass,
        FailMargin,
        Fail
    }
	
	public enum UpdateDisplayType 
	{ 
		TraceOn, 
		View, 
		Blank, 
		Background 
	}

	public enum WhichTrace
	{
		[ScpiName("TRACE1")]
		Trace1 = 1,

		[ScpiName("TRACE2")]
		Trace2 = 2,

		[ScpiName("TRACE3")]
		Trace3 = 3,

		[ScpiName("SINGle")]
		Single = 4
	}
	
	public enum PeakSearchCriteria
	{
		[ScpiName("MAXimum")]
		[GuiName("Highest Peak")]
		[EnumGuiName("MaxPeak", "HighestPeak")]
		HighestPeak  = 0,

		/// <summary>
		/// Uses different EnumGuiName keys for parameter controls and pop-up menus, unlike
		/// HighestPeak, which lists two keys without a UI usage.
		/// </summary>
		[ScpiName("PARameter")]
		[GuiName("Same as Next Pk")]
		[EnumGuiName(UIUsage.ParameterControls, "UseExcThresh", UIUsage.PopUpMenu, "ExcursionThr")]
		SameAsNextPeakCtr  = 1
	}

    public enum MarkerNextPeakSearchMode
    {
        AllMax = 0,
        AllMin = 1,
        NextAll = 2,
        NextRight = 3,
        NextLeft = 4,
    }

	public enum MarkerTraceEnum 
	{
		[ScpiName("TRACe1")]
		Trace1 = 1, 

		[ScpiName("TRACe2")]
		Trace2 = 2, 

		[ScpiName("TRACe3")]
		Trace3 = 3,
        
		/// <summary>
		/// Values 4 to 6 match the digit in their TRACe tokens, so each member's value equals its
		/// SCPI trace number; for example FSTrace2 is 5 and maps to TRACe5.
		/// </summary>
		[ScpiName("TRACe4")]
		FSTrace1 = 4, 

		[ScpiName("TRACe5")]
		FSTrace2 = 5, 

		[ScpiName("TRACe6")]
		FSTrace3 = 6,
	} ;
}
