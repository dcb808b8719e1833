/*
 * Binds the dependency-info base to the "Protocol Event Delay State" entry with an empty m_sups
 * array, and adds no behaviour of its own.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;


namespace BriroDor.Measurements
{
    public class ProtocolEventDelayStateDepInfo : DataObjDepInfo
    {
        public ProtocolEventDelayStateDepInfo(IDataDictionary dict) : 
            base(dict["Protocol Event Delay State"], dict, m_sups, null)
        {}
        static Type[] m_sups = new Type[] { };
    }
}
