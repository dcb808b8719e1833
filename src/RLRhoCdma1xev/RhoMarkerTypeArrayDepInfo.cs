/*
 * Handles marker type changes through the base marker type node, except that a Delta marker on the
 * CDPower trace is ignored. The base flag _isFirstChanged makes MarkerTypeChanged run once per
 * change. The first-change callback runs it and sets the flag, then the change callback sees the
 * flag, skips the call and clears it. Resetting absolute X is narrowed to leaving the Fixed type.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Data;

using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class RhoMarkerTypeArrayDepInfo : BriroDor.Measurements.MarkerDepInfos.MarkerTypeArrayDepInfo
    {
        private IEnumParameterArray m_markerTraceArray;
        public RhoMarkerTypeArrayDepInfo
            (   IEnumParameterArray markerTypeArray
            ,   IDoubleParameterArray markerAbsXArray
            ,   IDoubleParameterArray markerXArray
            ,   IIntParameterArray relativeToArray
            ,   IBooleanParameterArray markerStateArray
            ,   IBooleanParameter isMarkerCoupling
            ,   IDoubleParameter centerFrequency
            , IEnumParameterArray markerTraceArray)
            : base(markerTypeArray, markerAbsXArray, markerXArray, relativeToArray, markerStateArray, 
                    isMarkerCoupling, centerFrequency)
        {
            this._name = typeof(Measurements.MarkerDepInfos.MarkerTypeArrayDepInfo).Name;
            m_markerTraceArray = markerTraceArray;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            // The trace array here is an enum array cast straight to int, with no minus-one step
            // as on the one-based integer trace arrays.
            int traceIndex = (int)m_markerTraceArray[indexThatChanged].Value;
            Measurements.MarkerDepInfos.MarkerType markerType = 
                (Measurements.MarkerDepInfos.MarkerType)_markerTypeArray[indexThatChanged].Value;

            // Same test in both callbacks: only a Delta marker on CDPower is dropped; e.g. Normal
            // on CDPower or Delta on EVM proceed.
            if (traceIndex != (int)MarkerTrace.CDPower || markerType != Measurements.MarkerDepInfos.MarkerType.Delta)
            {
                _isFirstChanged = true;
                this.MarkerTypeChanged(indexThatChanged);
            }
        }
        public override void ElementChanged(int indexThatChanged)
        {
            int traceIndex = (int)m_markerTraceArray[indexThatChanged].Value;
            Measurements.MarkerDepInfos.MarkerType markerType =
                (Measurements.MarkerDepInfos.MarkerType)_markerTypeArray[indexThatChanged].Value;

            if (traceIndex != (int)MarkerTrace.CDPower || markerType != Measurements.MarkerDepInfos.MarkerType.Delta)
            {
                // The flag is touched only on the proceeding path, so a dropped Delta-on-CDPower
                // change neither sets nor clears it.
                if (!_isFirstChanged) // because of DependencyInfo limitation, we have set this flag
                {
                    MarkerTypeChanged(indexThatChanged);
                }
                // Cleared so that a later change without a preceding first change calls
                // MarkerTypeChanged again.
                _isFirstChanged = false;
            }
        }
        protected override void InitMarkerXValue(int index)
        {
            // Does not call the base version; only when the previous type was Fixed is absolute X
            // reset to 0, and from any other type X is kept.
            if(_markerTypeArray[index].PreviousValue.Equals(Measurements.MarkerDepInfos.MarkerType.Fixed) == true)
            {
                _markerAbsXArray[index].Value = 0;
            }
        }
    }
}
