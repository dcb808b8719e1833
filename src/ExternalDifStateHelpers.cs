using BriroDor.InstInterfaces;
using System.Collections.Generic;

namespace BriroDor.Measurements
{
    using Keysight.SA.Data;

    /// <summary>
    /// This file is here to provide an easy to understand interface between the Dependency Info classes and any other parts of the system
    /// which need to know about the external DIF presense Instigation state.  
    /// </summary>
    public class ExternalDifStateHelpers
    {
        /// <summary>
        /// Clear out paramters that may cause a blip in a measurement to see the external DIF hardware
        /// </summary>
        public static void CleanupExtDifParams(IDataDictionary data)
        {
            // Both flags are cleared so later measurements no longer see the external DIF hardware
            // as selected or initialised.
            IBooleanParameter selected = data.SafeGet<IBooleanParameter>("ExternalDifSelected");
            selected.Value = false;
            // Fetched with SafeGetValue rather than SafeGet, unlike the line above.
            IBooleanParameter extDifInit = data.SafeGetValue<IBooleanParameter>("ExternalDif_Init");
            extDifInit.Value = false;
        }

        /// <summary>
        /// Gets a list of all the Instigators for the External DIF state.
        /// </summary>
        public static List<string> GetExtDifInstigators()
        {
            List<string> instigators = new List<string>();
            // Type names are used, so renaming one of these classes changes the strings a caller
            // compares against.
            instigators.Add(typeof(ExternalDifReadyDepInfo).Name);
            instigators.Add(typeof(CombinedIfOutDepInfo).Name);
            instigators.Add(typeof(ExtIfOutDepInfo).Name);
            instigators.Add(typeof(IF2OutDepInfo).Name);
            instigators.Add(typeof(AuxIfOutDepInfo).Name);
            instigators.Add(typeof(ExternalDifInitDepInfo).Name);
            instigators.Add(typeof(IFPathModeDepInfo).Name);
            return instigators;
        }
    }
}
