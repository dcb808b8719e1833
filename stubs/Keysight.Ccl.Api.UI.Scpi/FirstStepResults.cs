// Stand-in for the host platform's command (SCPI) and UI layer: FirstStepResults (Keysight.Ccl.Api.UI.Scpi).
using System;

namespace Keysight.Ccl.Api.UI.Scpi
{
    // Which results of a measurement's first steps to load.
    [Flags]
    public enum FirstStepResults
    {
        None = 0,
        Inst = 1,
    }
}
