/*
 * Three dependency classes tie analog-out settings and view switching to the measurement state.
 * Both analog-out classes read "DemodType" and list AnalogOutDemodTypeDepInfo as an extra
 * superior. One picks the automatic analog-out mode: relative frequency for Ret, FM demod
 * otherwise. The other sets the support level of the FM, PM and relative-frequency modes from the
 * enabled traces' detectors. Both update their state before calling the base Adjust. The
 * view-switch class checks which superior was visited, in priority order: SCPI view switch, then
 * show-analysis-graph, then start. It acts only on the first match.
 */
using System;
using System.Threading.Tasks;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class DisturbanceAnalyzerAnalogOutDepInfo : AnalogOutDepInfo.ActionEngine
    {
        /// <summary>
        /// Adds AnalogOutDemodTypeDepInfo to the superiors of this engine, so changes to the demod
        /// type are among its inputs.
        /// </summary>
        public static readonly Type[] AdditionalSuperiors = new Type[]
                                                                {
                                                                    typeof(AnalogOutDemodTypeDepInfo)
                                                                };
        private IEnumParameter m_demodType;

        public DisturbanceAnalyzerAnalogOutDepInfo(IDataDictionary data)
            : base(data)
        {
            // The as cast gives null if the entry is missing or has another type. Adjust reads
            // m_demodType.Value without a check, so the dictionary must hold an IEnumParameter
            // under "DemodType".
            m_demodType = data["DemodType"] as IEnumParameter;
        }

        public override void Adjust()
        {
            DemodType lDemodType = (DemodType)m_demodType.Value;

            if (lDemodType == DemodType.Ret)
            {
                AutoModeDefault = AnalogOutMode.RelFrequency;
            }
            else
            {
                AutoModeDefault = AnalogOutMode.FmDemod;
            }

            // AutoModeDefault is assigned before base.Adjust, so the base engine works with the
            // mode chosen for the current demod type.
            base.Adjust();
        }

        public IEnumParameter DemodTypeParam
        {
            get { return m_demodType; }
        }
    }

    public class DisturbanceAnalyzerAnalogOutConflictDepInfo : AnalogOutConflictDepInfo.ActionEngine
    {
        public static readonly Type[] AdditionalSuperiors = new Type[]
                                                                {
                                                                    typeof(AnalogOutDemodTypeDepInfo)
                                                                };
        IEnumParameter m_demodType;
        IEnumParameterArray m_det;
        IBooleanParameterArray m_traceState;

        public DisturbanceAnalyzerAnalogOutConflictDepInfo(IDataDictionary data)
            : base(data)
        {
            m_demodType = data["DemodType"] as IEnumParameter;
            m_det = data[NameStrings.TraceDetector] as IEnumParameterArray;
            // DetectorConflict indexes both arrays with the same trace number up to m_det.Size.
            // The trace state array must therefore have at least as many entries as the detector
            // array.
            m_traceState = data.SafeGet<IBooleanParameterArray>(NameStrings.TraceState);

        }

        /// <summary>
        /// For Ret, FM, PM and relative-frequency analog out are marked possibly unsupported once
        /// any enabled trace uses a detector that PossibleDetectorConflict reports. Otherwise they
        /// are marked supported. Every other demod type marks all three as supported.
        /// </summary>
        public override void Adjust()
        {
            DemodType lDemodType = (DemodType)m_demodType.Value;

            if (lDemodType == DemodType.Ret)
            {
                // Warning regarding possible conflict with average detector
                var possWarn = MeasEnumSupportLevel.Supported;

                // The loop stops at the first conflict. Example: trace 0 is on with a
                // non-conflicting detector, trace 1 is off, and trace 2 is on with a conflicting
                // detector. Only trace 2 yields true, and the result becomes PossiblyUnsupported.
                for (var trNo = 0; trNo < m_det.Size; ++trNo)
                {
                    if (DetectorConflict(trNo))
                    {
                        possWarn = MeasEnumSupportLevel.PossiblyUnsupported;
                        break;
                    }
                }

                SetMeasSupportLevel(possWarn);
            }
            else
            {
                SetMeasSupportLevel(MeasEnumSupportLevel.Supported);
            }

            // The support table is updated first, so the base Adjust sees the new levels.
            base.Adjust();
        }

        private bool DetectorConflict(int traceIndex)
        {
            var traceOn = m_traceState[traceIndex].Value;

            // A disabled trace never counts as a conflict, whatever detector it holds.
            if (!traceOn)
                return false;

            var det = (Detector)m_det[traceIndex].Value;

            return AnalogOutConflictDepInfo.ActionEngine.PossibleDetectorConflict(det);
        }

        private void SetMeasSupportLevel(MeasEnumSupportLevel supportLevel)
        {
            MeasSupportTable[AnalogOutMode.FmDemod].SupportLevel = supportLevel;
            MeasSupportTable[AnalogOutMode.PmDemod].SupportLevel = supportLevel;
            MeasSupportTable[AnalogOutMode.RelFrequency].SupportLevel = supportLevel;
        }


        public IEnumParameter DemodTypeParam
        {
            get { return m_demodType; }
        }
    }

    internal class DanWpfViewSwitchDepInfo : WpfSimpleViewSwitchDepInfo
    {
        private DanMeasurement _meas;
        private IBooleanParameter _showAnalysisGraph;
        private IEnumParameter<View> _view;
        private IBooleanParameter _isStart;

        /// <summary>
        /// Superior names. Adjust looks each one up again by the same string, so this list and
        /// those lookups must stay in step.
        /// </summary>
        private static string[] _sups =
        {
            "ScpiViewSwitchDepInfo",
            NameStrings.ShowAnalysisGraph,
            typeof(IsStartDepInfo).Name,
        };

        public DanWpfViewSwitchDepInfo(DanMeasurement meas) : base(meas.DataDictionary, _sups)
        {
            _meas = meas;

            _showAnalysisGraph = _data.SafeGet<IBooleanParameter>(NameStrings.ShowAnalysisGraph);
            _view = _data.SafeGet<IEnumParameter<View>>(NameStrings.View);
            _isStart = _data.SafeGet<IBooleanParameter>(NameStrings.m_isStart);
        }

        public override void FirstChange()
        {
            // The analysis graph flag is cleared before the base FirstChange runs.
            _showAnalysisGraph.Value = false;
            base.FirstChange();
        }

        public override void Adjust()
        {
            bool lScpiViewSwitchDepInfoVisited = _dependencyResolver.GetDependencyInfo("ScpiViewSwitchDepInfo").Visited;
            bool lShowAnalysisGraphVisited = _dependencyResolver.GetDependencyInfo(NameStrings.ShowAnalysisGraph).Visited;
            bool lIsStartVisited = _dependencyResolver.GetDependencyInfo(typeof(IsStartDepInfo).Name).Visited;

            // Only one branch runs. A visited SCPI view switch defers entirely to base.Adjust,
            // even if the graph or start flags were also visited.
            if (lScpiViewSwitchDepInfoVisited)
            {
                base.Adjust();
            }
            else if (lShowAnalysisGraphVisited)
            {
                if (_showAnalysisGraph.Value)
                {
                    // Querying operation complete inside this state change logic can deadlock,
                    // so the stop is run on a separate task before doing the analysis.
                    Task.Factory.StartNew(() => { _meas.DoStop(); });
                   
                    // The analysis runs on the current thread right after the stop task is queued,
                    // without waiting for that task.
                    _meas.DanClickAnalysis.DoAnalysis();

                    // An active user-defined view is left in place; otherwise the view switches to
                    // the measurement results. A false graph flag changes nothing.
                    if (!IsActiveViewAUserView())
                    {
                        _view.Value = View.Mresults;
                        SetViewName("Meas Results");
                    }
                }
            }
            else if (lIsStartVisited)
            {
                // Starting with no user view active hides the analysis graph and returns to the
                // Normal view. A false start flag changes nothing.
                if (_isStart.Value && !IsActiveViewAUserView())
                {
                    _showAnalysisGraph.Value = false;
                    _view.Value = View.Normal;
                    SetViewName("Normal");
                }
            }
        }
    }
}
