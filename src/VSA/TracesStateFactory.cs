/*
 * Builds the trace settings state. The constructor creates an active-trace number parameter and a
 * display-all-lines flag parameter, stores a zoom action in the inherited data dictionary, and
 * then binds the two parameters to SCPI commands. Both parameters save and recall with the Vsa
 * application state.
 */
using BriroDor.Infrastructure;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Hooks;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Vsa.UI;
using BriroDor.Measurements.VSA;
using BriroDor.Vsa;
using BriroDor.Graph.DrawEngine;

namespace BriroDor.Measurements.VSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class TracesStateFactory : VsaStateFactoryBase
    {
        IIntParameter _ActiveTrace;
        IBooleanParameter _DisplayAllLines;
        VsaImmediateAction _ZoomWindow;


        public TracesStateFactory(MeasurementBase meas)
            : base(meas, typeof(TracesStateFactory).Name)
        {
            _ActiveTrace = new IntParameter();
            _ActiveTrace.Key = NameStringTraces.ActiveTrace;
            _ActiveTrace.MinValue = 1;
            // The active trace is limited to 1 through VsaMeasurementSuper.MAX_NUM_TRACE_COUNT and
            // starts at 1.
            _ActiveTrace.MaxValue = VsaMeasurementSuper.MAX_NUM_TRACE_COUNT;
            _ActiveTrace.DefaultValue = 1;
            _ActiveTrace.Value = _ActiveTrace.DefaultValue;
            _ActiveTrace.SaveRecallType = Keysight.SA.Data.AppState.Vsa;

            _DisplayAllLines = new BooleanParameter();
            _DisplayAllLines.Key = NameStringTraces.DisplayAllLines;
            _DisplayAllLines.DefaultValue = false;
            _DisplayAllLines.Value = _DisplayAllLines.DefaultValue;
            _DisplayAllLines.SaveRecallType = Keysight.SA.Data.AppState.Vsa;

            _ZoomWindow = new VsaImmediateAction();
            // Only the zoom action is inserted into _data here. The two parameters get keys but
            // are not added to the dictionary in this constructor.
            _data[NameStringTraces.ZoomWindow] = _ZoomWindow;
            // This runs last so both parameters have their keys, limits and defaults set before
            // they are bound.
            SetupScpiCommand();
        }

        protected void SetupScpiCommand()
        {
            // Binds the active trace to :TRACe:ACTive under DIAG and the display flag to :AFPoints
            // under DISP.
            MyScpiCommand(_ActiveTrace, DIAG, ":TRACe:ACTive");

            MyScpiCommand(_DisplayAllLines, DISP, ":AFPoints");
        }
    }
}
