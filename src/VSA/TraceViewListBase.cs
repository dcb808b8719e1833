namespace BriroDor.Measurements.VSA
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    using AgtVsaDataLib;

    using Keysight.SA.Data;

    using Wpf = BriroDor.Graph.DrawEngine.Wpf;

    /// <summary>
    /// Implements interface to ITraceView.
    /// </summary>
    public abstract class TraceViewListBase : VsaMeasInterfaceBase, ITraceViewList
    {
        /// <summary>
        /// The m_app.
        /// </summary>
        protected IVsaMeasurementBase _app;

        /// <summary>
        /// The m_traces.
        /// </summary>
        protected ITraceView[] _traces;

        /// <summary>
        /// The m_is restoring.
        /// </summary>
        protected bool _isRestoring;

        /// <summary>
        /// Initializes a new instance of the <see cref="TraceViewListBase"/> class.
        /// </summary>
        /// <param name="app">
        /// The app.
        /// </param>
        /// <param name="traceCtls">
        /// The trace ctls.
        /// </param>
        public TraceViewListBase(IVsaMeasurementBase app, Wpf.DrawEngineCtl[] traceCtls) : base(app.ScpiName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TraceViewListBase"/> class.
        /// </summary>
        /// <param name="app">
        /// The app.
        /// </param>
        /// <param name="resultCtls">
        /// The result ctls.
        /// </param>
        /// <param name="traceCtls">
        /// The trace ctls.
        /// </param>
        public TraceViewListBase(IVsaMeasurementBase app, BriroDor.Application.Controls.ResultControl[] resultCtls, BriroDor.Graph.DrawEngine.DrawEngineCtl[] traceCtls)
            : base(app.ScpiName)
        {
        }

        /// <summary>
        ///  For the delayed connection of DrawEngineCtl furing the measurement life-cycle.
        /// </summary>
        /// <param name="app">
        /// The app.
        /// </param>
        public TraceViewListBase(IVsaMeasurementBase app)
            : base(app.ScpiName)
        {
        }

        /// <summary>
        /// When the delayed connection of DrawEngineCtl is completed during the measurement life-cycle,
        /// this function is called with information of all DrawEngineCtls.
        /// </summary>
        /// <param name="traceCtlList">
        /// List of DrawEngineCtls instanches to be conreccted.
        /// </param>
        /// <param name="checkHashCode">
        /// The check hash code.
        /// </param>
        public virtual void ConnectDrawEngineCtl(List<Wpf.DrawEngineCtl> traceCtlList, bool checkHashCode = false)
        {
        }

        /// <summary>
        /// Gets the this.
        /// </summary>
        /// <param name="inx">
        /// The inx.
        /// </param>
        /// <returns>
        /// </returns>
        public ITraceView this[int inx]
        {
            get
            {
                return _traces[inx];
            }
        }

        /// <summary>
        /// Gets the length.
        /// </summary>
        public int Length
        {
            get
            {
                return _traces.Length;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is restoring.
        /// </summary>
        public bool IsRestoring
        {
            get
            {
                return _isRestoring;
            }

            set
            {
                _isRestoring = value;
            }
        }

        /// <summary>
        /// The summary table fetch.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The <see cref="double[]"/>.
        /// </returns>
        public double[] SummaryTableFetch(string name)
        {
            // Any exception while scanning, such as an unset trace array, is swallowed and
            // reported as null. The first trace whose DataName matches wins.
            try
            {
                for (int i = 0; i < this.Length; i++)
                {
                    ITraceView tr = this[i];

                    if (tr.DataName == name)
                    {
                        return tr.TableValues; 
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// The obw fetch.
        /// </summary>
        /// <param name="iTrace">
        /// The i trace.
        /// </param>
        /// <returns>
        /// The <see cref="double[]"/>.
        /// </returns>
        public double[] ObwFetch(int iTrace)
        {
            // The first trace showing an OBW summary for iTrace is preferred. Otherwise it falls
            // back to treating iTrace as a direct index. An index out of range ends up in the
            // empty catch and returns null.
            try
            {
                for (int i = 0; i < this.Length; i++)
                {
                    ITraceView tr = this[i];

                    if (tr.SummaryType == SummaryType.Obw && tr.SummaryTrace == iTrace)
                    {
                        return tr.ObwFetch; 
                    }
                }

                return this[iTrace].ObwFetch; // v5.0 for old traceList
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// The acp fetch.
        /// </summary>
        /// <param name="iTrace">
        /// The i trace.
        /// </param>
        /// <returns>
        /// The <see cref="double[]"/>.
        /// </returns>
        public double[] AcpFetch(int iTrace)
        {
            // Same lookup as ObwFetch but for ACP summaries. It falls back to the trace at index
            // iTrace, and any failure returns null.
            try
            {
                for (int i = 0; i < this.Length; i++)
                {
                    ITraceView tr = this[i];

                    if (tr.SummaryType == SummaryType.Acp && tr.SummaryTrace == iTrace)
                    {
                        return tr.AcpFetch; 
                    }
                }

                return this[iTrace].AcpFetch; // v5.0 for old traceList
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Restore → Update → Refresh → view autoscale
        /// 
        /// In Trace Determinator, Refresh() is executed at the beginning of Restore().
        /// After Restore(), DeterminationDone() is called and AutoScale() is executed.
        /// 
        /// </summary>
        /// <param name="wndIndex">
        /// The wnd index.
        /// </param>
        public void RefreshScale(int wndIndex = -1)
        {
            // Rescaling is suppressed while a restore is running, so traces are not rescaled
            // mid-restore. RestoreAfterUpdate rescales once the flag is cleared.
            if (_isRestoring)
            {
                return;
            }

            // -1 means all windows, and any other value is used directly as an index.
            if (wndIndex == -1)
            {
                for (int i = 0; i < this.Length; i++)
                {
                    this[i].RefreshTraceScale();
                }
            }
            else
            {
                this[wndIndex].RefreshTraceScale();
            }
        }

        /// <summary>
        /// The set y scale auto.
        /// </summary>
        /// <param name="wndIndex">
        /// The wnd index.
        /// </param>
        public void SetYScaleAuto(int wndIndex = -1)
        {
            // Auto Y scaling is likewise skipped during restore.
            if (_isRestoring)
            {
                return;
            }

            if (wndIndex == -1)
            {
                for (int i = 0; i < this.Length; i++)
                {
                    this[i].YScaleAuto();
                }
            }
            else
            {
                this[wndIndex].YScaleAuto();
            }
        }

        /// <summary>
        /// The debug print.
        /// </summary>
        /// <param name="title">
        /// The title.
        /// </param>
        public void DebugPrint(string title)
        {
            this.TracePrint(TraceLevel.Info, ">>> Print Traces: {0}", title);

            for (int i = 0; i < this.Length; i++)
            {
                // Each trace prints with an eight-space indent under the title line.
                this[i].DebugPrint(" ".PadRight(8));
            }
        }

        /// <summary>
        /// When data name changed, refresh curve.
        /// </summary>
        public virtual void Refresh()
        {
        }

        /// <summary>
        /// The refresh vector.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public virtual void RefreshVector(VsaDataVector data)
        {
        }

        /// <summary>
        /// The refresh changed.
        /// </summary>
        public virtual void RefreshChanged()
        {
        }

        /// <summary>
        /// The release resources.
        /// </summary>
        public void ReleaseResources()
        {
            for (int i = 0; i < this.Length; i++)
            {
                this[i].ReleaseResources();
            }
        }

        /// <summary>
        /// The prepare resources.
        /// </summary>
        public void PrepareResources()
        {
            for (int i = 0; i < this.Length; i++)
            {
                this[i].PrepareResources();
            }
        }

        /// <summary>
        /// The restore if value change.
        /// </summary>
        public void RestoreIfValueChange()
        {
            // The previous flag is saved and put back instead of being cleared, so nested restore
            // calls keep the outer restore's suppression.
            bool oldIsRestoring = _isRestoring;
            _isRestoring = true;
            try
            {
                for (int i = 0; i < this.Length; i++)
                {
                    this[i].RestoreIfValueChange();
                }
            }
            finally
            {
                _isRestoring = oldIsRestoring;
            }
        }

        /// <summary>
        /// The restore if value change.
        /// </summary>
        public void RestoreIfValueChangeNew()
        {
            // All before-update steps run first, the measurement is then updated at most once, and
            // only after that are the changed traces finished. The flag is left unset when no
            // trace changed, which avoids an unneeded UpdateMeas.
            bool isUpdate = false;

            bool oldIsRestoring = _isRestoring;
            _isRestoring = true;
            try
            {
                for (int i = 0; i < this.Length; i++)
                {
                    if (this[i].IsValueChange)
                    {
                        this[i].RestoreBeforeUpdate();
                        isUpdate = true;
                    }
                }

                if (isUpdate)
                {
                    _app.Measurement.UpdateMeas();
                }

                for (int i = 0; i < this.Length; i++)
                {
                    // IsValueChange is read again here. A trace whose flag changed during
                    // UpdateMeas is handled differently in the second pass.
                    if (this[i].IsValueChange)
                    {
                        this[i].RestoreAfterUpdate();
                    }
                }
            }
            finally
            {
                _isRestoring = oldIsRestoring;
            }
        }

        /// <summary>
        /// The restore.
        /// </summary>
        public void Restore()
        {
            bool oldIsRestoring = _isRestoring;
            _isRestoring = true;

            try
            {
                for (int i = 0; i < this.Length; i++)
                {
                    this[i].Restore();
                }
            }
            finally
            {
                _isRestoring = oldIsRestoring;
            }
        }

        /// <summary>
        /// The restore before update.
        /// </summary>
        public void RestoreBeforeUpdate()
        {
            bool oldIsRestoring = _isRestoring;
            _isRestoring = true;

            try
            {
                for (int i = 0; i < this.Length; i++)
                {
                    this[i].RestoreBeforeUpdate();
                }
            }
            finally
            {
                _isRestoring = oldIsRestoring;
            }
        }

        /// <summary>
        /// The restore after update.
        /// </summary>
        public void RestoreAfterUpdate()
        {
            bool oldIsRestoring = _isRestoring;
            _isRestoring = true;

            try
            {
                for (int i = 0; i < this.Length; i++)
                {
                    this[i].RestoreAfterUpdate();
                }
            }
            finally
            {
                _isRestoring = oldIsRestoring;
            }

            // This runs after the flag is restored. Otherwise it would be harmless but pointless,
            // since RefreshTraceScale here bypasses the _isRestoring check in RefreshScale.
            for (int i = 0; i < this.Length; i++)
            {
                this[i].RefreshTraceScale();
            }
        }

        /// <summary>
        /// Gets a value indicating whether is changed.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                // True if any trace is changed, and false for an empty list. Setting the property
                // writes the value to every trace.
                for (int i = 0; i < this.Length; i++)
                {
                    if (this[i].IsChanged)return true;
                }

                return false;
            }

            set
            {
                for (int i = 0; i < this.Length; i++)
                {
                    this[i].IsChanged = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of draw trace.
        /// </summary>
        public int DrawTraceNumber
        {
            get
            {
                // Returns the first non-negative draw-trace number among the traces, or -1 if none
                // has one.
                for (int i = 0; i < this.Length; i++)
                {
                    int res = this[i].DrawTraceNumber;
                    if (res >= 0)
                    {
                        return res;
                    }
                }

                return -1;
            }

            set
            {
                for (int i = 0; i < this.Length; i++)
                {
                    this[i].DrawTraceNumber = value;
                }
            }
        }

        /// <summary>
        /// The active trace.
        /// </summary>
        public int ActiveTrace
        {
            get
            {
                // The stored parameter is 1-based while this property is 0-based. A stored 1 reads
                // as 0, and writing 0 stores 1.
                return ((_app.DataDictionary[NameStringTraces.ActiveTrace] as IIntParameter).Value) - 1;
            }

            set
            {
                (_app.DataDictionary[NameStringTraces.ActiveTrace] as IIntParameter).Value = (value + 1);
            }
        }

        /// <summary>
        /// The connect.
        /// </summary>
        public void Connect()
        {
            // Each step is wrapped in DispatchWrapper so COM interop marshals it as IDispatch
            // inside the object array stored in the measurement state.
            object[] traceSteps = new DispatchWrapper[this.Length]; // IDispatch
            for (int i = 0; i < this.Length; i++)
            {
                traceSteps[i] = new DispatchWrapper(this[i].Step);
            }

            _app.Measurement.State["TraceStepArray"] = traceSteps;
        }

        /// <summary>
        /// The disconnect.
        /// </summary>
        public void Disconnect()
        {
            // Removal is guarded against nulls at each level, and any exception is swallowed so
            // disconnecting never throws.
            try
            {
                if (_app != null)
                {
                    if (_app.Measurement != null)
                    {
                        if (_app.Measurement.State != null)
                        {
                            _app.Measurement.State.Remove("TraceStepArray");
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Class TraceViewListForm.
    /// </summary>
    public class TraceViewListForm : TraceViewListBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TraceViewListForm"/> class.
        /// </summary>
        /// <param name="app">The app.</param>
        /// <param name="resultCtls">The result CTLS.</param>
        /// <param name="traceCtls">The trace CTLS.</param>
        public TraceViewListForm(IVsaMeasurementBase app, BriroDor.Application.Controls.ResultControl[] resultCtls, BriroDor.Graph.DrawEngine.DrawEngineCtl[] traceCtls)
            : base(app, resultCtls, traceCtls)
        {
            // The fields are set here rather than in the base constructor used, which leaves them
            // unset. resultCtls must be at least as long as traceCtls, since both are indexed by
            // the same i.
            _app = app;
            _traces = new TraceViewBase[traceCtls.Length];
            for (int i = 0; i < this.Length; i++)
            {
                _traces[i] = new TraceViewForm(_app, resultCtls[i], traceCtls[i], i);
                _traces[i].Parent = _traces;
            }
        }

        /// <summary>
        /// The refresh.
        /// </summary>
        public override void Refresh()
        {
            for (int i = 0; i < this.Length; i++)
            {
                ITraceView tr = this[i];
                if (tr.IsVisible)
                {
                    ((TraceViewForm)tr).ControlForm.Refresh(BriroDor.Graph.DrawEngine.RefreshType.PlotureOnly);
                }
            }
        }

        /// <summary>
        /// The refresh vector.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public override void RefreshVector(VsaDataVector data)
        {
            // A spectrogram is redrawn only when it is visible and its trace shows the exact
            // vector object passed in, compared by reference.
            for (int i = 0; i < this.Length; i++)
            {
                ITraceView tr = this[i];
                if (tr.Spectrogram.IsVisible && tr.DataVector == data)
                {
                    ((TraceViewForm)tr).ControlForm.Refresh(BriroDor.Graph.DrawEngine.RefreshType.PlotureAndSpectrogram);
                }
            }
        }

        /// <summary>
        /// The refresh changed.
        /// </summary>
        public override void RefreshChanged() 
        {
            // Redraws both plot and spectrogram, but only for traces flagged as changed that are
            // also visible.
            for (int i = 0; i < this.Length; i++)
            {
                ITraceView tr = this[i];
                if (tr.IsChanged && tr.IsVisible)
                {
                    ((TraceViewForm)tr).ControlForm.Refresh(BriroDor.Graph.DrawEngine.RefreshType.PlotureAndSpectrogram);
                }
            }
        }
    }

    /// <summary>
    /// Class TraceViewListWpf.
    /// </summary>
    public class TraceViewListWpf : TraceViewListBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TraceViewListWpf"/> class.
        /// 
        /// For the delayed connection of DrawEngineCtl furing the measurement life-cycle.
        /// </summary>
        /// <param name="app"></param>
        /// <param name="traceTotalNum">
        /// Number of traces to be managed. For delayed connection, the caller does not know how many traces will be done.
        /// So, traceTotalNum cat be over-wrritten later.
        /// </param>
        /// <param name="nameStringPrefix"></param>
        public TraceViewListWpf(IVsaMeasurementBase app, int traceTotalNum, string nameStringPrefix = "")
            : base(app)
        {
            // The array size is fixed here from traceTotalNum, and every slot is filled before the
            // life-cycle events are connected.
            _app = app;
            _traces = new TraceViewWpf[traceTotalNum];
            for (int i = 0; i < this.Length; i++)
            {
                _traces[i] = new TraceViewWpf(_app, i, nameStringPrefix);
                _traces[i].Parent = _traces;
            }

            ConnectLifeTimeEvents();
        }

        /// <summary>
        /// The connect draw engine ctl.
        /// </summary>
        /// <param name="traceCtlList">
        /// The trace ctl list.
        /// </param>
        /// <param name="checkHashCode">
        /// The check hash code.
        /// </param>
        public override void ConnectDrawEngineCtl(List<Wpf.DrawEngineCtl> traceCtlList, bool checkHashCode = false)
        {
            // DrawEngineCtl instanches can be referenced at _app.Result.Controls[ i ] in OpenTM version 3.2.*.
            int cntTraceCtl = traceCtlList.Count;
            // The list is matched to the traces by index, so it must not hold more entries than
            // traces or indexing _traces throws. Null entries leave that trace unconnected.
            for (int i = 0; i < cntTraceCtl; i++)
            {
                if (traceCtlList[i] != null)
                {
                    // With checkHashCode false every non-null control is connected. With it true a
                    // trace is reconnected only when the new control's hash code differs from its
                    // current control, so passing the same list again does no work.
                    bool isHasCode = !checkHashCode || (checkHashCode && (_traces[i].Control.GetHashCode() != traceCtlList[i].GetHashCode()));
                    if (isHasCode)
                    {
                        TraceViewWpf trv = (TraceViewWpf)_traces[i];
                        trv.ConnectDrawEngineCtrl(traceCtlList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// The refresh.
        /// </summary>
        public override void Refresh()
        {
            // Traces that are not yet connected to a control are skipped, because the control is
            // attached later through ConnectDrawEngineCtl.
            for (int i = 0; i < this.Length; i++)
            {
                ITraceView tr = this[i];
                if (tr.IsConnectedWithCtrl && tr.IsVisible)
                {
                    ((TraceViewWpf)tr).ControlWpf.Refresh(Graph.DrawEngine.RefreshType.PlotureOnly);
                }
            }
        }

        /// <summary>
        /// The refresh vector.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public override void RefreshVector(VsaDataVector data)
        {
            // Same filter as the Forms version, plus the connected check, so a vector update
            // arriving before connection is ignored.
            for (int i = 0; i < this.Length; i++)
            {
                ITraceView tr = this[i];
                if (tr.IsConnectedWithCtrl && tr.Spectrogram.IsVisible && tr.DataVector == data)
                {
                    ((TraceViewWpf)tr).ControlWpf.Refresh(Graph.DrawEngine.RefreshType.PlotureAndSpectrogram);
                }
            }
        }

        /// <summary>
        /// The refresh changed.
        /// </summary>
        public override void RefreshChanged()
        {
            // A trace must be connected, changed and visible before its plot and spectrogram are
            // redrawn.
            for (int i = 0; i < this.Length; i++)
            {
                ITraceView tr = this[i];
                if (tr.IsConnectedWithCtrl && tr.IsChanged && tr.IsVisible)
                {
                    ((TraceViewWpf)tr).ControlWpf.Refresh(Graph.DrawEngine.RefreshType.PlotureAndSpectrogram);
                }
            }
        }

        /// <summary>
        /// Connects to parent's lifecylce events.
        /// </summary>
        private void ConnectLifeTimeEvents()
        {
            // Every trace view hooks the parent's life-cycle events once, right after the array is
            // built in the constructor.
            for (int i = 0; i < this.Length; i++)
            {
                ITraceView tr = this[i];
                ((TraceViewBase)tr).InitializeLifeTimeEvents();
            }
        }
    }
}
