using BriroDor.Application;
using BriroDor.Application.Controls;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.MAC;

namespace BriroDor.Measurements
{
    /// <summary>
    /// AssignOperation object for AmpcorGroupHandler
    /// </summary>
    public class AmpcorGroupAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="setupAssistant"></param>
        /// <param name="ampcorHandler"></param>
        /// <param name="spanName"></param>
        /// <param name="ec"></param>
        public AmpcorGroupAssignOperation(SetupAssistant setupAssistant, IAmpcorGroupHandler[] ampcorHandler, string spanName, EventConnectionManager ec)
        {
            // The adapter is built once here and reused by every Execute call, so the handlers,
            // dictionary and span name are fixed for the life of this operation.
            m_ampcorGroupAdapter = new AmpcorGroupAdapter(ampcorHandler, setupAssistant.DataDictionary, spanName, ec);
        }
        /// <summary>
        /// OnExecute
        /// </summary>
        /// <param name="setupAssistant"></param>
        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);
            // Runs after the base step so the amplitude correction groups are set up after any
            // shared setup the base performs.
            m_ampcorGroupAdapter.OnSetup();
        }

        /// <summary>
        /// field
        /// </summary>
        private AmpcorGroupAdapter m_ampcorGroupAdapter;
    }
}
