/*
 * Event arguments that carry the index of a trace; -1 means no particular trace.
 */
using System;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// Query Event argument
    /// </summary>
    public class DisplayEnableEventArgs : EventArgs
    {
        /// <summary>
        /// Query Event argument
        /// </summary>
        /// <param name="traceIndex"></param>
        public DisplayEnableEventArgs(int traceIndex = -1)
        {
            this.TraceIndex = traceIndex;
        }

        public int TraceIndex { get; set; }

        /// <summary>
        /// A shared instance with TraceIndex -1, for raising the event when no trace is meant.
        /// </summary>
        public static readonly DisplayEnableEventArgs Empty = new DisplayEnableEventArgs();
    }
}
