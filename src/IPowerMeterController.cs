/*
 * Contract for driving a power meter: timeouts, zero and calibration, event wiring, setup from an
 * IDataDictionary, scanning, connecting by address string, and readings.
 */
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public interface IPowerMeterController
    {
        void SetTimeout();
        int Zero();
        int Cal();
        ListValue ZeroAndCal();
        void ConnectEvents();
        void InitializeDataObjects(IDataDictionary dic);
        void VerifyConnection(object unused);
        void Scan(object obj);
        void Connect(string address);
        void Disconnect();
        bool IsConnected();

        bool Read(out double reading);
    }
}
