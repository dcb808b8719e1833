using System;
using BriroDor.MAC;
using BriroDor.Application;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
    public class RFInputPowerRangeAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// Does nothing at all, not even the base assignment, when RF input power ranging is
        /// unavailable.
        /// </summary>
        public override void Execute(SetupAssistant setupAssistant)
        {
            // Only execute if the functionality is there
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                // Do the basics, this will go through and assign all the value from
                // our data objects to we can't use it to assign our created objects
                base.Execute(setupAssistant);

                IRFInputPowerRange rfInputPowerRange;
                // With no creator delegate, a default RFInputPowerRange is used.
                if (RfInputPowerCreator == null)
                {
                    rfInputPowerRange = new RFInputPowerRange();
                }
                else
                {
                    rfInputPowerRange = RfInputPowerCreator();
                }

                // give the Rf power range a chance to setup anything it wants
                rfInputPowerRange.Setup(setupAssistant.Measurement.DataDictionary);

                // now call defined static function to assign it when this measurement runs
                setupAssistant.MacVariables["RFInputPowerRange"].Value = rfInputPowerRange;
            }
        }

        /// <summary>
        /// Optional delegate to create the correct RfInput for the custom operation.
        /// </summary>
        public Func<RFInputPowerRange> RfInputPowerCreator { protected get; set; }
    }
}
