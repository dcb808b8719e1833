/*
 * Supplies display labels and per-trace key names for the LTE-Advanced EVM measurement. The static
 * constructor builds four string arrays, one slot per trace up to
 * VsaMeasurementSuper.MAX_NUM_TRACE_COUNT. Each slot holds a key of the form "Trace<n>.<suffix>".
 */
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class NameStringDisp
    {
        public const string SammGeneralCategoryEnableDisp = " SAMM General Category Display Enable";
        public const string SammGeneralMeasEnableDisp = "Dummy";

        public const string DlResultSelectionArrayDisp = "DL Result Output Selection";

        public const string UlResultSelectionArrayDisp = "Uplink Result Output Selection";

        public static readonly string[] SelectCCForTrace;

        public static readonly string[] SelectNameForTrace;

        public static readonly string[] DownlinkResultForTrace;

        public static readonly string[] UplinkResultForTrace;

		public const string DownlinkResultForTraceMarker = "DownlinkResultForTraceMarker";

		public const string UplinkResultForTraceMarker = "UplinkResultForTraceMarker";

        /// <summary>
        /// The arrays are filled once, before the class is first used. Their length follows
        /// MAX_NUM_TRACE_COUNT, so changing that constant changes how many trace keys exist.
        /// </summary>
        static NameStringDisp()
        {
            SelectCCForTrace = new string[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            SelectNameForTrace = new string[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            DownlinkResultForTrace = new string[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            UplinkResultForTrace = new string[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];

            // Trace numbers count from 1 while indices start at 0. With a count of 4, index 0 gets
            // "Trace1.SelectCCForTrace" and index 3 gets "Trace4.SelectCCForTrace".
            for (int i = 1; i <= VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                SelectCCForTrace[i - 1] = "Trace" + i.ToString() + ".SelectCCForTrace";
                SelectNameForTrace[i - 1] = "Trace" + i.ToString() + ".SelectNameForTrace";
                DownlinkResultForTrace[i - 1] = "Trace" + i.ToString() + ".DownlinkResultForTrace";
                UplinkResultForTrace[i - 1] = "Trace" + i.ToString() + ".UplinkResultForTrace";
            }
        }
    }
}
