/*
 * Wraps an ampcor handler in an adapter, in a plain form and an MPAdapter form. Each adapter is
 * built from the setup assistant's data dictionary, an optional span name, and either the sweep
 * engine of the assistant's MAC engine or a handler passed in. Execute runs the base assign step
 * first and then calls the adapter's OnSetup, so the adapter acts on whatever the base step has
 * assigned.
 */
using BriroDor.Application.Controls;
using BriroDor.GPSA;
using BriroDor.InstConfiguration;
using BriroDor.InstInterfaces;
using BriroDor.MAC;

namespace BriroDor.Measurements
{
    public class AmpcorAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// Created once in the constructor and reused on every Execute call.
        /// </summary>
        AmpcorAdapter m_ampcorAdapter;

        public AmpcorAssignOperation(SetupAssistant setupAssistant)
        {
            // The cast to MacSweptMeasBase throws InvalidCastException if the setup assistant's
            // MAC engine is of another type; the sweep engine reached through it is what the
            // adapter is given.
            m_ampcorAdapter = new AmpcorAdapter(((MacSweptMeasBase)setupAssistant.MacEngine).AcqHandler.SweepEngine, setupAssistant.DataDictionary);
        }

        public AmpcorAssignOperation(SetupAssistant setupAssistant, IAmpcorHandler ampcorHandler)
        {
            m_ampcorAdapter = new AmpcorAdapter(ampcorHandler, setupAssistant.DataDictionary);
        }

        public AmpcorAssignOperation(SetupAssistant setupAssistant, IAmpcorHandler ampcorHandler, string spanName)
        {
            // Same as the two-argument form, but the span name is passed on to the adapter as
            // well.
            m_ampcorAdapter = new AmpcorAdapter(ampcorHandler, setupAssistant.DataDictionary, spanName);
        }

        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);
            m_ampcorAdapter.OnSetup();
        }
    }
    #region MPAdapter
    /// <summary>
    /// Same pattern as AmpcorAssignOperation, built on MPAdapterAmpcorAdapter and
    /// IMPAdapterAmpcorHandler instead.
    /// </summary>
    public class MPAdapterAmpcorAssignOperation : AssignOperationBase
    {

        private MPAdapterAmpcorAdapter m_ampcorAdapter;

        public MPAdapterAmpcorAssignOperation(SetupAssistant setupAssistant)
        {
            m_ampcorAdapter = new MPAdapterAmpcorAdapter(((MacSweptMeasBase)setupAssistant.MacEngine).AcqHandler.SweepEngine,
                                    setupAssistant.DataDictionary);
        }

        public MPAdapterAmpcorAssignOperation(SetupAssistant setupAssistant, IMPAdapterAmpcorHandler ampcorHandler)
        {
            m_ampcorAdapter = new MPAdapterAmpcorAdapter(ampcorHandler,
                                    setupAssistant.DataDictionary);
        }

        public MPAdapterAmpcorAssignOperation(SetupAssistant setupAssistant, IMPAdapterAmpcorHandler ampcorHandler, string spanName)
        {
            m_ampcorAdapter = new MPAdapterAmpcorAdapter(ampcorHandler,
                                    setupAssistant.DataDictionary, spanName);
        }

        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);
            m_ampcorAdapter.OnSetup();
        }
    }
    #endregion
}
