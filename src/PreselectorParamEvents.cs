/*
 * Keeps the Preselector Center action's enabled state and disabled message in step with the
 * Preselector Adjust parameter. The constructor builds a shim holding the dictionary and registers
 * its handler for Preselector Adjust with the event connector.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics.Alignment;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    ///Class to modify the behavior of the Preselector centering button on the SA UI. 
    public class PreselectorParamEvents
    {
        public PreselectorParamEvents(IDataDictionary dictionary, EventConnectionManager eventConnector)
        {
            var preselAdj = dictionary["Preselector Adjust"] as IFrequencyParameter;
            var shim = new PreselectorParamEventShim
            {
                DataDictionary = dictionary
            };

            // Without a Preselector Adjust frequency parameter no handler is registered and the
            // center action is left as it is.
            if (preselAdj != null)
            { eventConnector.Add(preselAdj, shim.PreselectorAdjustEnabledChanged); }
        }

        class PreselectorParamEventShim
        {
            public IDataDictionary DataDictionary { get; set; } 

            public void PreselectorAdjustEnabledChanged(Object sender, EventArgs e)
            {
                var preselAdj = sender as IFrequencyParameter;
                // The action is looked up on each event, and the handler does nothing unless both
                // the sender and this entry have the expected types.
                var preselCenter = DataDictionary["Preselector Center"] as ImmediateAction;
                if (preselAdj != null && preselCenter != null)
                {
                    preselCenter.Enabled = preselAdj.Enabled;
                    preselCenter.DisabledErrorMessage = preselAdj.DisabledErrorMessage;
                }
            }
        }
    }
}
