/*
 * Holds the dictionary key strings for the timing measurement's display parameters, covering view
 * selection, graph and text controls, Y-axis scaling, and the result-update and dirty flags. Every
 * key carries the TIM_ prefix. Because they are const, the values are compiled into callers, which
 * look parameters up by these exact strings.
 */
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Measurements.Misc;
using Agilent.Physics;

namespace BriroDor.Measurements.EtcTiming.StateFactories
{
	public class NameStringsDisplay
	{
		public const string CommonImpedance = "TIM_CommonImpedance";
		public const string DoYAutoScale_Timing = "TIM_DoYAutoScale_Timing";
		public const string IsDirty = "TIM_DirtyMarker";
		public const string ResultsUpdated = "TIM_ResultsUpdated";
		public const string TimingControl = "TIM_TimingControl";
		public const string TimingGraph = "TIM_TimingGraph";
		public const string TimingTextControl = "TIM_TimingTextControl";
		public const string TimingTextGraph = "TIM_TimingTextGraph";
		public const string TimingView = "TIM_TimingView";
		public const string ViewType = "TIM_ViewType";
		public const string ViewTypeNum = "TIM_ViewTypeNum";
		public const string YAutoScale_Timing = "TIM_YAutoScale_Timing";
		public const string YRefLevel_Timing = "TIM_YRefLevel_Timing";
		public const string YRefPosition_Timing = "TIM_YRefPosition_Timing";
		public const string YScalePerDiv_Timing = "TIM_YScalePerDiv_Timing";
        public const string ConnectDisplayPoints = "TIM_ConnectDisplayPoints";
	}
}
