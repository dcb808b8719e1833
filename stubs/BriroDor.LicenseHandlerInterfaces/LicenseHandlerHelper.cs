// Stand-in for the host platform's services: LicenseHandlerHelper (BriroDor.LicenseHandlerInterfaces).
// Hands out the licence handler stand-in, which always refuses: the licence info of an application
// (of its own type where the caller asks for one) grants nothing.
using System;
using System.Collections.Generic;

namespace BriroDor.LicenseHandlerInterfaces
{
    public class LicenseHandlerHelper
    {
        static readonly RefusingLicenseHandler _handler = new RefusingLicenseHandler();
        public static ILogicalLicenseHandler GetLicenseHandler() => _handler;

        // No licence is valid or installed; subscribers are kept but never told of a grant.
        sealed class RefusingLicenseHandler : ILogicalLicenseHandler, ILicenseHandler
        {
            readonly Dictionary<string, EventHandler> _subscribers = new Dictionary<string, EventHandler>();
            // A feature with licence details of its own answers with them, all refused.
            public global::BriroDor.LogicalLicenseInterfaces.ILogicalLicenseInfo GetLicenseInfo(string application) =>
                application == "ExternalDigitizerControl" ? new global::BriroDor.LogicalLicenses.ExternalDigitizerControl() : (global::BriroDor.LogicalLicenseInterfaces.ILogicalLicenseInfo)new NoLicenseInfo();
            public bool IsValid(string application) => false;
            public bool IsLicenseInstalled(string feature, object option) => false;
            public string GetModelNumber() => "";
            public void Subscribe(string application, EventHandler handler)
            {
                lock (_subscribers) { _subscribers.TryGetValue(application, out var h); _subscribers[application] = h + handler; }
            }
            public void UnSubscribe(string application, EventHandler handler)
            {
                lock (_subscribers) { if (_subscribers.TryGetValue(application, out var h)) _subscribers[application] = h - handler; }
            }
        }

        sealed class NoLicenseInfo : global::BriroDor.LogicalLicenseInterfaces.ILogicalLicenseInfo
        {
            public object Property => null;
        }
    }
}
