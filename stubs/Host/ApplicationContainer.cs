// Stand-in for the host platform's program: its application container, which hands a measurement the
// application of a mode by name. It holds the modes' applications the session has created; and, as every
// installed mode's application and its measurements exist in the host to be leased, a mode that a measurement
// leases (the flexible capture's radio standards, by the names the code asks for) is created on its first
// request, with the measurements it leases. Any other mode that has not been selected in the session is not
// loaded, and the container answers none for it.
using System;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace Host
{
    class ApplicationContainer : IApplicationContainer
    {
        // The leased modes by the code's names: the start's mode, and each leased measurement's dictionary name (the
        // name the code reads it by) with its class. Not leased: GSM, whose phase and frequency error ("PFER") has no
        // measurement class in the code; TD-SCDMA, whose code domain power ("CDPower") has none either. The LTE modes
        // are the LTE-Advanced ones the code names without the legacy LTE licences.
        public static readonly Dictionary<string, KeyValuePair<string, Dictionary<string, string>>> Leased = new Dictionary<string, KeyValuePair<string, Dictionary<string, string>>>
        {
            ["WCDMA"] = new KeyValuePair<string, Dictionary<string, string>>("WCDMA", new Dictionary<string, string>
            {
                ["SEM"] = "Sem.SemMeasurement", ["ACP"] = "Acpr.AcprMeasurement", ["OBW"] = "OccupiedBW.ObwMeasurement",
                ["RHO"] = "WcdmaRho.RhoWcdmaMeasurement", ["EVMQ"] = "QpskEvm.WcdmaQpskEvmMeasurement",
                ["CDP"] = "CodeDomainWcdma.CdpWcdmaMeasurement", ["PCON"] = "PowerStep.PowerStepMeas",
            }),
            ["WLAN"] = new KeyValuePair<string, Dictionary<string, string>>("WLAN", new Dictionary<string, string>
            {
                ["SEM"] = "Sem.WlanSemMeasurement", ["OBW"] = "OccupiedBW.WlanObwMeasurement", ["EVM"] = "WlanEvm.WlanEvmMeasurement",
                // whose limits the leased EVM reads from the spectral flatness
                ["FLAT"] = "SpectralFlatness.WlanSpectralFlatnessMeasurement",
            }),
            ["Cdma2k"] = new KeyValuePair<string, Dictionary<string, string>>("Cdma2k", new Dictionary<string, string>
            {
                ["SEM"] = "Sem.SemMeasurement", ["ACP"] = "Acpr.AcprMeasurement", ["OBW"] = "OccupiedBW.ObwMeasurement",
                ["RHO"] = "Cdma2kRho.RhoCdma2kMeasurement", ["EVMQ"] = "QpskEvm.QpskEvmMeasurement",
            }),
            ["Cdma1xev"] = new KeyValuePair<string, Dictionary<string, string>>("Cdma1xev", new Dictionary<string, string>
            {
                ["SEM"] = "Sem.SemMeasurement", ["ACP"] = "Acpr.AcprMeasurement", ["OBW"] = "OccupiedBW.ObwMeasurement",
                ["TRHO"] = "RLRhoCdma1xev.RLRhoCdma1xevMeasurement",
            }),
            ["Bluetooth"] = new KeyValuePair<string, Dictionary<string, string>>("Bluetooth", new Dictionary<string, string>
            {
                ["ACP"] = "AcpMeasurement.AcpMeasurement", ["TX"] = "TransmitAnalysisMeasurement.TransmitAnalysisMeasurement",
                ["OBW"] = "OccupiedBW.BTObwMeasurement", ["IBEM"] = "IbemMeasurement.IbemMeasurement", ["IBSP"] = "IbspMeasurement.IbspMeasurement",
            }),
            ["LTEADVFDD"] = new KeyValuePair<string, Dictionary<string, string>>("LTEADVFDD", new Dictionary<string, string>
            {
                ["SEM"] = "Sem.LteAdvSem", ["ACP"] = "Acpr.FddLteAdvAcpr", ["OBW"] = "OccupiedBW.LteAdvObw", ["CEVM"] = "LteAdvCevm.LteAdvCevmMeasurementFdd",
            }),
            ["LTEADVTDD"] = new KeyValuePair<string, Dictionary<string, string>>("LTEADVTDD", new Dictionary<string, string>
            {
                ["SEM"] = "Sem.TddLteAdvSem", ["ACP"] = "Acpr.TddLteAdvAcpr", ["OBW"] = "OccupiedBW.TddLteAdvObw", ["CEVM"] = "LteAdvCevm.LteAdvCevmMeasurementTdd",
                ["PVT"] = "LtePvT.TddLteAdvPvTMeasurement",
            }),
        };

        readonly IDictionary<string, ApplicationBase> _applications;
        readonly Func<ApplicationBase> _current;
        readonly Func<string, ApplicationBase> _lease;

        public ApplicationContainer(IDictionary<string, ApplicationBase> applications, Func<ApplicationBase> current, Func<string, ApplicationBase> lease)
        {
            _applications = applications;
            _current = current;
            _lease = lease;
        }

        public object GetApplication(string name) => Leased.ContainsKey(name) ? _lease(name) : _applications.TryGetValue(name, out var application) ? application : null;
        public bool IsPreloaded(string name) => _applications.ContainsKey(name);
        public void LoadApplication(string name) { }
        public IApplication CurrentApplication { get => _current(); set { } }
        public Keysight.SA.Data.IApplicationInfo CurrentApplicationInfo { get; set; }
    }
}
