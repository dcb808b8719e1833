
/*
 * Declares the data shapes for the noise figure external-LO support. These are a four-field cal
 * point record, four delegate types for setting, getting, counting and deleting list tables, and
 * two interfaces: one for a single LO and one for a controller that exposes two of them.
 */
namespace BriroDor.Measurements.NoiseFigure
{
    //
    // This struct is the data carrier used for the cal table.
    //
    public struct CalPoint
    {
        /// <summary>
        /// CalPoint is a struct, so each copy is independent; a default instance has Valid false
        /// and all three readings at zero.
        /// </summary>
        public bool Valid;
        public double PowerOn;
        public double PowerOff;
        public double Enr;
    }

    internal delegate void SetListDelegate(Keysight.Ccl.Api.UI.ListValue lv);
    internal delegate Keysight.Ccl.Api.UI.ListValue GetListDelegate();
    internal delegate int CountTableDelegate();
    internal delegate void DeleteTableDelegate();

    public interface IExtLO
    {
        void Connect();
        void Disconnect();
        void SetFrequency(double freq);
        void SetPower();
        void UpdateIdnInfo();
        bool IsConnected { get; }
        NoiseFigureExtLOParameterGroup ParameterGroup { get; set; }
    }

    public interface INoiseFigureExtLOController
    {
        void Connect(string address);
        void Disconnect();
        void SetFrequency(double freq);
        void Setup();
        void ConnectEvents();
        void InitializeDataObjects(BriroDor.InstInterfaces.IDataDictionary dic);
        bool SelectingDUTLO { get; set; }
        bool SelectingSysLO { get; set; }
        /// <summary>
        /// DUTLO and SysLO are get-only here, so callers receive the two LO objects through this
        /// interface but cannot replace them.
        /// </summary>
        IExtLO DUTLO { get; }
        IExtLO SysLO { get; }
        bool DutLOCtlEnabled();
        bool SysDownconvLOCtlEnabled();
        void VerifyConnection(object unused);
        void ScanExtLO(object obj);
        void SetRecallConnections();
        bool IsRecalling { get; set; }
    }
}
