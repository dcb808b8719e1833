/*
 * Adds VSA-specific teardown to the application: disposal and an explicit release both walk the
 * measurement container. Each acts only on entries that are VsaMeasurementBase instances and skips
 * the others.
 */
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.LTE.UI.ObjectModel;

namespace BriroDor.Measurements.VSA
{
    public class VsaApplicationBase : ApplicationBase, IVsaApplication
    {
        protected override void Dispose(bool disposing)
        {
            // Measurements are told to exit only on explicit disposal; base cleanup runs
            // afterwards in both cases.
            if (disposing)
            {
                foreach (KeyValuePair<string, IMeasurement> pair in _measurementContainer)
                {
                    var meas = pair.Value as VsaMeasurementBase;
                    if (meas != null)
                    {
                        meas.ExitAtEnd();
                    }
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Releases the resources held by the VsaMeasurements and clears
        /// the appropriate measurement state as a result.
        /// </summary>
        public void ReleaseVsaMeasResources()
        {
            foreach (KeyValuePair<string, IMeasurement> pair in _measurementContainer)
            {
                var meas = pair.Value as VsaMeasurementBase;
                if (meas != null)
                {
                    // Passes true to each VSA measurement's ReleaseResources; measurements of
                    // other types are left alone.
                    meas.ReleaseResources(true);
                }
            }
        }

    }
}
