/*
 * Creates three marker search actions: peak, next peak and minimum search. Each takes a marker
 * number and forwards it to the measurement's MarkerDataHandler. The constructor stores the
 * measurement and the SCPI node name, builds the actions and registers them in the data
 * dictionary. ConnectScpi then binds each action to a CALCulate:<measNode>:MARKer<n> command.
 * m_measNode must be set before ConnectScpi runs, because every command string is built from it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
public class PeakSearchStateFactory : StateFactoryBase
{
    private DanMeasurement m_meas;

    public PeakSearchStateFactory(DanMeasurement meas, string measNode) 
        : base(measNode + "PeakSearchStateFactory")
    {
        this.m_meas = meas;
        m_measNode = measNode;

        // One IntDataElement, starting at 1, is the method parameter of all three actions, so they
        // share one marker number value.
        IntDataElement mkrNum = new IntDataElement(1);

        // Add first marker peak search
        m_peakSearch = new ImmediateAction();
        m_peakSearch.CallbackDelegate = new DoPeakDelegate(DoPeak);
        m_peakSearch.IsArray = true;
        m_peakSearch.MethodParameters = new DataElement[] { mkrNum };
        this.DataDictionary.Add("PeakSearchAction", m_peakSearch);

        // Add next peak search
        m_nextPeak = new ImmediateAction();
        m_nextPeak.CallbackDelegate = new DoNextPeakDelegate(DoNextPeak);
        m_nextPeak.IsArray = true;
        m_nextPeak.MethodParameters = new DataElement[] { mkrNum };
        this.DataDictionary.Add("NextPeakAction", m_nextPeak);

        // Add min search
        m_minSearch = new ImmediateAction();
        m_minSearch.CallbackDelegate = new DoMinSearchDelegate(DoMinSearch);
        m_minSearch.IsArray = true;
        m_minSearch.MethodParameters = new DataElement[] { mkrNum };
        this.DataDictionary.Add("MinSearchAction", m_minSearch);

        // Called last, after all three action fields and m_measNode are set, because the SCPI
        // bindings read them.
        ConnectScpi();
    }

    private ImmediateAction m_peakSearch;
    private ImmediateAction m_nextPeak;
    private ImmediateAction m_minSearch;
    private string m_measNode;

    private void ConnectScpi()
    {
        ScpiExtender scpiExtender = base._scpiExtender;
        string commandPrefix = "CALCulate:";
        // For a measurement node M, the peak command becomes CALCulate:M:MARKer<N>:MAXimum, where
        // N is the text of DanMeasurement.MARKER_NUM.
        string commandSuffix = ":MARKer<" + DanMeasurement.MARKER_NUM.ToString() + ">";

        // --- Immediate Actions ---
        // :CALC:DISTurbance:MARKer<n>:MAX   : CALC:DIST:MARK<1>:MAX
        this.DataDictionary.Add("m_peakSearch", m_peakSearch);
        string scpiCommand = commandPrefix + m_measNode + commandSuffix + ":MAXimum";
        scpiExtender.SetImmediateActionCommand(this.m_peakSearch, scpiCommand);

        // :CALC:DISTurbance:MARKer<n>:MAX:NEXT   : CALC:DIST:MARK:MAX:NEXT
        this.DataDictionary.Add("m_nextPeak", m_nextPeak);
        // The NEXT command extends the MAXimum path, so it hangs below the peak search command.
        scpiCommand = commandPrefix + m_measNode + commandSuffix + ":MAXimum:NEXT";
        scpiExtender.SetImmediateActionCommand(this.m_nextPeak, scpiCommand); 

        // :CALC:DISTurbance:MARKer<n>:MIN   : CALC:DIST:MARK<1>:MIN
        this.DataDictionary.Add("m_minSearch", m_minSearch);
        scpiCommand = commandPrefix + m_measNode + commandSuffix + ":MINimum";
        scpiExtender.SetImmediateActionCommand(this.m_minSearch, scpiCommand);

    } // ConnectScpi

    private delegate void DoPeakDelegate(int mkrNum);
    /// <summary>
    /// The action invokes this through DoPeakDelegate with the marker number, and the measurement's
    /// marker handler moves that marker to the maximum.
    /// </summary>
    public void DoPeak(int mkrNum)
    {
        this.m_meas.MarkerDataHandler.MarkerMax(mkrNum);
    }

    private delegate void DoNextPeakDelegate(int mkrNum);
    public void DoNextPeak(int mkrNum)
    {
        // Next peak is delegated to MarkerNextLower for the given marker.
        this.m_meas.MarkerDataHandler.MarkerNextLower(mkrNum);
    }

    private delegate void DoMinSearchDelegate(int mkrNum);
    public void DoMinSearch(int mkrNum)
    {
        // Minimum search is delegated to MarkerMin for the given marker.
        this.m_meas.MarkerDataHandler.MarkerMin(mkrNum);
    }
}
}
