/*
 * Builds the measurement's dependency graph and connects a few parameter events to local handlers.
 * InitializeDR adds per-parameter InstigationDepInfo entries and specialised dependency objects,
 * some directly and some through helper factories. It then adds two aggregate entries that refer
 * to other entries by name: one for abort-and-restart and one for recalculation. Init is called
 * only after every entry has been added. InitializeEvents subscribes the minimum-attenuation,
 * frequency and diagnostic-acquisition handlers. ReprocessCalc signals a result reprocess only
 * when the measurement is neither aborted nor marked dirty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Keysight.SA.Data;
using IDataObject = Keysight.SA.Data.IDataObject;
using DataObject = Keysight.SA.Data.DataObject;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Application;
using Common.DR;
using InstConfiguration;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Implementation of the GSM Combined Measurement
    /// </summary>
    public partial class GsmCombinedMeasurement : MeasurementBase, ISAMMeasurement
    {
        /// <summary>
        /// Initializes the dependency resolver (DepInfo objects)
        /// </summary>
        private void InitializeDR()
        {
            //Defines the synchronization object for dependency resolution
            _dependencyResolver.StateLock = DataObject.SyncRoot;
            // The resolver's StateLock is set to DataObject.SyncRoot, so resolution and parameter
            // data share one lock object; tracing is then switched off for this resolver.
            _dependencyResolver.TracingOff();

            // Dependency info for New Average State. (Average Off/On)
            _dependencyResolver.Add(new InstigationDepInfo(_averageState, "AverageStateDepInfo"));

            // Dependency info for New Average Mode. (Pwr(Tot: Avg/Rms), (Last/Max) Pwr)
            _dependencyResolver.Add(new InstigationDepInfo(_averageMode, "AverageModeDepInfo"));

            // Dependency info for New Average numbers. (Number of Average for each View)
            IIntParameter averageDemodNumber = (IIntParameter)DataDictionary.SafeGet(SAMParameterNameString.AverageDemodNumber);
            // The string given to each InstigationDepInfo, here "AverageDemodNumberDepInfo", is
            // the same literal that the restart list names0 uses further down, so the two must be
            // renamed together.
            _dependencyResolver.Add(new InstigationDepInfo(averageDemodNumber, "AverageDemodNumberDepInfo"));

            // The direct cast means a null lookup result passes through as null, but an entry of a
            // different type throws InvalidCastException here.
            IIntParameter averageOrfsNumber = (IIntParameter)DataDictionary.SafeGet(SAMParameterNameString.AverageOrfsNumber);
            _dependencyResolver.Add(new InstigationDepInfo(averageOrfsNumber, "AverageOrfsNumberDepInfo"));

            IIntParameter averagePvTNumber = (IIntParameter)DataDictionary.SafeGet(SAMParameterNameString.AveragePvTNumber);
            _dependencyResolver.Add(new InstigationDepInfo(averagePvTNumber, "AveragePvTNumberDepInfo"));

            // AverageNumberDepInfo reads its parameters from DataDictionary itself; names0 refers
            // to it by the literal "AverageNumberDepInfo", not by typeof(...).Name.
            _dependencyResolver.Add(new AverageNumberDepInfo(DataDictionary));

            // Adds the trigger-related entries through the shared factory; names0 refers to one of
            // them through typeof(TriggerRestartDepInfo).Name.
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, true, true, true);

            // Lets the GSM mode factory add its own entries;
            // GsmModeParamFactory.GsmRestartDepInfoNameList later supplies the names that are
            // added to the restart list.
            GsmModeDepFactory.AddDeps(DependencyResolver, DataDictionary);

            //8355x internal preamp
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            // The preamp band and on/off entries are named in names0 by type, and their types are
            // also passed to the attenuation factory and the low band bypass entry below.
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            _dependencyResolver.Add(new IfGainAutoManDepInfo(m_ifGainAutoState));
            // IfGainStateDepInfo is built from six fields: IF gain state, IF gain auto state,
            // total attenuation, internal preamp state, center frequency and info bandwidth.
            _dependencyResolver.Add(new IfGainStateDepInfo(m_ifGainState, m_ifGainAutoState,
                m_totalAttenuation, m_internalPreampState, m_centerFreq, m_infoBw));
            // Two arrays of dependency types are handed to the attenuation factory; both include
            // GsmCenterFrequencyDepInfo, and they differ in the preamp and electronic attenuator
            // entries.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver, m_infoBw,
               new Type[] { typeof(GsmCenterFrequencyDepInfo), typeof(InternalPreampOnOffDepInfo) },
               new Type[] { typeof(GsmCenterFrequencyDepInfo), typeof(ElecAttenOnDepInfo) });
            // These factory calls receive the same DataDictionary, resolver and m_infoBw; the
            // third call also passes this measurement so that it can abort and restart it.
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_infoBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            //should also force update to these depinfos
            Type[] dependencies = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(GsmCenterFrequencyDepInfo) };
            // The three types listed above go to LowBandSwitchBypassDepInfo, which is passed as
            // the last argument to the microwave path utility together with a null and two true
            // flags.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(this.DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, dependencies));
            // "PreselAdjustDepInfo" is one of the literal names collected into names0 for abort
            // and restart.
            _dependencyResolver.Add(new InstigationDepInfo(m_preselAdjust, "PreselAdjustDepInfo"));

            //reference oscillator sma is now a preference "ExtFreqRef" but keeping this info for abort
            _dependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            // Both reference entries appear in names0, RefOscDepInfo through its type name and
            // "ExtFreqRefDepInfo" as a literal string.
            _dependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            // The signal input and input coupling names are repeated as literals in names0.
            _dependencyResolver.Add(new InstigationDepInfo(m_rfSignalInput, "SignalInputDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(m_inputCoupling, "InputCouplingDepInfo"));

            //still keeping this for abort else change in ordering may break this ( there in no problem with ordering with these two depinfos )
            _dependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));
            // The BTS and MS external gain entries are added before the entry that takes their
            // types as dependencies.
            _dependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));
            // ExtGainAbortAndRestartDepInfo receives this measurement, a true flag and the types
            // of the two gain entries just added.
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true, new Type[] { typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo) }));

            // "RadioDeviceDepInfo" is named in names0, so a change to the radio device falls under
            // the general restart list.
            _dependencyResolver.Add(new InstigationDepInfo(m_radioDevice, "RadioDeviceDepInfo"));

            //LO mode
            _dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IEnumParameter>(SAMParameterNameString.LoMode), "LoModeDepInfo"));

            //ORFS Diagnotics
            IBooleanParameter fastAverage = (IBooleanParameter)DataDictionary.SafeGet("ORFS FastAverage");
            // These ORFS parameters are looked up by literal keys instead of
            // SAMParameterNameString constants, so a key spelled differently from the dictionary's
            // would yield whatever SafeGet returns for a missing entry.
            IEnumParameter orfsModAverageMethod = (IEnumParameter)DataDictionary.SafeGet("ORFS ModAverageMethod");
            IEnumParameter orfsModAverageMethodLogBts = (IEnumParameter)DataDictionary.SafeGet("ORFS ModAverageMethodLogBts");
            IEnumParameter orfsModAverageMethodLogMs = (IEnumParameter)DataDictionary.SafeGet("ORFS ModAverageMethodLogMs");
            IEnumParameter orfsMeasType = (IEnumParameter)DataDictionary.SafeGet("ORFS MeasType");
            IEnumParameter orfsFilterType = (IEnumParameter)DataDictionary.SafeGet("ORFS FilterType");

            // Each ORFS name given here is repeated verbatim in names0.
            _dependencyResolver.Add(new InstigationDepInfo(fastAverage, "FastAverageDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(orfsModAverageMethod, "ModAverageMethodDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(orfsModAverageMethodLogBts, "ModAverageMethodLogBtsDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(orfsModAverageMethodLogMs, "ModAverageMethodLogMsDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(orfsMeasType, "OrfsMeasTypeDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(orfsFilterType, "OrfsFilterTypeDepInfo"));

            //PVT Diagnotics
            IEnumParameter pvtAverageMethod = (IEnumParameter)DataDictionary.SafeGet("PvtAverageType");
            // The PVT average type follows the same naming pattern; "PvtAverageTypeDepInfo" is
            // listed in names0.
            _dependencyResolver.Add(new InstigationDepInfo(pvtAverageMethod, "PvtAverageTypeDepInfo"));

            //Ulower half rate parameters
            IEnumParameter hwGateSource = (IEnumParameter)DataDictionary.SafeGet("HwListGateSource");
            // The gate recovery entry is a time parameter and the gate source is an enum; both are
            // looked up by literal keys and cast directly.
            ITimeParameter hwGateRecovery = (ITimeParameter)DataDictionary.SafeGet("HwListGateRecovery");

            // "GateSourceDepInfo" and "GateRecoveryDepInfo" appear in names0.
            _dependencyResolver.Add(new InstigationDepInfo(hwGateSource, "GateSourceDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(hwGateRecovery, "GateRecoveryDepInfo"));

            //DAPPVT
            _dependencyResolver.Add(new NumOfBurstsDepInfo(DataDictionary));
            // These five burst and timing entries take only DataDictionary; names0 lists all of
            // them through typeof(...).Name.
            _dependencyResolver.Add(new NumOfContBurstsDepInfo(DataDictionary));
            _dependencyResolver.Add(new MeasOffsetDepInfo(DataDictionary));
            _dependencyResolver.Add(new BurstIntervalDepInfo(DataDictionary));
            _dependencyResolver.Add(new MeasCycleTimeDepInfo(DataDictionary));

            //EdgeAttn
            IBooleanParameter useEattn = DataDictionary.SafeGet<IBooleanParameter>(SAMParameterNameString.UseEattn);
            // The Eattn parameters use the generic SafeGet<T> rather than a cast; their three
            // entry names are in names0.
            IIntParameter eAttnOffset = DataDictionary.SafeGet<IIntParameter>(SAMParameterNameString.EattnOffset);
            ITimeParameter eAttnRecovery = DataDictionary.SafeGet<ITimeParameter>(SAMParameterNameString.EattnRecovery);
            _dependencyResolver.Add(new InstigationDepInfo(useEattn, "UseEattnDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(eAttnOffset, "EattnOffsetDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(eAttnRecovery, "EattnRecoveryDepInfo"));

            //BEBOP
            IBooleanParameter spectBebopState = (IBooleanParameter)DataDictionary.SafeGet("BebopTestState");
            IIntParameter spectBebopBitmap = (IIntParameter)DataDictionary.SafeGet("BebopTestBitmap");  //This is the designated place to hold intermediate results information form bebop measurements
            // The PVT and ORFS state and bitmap parameters follow the same lookup-and-register
            // pattern as the bebop ones above.
            IBooleanParameter pvtState = (IBooleanParameter)DataDictionary.SafeGet("PvtTestState");
            IBooleanParameter pvtSecondaryState = (IBooleanParameter)DataDictionary.SafeGet("PvtSecondaryState");
            IBooleanParameter orfsState = (IBooleanParameter)DataDictionary.SafeGet("OrfsTestState");
            IIntParameter orfsBitmap = (IIntParameter)DataDictionary.SafeGet("OrfsTestBitmap");  //This is the designated place to hold intermediate results information form bebop measurements

            // All six names registered here are repeated in names0.
            _dependencyResolver.Add(new InstigationDepInfo(spectBebopState, "BebopTestStateDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(spectBebopBitmap, "BebopTestBitmapDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(pvtState, "PvtTestStateDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(pvtSecondaryState, "PvtSecondaryStateDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(orfsState, "OrfsTestStateDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(orfsBitmap, "OrfsTestBitmapDepInfo"));

            //array max supported depinfos
            _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "PvtTestBitmapArray", "PvtTestBitmapDepInfo"));
            // ParameterArraySupDepInfo takes a data key and an entry name; the names here, such as
            // "PvtTestStateBackupDepInfo", are the ones that names0 refers to.
            _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "PvtTestStateBackup", "PvtTestStateBackupDepInfo"));
            _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "PvtTestBitmapBackupArray", "PvtTestBitmapBackupDepInfo"));
            _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "PferMeasSelArray", "PferMeasSelArrayDepInfo"));
            _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "EdgeMeasSelArray", "EdgeMeasSelArrayDepInfo"));
            _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "OrfsMeasSelArray", "OrfsMeasSelArrayDepInfo"));
            _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "PvtMeasSelArray", "PvtMeasSelArrayDepInfo"));
            // The sweep count, sweep state and sweep frequency entries follow;
            // SweepFreqArrayDepInfo also receives the center frequency entry type and the parent
            // application.
            _dependencyResolver.Add(new NumOfSweepDepInfo(DataDictionary));
            _dependencyResolver.Add(new SweepStateArrayDepInfo(DataDictionary));
            _dependencyResolver.Add(new SweepFreqArrayDepInfo(DataDictionary, typeof(GsmCenterFrequencyDepInfo), _parentApp));
            // The radio format is looked up through a SAMParameterNameString constant but
            // registered under the literal "RadioFormatDepInfo", which names0 uses.
            _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, SAMParameterNameString.RadioFormat, "RadioFormatDepInfo"));
            _dependencyResolver.Add(new PresetMaskDepInfo(DataDictionary));

            //region limit packages supported depinfos
            for (int i = 0; i < 8; i++)
            {
                // The region loop runs eight times (i = 0..7) and adds 17 old-region entries per
                // index. Each of them gets the shared m_OldRegionParameterList and the integer
                // index.
                _dependencyResolver.Add(new RegionStateArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionStartTimeArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionStopTimeArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionUpperFailConditionArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionUpperAbsStartArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionUpperAbsStopAutoArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionUpperAbsStopArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionUpperRelStartArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionUpperRelStopAutoArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionUpperRelStopArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionLowerFailConditionArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionLowerAbsStartArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionLowerAbsStopAutoArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionLowerAbsStopArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionLowerRelStartArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionLowerRelStopAutoArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                _dependencyResolver.Add(new RegionLowerRelStopArrayDepInfo(m_OldRegionParameterList, DataDictionary, i));
                // m_RegionParameterList is indexed 0..7, so it needs at least eight entries or
                // this throws ArgumentOutOfRangeException or IndexOutOfRangeException; the package
                // entry gets the index as a string.
                _dependencyResolver.Add(new RegionLimitPackageDepInfo(m_RegionParameterList[i], DataDictionary, i.ToString()));
            }

            //array of ORFS mask indexed depinfos
            for (int i = 0; i < 8; i++)
            {
                // si carries the mask index as text. For i = 3, the generic entries below are
                // named "ModResBwArrayDepInfo3" and so on, with data keys like "ORFS
                // ModResBwArray_3".
                String si = i.ToString();
                _dependencyResolver.Add(new ModFreqOffsArrayDepInfo(DataDictionary, si));
                _dependencyResolver.Add(new ModStateArrayDepInfo(DataDictionary, si));
                // The resolution bandwidth and limit arrays use the generic array entry with
                // explicit names; frequency offsets and states have dedicated classes that receive
                // si.
                _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "ORFS ModResBwArray_" + si, "ModResBwArrayDepInfo" + si));
                _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "ORFS ModRelLimitArray_" + si, "ModRelLimitArrayDepInfo" + si));
                _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "ORFS ModAbsLimitArray_" + si, "ModAbsLimitArrayDepInfo" + si));
                _dependencyResolver.Add(new TransFreqOffsArrayDepInfo(DataDictionary, si));
                _dependencyResolver.Add(new TransStateArrayDepInfo(DataDictionary, si));
                _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "ORFS TransResBwArray_" + si, "TransResBwArrayDepInfo" + si));
                _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "ORFS TransRelLimitArray_" + si, "TransRelLimitArrayDepInfo" + si));
                _dependencyResolver.Add(new ParameterArraySupDepInfo(DataDictionary, "ORFS TransAbsLimitArray_" + si, "TransAbsLimitArrayDepInfo" + si));
            }

            // IsBandZeroDepInfo depends on the center frequency entry and also receives m_infoBw.
            _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_infoBw, new Type[] { typeof(GsmCenterFrequencyDepInfo) }));

            //catalog views
            _dependencyResolver.Add(new ViewDemodCatEnableDepInfo(DataDictionary));
            // The three catalog enable entries take only DataDictionary.
            _dependencyResolver.Add(new ViewOrfsCatEnableDepInfo(DataDictionary));
            _dependencyResolver.Add(new ViewPvtCatEnableDepInfo(DataDictionary));
            // The per-index view enable entries are added for the same eight indexes as the ORFS
            // masks.
            for (int i = 0; i < 8; i++)
            {
                string si = i.ToString();
                _dependencyResolver.Add(new ViewOrfsModEnableDepInfo(DataDictionary, si));
                _dependencyResolver.Add(new ViewOrfsTransEnableDepInfo(DataDictionary, si));
            }
            // The PVT test bit and enable view entries finish the catalog view section.
            _dependencyResolver.Add(new ViewPvtTestBitDepInfo(DataDictionary));
            _dependencyResolver.Add(new ViewPvtEnableDepInfo(DataDictionary));

            //general abort and restart

            //DependencyInfos that require regions re-building or re-setup
            String[] names0 =
                {
            typeof(TriggerRestartDepInfo).Name,
            "RadioDeviceDepInfo",
            typeof(GsmCenterFrequencyDepInfo).Name,
            typeof(IfGainAutoManDepInfo).Name,
            typeof(IfGainStateDepInfo).Name,
            typeof(InternalPreampOnOffDepInfo).Name,
            typeof(InternalPreampBandDepInfo).Name,
            "PreselAdjustDepInfo",
            typeof(RefOscDepInfo).Name,
                "ExtFreqRefDepInfo",
            typeof(NumOfBurstsDepInfo).Name,
            typeof(NumOfContBurstsDepInfo).Name,
            typeof(MeasOffsetDepInfo).Name,
            typeof(BurstIntervalDepInfo).Name,
            typeof(MeasCycleTimeDepInfo).Name,
            "UseEattnDepInfo",
            "EattnOffsetDepInfo",
            "EattnRecoveryDepInfo",
            "BebopTestStateDepInfo",
            "BebopTestBitmapDepInfo",
            "PvtTestStateDepInfo",
            "PvtSecondaryStateDepInfo",
            "PvtTestBitmapDepInfo",
            "PvtTestStateBackupDepInfo",
            "PvtTestBitmapBackupDepInfo",
            "OrfsTestStateDepInfo",
            "OrfsTestBitmapDepInfo",
            "ZeroSpanStateDepInfo",
            "SignalInputDepInfo",
            "InputCouplingDepInfo",
            "FastAverageDepInfo",
            "ModAverageMethodDepInfo",
            "ModAverageMethodLogBtsDepInfo",
            "ModAverageMethodLogMsDepInfo",
            "OrfsMeasTypeDepInfo",
            "OrfsFilterTypeDepInfo",
            "PvtAverageTypeDepInfo",
            "GateSourceDepInfo",
            "GateRecoveryDepInfo",
            "PferMeasSelArrayDepInfo",
            "EdgeMeasSelArrayDepInfo",
            "OrfsMeasSelArrayDepInfo",
            "PvtMeasSelArrayDepInfo",
            "RadioFormatDepInfo", 
            typeof(SweepStateArrayDepInfo).Name,
            typeof(SweepFreqArrayDepInfo).Name,        
            "ZeroSpanStateDepInfo",
            "HarmonicsStateDepInfo",
            "SweepPointsDepInfo",
            "SweepTimeDepInfo",
            typeof(RbwDepInfo).Name,
            typeof(VbwDepInfo).Name,
            typeof(DetectorDepInfo).Name,
            typeof(HarmonicsIntervalDepInfo).Name,
            "HarmonicsFreqListSCPIDepInfo",
            typeof(NumOfHarmonicsDepInfo).Name,
            typeof(MicrowavePathControlDepInfo).Name,
            "LoModeDepInfo",
            "AverageStateDepInfo",
            "AverageNumberDepInfo",
            "AverageModeDepInfo",
            "AverageDemodNumberDepInfo",
            "AverageOrfsNumberDepInfo",
            "AveragePvTNumberDepInfo"
            };

            //array of ORFS Indexed Depinfo
            System.Collections.ArrayList list = new System.Collections.ArrayList();

            // Builds the ten ORFS names for each of the eight indexes, 80 in total, using the same
            // suffix scheme as the registration loop above.
            for (int i = 0; i < 8; i++)
            {
                var si = i.ToString();
                list.Add("ModFreqOffsArrayDepInfo" + si);
                list.Add("ModStateArrayDepInfo" + si);
                list.Add("ModResBwArrayDepInfo" + si);
                list.Add("ModRelLimitArrayDepInfo" + si);
                list.Add("ModAbsLimitArrayDepInfo" + si);
                list.Add("TransFreqOffsArrayDepInfo" + si);
                list.Add("TransStateArrayDepInfo" + si);
                list.Add("TransResBwArrayDepInfo" + si);
                list.Add("TransRelLimitArrayDepInfo" + si);
                list.Add("TransAbsLimitArrayDepInfo" + si);
            }

            // ArrayList.ToArray(typeof(String)) returns a System.Array whose element type is
            // string, so the cast to String[] is needed.
            String[] names1 = (String[])list.ToArray(typeof(String));

            // The GSM mode factory supplies its own list of restart names, which are joined with
            // the local ones.
            String[] names2 = GsmModeParamFactory.GsmRestartDepInfoNameList;

            //all restart list
            String[] names = DepInfoUtility.ConcatStringArrays(names0, names1, names2);

            // The combined list is names0, then the 80 ORFS names, then the GSM mode names. Some
            // of these entries, such as RbwDepInfo or "SweepTimeDepInfo", are only added later in
            // this method.
            _dependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, names));

            //Recalc dependencies
            System.Collections.ArrayList list2 = new System.Collections.ArrayList();
            // Builds 17 region names for each index, 136 in total; for example i = 0 yields
            // "RegionStateArrayDepInfo0" through "RegionLowerRelStopArrayDepInfo0".
            for (int i = 0; i < 8; i++)
            {
                var si = i.ToString();
                list2.Add("RegionStateArrayDepInfo" + si);
                list2.Add("RegionStartTimeArrayDepInfo" + si);
                list2.Add("RegionStopTimeArrayDepInfo" + si);
                list2.Add("RegionUpperFailConditionArrayDepInfo" + si);
                list2.Add("RegionUpperAbsStartArrayDepInfo" + si);
                list2.Add("RegionUpperAbsStopAutoArrayDepInfo" + si);
                list2.Add("RegionUpperAbsStopArrayDepInfo" + si);
                list2.Add("RegionUpperRelStartArrayDepInfo" + si);
                list2.Add("RegionUpperRelStopAutoArrayDepInfo" + si);
                list2.Add("RegionUpperRelStopArrayDepInfo" + si);
                list2.Add("RegionLowerFailConditionArrayDepInfo" + si);
                list2.Add("RegionLowerAbsStartArrayDepInfo" + si);
                list2.Add("RegionLowerAbsStopAutoArrayDepInfo" + si);
                list2.Add("RegionLowerAbsStopArrayDepInfo" + si);
                list2.Add("RegionLowerRelStartArrayDepInfo" + si);
                list2.Add("RegionLowerRelStopAutoArrayDepInfo" + si);
                list2.Add("RegionLowerRelStopArrayDepInfo" + si);
            }

            // These region names go to RecalcDepInfo instead of the restart list, so region limit
            // edits lead to a recalculation request rather than an abort and restart.
            _dependencyResolver.Add(new RecalcDepInfo(this, (String[])list2.ToArray(typeof(String))));

            //no dependency
            _dependencyResolver.Add(new RbwDepInfo(DataDictionary));
            // The bandwidth, detector and harmonics entries from here on are grouped under "no
            // dependency"; several are still referenced by name in names0.
            _dependencyResolver.Add(new VbwDepInfo(DataDictionary));
            _dependencyResolver.Add(new VbwRbwAutoDepInfo(DataDictionary));
            _dependencyResolver.Add(new VbwRbwRatioDepInfo(DataDictionary));
            _dependencyResolver.Add(new DetectorDepInfo(DataDictionary));
            // The zero span, sweep points, sweep time and harmonics state names passed here match
            // the literals in names0.
            _dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>(SAMParameterNameString.ZeroSpanState), "ZeroSpanStateDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("Sweep Points"), "SweepPointsDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("Sweep Time"), "SweepTimeDepInfo"));
            _dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>(SAMParameterNameString.HarmonicsState), "HarmonicsStateDepInfo"));
            // The harmonic count, interval and enabled-harmonics entries are added through their
            // own classes; the first two are listed in names0 by type name.
            _dependencyResolver.Add(new NumOfHarmonicsDepInfo(DataDictionary));
            _dependencyResolver.Add(new HarmonicsIntervalDepInfo(DataDictionary));
            _dependencyResolver.Add(new EnabledHarmonicsDepInfo(DataDictionary));
            _dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>(SAMParameterNameString.HarmonicsFreqListSCPI), "HarmonicsFreqListSCPIDepInfo"));
            //zero span catalog
            _dependencyResolver.Add(new ViewFreqIndexDepInfo(this, DataDictionary));
            _dependencyResolver.Add(new ViewBurstIndexDepInfo(this, DataDictionary));
            // The view switch entry is registered under "ScpiViewSwitchDepInfo", the same name
            // that WpfSimpleViewSwitchDepInfo is given below.
            _dependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>(SAMParameterNameString.ViewSelect), "ScpiViewSwitchDepInfo"));
            // Maps each ViewSelect value to the view display name used by the WPF view switch; a
            // ViewSelect value missing from this table has no name entry.
            Dictionary<Enum, string> scpiStringTable = new Dictionary<Enum, string>()
            {
                {ViewSelect.SUMMARY, "Measurement List"},
                {ViewSelect.Parameter, "Parameter List"},
                {ViewSelect.RESULT, "Result Metrics"},
                {ViewSelect.PVT, "Power vs. Time"},
                {ViewSelect.ZeroSpan, "Marker Meas"},
                {ViewSelect.RFENVELOPE, "RF Envelope"}
            };
            // The WPF view switch is configured with object initialisers: the measurement info,
            // the ViewSelect data key and the name table.
            _dependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(DataDictionary, "ScpiViewSwitchDepInfo")
            {
                Measinfo = MeasurementInfo,
                ViewSwitchDataKey = SAMParameterNameString.ViewSelect,
                ViewNameTable = scpiStringTable,
            });
            // Init runs once, after every entry has been added, including the "no dependency"
            // entries that the earlier restart list names.
            _dependencyResolver.Init();
        }

        /// <summary>
        ///  Attaches DependencyResolver events to local handlers.
        /// </summary>

        private void InitializeEvents()
        {
            // The handlers below are attached by += in InitializeEvents, so a second call would
            // subscribe each handler twice.
            EventHandler eventHandler = new EventHandler(DoAbortAndRestart);

            //add to parameter event handler
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += DiagDataAcqParamGroup_UpdateDiagAcqData;

            //min atten
            //subscribe to data touched
            if (m_optAttenMinClip != null)
            {
                // The min-attenuation clip parameter is optional; it is subscribed only when the
                // field is non-null.
                m_optAttenMinClip.DataTouched += new EventHandler(OptAttenMinClip_DataTouched);
            }

            // Frequency change events are subscribed for the center frequency and info bandwidth.
            // The sweep physics string parameter's ValueChanged then shares the diagnostic
            // acquisition handler, so either source causes the same update.
            SubscribeToFrequencyChangeEvents(m_centerFreq, m_infoBw);
            
            (DataDictionary.SafeGet<IStringParameter>("PhysicsDataForSweep") as IDataObject).ValueChanged += DiagDataAcqParamGroup_UpdateDiagAcqData;
        }


        /// <summary>
        /// This function does a reprocess of the calc
        /// </summary>
        internal void ReprocessCalc()
        {
            //check if aborted; if aborted then do nothing; if _dirtyMarker is true then do nothing;
            if (m_isAborted || _dirtyMarker.Value)
            {
                // Nothing is signalled while the measurement is aborted or the dirty marker is
                // set; the caller gets no indication that the request was dropped.
                return;
            }

            // Reprocessing is requested as a measurement control event rather than run here on the
            // caller's thread.
            SignalMeasControlEv(MeasControlEv.ReprocessCalc);
        }

        /// <summary>
        /// Handle "Min Atten" changes
        /// </summary>
        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            // The flag is set before the restart is requested, so the restart already sees auto
            // attenuation as enforced.
            m_enforceAutoAtten.Value = true;
            // AbortAndRestart is called with true for every touch of the min attenuation
            // parameter, even when the value is unchanged.
            this.AbortAndRestart(true);
        }
    }
}
