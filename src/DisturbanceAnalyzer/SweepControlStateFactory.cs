/*
 * Drives the disturbance measurement's sweep through three immediate actions registered in the
 * supplied data dictionary: start/stop, resume/pause and start analysis. Start/stop and
 * resume/pause call into DanMeasurement and record the outcome in the m_isStart and m_isResume
 * boolean parameters. Only start analysis gets a SCPI command here. The data argument must be
 * non-null. The meas argument must be a DanMeasurement, because the handlers dereference
 * m_theMeas.
 */
using BriroDor.Measurements.DisturbanceAnalyzer;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
[SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification="Class is a Designer")]
[System.ComponentModel.DesignerCategory("")]
public class SweepControlStateFactory : StateFactoryBase
{
    public SweepControlStateFactory(
        IDataDictionary data, IMeasurement meas)
        : base("SweepControlStateFactory")
    {
        m_data = data;
        // The 'as' cast yields null for any other IMeasurement, and every handler would then throw
        // on its first member access.
        m_theMeas = meas as DanMeasurement;
        m_startStop = new ImmediateAction();
        m_data.Add(NameStrings.StartStop, m_startStop);
        m_startStop.CallbackDelegate = new StartStopActionDelegate(
            this.DoStopOrStart);

        m_resumePause = new ImmediateAction();
        m_data.Add(NameStrings.ResumePause, m_resumePause);
        m_resumePause.CallbackDelegate = new ResumePauseActionDelegate(
            this.DoResumeOrPause);

        m_startAnalysis = new ImmediateAction();
        m_data.Add(NameStrings.StartAnalysis, m_startAnalysis);
        m_startAnalysis.CallbackDelegate = new StartAnalysisActionDelegate(
            this.DoStartAnalysis);
        // Exposes analysis over SCPI. The start/stop and resume/pause actions get no command in
        // this constructor.
        this.SetScpiCommand(m_startAnalysis, ":INITiate:DANalyzer:SANalysis");

        // Is the sweep paused?
        this.m_isResume = new BooleanParameter();
        // DoResumeOrPause sets this true after a pause and false after a resume.
        m_isResume.AllowReentrantCalls = false;
        m_isResume.CustomerVisible = true;
        m_isResume.DisabledErrorMessage = string.Empty;
        m_isResume.DisplayName = string.Empty;
        m_isResume.FormatProvider = null;
        m_isResume.FormattedValue = "Off";
        m_isResume.Key = NameStrings.m_isResume;
        m_isResume.SaveRecallType = SaveRecallTypes.Data;
        m_isResume.Value = false;
        m_isResume.WrapAround = true;

        // Is there data to save and export?
        this.m_isStart = new BooleanParameter();
        // DoStopOrStart sets this true after a start and false after a stop.
        m_isStart.AllowReentrantCalls = false;
        m_isStart.CustomerVisible = true;
        m_isStart.DisabledErrorMessage = string.Empty;
        m_isStart.DisplayName = string.Empty;
        m_isStart.FormatProvider = null;
        m_isStart.FormattedValue = "Off";
        m_isStart.Key = NameStrings.m_isStart;
        m_isStart.SaveRecallType = SaveRecallTypes.Data;
        m_isStart.Value = false;
        m_isStart.WrapAround = true;

        // Is the "Analysis" graph showing
        this.m_showAnalysisGraph = new BooleanParameter();
        m_showAnalysisGraph.AllowReentrantCalls = false;
        m_showAnalysisGraph.CustomerVisible = true;
        m_showAnalysisGraph.DisabledErrorMessage = string.Empty;
        m_showAnalysisGraph.DisplayName = string.Empty;
        m_showAnalysisGraph.FormatProvider = null;
        m_showAnalysisGraph.FormattedValue = "Off";
        m_showAnalysisGraph.Key = NameStrings.ShowAnalysisGraph;
        m_showAnalysisGraph.SaveRecallType = SaveRecallTypes.Data;
        m_showAnalysisGraph.Value = false;
        m_showAnalysisGraph.WrapAround = true;

        this.m_DisturbanceAnalyzerCont = new BooleanParameter();
        m_DisturbanceAnalyzerCont.Key = NameStrings.DisturbanceAnalyzerCont;
        m_DisturbanceAnalyzerCont.SaveRecallType = SaveRecallTypes.Meas;
        // Continuous mode defaults to on, and the current value starts equal to that default.
        m_DisturbanceAnalyzerCont.Value = m_DisturbanceAnalyzerCont.DefaultValue = true;
    }

    public delegate void StartStopActionDelegate(bool doStop);
    private ImmediateAction m_startStop;

    public delegate void ResumePauseActionDelegate(bool doPause);
    private ImmediateAction m_resumePause;

    public delegate void StartAnalysisActionDelegate();
    private ImmediateAction m_startAnalysis;

    private IDataDictionary m_data;
    private DanMeasurement m_theMeas;
    private IBooleanParameter m_DisturbanceAnalyzerCont;

    private IBooleanParameter m_isResume;
    private IBooleanParameter m_isStart;
    private IBooleanParameter m_showAnalysisGraph;
public void DoStopOrStart(bool doStop)
{
    // Stop halts the measurement and selects the first list entry again, but keeps the collected
    // disturbances.
    if (doStop)
    {
        this.m_theMeas.DoStop();
        this.m_theMeas.DistListDataHandler.ResetSelectedDistListToFirstItem();
        this.m_isStart.Value = false;
    }
    else
    {
        // clear all the data, invalidate and clear display
        this.m_theMeas.DanClickAnalysis.ResetParameters();
        this.m_theMeas.DanClickAnalysis.DefaultParameters();
        this.m_theMeas.DistListDataHandler.ClearAllDists();
        this.m_theMeas.DoRestart();
        this.m_theMeas.ClearTraces();
        this.m_isStart.Value = true;
    }
}

public void DoResumeOrPause(bool doPause)
{
    if (doPause)
    {
        // Pause only suspends the measurement; resume restarts it through DoRestart without
        // clearing data or analysis settings.
        this.m_theMeas.DoPause();
        this.m_isResume.Value = true;
    }
    else
    {
        this.m_theMeas.DoRestart();
        this.m_isResume.Value = false;
    }
}

public void DoStartAnalysis()
{
    // Runs the click analysis on demand; this is the handler behind :INITiate:DANalyzer:SANalysis.
    this.m_theMeas.DanClickAnalysis.DoAnalysis();
}
}
}
