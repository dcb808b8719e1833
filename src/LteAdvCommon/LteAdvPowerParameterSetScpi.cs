/*
 * Builds SCPI command lists for per-carrier power measurement parameter sets. The constructor
 * collects one data dictionary per carrier index. CreateCommandList passes them to AddCommands and
 * registers one sorted list per carrier in the LteAdvSAMManager's ParameterSetTable. Setting the
 * manager's CurrentSet then selects that carrier's list as its ScpiCommandTable. AddScpi adds
 * nodes from the shared command list to a tree.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class LteAdvPowerParameterSetScpi : ParameterSetScpiBase
    {
        /// <summary> Power Measurement CommandList </summary>
        private SortedList<string, ParameterSetScpiBase.IScpiData> _PowerParamSetCommandList;

        /// <summary>
        /// Power Measurement Scpi tree.
        /// </summary>
        public IDataDictionary[] PowerParamSetDictionaries { get; private set; }

        /// <summary>
        /// ParameterScpi constructor
        /// </summary>
        public LteAdvPowerParameterSetScpi(IDataDictionary appDictionary, LteAdvSAMManager manager) :
            base(manager, 0, (int)LteAdvComponentCarrier.CCLast - 1)
        {
            // Create Power Measurement Parameter Set Array
            PowerParamSetDictionaries = new IDataDictionary[(int)LteAdvComponentCarrier.CCLast];
            // Each carrier's dictionary is looked up by name from LteAdvPowerMeasParamSet for
            // indices 0 to CCLast−1, matching the range passed to the base.
            for (int i = 0; i < (int)LteAdvComponentCarrier.CCLast; i++)
            {
                PowerParamSetDictionaries[i] = appDictionary.SafeGet<IDataDictionary>(LteAdvNameStrings.LteAdvPowerMeasParamSet[i]);
            }

            // Create Power Measurement Scpi commands
            _PowerParamSetCommandList = new SortedList<string, IScpiData>();
        }

        public void CreateCommandList(params ScpiExtender[] scpiExtenders)
        {
            // One empty list per carrier index, filled by AddCommands.
            SortedList[] scpiListArray = new SortedList[(int)LteAdvComponentCarrier.CCLast];
            for (int i = 0; i < (int)LteAdvComponentCarrier.CCLast; i++)
            {
                scpiListArray[i] = new SortedList();
            }

            AddCommands(_PowerParamSetCommandList, scpiListArray, PowerParamSetDictionaries, scpiExtenders);

            // The manager must be an LteAdvSAMManager to have a ParameterSetTable.
            LteAdvSAMManager manager = SamManager as LteAdvSAMManager;
            // Dictionary.Add throws on a duplicate key, so CreateCommandList can run only once per
            // manager. CC0–CC4 are the keys registered here.
            manager.ParameterSetTable.Add(LteAdvComponentCarrier.CC0, scpiListArray[(int)LteAdvComponentCarrier.CC0]);
            manager.ParameterSetTable.Add(LteAdvComponentCarrier.CC1, scpiListArray[(int)LteAdvComponentCarrier.CC1]);
            manager.ParameterSetTable.Add(LteAdvComponentCarrier.CC2, scpiListArray[(int)LteAdvComponentCarrier.CC2]);
            manager.ParameterSetTable.Add(LteAdvComponentCarrier.CC3, scpiListArray[(int)LteAdvComponentCarrier.CC3]);
            manager.ParameterSetTable.Add(LteAdvComponentCarrier.CC4, scpiListArray[(int)LteAdvComponentCarrier.CC4]);
        }

        public void AddScpi(ScpiTree tree)
        {
            // Call after CreateCommandList, which passes the same command list to AddCommands.
            AddNodes(tree, _PowerParamSetCommandList);
        }

    }
}
