// Stand-in for the host platform's data model: UIAdapters (BriroDor.InstInterfaces), the UI actions
// as this namespace names them: the command and query actions of the UI layer.
using System;
using Keysight.Ccl.Api.UI;

namespace BriroDor.InstInterfaces
{
    public class UIAdapters
    {
        public class CommandUIAction : Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction
        {
            public CommandUIAction(Delegate handler, IScpiSetting target = null, params IScpiSetting[] parameters) : base(handler, target, parameters) { }
        }
        public class QueryUIAction : Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction
        {
            public QueryUIAction(Delegate handler, IScpiSetting output, params IScpiSetting[] parameters) : base(handler, output, parameters) { }
        }
    }
}
