/*
 * Binds the dependency-info base to the "Periodic Timer Trigger Delay State" entry with an empty
 * m_sups array, and adds no behaviour of its own.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;


namespace BriroDor.Measurements
{
    public class PeriodicTriggerDelayStateDepInfo : DataObjDepInfo
    {
        public PeriodicTriggerDelayStateDepInfo(IDataDictionary dict) : 
            base(dict["Periodic Timer Trigger Delay State"], dict, m_sups, null)
        {}
        static Type[] m_sups = new Type[] { };
    }
}
