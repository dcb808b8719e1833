// Stand-in for the host platform's command (SCPI) and UI layer: ListPowerParameter (Keysight.Ccl.Api),
// the argument of a list-power command: its data element holds the container of the list's entries.
using System.Collections.Generic;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data.CdfExtensions;

namespace Keysight.Ccl.Api
{
    public class ListPowerParameter : Keysight.Ccl.Api.UI.Scpi.ScpiParameter
    {
        public class ListPowerEntriesContainer
        {
            public List<ListPowerEntry> Entries { get; } = new List<ListPowerEntry>();
            public ListPowerEntry[] ToListPowerEntries() { return Entries.ToArray(); }
        }

        public ListPowerParameter() : base(new TypedDataElement<ListPowerEntriesContainer>(new ListPowerEntriesContainer())) { }
        public new TypedDataElement<ListPowerEntriesContainer> DataElement { get { return (TypedDataElement<ListPowerEntriesContainer>)base.DataElement; } }
    }
}
