/*
 * Restores automatic trace assignment for every marker that is off. After marker states are
 * resolved, Adjust sets MarkerTraceAuto back to true wherever it is false and the marker's state
 * is false. Markers that are on keep their current auto setting.
 */
namespace BriroDor.GPSA.Deps
{
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System;

    public class MarkerTraceAutoDepInfo : SelectMarkerBaseDepInfo
    {
        private IBooleanParameterArray m_traceAuto;
        private static Type[] m_sups = new Type[] { typeof(MarkerStateDepInfo) };

        public MarkerTraceAutoDepInfo(IDataDictionary info) : base((IBooleanParameterArray) info["MarkerTraceAuto"], info, m_sups)
        {
            this.m_traceAuto = (IBooleanParameterArray) base._externalObj;
        }

        public override void Adjust()
        {
            base.Adjust();
            for (int i = 0; i < this.m_traceAuto.Size; i++)
            {
                if (!this.m_traceAuto[i].Value && !this._state[i].Value)
                {
                    this.m_traceAuto[i].Value = true;
                }
            }
        }
    }
}
