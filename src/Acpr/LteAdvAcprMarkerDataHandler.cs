using BriroDor.Application;
using BriroDor.Measurements.Common;
using BriroDor.Types;
using BriroDor.Common;
using Xsa;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Data;
using Agilent.TMFramework;
using BriroDor.InternalSource;
using BriroDor.Instrument.Shared;
using Xsa.Measurement.Core;
using BriroDor.MacUtilities;
using Keysight.SA.Data;


namespace BriroDor.Measurements.Acpr
{
    // This class handles restart/update of markers and update of the ACPR UI results data when markers move.
    public class LteAdvAcprMarkerDataHandler : AcprMarkerDataHandler
    {
        /// <summary>
        /// Passes null for the EM data handler, so the base must work without one for this
        /// measurement.
        /// </summary>
        public LteAdvAcprMarkerDataHandler(IDataDictionary dic)
            : base(dic, null) //No EMDataHander required for LTE; so pass null
        {
        }

        /// <summary>
        /// Marker results are reported against the RF bandwidth centre frequency from the data
        /// dictionary instead of the base class's centre frequency parameter.
        /// </summary>
        protected override IDoubleParameter m_centerFrequency
        {
            // SafeGet is called on every read, so this tracks the dictionary's current entry.
            get { return _dataDictionary.SafeGet<IDoubleParameter>("LteAdvRFBWCenterFrequency"); }
        }
    }
}
