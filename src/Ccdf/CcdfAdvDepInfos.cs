/*
 * Ties measurement settings together through dependency objects. Each class passes its superiors,
 * the dependencies it follows, to its base constructor, and its Adjust method reacts when they
 * change. The restart dependency only aborts and restarts the measurement. The two LTE-Advanced
 * CCDF classes let the base class adjust first, then hand the data dictionary and dependency
 * resolver to a shared helper that recomputes the interval or the offset. The digital video class
 * maps the selected radio bandwidth enum to an information bandwidth in hertz.
 */
using System;
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.StateFactories;
using BriroDor.Types;
using Xsa.Measurement.Core;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Ccdf
{
    /// <summary>
    /// Aborts and restarts the measurement whenever the trigger source or link direction changes.
    /// </summary>
    public class StateFactory_LTETDD_CCDF_RestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// Kept for the object's lifetime and used only in Adjust, so a null measurement given to
        /// the constructor fails only when Adjust runs.
        /// </summary>
        private IMeasurement _theMeas;
        /// <summary>
        /// Static and passed to the base constructor, so every instance shares the same two
        /// superiors. They are given as Type objects here, unlike the string names used in the
        /// classes below.
        /// </summary>
        static private Type[] _superiors = { typeof(TriggerSourceDepInfo), typeof(TddlteLinkDirectionDepInfo) };

        public StateFactory_LTETDD_CCDF_RestartDepInfo(IMeasurement theMeas) : base(_superiors)
        {
            _theMeas = theMeas;
        }

        public override void Adjust()
        {
            _theMeas.AbortAndRestart();
        }
    }

    /// <summary>
    /// Recomputes the LTE-Advanced CCDF measurement interval when any of the listed settings
    /// changes. The base adjustment runs first.
    /// </summary>
    public class TDDLTEADV_CCDF_MeasIntervalDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The names come from typeof(...).Name, so they follow class renames. This list differs
        /// from the offset list only by the measure-interval dependency.
        /// </summary>
        static private string[] _superiors = {  typeof (LteAnalysisTimeSlotDepInfo).Name, 
                                                typeof(LtePrachFormatDepInfo).Name,
                                                typeof(LteMeasureIntervalDepInfo).Name,
                                                typeof(TriggerSourceDepInfo).Name,
                                                typeof(TddLteAdvPredefCpLengthDepInfo).Name,
                                                typeof(TddLteAdvDwGPUpConfigDepInfo).Name,
                                                typeof(TddLteAdvUlDlAllocationDepInfo).Name,
                                                typeof(TddConfigRelativeToComponentCarrierDepInfo).Name};

        /// <summary>
        /// The governed parameter is fetched under the NameStrings.MeasInterval key, and the last
        /// argument is the name this dependency is registered under.
        /// </summary>
        public TDDLTEADV_CCDF_MeasIntervalDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>(NameStrings.MeasInterval), data, _superiors, "TDDLTEADV_CCDF_MeasIntervalDepInfo")
        {
        }

        public override void Adjust()
        {
            base.Adjust();

            // The helper works from the data dictionary and resolver held by the base class, after
            // base.Adjust has run. The offset class calls its sibling helper the same way, with
            // the same true flag.
            TddLteCcdfParamsDepInfoHelper.AdjustMeasInterval(_data, _dependencyResolver, true);
        }
    }

    /// <summary>
    /// Recomputes the LTE-Advanced CCDF measurement offset. Unlike the interval, it does not depend
    /// on the measure-interval setting.
    /// </summary>
    public class TDDLTEADV_CCDF_MeasOffsetDepInfo : DataObjDepInfo
    {
        static private string[] _superiors = {  typeof(LteAnalysisTimeSlotDepInfo).Name, 
                                                typeof(LtePrachFormatDepInfo).Name,
                                                typeof(TriggerSourceDepInfo).Name,
                                                typeof(TddLteAdvPredefCpLengthDepInfo).Name,
                                                typeof(TddLteAdvDwGPUpConfigDepInfo).Name,
                                                typeof(TddLteAdvUlDlAllocationDepInfo).Name,
                                                typeof(TddConfigRelativeToComponentCarrierDepInfo).Name};

        /// <summary>
        /// The offset parameter is looked up by a literal key rather than a NameStrings constant,
        /// so this string must match the registered parameter name exactly.
        /// </summary>
        public TDDLTEADV_CCDF_MeasOffsetDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("LTETDD_CCDF_Meas_Meas Offset"), data, _superiors, "TDDLTEADV_CCDF_MeasOffsetDepInfo")
        {
        }

        public override void Adjust()
        {
            base.Adjust();

            TddLteCcdfParamsDepInfoHelper.AdjustMeasOffset(_data, _dependencyResolver, true);
        }
    }

    /// <summary>
    /// Sets the information bandwidth to match the digital video radio bandwidth. Any other enum
    /// value leaves the bandwidth unchanged.
    /// </summary>
    public class DVBTHInfoBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Holds the parameter object, not its value, so each Adjust reads the current radio
        /// bandwidth selection.
        /// </summary>
        private IEnumParameter _radioBW;
        private IFrequencyParameter _infoBW;

        public DVBTHInfoBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency Step"), data, new Type[] { typeof(RadioBWDepInfo) })
        {
            _radioBW = data.SafeGet<IEnumParameter>("Radio BW");
            _infoBW = data.SafeGet<IFrequencyParameter>(NameStrings.InformationBw);
        }

        public override void Adjust()
        {
            // The cast assumes the parameter value uses the enumRadioBW numbering. For example,
            // BW_6 writes 6e6, that is 6 MHz.
            switch ((StateFactoryDigitalVideoModeSetup.enumRadioBW)_radioBW.Value)
            {
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_5:
                    // 5 MHz.
                    _infoBW.Value = 5e6;
                    break;

                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_6:
                    _infoBW.Value = 6e6;
                    break;

                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7:
                    _infoBW.Value = 7e6;
                    break;

                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8:
                    _infoBW.Value = 8e6;
                    break;
            }
        }
    }
}
