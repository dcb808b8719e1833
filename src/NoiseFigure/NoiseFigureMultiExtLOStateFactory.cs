/*
 * Creates and configures, in its constructor, the parameters that hold external LO source state
 * for the noise figure measurement. Four string arrays of equal size hold address, manufacturer,
 * serial number and model per source, with a count and a selected index ranged to match them. LAN
 * and GPIB entry strings, two SCPI-bound address strings and a scanning flag complete the set.
 * Each parameter's save/recall type sets how it is handled on save, recall and reset.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Keysight.SA.Data;
using Keysight.SA.Dsp;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.Graph.DrawEngine;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    [DesignerCategory("")]
    class NoiseFigureMultiExtLOStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Sets the Size of all four list arrays; m_ExtLOCount and m_SelectedExtLOIndex repeat 100
        /// as a literal MaxValue, so changing this value means changing those limits too.
        /// </summary>
        private static readonly int MAX_NUM_SOURCE = 100;

        /// <summary>
        /// All four arrays get the same Size, so a given index i refers to the same slot position
        /// in each of them.
        /// </summary>
        private Keysight.SA.Data.IStringParameterArray m_ExtLOAddressList;
        private Keysight.SA.Data.IStringParameterArray m_ExtLOManufacturerList;
        private Keysight.SA.Data.IStringParameterArray m_ExtLOSerialNumberList;
        private Keysight.SA.Data.IStringParameterArray m_ExtLOModelList;

        private Keysight.SA.Data.IIntParameter m_ExtLOCount;
        private Keysight.SA.Data.IIntParameter m_SelectedExtLOIndex;
        private Keysight.SA.Data.IBooleanParameter m_ScaningExtLO;
        private Keysight.SA.Data.IStringParameter m_LanAddressForKey;
        private Keysight.SA.Data.IStringParameter m_GpibAddressForKey;
        private Keysight.SA.Data.IStringParameter m_ExtLOAddress;
        private Keysight.SA.Data.IStringParameter m_SysLOAddress;

        public NoiseFigureMultiExtLOStateFactory(IDataDictionary dd)
            : base("NoiseFigureMultiExtLOStateFactory")
        {
            #region Initialize private variables

            // Key and Size are set before the loop because the loop bound reads Size; with Size
            // still unset the loop would fill nothing.
            m_ExtLOManufacturerList = new StringParameterArray();
            m_ExtLOManufacturerList.Key = NameStrings.NoiseFigureExtLOManufactorList;
            m_ExtLOManufacturerList.SaveRecallType = SaveRecallType.AppState;
            m_ExtLOManufacturerList.Size = MAX_NUM_SOURCE;

            // Setting both Value and DefaultValue makes every one of the 100 slots start empty and
            // return to empty when reset.
            for (int i = 0; i < m_ExtLOManufacturerList.Size; i++)
            {
                m_ExtLOManufacturerList[i].Value = string.Empty;
                m_ExtLOManufacturerList[i].DefaultValue = string.Empty;
            }

            // Same setup as the manufacturer list: AppState save/recall, MAX_NUM_SOURCE slots,
            // each cleared to empty.
            m_ExtLOAddressList = new StringParameterArray();
            m_ExtLOAddressList.Key = NameStrings.NoiseFigureExtLOAddressList;
            m_ExtLOAddressList.SaveRecallType = SaveRecallType.AppState;
            m_ExtLOAddressList.Size = MAX_NUM_SOURCE;

            for (int i = 0; i < m_ExtLOAddressList.Size; i++)
            {
                m_ExtLOAddressList[i].Value = string.Empty;
                m_ExtLOAddressList[i].DefaultValue = string.Empty;
            }

            m_ExtLOSerialNumberList = new StringParameterArray();
            m_ExtLOSerialNumberList.Key = NameStrings.NoiseFigureExtLOSerialNumberList;
            m_ExtLOSerialNumberList.SaveRecallType = SaveRecallType.AppState;
            m_ExtLOSerialNumberList.Size = MAX_NUM_SOURCE;

            for (int i = 0; i < m_ExtLOSerialNumberList.Size; i++)
            {
                m_ExtLOSerialNumberList[i].Value = string.Empty;
                m_ExtLOSerialNumberList[i].DefaultValue = string.Empty;
            }

            m_ExtLOModelList = new StringParameterArray();
            m_ExtLOModelList.Key = NameStrings.NoiseFigureExtLOModelList;
            m_ExtLOModelList.SaveRecallType = SaveRecallType.AppState;
            m_ExtLOModelList.Size = MAX_NUM_SOURCE;

            for (int i = 0; i < m_ExtLOModelList.Size; i++)
            {
                m_ExtLOModelList[i].Value = string.Empty;
                m_ExtLOModelList[i].DefaultValue = string.Empty;
            }
            // LAN and GPIB address entries are AppStateTool parameters, unlike the AppState lists
            // above; the GPIB default "19" is held as a string, not a number.
            m_LanAddressForKey = new StringParameter();
            m_LanAddressForKey.Key = NameStrings.NoiseFigureExtLOLanAddress;
            m_LanAddressForKey.DefaultValue = "0.0.0.0";
            m_LanAddressForKey.Value = m_LanAddressForKey.DefaultValue;
            m_LanAddressForKey.SaveRecallType = SaveRecallType.AppStateTool;

            m_GpibAddressForKey = new StringParameter();
            m_GpibAddressForKey.Key = NameStrings.NoiseFigureExtLOGpibAddress;
            m_GpibAddressForKey.DefaultValue = "19";
            m_GpibAddressForKey.Value = m_GpibAddressForKey.DefaultValue;
            m_GpibAddressForKey.SaveRecallType = SaveRecallType.AppStateTool;

            // Range 0 to 100 matches the array size, so a count never exceeds the number of slots.
            m_ExtLOCount = new IntParameter();
            m_ExtLOCount.Key = NameStrings.NoiseFigureExtLOCount;
            m_ExtLOCount.DefaultValue = 0;
            m_ExtLOCount.Value = m_ExtLOCount.DefaultValue;
            m_ExtLOCount.MaxValue = 100;
            m_ExtLOCount.MinValue = 0;
            m_ExtLOCount.SaveRecallType = SaveRecallType.AppState;

            // Default -1 sits below the first array index and marks no selection; AutoReset
            // save/recall type, unlike the AppState lists.
            m_SelectedExtLOIndex = new IntParameter();
            m_SelectedExtLOIndex.Key = NameStrings.SelectedExtLOIndex;
            m_SelectedExtLOIndex.DefaultValue = -1;
            m_SelectedExtLOIndex.Value = m_SelectedExtLOIndex.DefaultValue;
            m_SelectedExtLOIndex.MaxValue = 100;
            m_SelectedExtLOIndex.MinValue = -1;
            m_SelectedExtLOIndex.SaveRecallType = SaveRecallType.AutoReset;

            // m_ExtLOAddress and m_SysLOAddress share the display name "ExtLO Address" and differ
            // only in Key and SCPI path (DUT versus SYSTem).
            m_ExtLOAddress = new StringParameter();
            m_ExtLOAddress.CustomerVisible = true;
            m_ExtLOAddress.DisplayName = "ExtLO Address";
            m_ExtLOAddress.Key = NameStrings.ExtLOAddress;
            m_ExtLOAddress.SaveRecallType = SaveRecallType.AppStateTool;
            m_ExtLOAddress.DefaultValue = string.Empty;
            m_ExtLOAddress.Value = m_ExtLOAddress.DefaultValue;
            // The same SCPI string is registered as both command and query, so the value can be
            // set and read back through one path.
            _scpiExtender.SetScpiCommand(m_ExtLOAddress, ":SYSTem:COMMunicate:SOURce:DUT:ADDRess");
            _scpiExtender.SetScpiQuery(m_ExtLOAddress, ":SYSTem:COMMunicate:SOURce:DUT:ADDRess");
            // Leading and trailing whitespace is trimmed from values set on this parameter.
            m_ExtLOAddress.TrimWhitespace = true;

            m_SysLOAddress = new StringParameter();
            m_SysLOAddress.CustomerVisible = true;
            m_SysLOAddress.DisplayName = "ExtLO Address";
            m_SysLOAddress.Key = NameStrings.SysExtLOAddress;
            m_SysLOAddress.SaveRecallType = SaveRecallType.AppStateTool;
            m_SysLOAddress.DefaultValue = string.Empty;
            m_SysLOAddress.Value = m_SysLOAddress.DefaultValue;
            _scpiExtender.SetScpiCommand(m_SysLOAddress, ":SYSTem:COMMunicate:SOURce:SYSTem:ADDRess");
            _scpiExtender.SetScpiQuery(m_SysLOAddress, ":SYSTem:COMMunicate:SOURce:SYSTem:ADDRess");
            m_SysLOAddress.TrimWhitespace = true;

            // ConstState save/recall type; starts false.
            m_ScaningExtLO = new BooleanParameter();
            m_ScaningExtLO.Key = NameStrings.ScaningExtLO;
            m_ScaningExtLO.DefaultValue = false;
            m_ScaningExtLO.Value = false;
            m_ScaningExtLO.SaveRecallType = SaveRecallType.ConstState;

            #endregion
        }

    }
}
