/*
 * Builds an LTE-Advanced ACPR measurement that uses an LteAdvFDDLimitPreset and reapplies its ACP
 * limits whenever the carrier configuration is applied.
 */
using System;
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
using BriroDor.Measurements.MultiCarrier;
using BriroDor.Instrument.Shared;
using Xsa.Measurement.Core;
using BriroDor.MacUtilities;
using BriroDor.Vsa.LTE.UI.ObjectModel;

namespace BriroDor.Measurements.Acpr
{
    public class FddLteAdvAcpr : LteAdvAcpr
    {        
        /// <summary>
        /// Unlike the TDD variant, the caller chooses the MeasMode, which is forwarded to the base
        /// unchanged.
        /// </summary>
        public FddLteAdvAcpr(IApplication parent, IMeasConfig measConfig, MeasMode measMode)
        : base(parent, measConfig, measMode)
        {
        }

        protected override void InitLimitPreset(IApplication parent)
        {
            _limitPreset = new LteAdvFDDLimitPreset(parent, _dataDictionary);
        }

        protected override void CreateDataObjects(StateFactoryManager manager)
        {
            base.CreateDataObjects(manager);

            // The lambda reads _limitPreset at invocation time, so it uses whichever preset
            // InitLimitPreset stored.
            applyCarrierConfig.CallbackDelegate = new Action(() =>
            {
                _limitPreset.LimitPresetAcp();
            });


        }
    }

}
