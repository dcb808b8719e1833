// Stand-in for the host platform's data model: IScpiFactoryObject (Keysight.SA.Data).
using System;

namespace Keysight.SA.Data
{
    public interface IScpiFactoryObject : IDataObject
    {
        bool CustomerVisible { get; set; }
        event EventHandler EnabledChanged;
    }
}
