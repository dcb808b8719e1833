using Agilent.TMFrameworkInternal;
using Agilent.TMFrameworkInternal.DataAnalysis;
using Common.Proc;
using MeasCoreCommon;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files;
using Agilent.SAMeasurement.Interfaces;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using BriroDor.GPSA;
using Xsa.Measurement.Core;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using System;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Utilities for amplitude corrections.
    /// </summary>
    public class AmplitudeCorrectionUtilities
    {
        /// <summary>
        /// Checks whether amplitude correction is enabled.
        /// </summary>
        /// <param name="measConfig">Measurement configuration object to check.</param>
        /// <returns>A Boolean</returns>
        public static Boolean IsAmplitudeCorrectionEnabled(IMeasConfig measConfig)
        {
            // This is the only place that decides whether amplitude correction is on, so every
            // setup and dependency helper in this class turns itself off when the measurement
            // configuration does not support it.
            return measConfig.SupportAmpcor;
        }

        /// <summary>
        /// Checks whether MPAdapter amplitude correction is enabled.
        /// </summary>
        /// <param name="measConfig">Measurement configuration object to check.</param>
        /// <returns>A Boolean</returns>
        public static Boolean IsMPAdapterAmplitudeCorrectionEnabled(IMeasConfig measConfig)
        {
            // This flag is separate from the plain amplitude correction flag, so a configuration
            // can enable the MPAdapter corrections, the plain ones, both or neither.
            return measConfig.SupportMPAdapterAmpcor;
        }

        /// <summary>
        /// Sets Ampcor apply corrections state according to the measurement configuration.
        /// </summary>
        /// <param name="ampcorHandler">Ampcor Handler instance to set apply corrections.</param>
        /// <param name="measConfig">Measurement configuration object to check.</param>
        public static void SetApplyCorrectionState(IAmpcorHandler ampcorHandler, IMeasConfig measConfig)
        {
            // ApplyCorrections always mirrors the configuration. A measurement without amplitude
            // correction support has the handler forced off rather than left in its previous
            // state.
            bool ampcorApplyCorrections = IsAmplitudeCorrectionEnabled(measConfig);
            ampcorHandler.ApplyCorrections = ampcorApplyCorrections;
        }

        /// <summary>
        /// Initializes setup assistant instance for amplitude corrections.
        /// </summary>
        /// <param name="setupAssistant">Setup assistant instance to initialize.</param>
        /// <param name="ampcorHandler">Ampcor handler instance.</param>
        /// <param name="measConfig">Measurement configuration object to check.</param>
        public static void InitSetupAssistant(SetupAssistant setupAssistant,
            IAmpcorHandler ampcorHandler,
            IMeasConfig measConfig,
            string spanName = null)
        {
            // When correction is disabled no assign operation is added, so the setup assistant
            // never touches the handler for this measurement.
            if (IsAmplitudeCorrectionEnabled(measConfig))
            {
                // A null span name chooses the constructor without a span. Passing an empty string
                // instead would still take the span overload.
                if (spanName == null)
                {
                    setupAssistant.AddOperation(new AmpcorAssignOperation(setupAssistant, ampcorHandler));
                }
                else
                {
                    setupAssistant.AddOperation(new AmpcorAssignOperation(setupAssistant, ampcorHandler, spanName));                    
                }                
            }
        }

        /// <summary>
        /// Initializes setup assistant instance for MPAdapter amplitude corrections.
        /// </summary>
        /// <param name="setupAssistant">Setup assistant instance to initialize.</param>
        /// <param name="mpAdapterampcorHandler">MPAdapter Ampcor handler instance.</param>
        /// <param name="measConfig">Measurement configuration object to check.</param>
        public static void InitMPAdapterSetupAssistant(SetupAssistant setupAssistant,
            IMPAdapterAmpcorHandler mpAdapterampcorHandler,
            IMeasConfig measConfig,
            string spanName = null)
        {
            // This is guarded by the MPAdapter flag only. The plain amplitude correction flag has
            // no effect on whether this operation is added.
            if (IsMPAdapterAmplitudeCorrectionEnabled(measConfig))
            {
                if (spanName == null)
                {
                    setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(setupAssistant, mpAdapterampcorHandler));
                }
                else
                {
                    setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(setupAssistant, mpAdapterampcorHandler, spanName));
                }
            }
        }

        /// <summary>
        /// Adds dependency information.
        /// </summary>
        /// <param name="meas">Measurement to attach to.</param>
        /// <param name="dependencyResolver">Dependency resolver to add dependency information.</param>
        public static void AddDepInfos(BriroDor.Application.IMeasurement meas, DependencyResolver dependencyResolver)
        {
            // Every dependency below reads from this same data dictionary. A parameter that is not
            // registered here will not cause the measurement to react when it changes.
            IDataDictionary dic = meas.DataDictionary;
            // This handles the correction on/off state itself, separately from the per-correction
            // array parameters registered below.
            dependencyResolver.Add(new CorrectionOnDepInfo(dic));
            // The array entries are per-correction values, so a change to any single correction
            // slot counts as a dependency change.
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "AmpcorState"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "AmpcorY"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "AmpcorX"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "AmpcorFrequencyInterpolation"));

            // RF port array depinfo causes side-effect when re-running state that 
            // should not be re-run (i.e. LO Leakage).  Use a custom port info class.
            dependencyResolver.Add(new AmpcorRfPortDepInfo(dic));

            // The description and apply-corrections parameters are scalars, so they use the
            // non-array dependency info. The rest are arrays.
            dependencyResolver.Add(new PureSuperiorDepInfo(dic, "AmpcorDescription"));
            // Device ports RFIO1 to RFIO4 are listed here. The MPAdapter set also includes RFIO0
            // and RFIO5 to RFIO7.
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "AmpcorRFIO1Device"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "AmpcorRFIO2Device"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "AmpcorRFIO3Device"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "AmpcorRFIO4Device"));
            // This is the parameter that SetApplyCorrectionState writes, so changing it through
            // the configuration also counts as a dependency change.
            dependencyResolver.Add(new PureSuperiorDepInfo(dic, "AmpcorApplyCorrections"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "AmpcorDeleted"));
           
            // The restart and abort-and-restart infos are added after all the plain parameter
            // infos. Keep that order when adding new correction parameters above them.
            dependencyResolver.Add(new CorrectionRestartDepInfo(dic));
            // This is built from the measurement rather than its dictionary, because it acts on
            // the running measurement and not on a single parameter.
            dependencyResolver.Add(new AmpCorrAbortAndRestartDepInfo(meas));
        }

        /// <summary>
        /// Adds amp cor group dependency information (to add on top of AddDepInfos).
        /// </summary>
        /// <param name="meas">Measurement to attach to.</param>
        /// <param name="dependencyResolver">Dependency resolver to add dependency information.</param>
        public static void AddAmpCorGroupDepInfos(BriroDor.Application.IMeasurement meas, 
                                                    DependencyResolver dependencyResolver)
        {
            // Callers are expected to have called AddDepInfos as well. This adds only the group
            // parameters and does not register the per-correction ones.
            IDataDictionary dic = meas.DataDictionary;
            // Group state and break state are scalars, while the range composites are arrays.
            dependencyResolver.Add(new PureSuperiorDepInfo(dic, "AmpcorGroupState"));
            dependencyResolver.Add(new PureSuperiorDepInfo(dic, "AmpcorGroupBreakState"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "AmpcorGroupRangeCompositeX"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "AmpcorGroupRangeCompositeY"));

            // As in AddDepInfos, the restart infos come after the parameter infos they react to.
            dependencyResolver.Add(new CorrectionGroupRestartDepInfo(dic));
            dependencyResolver.Add(new AmpCorrGroupAbortAndRestartDepInfo(meas));
        }

        /// <summary>
        /// Adds dependency information for MPAdapter amplitude corrections.
        /// </summary>
        /// <param name="meas">Measurement to attach to.</param>
        /// <param name="dependencyResolver">Dependency resolver to add dependency information.</param>
        public static void AddMPAdapterDepInfos(BriroDor.Application.IMeasurement meas, DependencyResolver dependencyResolver)
        {
            // This mirrors AddDepInfos for the MPAdapter parameter set. Here the RF port uses an
            // ordinary array dependency info rather than a custom port info class.
            IDataDictionary dic = meas.DataDictionary;
            dependencyResolver.Add(new MPAdapterCorrectionOnDepInfo(dic));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorState"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorY"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorX"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorFrequencyInterpolation"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorRfPort"));
            dependencyResolver.Add(new PureSuperiorDepInfo(dic, "MPAdapterAmpcorDescription"));
            // The MPAdapter corrections cover device ports RFIO0 to RFIO7, eight in all, compared
            // with RFIO1 to RFIO4 in the plain set.
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorRFIO0Device"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorRFIO1Device"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorRFIO2Device"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorRFIO3Device"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorRFIO4Device"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorRFIO5Device"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorRFIO6Device"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorRFIO7Device"));
            dependencyResolver.Add(new PureSuperiorDepInfo(dic, "MPAdapterAmpcorApplyCorrections"));
            dependencyResolver.Add(new PureSuperiorArrayDepInfo(dic, "MPAdapterAmpcorDeleted"));

            // The restart infos are again added last, after every MPAdapter parameter they depend
            // on.
            dependencyResolver.Add(new MPAdapterCorrectionRestartDepInfo(dic));
            dependencyResolver.Add(new MPAdapterAmpCorrAbortAndRestartDepInfo(meas));
        }

        /// <summary>
        /// Adds dependency information.
        /// </summary>
        /// <param name="measConfig">Measurement configuration object to check.</param>
        /// <param name="meas">Measurement to attach to.</param>
        /// <param name="dependencyResolver">Dependency resolver to add dependency information.</param>
        public static void AddDepInfos(IMeasConfig measConfig, BriroDor.Application.IMeasurement meas, DependencyResolver dependencyResolver)
        {
            // Since the dependency resolver sits in a different DLL (Common.DR)
            // we need to wrap our own flags with a wrapping method (here) that has access
            // to the measurement config and use a real dependency resolver.

            if (IsAmplitudeCorrectionEnabled(measConfig))
            {
                // When correction is disabled nothing is registered, so changes to amplitude
                // correction parameters never restart this measurement.
                AddDepInfos(meas, dependencyResolver);
            }
        }

        /// <summary>
        /// Adds dependency information for MPAdapter amplitude corrections.
        /// </summary>
        /// <param name="measConfig">Measurement configuration object to check.</param>
        /// <param name="meas">Measurement to attach to.</param>
        /// <param name="dependencyResolver">Dependency resolver to add dependency information.</param>
        public static void AddMPAdapterDepInfos(IMeasConfig measConfig, BriroDor.Application.IMeasurement meas, DependencyResolver dependencyResolver)
        {
            // Since the dependency resolver sits in a different DLL (Common.DR)
            // we need to wrap our own flags with a wrapping method (here) that has access
            // to the measurement config and use a real dependency resolver.

            if (IsMPAdapterAmplitudeCorrectionEnabled(measConfig))
            {
                // This is gated only by the MPAdapter flag, independent of the plain amplitude
                // correction flag.
                AddMPAdapterDepInfos(meas, dependencyResolver);
            }
        }
    }

}
