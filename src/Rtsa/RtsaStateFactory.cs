/*
 * Wires three diagnostic commands to methods of the parent measurement. For each one, the
 * constructor creates an ImmediateAction whose callback is bound to a parent method by name, adds
 * the action to the factory's DataDictionary under its field name, and attaches a DIAGnostic:RTSA
 * SCPI command string to it. All of the wiring happens once, when the factory is constructed.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics.RealTimeSA;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Generates state objects for the Rtsa measurement
    /// </summary>
    public class RtsaStateFactory : StateFactoryBase
    {

        #region Fields

        private ImmediateAction m_diagDump;
        private ImmediateAction m_diagLoad;
        private ImmediateAction m_diagDensityCsv;

        #endregion Fields

        #region public functions

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="parent">the parent measurement</param>
        public RtsaStateFactory(RtsaMeasurement parent)
            : base("RtsaStateFactory")
        {
            m_diagDump = new ImmediateAction();
            // Delegate.CreateDelegate looks up a parameterless void instance method named
            // StoreResults on parent. If RtsaMeasurement has no such method, it throws
            // ArgumentException here, during construction, rather than later when the command
            // runs.
            m_diagDump.CallbackDelegate = Delegate.CreateDelegate(typeof(Action), parent, "StoreResults");

            m_diagLoad = new ImmediateAction();
            m_diagLoad.CallbackDelegate = Delegate.CreateDelegate(typeof(Action), parent, "LoadResults");

            m_diagDensityCsv = new ImmediateAction();
            m_diagDensityCsv.CallbackDelegate = Delegate.CreateDelegate(typeof(Action), parent, "WriteDensityCsv");

            // The dictionary keys repeat the field names, so any lookup of these actions must use
            // these exact strings.
            DataDictionary.Add("m_diagDump", m_diagDump);
            DataDictionary.Add("m_diagLoad", m_diagLoad);
            DataDictionary.Add("m_diagDensityCsv", m_diagDensityCsv);

            _scpiExtender.SetImmediateActionCommand(m_diagDump, "DIAGnostic:RTSA:DUMP");
            _scpiExtender.SetImmediateActionCommand(m_diagLoad, "DIAGnostic:RTSA:LOAD");
            _scpiExtender.SetImmediateActionCommand(m_diagDensityCsv, "DIAGnostic:RTSA:DENSity");
        }
        #endregion public functions
    }
}
