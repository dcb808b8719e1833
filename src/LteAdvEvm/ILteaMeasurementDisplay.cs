/*
 * Declares what a measurement display exposes: marker and trace views, draw-engine states, and
 * calls to connect, check and release draw-engine controls. Most operations come in pairs, one for
 * the normal traces and one for the demod traces. The two paths keep separate state properties.
 */
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using System;
using System.Collections.Generic;

namespace BriroDor.Measurements.LteAdvEvm
{
    public interface ILteaMeasurementDisplay
    {
        IMarkerViewList Markers { get; }
        ITraceViewList Traces { get; }
        /// <summary>
        /// States are held as an array for the normal traces but as one value for the demod view.
        /// </summary>
        DrawEngineStatus[] DrawEngineStates { get; set; }
        DrawEngineStatus DrawEngineStateDemod { get; set; }

        IDataDictionary DataDictionary { get; }
        void ConnectDisplayOnly(List<DrawEngineCtl> traceCtlList);
        void ConnectDisplayOnlyDemod(List<DrawEngineCtl> traceCtlList);
        void ForcePresetView(ViewPresets vp);
        void ConnectDrawEngineCtlEvents(int index);
        void ConnectDemodDrawEngineCtlEvents();

        bool IsCurrentMeas { get; }
        /// <summary>
        /// index defaults to 0, so a caller with a single control may omit it.
        /// </summary>
        bool CheckConnection(DrawEngineCtl traceCtl, int index = 0);
        bool CheckConnectionDemod(DrawEngineCtl traceCtl, int index = 0);
        void ReleaseWpfResources();
        void ReleaseDemodWpfResources();

        void OnDisplayEnabled(object sender, DisplayEnableEventArgs e);
        bool ActiveDemodDialogTrace { get; set; }
        void ProcessMeasurement();
        bool IsSingleMode { get; }

        /// <summary>
        /// These are settable callbacks named for the presetting and presetted stages.
        /// </summary>
        Action OnPresettingAction { get; set; }
        Action OnPresettedAction { get; set; }

        int CheckLTENBIoTOnlyTrace(string s);
        void AddCallTraces(string s);
        bool CanDebug { get; }
    }
}
