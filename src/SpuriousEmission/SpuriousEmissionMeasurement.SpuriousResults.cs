/*
 * Part of the spurious emission measurement: it works out which physics resources to lock, and
 * holds a spur-count constant, a list of parameter key names and a small result holder.
 * GetRequiredPhysicsResourceList builds on the base class list. It adds one firmware resource only
 * when standard physics locks are in use and image protection is on in mechanical track mode.
 * SpuriousResults gathers the limit-test outcome, the worst spur's frequency, range and spur
 * numbers, and a list of result records.
 */
using System;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Measurements.Common;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Utility;
using Agilent.SAPhysics.ResourceLock;
using BriroDor.InstInterfaces;

using BriroDor.MAC.SpuriousEmissionEngine;

using System.Xml.XPath;
using BriroDor.Vsa.Interfaces;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// Measurement for the MAC Spurious Emission.
    /// </summary>
    public partial class SpuriousEmissionMeasurement : MeasurementBase, IResultRecords
    {
        #region Resource Locks
        /// <summary>
        /// Gets the required physics resources (via ApplicationContext.RequestPhysicsResources).
        /// </summary>
        /// <value>Physics resource list.</value>
        /// <reqid>1142987, 1142985</reqid>
        protected override List<ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(List<ResourcesToAcquireEnum> requiredPhysicsResourceList)
        {
            // The base class fills in its resources first, so this override only adds to them. The
            // base may return null, which the next check handles.
            requiredPhysicsResourceList = base.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);


            // If the base returned null, start from an empty list so the Add below cannot fail and
            // the caller always gets back a list.
            if (requiredPhysicsResourceList == null)
            {
                requiredPhysicsResourceList = new List<ResourcesToAcquireEnum>();
            }
            // When standard physics locks are off, nothing is added and the base list is returned
            // as it is.
            if (this.UseStandardPhysicsLocks)
            {
                // Both conditions must hold: the "ImageProtectState" boolean is true and
                // "ImageProtect" equals MechanicalTrack. Because && short-circuits, "ImageProtect"
                // is only read when the state is on.
                if (_dataDictionary.SafeGet<IBooleanParameter>("ImageProtectState").Value &&
                    _dataDictionary.SafeGet<IEnumParameter>("ImageProtect").Value.Equals(SWPreselectionEnum.MechanicalTrack))
                {
                    // This runs only on the mechanical-track path. With image protection off, or
                    // set to any other mode, this resource is not requested.
                    requiredPhysicsResourceList.Add(ResourcesToAcquireEnum.FirmwareManagerProhibitPRTracking);
                }
            }
            return requiredPhysicsResourceList;
        }

        #endregion Resource Locks

        #region Constants
        /// <summary>
        /// Fixed at 10 and marked internal static, so every part of the class and assembly reads
        /// the same value.
        /// </summary>
        internal static readonly int c_MaxSpurInRange = 10;

        #endregion Constants

        #region Result Config helper with static strings 

        /// <summary>
        /// Literal names sit beside SpuriousEmissionNameStrings constants, grouped by the inline
        /// comments. Renaming a constant in SpuriousEmissionNameStrings changes the matching entry
        /// here too, but the literal strings must be edited by hand.
        /// </summary>
        static string[] MeasResultKeys = 
        { 
            // XRef
            "YRefValue",
            "Mechanical Atten",
            "Electrical Atten State",
            "Electrical Atten",
            "MechanicalAttenStepEnum",
            "YScalePerDiv",
            "Internal Preamp",
            "Internal Preamp Band",
            // Measurement
            SpuriousEmissionNameStrings.AutoScaling, 
            // Misc
            "Average State", "Average Number", "Average Mode",
            // Range Table
            SpuriousEmissionNameStrings.RangeStateArray, 
            SpuriousEmissionNameStrings.RangeStartFrequencyArray, 
            SpuriousEmissionNameStrings.RangeStopFrequencyArray, 
            SpuriousEmissionNameStrings.RangeResBwArray, 
            SpuriousEmissionNameStrings.RangeResBwModeArray,
            SpuriousEmissionNameStrings.RnageVideoBwArray, 
            SpuriousEmissionNameStrings.RangeVideoBwModeArray, 
            SpuriousEmissionNameStrings.RangeFilterTypeArray, 
            SpuriousEmissionNameStrings.RangeStartLimitArray, 
            SpuriousEmissionNameStrings.RangeStopLimitArray, 
            SpuriousEmissionNameStrings.RangeLimitModeArray, 
            SpuriousEmissionNameStrings.RangePeakExcursionArray, 
            SpuriousEmissionNameStrings.RangePeakThresholdArray, 
            SpuriousEmissionNameStrings.RangeDetector1Array,
            SpuriousEmissionNameStrings.RangeDetector2Array,
            SpuriousEmissionNameStrings.RangeSweepTimeArray, 
            SpuriousEmissionNameStrings.RangeSweepTimeModeArray, 
            SpuriousEmissionNameStrings.RangePointsArray, 
            SpuriousEmissionNameStrings.RangePointsModeArray, 
            SpuriousEmissionNameStrings.RangeIfGainStateArray,
            SpuriousEmissionNameStrings.RangeIfGainAutoArray,
            // Result Configuration
            SpuriousEmissionNameStrings.MeasType,
            SpuriousEmissionNameStrings.ReportModeSelection,
            // Trigger
            "TriggerSource",
            "Line Trigger Slope", "Line Trigger Delay", "Line Trigger Delay State",
            "External Array Trigger Level", "External Array Trigger Slope", "External Array Trigger Delay", "External Array Trigger Delay State",
            "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope", "RFBurst Trigger Delay", "RFBurst Trigger Delay State",
            "Periodic Timer Period", "Periodic Timer Offset", "Periodic Timer Reset Offset Display", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State",
            "Automatic Trigger Time", "Automatic Trigger Time State",
            "Trigger Holdoff", "Trigger Holdoff State",
            SpuriousEmissionNameStrings.AutoSweepTimeRules,
            // Sweep Type
            SpuriousEmissionNameStrings.SweepTypeAuto, 
            // Avoid Sharing
            "Input Port",
        };

        #endregion
        #region Parameter Group (for ResultViews)
        /// <summary>
        /// Group holding local variables and their copies (temp variables) that are needed to be passed/shared between SpuriousEmissionHwConfigurer, SpurListProcessor, and ResultSender.
        /// </summary>
        private class SpuriousResults
        {
            /// <summary>
            /// Holds the pass/fail outcome of the limit test. It starts as false until something
            /// sets it.
            /// </summary>
            public bool LimitTestResult { get; set; }
            public double WorstSpurFreq { get; set; }
            /// <summary>
            /// WorstRangeNum and WorstSpurNum start at 0 until they are set. The range-number key
            /// comment in SpuriousEmissionNameStrings counts ranges from 1, so 0 can show that no
            /// worst spur has been recorded.
            /// </summary>
            public int WorstRangeNum { get; set; }
            public int WorstSpurNum { get; set; }
            /// <summary>
            /// The setter is private, so only the constructor assigns this list. Callers can add to
            /// it but cannot replace it.
            /// </summary>
            public List<ResultRecord> Records { get; private set; }

            public SpuriousResults()
            {
                // Creating the list here means Records is never null after construction, so code
                // adding records needs no null check.
                Records = new List<ResultRecord>();
            }
        }
        #endregion


    }
}
