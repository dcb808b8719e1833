/*
 * Adapts the CCDF measurement to WCDMA. The constructor passes MeasMode.WCDMA to the base. Trigger
 * setup registers a TriggerParamFactory whose source array has a single element left at the enum's
 * default, then creates the trigger events. Trigger dependencies are replaced by
 * TriggerDepFactory.AddDeps with all four flags true.
 */
using Common.DR;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Measurements.Common;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;

using Wcdma = BriroDor.Measurements.WCDMA.WcdmaUtilities;
using NameStrings = BriroDor.Measurements.Ccdf.DataDictionaryNames;
using WcdmaNameStrings = BriroDor.Measurements.Ccdf.DataDictionaryNames;

using Xsa.Measurement.Core;
using Agilent.Common;

namespace BriroDor.Measurements.Ccdf
{
    /// <summary>
    /// Measures the complimentary cumulative distribution function of the input signal.
    /// </summary>
    public class WcdmaCcdfMeasurement : CcdfMeasurement
    {
        #region Constructor

        /// <summary>
        /// Constructor for the WCDMA class
        /// </summary>
        /// <param name="app">Application Reference</param>
        /// <param name="measConfig">Measurement configuration object</param>
        public WcdmaCcdfMeasurement(IApplication app, MeasConfig measConfig)
            : base(app, measConfig, MeasMode.WCDMA)
        {
        }
        #endregion Constructor
        #region Methods

        /// <summary>
        /// new TriggerSource[1] makes one element holding the enum's default value. The trigger
        /// events are created after the factory has been added.
        /// </summary>
        protected override void CreateTriggerParams(BriroDor.Application.StateFactoryManager factoryManager)
        {
            factoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ,
                                                       new TriggerSource[1], PeriodTrigSyncSource.Off, false, true, false), true);

            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        /// <summary>
        /// Overrides the base trigger dependency setup with a single TriggerDepFactory call that
        /// passes true for all four flags.
        /// </summary>
        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, true, true, true);
        }

        #endregion Methods
    }
} // namespace BriroDor.Measurements.Ccdf
