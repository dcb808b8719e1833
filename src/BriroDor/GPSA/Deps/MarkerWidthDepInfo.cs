/*
 * Maintains each marker's band width as a time/frequency value. For every marker, UpdateUnits
 * first switches the width's internal unit to Hz for a positive trace span or to seconds for zero
 * span, and records in m_domainChanged whether it switched. Adjust then zeroes the width of off
 * markers. A marker with BandSpan_BandFunc and band span auto gets 5% of its trace span. Any other
 * marker goes to UpdateWidth, which recomputes the width from band span points only when that
 * iteration's flag is set. A direct width edit turns band span auto off.
 */
namespace BriroDor.GPSA.Deps
{
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System;

    public class MarkerWidthDepInfo : SelectMarkerBaseDepInfo
    {
        private IEnumParameterArray m_markerFunction;
        private bool[] m_domainChanged;
        private static Type[] m_sups = new Type[] { typeof(TraceSpanDepInfo), typeof(MarkerTraceDepInfo), typeof(MarkerStateDepInfo), typeof(MarkerBandSpanAutoDepInfo) };
        private IBooleanParameterArray m_bandSpanAuto;
        private IDoubleParameterArray m_spanPts;
        private IDoubleParameterArray m_traceSpan;
        private IDoubleParameterArray m_traceSweepTime;
        private IIntParameter m_numPts;
        private IIntParameterArray m_traceNum;
        private ITimeFreqParameterArray m_width;

        public MarkerWidthDepInfo(IDataDictionary info) : base((ITimeFreqParameterArray) info["MarkerWidth"], info, m_sups)
        {
            this.m_width = (ITimeFreqParameterArray) base._externalObj;
            this.m_traceSpan = base._data.SafeGet<IDoubleParameterArray>("TraceSpan");
            this.m_traceNum = base._data.SafeGet<IIntParameterArray>("MarkerTraceNum");
            this.m_spanPts = base._data.SafeGet<IDoubleParameterArray>("BandSpanPoint");
            this.m_traceSweepTime = base._data.SafeGet<IDoubleParameterArray>("TraceSweepTime");
            this.m_numPts = base._data.SafeGet<IIntParameter>("Sweep Points");
            this.m_bandSpanAuto = base._data.SafeGet<IBooleanParameterArray>("BandSpanAuto");
            this.m_markerFunction = base._data.SafeGet<IEnumParameterArray>("MarkerFunction");
            // One domain-change flag per marker, sized once from the width array. Each flag is
            // rewritten by UpdateUnits before UpdateWidth reads it in the same loop iteration.
            this.m_domainChanged = new bool[this.m_width.Size];
            for (int i = 0; i < this.m_domainChanged.Length; i++)
            {
                this.m_domainChanged[i] = false;
            }
        }

        public override void Adjust()
        {
            // With marker selection disabled, nothing is adjusted, not even the units.
            if (this._enable.Value)
            {
                base.Adjust();
                for (int i = 0; i < this.m_width.Size; i++)
                {
                    // Units are settled before any branch, so even off markers switch domain when
                    // their trace span changes.
                    this.UpdateUnits(i);
                    if (!this._state[i].Value)
                    {
                        ITimeFreqParameter param = this.m_width[i];
                        if (param.Value != 0.0)
                        {
                            param.Value = 0.0;
                        }
                    }
                    else if (((BandFunctionMode)this.m_markerFunction[i].Value == BandFunctionMode.BandSpan_BandFunc) && this.m_bandSpanAuto[i].Value)
                    {
                        // Automatic band span ties the width to the trace span. A 10 MHz span
                        // gives 10e6 × 0.05 = 500 kHz.
                        int traceIndex = this.m_traceNum[i].Value - 1;
                        this.m_width[i].Value = this.m_traceSpan[traceIndex].Value * 0.05;
                    }
                    else
                    {
                        this.UpdateWidth(i);
                    }
                }
            }
        }

        public override void ElementFirstChanged(int index)
        {
            if (this._enable.Value)
            {
                base.ElementFirstChanged(index);
                // A user-entered width ends automatic band span for that marker.
                this.m_bandSpanAuto[index].Value = false;
                if (!this._state[index].Value)
                {
                    // An off marker's width is forced back to 0 right after the edit.
                    this.m_width[index].Value = 0.0;
                }
            }
        }

        /// <summary>
        /// Resets the marker's flag, then sets it only when the internal unit actually had to
        /// change. A negative span changes neither the unit nor the flag.
        /// </summary>
        private void UpdateUnits(int markerIndex)
        {
            int traceIndex = this.m_traceNum[markerIndex].Value - 1;
            double numPoints = Math.Max(1, this.m_numPts.Value - 1);
            this.m_domainChanged[markerIndex] = false;
            double span = this.m_traceSpan[traceIndex].Value;
            ITimeFreqParameter param = this.m_width[markerIndex];
            if (span > 0.0)
            {
                if (param.InternalUnit != TimeFrequencyUnit.Hz)
                {
                    param.InternalUnit = TimeFrequencyUnit.Hz;
                    this.m_domainChanged[markerIndex] = true;
                }
            }
            else if (span == 0.0)
            {
                if (param.InternalUnit != TimeFrequencyUnit.Second)
                {
                    param.InternalUnit = TimeFrequencyUnit.Second;
                    this.m_domainChanged[markerIndex] = true;
                }
            }
        }

        /// <summary>
        /// Converts the marker's band span point count into a width of span points / (sweep points
        /// − 1) × trace span. With 101 sweep points, 20 span points and a 1 MHz span, this gives 20
        /// / 100 × 1e6 = 200 kHz. In zero span, trace sweep time replaces span: 20 / 100 × 0.1 s =
        /// 0.02 s. Math.Max keeps the divisor at least 1 when sweep points is 0 or 1.
        /// </summary>
        private void UpdateWidth(int markerIndex)
        {
            int traceIndex = this.m_traceNum[markerIndex].Value - 1;
            double numPoints = Math.Max(1, this.m_numPts.Value - 1);
            if (this.m_traceSpan[traceIndex].Value > 0.0)
            {
                // When the domain did not change, the existing width is kept as it is.
                if (this.m_domainChanged[markerIndex])
                {
                    this.m_width[markerIndex].Value = ((double) this.m_spanPts[markerIndex].Value) / numPoints * this.m_traceSpan[traceIndex].Value;
                }
            }
            else if ((this.m_traceSpan[traceIndex].Value == 0.0) && this.m_domainChanged[markerIndex])
            {
                this.m_width[markerIndex].Value = ((double) this.m_spanPts[markerIndex].Value) / numPoints * this.m_traceSweepTime[traceIndex].Value;
            }
        }
    }
}
