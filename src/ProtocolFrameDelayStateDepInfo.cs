/*
 * Binds the dependency-info base to the "Protocol FrameAligned Event Delay State" entry with an
 * empty m_sups array, and adds no behaviour of its own.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;


namespace BriroDor.Measurements
{
    public class ProtocolFrameDelayStateDepInfo : DataObjDepInfo
    {
        public ProtocolFrameDelayStateDepInfo(IDataDictionary dict) : 
            base(dict["Protocol FrameAligned Event Delay State"], dict, m_sups, null)
        {}
        static Type[] m_sups = new Type[] { };
    }
}
