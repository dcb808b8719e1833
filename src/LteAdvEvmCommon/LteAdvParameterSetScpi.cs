/*
 * Registers the LTE-Advanced SCPI command set for carriers 0 through 4 under
 * "[:SENSe]:<measNode>[:CCARrier<0,4>]". RecordScpiCommandList takes one command list per carrier,
 * removes that carrier's downlink cell ID auto-sync command and stores the five lists in the
 * manager's ParameterSetTable. AddLteCommands adds the base LTE commands and appends NB-IoT
 * commands only when the constructor flag is set.
 */
using System.Collections;
using System.Xml.XPath;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using System.Collections.Generic;
using BriroDor.Measurements.VSA;
using BriroDor.Measurements.Vsa;
using BriroDor.Physics;
using Keysight.Ccl.Api.UI.Scpi;

using Keysight.SA.AppCommon;
using Keysight.SA.Data;



namespace BriroDor.Measurements.LteAdvEvmCommon
{
    /// <summary>
    /// Description of the default LTE Advanced Parameter Scpi Set.
    /// </summary>
    public class LteAdvParameterSetScpi : LteParameterSetScpi
    {
      private bool _isNBIoTSupported;
      private string _measNode = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public LteAdvParameterSetScpi(LteAdvSAMManager manager, bool isTdd, string measNode,bool isNBIoTSupported = false)
            : base(manager, isTdd, "[:SENSe]:" + measNode + "[:CCARrier<0,4>]", 0, 4)
        {
            _measNode = measNode;
            _isNBIoTSupported = isNBIoTSupported;
        }

        /// <summary>
        /// Get the multi-instance parameter set name for each carrier
        /// </summary>
        /// <returns></returns>
        protected override string GetParamSetKey(int index)
        {
            // index is the carrier number, and the parameter set name is looked up in the
            // LteAdvCevmNameStrings table.
            return LteAdvCevmNameStrings.LteAdvParamSet[index];
        }

      protected override void RecordScpiCommandList(SortedList[] scpiCommandList)
      {
        LteAdvSAMManager s = SamManager as LteAdvSAMManager;

        ExcludeSCPICommandsFromList(scpiCommandList);
        // Each list is stored under its LteAdvComponentCarrier key, and the enum value is used as
        // the array index, so scpiCommandList must hold at least five lists.
        s.ParameterSetTable.Add(LteAdvComponentCarrier.CC0, scpiCommandList[(int)LteAdvComponentCarrier.CC0]);
        s.ParameterSetTable.Add(LteAdvComponentCarrier.CC1, scpiCommandList[(int)LteAdvComponentCarrier.CC1]);
        s.ParameterSetTable.Add(LteAdvComponentCarrier.CC2, scpiCommandList[(int)LteAdvComponentCarrier.CC2]);
        s.ParameterSetTable.Add(LteAdvComponentCarrier.CC3, scpiCommandList[(int)LteAdvComponentCarrier.CC3]);
        s.ParameterSetTable.Add(LteAdvComponentCarrier.CC4, scpiCommandList[(int)LteAdvComponentCarrier.CC4]);
      }

      private void ExcludeSCPICommandsFromList(SortedList[] scpiCommandList)
      {
          // Fixed at five to match the CCARrier<0,4> range passed to the base constructor.
          int carrierCnt = 5;
          for (int carrierIndex = 0; carrierIndex < carrierCnt; carrierIndex++) {
              // Builds keys such as ":<measNode>:CCARrier2:DLINk:SYNC:CID:AUTO". Removal happens
              // only when a list holds a key in exactly this form.
              string ueidScpi = ":" + _measNode + ":CCARrier" + carrierIndex.ToString() + ":DLINk:SYNC:CID:AUTO";
              if (scpiCommandList[carrierIndex].ContainsKey(ueidScpi)) {
                  scpiCommandList[carrierIndex].Remove(ueidScpi);
              }
          }
      }

        /// <summary>
        /// Add base LTE commands, extended by optional LteAdvanced SCPI sub-system extension objects.
        /// </summary>
        /// <param name="scpiCommandList"></param>
        /// <param name="scpiExtenders"></param>
        protected override void AddLteCommands(SortedList[] scpiCommandList, params ScpiExtender[] scpiExtenders)
        {
            // Base LTE commands are added first, so the NB-IoT commands extend the same
            // per-carrier lists.
            base.AddLteCommands(scpiCommandList, scpiExtenders);
            if (_isNBIoTSupported) {
                AddNBIoTSpecifcCommands(scpiCommandList);
            }
        }
    }
}
