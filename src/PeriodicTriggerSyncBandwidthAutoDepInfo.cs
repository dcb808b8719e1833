/*
 * Binds the dependency-info base to the "Period Timer RfBurst Trigger Bandwidth Auto" entry with
 * an empty m_sups array, and adds no behaviour of its own.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;


namespace BriroDor.Measurements
{
    public class PeriodicTriggerSyncBandwidthAutoDepInfo : DataObjDepInfo
    {
        public PeriodicTriggerSyncBandwidthAutoDepInfo(IDataDictionary dict) : 
            base(dict["Period Timer RfBurst Trigger Bandwidth Auto"], dict, m_sups, null)
        {}

        static Type[] m_sups = new Type[] { };
    }
}
