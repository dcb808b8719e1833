/*
 * Event data carrying one read-only X delta, fixed at construction.
 */
namespace BriroDor.Measurements.TdCdp
{
    using System;

    public class XDeltaChangedEventArgs : EventArgs
    {
        public XDeltaChangedEventArgs(double x)
        {
            this.XDelta = x;
        }
        public readonly double XDelta;
    }
}
