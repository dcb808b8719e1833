/*
 * Contract for a single power meter: connect, disconnect, zero, calibrate, refresh identity data
 * and take readings through an out parameter.
 */
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public interface IPowerMeter
    {
        void Connect();
        void Disconnect();
        int Zero();
        int Cal();
        void UpdateIdnInfo();
        bool IsConnected { get; }

        ListValue ZeroAndCal();

        bool Read(out double reading);
    }
}
