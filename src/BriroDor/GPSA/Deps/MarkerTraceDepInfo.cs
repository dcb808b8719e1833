/*
 * Picks the trace each marker reads from while its trace assignment is automatic. Adjust computes
 * one preferred 1-based trace number with FindTraceNum and writes it to auto markers that differ
 * from it. A user's direct edit of a marker's trace clears that marker's auto flag, so later
 * passes leave it alone. The one-argument constructor supplies the default superior list; the
 * other lets a caller pass its own.
 */
namespace BriroDor.GPSA.Deps
{
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class MarkerTraceDepInfo : SelectMarkerBaseDepInfo
    {
        private IIntParameterArray m_traceNum;
        private IBooleanParameterArray m_traceUpdate;
        private IBooleanParameterArray m_traceDisplay;
        private IBooleanParameterArray m_auto;
        protected static Type[] s_sups = new Type[] { typeof(MarkerStateDepInfo), typeof(MarkerTraceAutoDepInfo), typeof(TraceUpdateDepInfo), typeof(TraceDisplayDepInfo), typeof(ViewTypeDepInfo) };

        public MarkerTraceDepInfo(IDataDictionary info, IEnumerable<Type> sups) : base((IIntParameterArray) info["MarkerTraceNum"], info, sups.ToArray<Type>())
        {
            this.m_traceNum = base._externalObj as IIntParameterArray;
            this.m_traceUpdate = base._data.SafeGet<IBooleanParameterArray>("Trace Update");
            this.m_traceDisplay = base._data.SafeGet<IBooleanParameterArray>("Trace Display");
            this.m_auto = base._data.SafeGet<IBooleanParameterArray>("MarkerTraceAuto");
            base.ConnectDataTouchedEvent();
        }

        public MarkerTraceDepInfo(IDataDictionary info) : this(info, s_sups)
        {
        }

        public override void Adjust()
        {
            base.Adjust();
            int traceNum = this.FindTraceNum();
            for (int i = 0; i < this._state.Size; i++)
            {
                // An auto marker that is on keeps its trace, unless this resolution was started by
                // MarkerTraceAutoDepInfo; in that case every auto marker is moved. Off auto
                // markers are always moved to the preferred trace.
                if ((this.m_traceNum[i].Value != traceNum) && this.m_auto[i].Value && (!this._state[i].Value || (base._dependencyResolver.Instigator is MarkerTraceAutoDepInfo)))
                {
                    this.m_traceNum[i].Value = traceNum;
                }
            }
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // A manually chosen trace ends automatic assignment for that marker. The base call
            // runs first so the edited marker is also selected.
            this.m_auto[indexThatChanged].Value = false;
        }

        /// <summary>
        /// Scans trace indexes from the injector's start up to, but not including, its end index.
        /// It returns the first trace that is both displayed and updating, then the first
        /// displayed, then the first updating, each as index plus one. For example, index 0
        /// updating but hidden and index 1 displayed but frozen fail the first scan, and the second
        /// scan returns 2.
        /// </summary>
        private int FindTraceNum()
        {
            int result = -1;
            GpsaDataInjector injector = _data.SafeGet<GpsaDataInjector>("GpsaDataInjector");
            int startTraceIndex = injector.GetStartTraceIndex(_data);
            int endTraceIndex = injector.GetEndTraceIndex(_data);

            // first trace that is displayed and updated
            for (int i = startTraceIndex; i < endTraceIndex; ++i)
            {
                if (m_traceUpdate[i].Value && m_traceDisplay[i].Value)
                {
                    result = i + 1;
                    break;
                }
            }

            // first trace displayed
            if (result < 0)
            {
                for (int i = startTraceIndex; i < endTraceIndex; ++i)
                {
                    if (m_traceDisplay[i].Value)
                    {
                        result = i + 1;
                        break;
                    }
                }
            }

            // first trace updated
            if (result < 0)
            {
                for (int i = startTraceIndex; i < endTraceIndex; ++i)
                {
                    if (m_traceUpdate[i].Value)
                    {
                        result = i + 1;
                        break;
                    }
                }
            }

            // Trace 1 is the fallback when the range is empty or no trace in it is displayed or
            // updating.
            if (result < 0)
            {
                result = 1;
            }

            return result;
        }
    }
}
