// Stand-in for the host platform's data model: ISaveRecallable (BriroDor.Serialize), a state holder that can
// be saved, recalled and preset as a whole.
using System;
using System.Collections;
using System.Collections.Generic;

namespace BriroDor.Serialize
{
    public interface ISaveRecallable
    {
        string Name { get; }
        List<string> NonClippingList { get; }
        event EventHandler Presetting;
        event EventHandler Presetted;
        event EventHandler Recalling;
        event EventHandler Recalled;
        Hashtable GetDataCollection(Keysight.Ccl.Api.UI.Scpi.StateCongregationPolicy policy);
        void SetDataCollection(Hashtable collection);
    }
}
