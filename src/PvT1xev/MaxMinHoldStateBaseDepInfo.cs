/*
 * Shared logic for the max-hold and min-hold state parameters: a derived class supplies the
 * boolean state and the marker trace type tied to it. After the base FirstChange runs, a false
 * state turns off each marker whose trace equals that type and points it back at the RF envelope.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class MaxMinHoldStateBaseDepInfo : DataObjDepInfo
    {
        public MaxMinHoldStateBaseDepInfo(IBooleanParameter state, IDataDictionary data, MarkerTraceTypeEvdo markerTraceType) : base(state, data)
        {
            m_MarkerTraceType = markerTraceType;
            m_State = state;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            UpdateMarkerTraceAndState();
        }

        private void UpdateMarkerTraceAndState()
        {
            var markerTraceEnum = _data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            // A true state changes nothing, so enabling a hold mode leaves all markers as they
            // are.
            if (m_State.Value == false)
            {
                var markerState = _data.SafeGet<IBooleanParameterArray>(("MarkerState"));
                // revert marker trace to rf envelope and turn marker off
                for (var i = 0; i < markerTraceEnum.Size; i++)
                {
                    // Only exact matches on the given type are reset, so turning off min hold
                    // leaves markers on the max-hold trace alone.
                    if ((MarkerTraceTypeEvdo) markerTraceEnum[i].Value == m_MarkerTraceType)
                    {
                        markerState[i].Value = false;
                        markerTraceEnum[i].Value = MarkerTraceTypeEvdo.Rfenvelope;
                    }
                }
            }
        }

        private readonly MarkerTraceTypeEvdo m_MarkerTraceType;
        private readonly IBooleanParameter m_State;
    }
}
