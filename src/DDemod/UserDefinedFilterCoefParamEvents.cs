using System.Linq;
using Keysight.SA.AppCommon;
using BriroDor.Vsa.Assets;
using BriroDor.InstInterfaces;
using BriroDor.Data;
using BriroDor.Application;
using BriroDor.AppCommon;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;
using Agilent.TMFramework.InstrumentIO;

using BriroDor.MacUtilities;
using Keysight.Ccl.Api.UI.Scpi; //For ScpiTree, ScpiCommand, ScpiQuery, etc.

namespace BriroDor.Measurements.DDemod
{
    // Wraps the user defined filter UI functionality so that it can be connected to the SCPI tree.
    [System.ComponentModel.DesignerCategory("")]  // Prevents this from being shown as a control on forms
    public class UserDefinedFilterCoefParamEvents 
    {
        /// <summary>
        /// This object owns the shim that does the work. Every call made here is forwarded to it.
        /// </summary>
        private UserDefinedFilterUiFunctionality _eventShim;

        /// <summary>
        /// The shim is built from the same dictionary that is passed in, so both read and write the
        /// same filter settings.
        /// </summary>
        public UserDefinedFilterCoefParamEvents(IDataDictionary dict)
        {
            // Instantiate classes to hold all of the Event Forwardee Shims for this part work.
            _eventShim = new UserDefinedFilterUiFunctionality(dict);
        }

        // The eventShim that is instantiated in the constructor connects to the SCPI tree.
        public void ConnectSpiderman(ScpiTree tree, ScpiExtender extender)
        {
            // This must run after construction and before the SCPI tree is used. Until then, no
            // user-defined filter commands reach the shim.
            _eventShim.ConnectSpiderman(tree, extender);
        }
    }    
}
