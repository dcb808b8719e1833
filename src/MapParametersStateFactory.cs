/*
 * Builds one set of OFDMA demodulation map parameters per instance, each keyed as the given prefix
 * followed by a fixed DemodOfdmaMap_ name, and provides static helpers that preset those
 * parameters through a dictionary. The constructor takes a prefix and a DataDictionary. Under a
 * lock on DataObject.SyncRoot it gives every field a key, an element type, a default and a start
 * value equal to that default. Most fields are list parameters for downlink and uplink zones and
 * bursts, plus a few scalar settings for the whole map. PresetDLMapParameters and
 * PresetULMapParameters need no instance: they rebuild the same key strings from a prefix, fetch
 * the parameters from an IDataDictionary and call Preset on each, so their prefix must match the
 * one used at construction.
 */
namespace BriroDor.Measurements
{
    using BriroDor.Application;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using System.ComponentModel;

    /// <summary>
    /// An empty designer category is the usual way to keep Visual Studio from opening a component
    /// class in its visual designer, so the class opens as code. The class hands StateFactoryBase a
    /// name ending in MapParameterStateFactory and keeps every parameter in a private field.
    /// </summary>
    [DesignerCategory("")]
    public class MapParametersStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Dictionary passed to the public constructors; the private constructor leaves it null.
        /// </summary>
        private DataDictionary m_Data;
        /// <summary>
        /// Frame count for the whole map, with a MinValue of 0 and a default and start value of 1.
        /// </summary>
        private IIntParameter m_MapFrameCount = new IntParameter();
        private IStringParameter m_MapName = new StringParameter();
        /// <summary>
        /// Auto-detect flag whose default is derived from the prefix text rather than fixed; see
        /// InitializeDataObjects.
        /// </summary>
        private IBooleanParameter m_MapNeedAutoDetect = new BooleanParameter();
        /// <summary>
        /// Scalar flag whose default and start value are true; neither preset helper touches it,
        /// nor the frame count, map name or auto-detect flag.
        /// </summary>
        private IBooleanParameter m_RefreshMap = new BooleanParameter();

        #region Downlink Zone Map
        /// <summary>
        /// Each list field below keeps values per zone or per burst; every default set in
        /// InitializeDataObjects is built from a one-element array or from a single value.
        /// </summary>
        private IListParameter m_MapDlZoneCount = new ListParameter();
        /// <summary>
        /// This uplink zone count is declared among the downlink zone fields, but its key is
        /// DemodOfdmaMap_UL_ZoneCount, so PresetULMapParameters, not the downlink helper, presets
        /// it.
        /// </summary>
        private IListParameter m_MapUlZoneCount = new ListParameter();
        /// <summary>
        /// The downlink burst count sits with the zone fields, and PresetDLMapParameters presets it
        /// in its zone group, before the burst group.
        /// </summary>
        private IListParameter m_MapDlBurstCount = new ListParameter();
        /// <summary>
        /// One active flag per downlink zone; the default list holds a single true.
        /// </summary>
        private IListParameter m_MapDlZoneActive = new ListParameter();
        private IListParameter m_MapDlAmcType = new ListParameter();
        private IListParameter m_MapDlIdCell = new ListParameter();
        private IListParameter m_MapDlIdCellCouple = new ListParameter();
        private IListParameter m_MapDlZoneLen = new ListParameter();
        private IListParameter m_MapDlLocked = new ListParameter();

        private IListParameter m_MapDlZoneName = new ListParameter();
        private IListParameter m_MapDlPrbsId = new ListParameter();
        private IListParameter m_MapDlZoneSymbolOffset = new ListParameter();
        private IListParameter m_MapDlUseAllSc = new ListParameter();
        private IListParameter m_MapDlWrapType = new ListParameter();
        private IListParameter m_MapDlZoneType = new ListParameter();
        private IListParameter m_MapDlDedicatedPilot = new ListParameter();
        private IListParameter m_MapDlStcType = new ListParameter();
        private IListParameter m_MapDlStcMatrix = new ListParameter();
        #endregion
        #region Downlink Burst Map
        /// <summary>
        /// Downlink burst fields; PresetDLMapParameters fetches and presets them as its second
        /// group, after every zone-level parameter has already been preset.
        /// </summary>
        private IListParameter m_MapDlBurstActive = new ListParameter();
        private IListParameter m_MapDlAllocType = new ListParameter();
        private IListParameter m_MapDlBoost = new ListParameter();
        private IListParameter m_MapDlBurstType = new ListParameter();
        private IListParameter m_MapDlColorIndex = new ListParameter();
        private IListParameter m_MapDlModType = new ListParameter();
        private IListParameter m_MapDlModTypeWithRate = new ListParameter();
        private IListParameter m_MapDlBurstName = new ListParameter();
        private IListParameter m_MapDlSubchannelOffset = new ListParameter();
        private IListParameter m_MapDlSubchannelInterval = new ListParameter();
        /// <summary>
        /// Burst symbol offset, keyed DL_SymbolOffset. It is a separate parameter from the zone
        /// field m_MapDlZoneSymbolOffset, keyed DL_SymOffset, so the two similar keys must not be
        /// swapped.
        /// </summary>
        private IListParameter m_MapDlSymbolOffset = new ListParameter();
        private IListParameter m_MapDlSymbolInterval = new ListParameter();
        #endregion
        #region Uplink Zone Map
        /// <summary>
        /// Uplink zone fields; compared with the downlink zone set they add a gap and subchannel
        /// rotation and have no PRBS ID, STC or dedicated pilot entries.
        /// </summary>
        private IListParameter m_MapUlBurstCount = new ListParameter();
        private IListParameter m_MapUlZoneActive = new ListParameter();
        private IListParameter m_MapUlAmcType = new ListParameter();
        private IListParameter m_MapUlIdCell = new ListParameter();
        private IListParameter m_MapUlGap = new ListParameter();
        private IListParameter m_MapUlZoneLen = new ListParameter();
        private IListParameter m_MapUlLocked = new ListParameter();

        private IListParameter m_MapUlZoneName = new ListParameter();
        private IListParameter m_MapUlZoneSymbolOffset = new ListParameter();
        private IListParameter m_MapUlWrapType = new ListParameter();
        private IListParameter m_MapUlZoneType = new ListParameter();
        private IListParameter m_MapUlUseSubchRotate = new ListParameter();
        #endregion
        #region Uplink Burst Map
        /// <summary>
        /// Uplink burst fields, matching the downlink burst set plus an STC mode and a pilot
        /// pattern.
        /// </summary>
        private IListParameter m_MapUlBurstActive = new ListParameter();
        private IListParameter m_MapUlAllocType = new ListParameter();
        private IListParameter m_MapUlBoost = new ListParameter();
        private IListParameter m_MapUlBurstType = new ListParameter();
        private IListParameter m_MapUlColorIndex = new ListParameter();
        private IListParameter m_MapUlModType = new ListParameter();
        private IListParameter m_MapUlModTypeWithRate = new ListParameter();
        private IListParameter m_MapUlBurstName = new ListParameter();
        private IListParameter m_MapUlSubchannelOffset = new ListParameter();
        private IListParameter m_MapUlSubchannelInterval = new ListParameter();
        private IListParameter m_MapUlSymbolOffset = new ListParameter();
        private IListParameter m_MapUlSymbolInterval = new ListParameter();
        private IListParameter m_MapUlStcMode = new ListParameter();
        private IListParameter m_MapUlPilotPattern = new ListParameter();
        #endregion

        /// <summary>
        /// Private parameterless constructor; it names the base with no prefix, leaves m_Data null
        /// and does not call InitializeDataObjects, so fields created through it keep no keys or
        /// defaults.
        /// </summary>
        private MapParametersStateFactory()
            : base("MapParameterStateFactory")
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Delegates with an empty prefix, so the keys are the bare names; for example the frame
        /// count key is DemodOfdmaMap_Count.
        /// </summary>
        public MapParametersStateFactory(DataDictionary dic)
            : this(string.Empty, dic)
        {
        }

        /// <summary>
        /// The base name and every key begin with prefix, so instances built with "A_" and "B_" get
        /// the distinct keys A_DemodOfdmaMap_Count and B_DemodOfdmaMap_Count. A null prefix
        /// concatenates as empty text, but the auto-detect check passes it to Regex.IsMatch, which
        /// throws ArgumentNullException for a null input.
        /// </summary>
        public MapParametersStateFactory(string prefix, DataDictionary dic)
            : base(prefix + "MapParameterStateFactory")
        {
            this.m_Data = dic;
            // The same prefix given to the base is passed on, so every key built inside shares it.
            this.InitializeDataObjects(prefix);
        }

        /// <summary>
        /// Empty body; only the private constructor calls it.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Every block below follows one order: set the key, set the element type where one is
        /// given, set the default, then set Value to that default. As a result, a newly built
        /// instance reports its defaults as its current values.
        /// </summary>
        private void InitializeDataObjects(string prefix)
        {
            // The whole setup holds the lock on the shared DataObject.SyncRoot object, so other
            // code that locks the same object cannot run while keys and values are being assigned.
            lock (DataObject.SyncRoot)
            {
                // Each of these three element-type objects is shared by every list of that element
                // kind, so one IntParameter describes the elements of all the int lists here. Each
                // enum list gets its own EnumParameter instead.
                IIntParameter elementType = new IntParameter();
                IBooleanParameter boolElementType = new BooleanParameter();
                IStringParameter stringElementType = new StringParameter();
                //Map overall:
                m_MapFrameCount.Key = prefix + "DemodOfdmaMap_Count";
                // Lower bound of 0 for the frame count; the default and start value are both 1.
                m_MapFrameCount.MinValue = 0;
                m_MapFrameCount.DefaultValue = 1;
                m_MapFrameCount.Value = 1;

                m_MapName.Key = prefix + "DemodOfdmaMap_Name";
                m_MapName.DefaultValue = "DefaultMap";
                m_MapName.Value = "DefaultMap";

                m_MapNeedAutoDetect.Key = prefix + "DemodOfdmaMap_AutoDetect";
                // Regex.IsMatch looks for "Auto" anywhere in the prefix and is case-sensitive. A
                // prefix of "AutoDL_" or "DLAuto" gives true; "auto_" or an empty prefix gives
                // false. The start value then copies this default.
                m_MapNeedAutoDetect.DefaultValue = System.Text.RegularExpressions.Regex.IsMatch(prefix, "Auto");
                m_MapNeedAutoDetect.Value = m_MapNeedAutoDetect.DefaultValue;

                //Downlink Zone Map
                m_MapDlZoneCount.Key = prefix + "DemodOfdmaMap_DL_ZoneCount";
                m_MapDlZoneCount.ElementType = elementType;
                // int[] { 1 } gives a single entry of 1. The uplink zone count and both burst
                // counts use the same default.
                m_MapDlZoneCount.DefaultValue = new ListValue(new int[] { 1 });
                m_MapDlZoneCount.Value = m_MapDlZoneCount.DefaultValue;

                m_MapUlZoneCount.Key = prefix + "DemodOfdmaMap_UL_ZoneCount";
                m_MapUlZoneCount.ElementType = elementType;
                m_MapUlZoneCount.DefaultValue = new ListValue(new int[] { 1 });
                m_MapUlZoneCount.Value = m_MapUlZoneCount.DefaultValue;

                m_MapDlBurstCount.Key = prefix + "DemodOfdmaMap_DL_BurstCount";
                m_MapDlBurstCount.ElementType = elementType;
                m_MapDlBurstCount.DefaultValue = new ListValue(new int[] { 1 });
                m_MapDlBurstCount.Value = m_MapDlBurstCount.DefaultValue;

                m_MapDlZoneActive.Key = prefix + "DemodOfdmaMap_DL_ZoneActive";
                m_MapDlZoneActive.ElementType = boolElementType;
                m_MapDlZoneActive.DefaultValue = new ListValue(new bool[] { true });
                m_MapDlZoneActive.Value = m_MapDlZoneActive.DefaultValue;

                m_MapDlAmcType.Key = prefix + "DemodOfdmaMap_DL_AmcType";
                // Each enum list builds its element type as an EnumParameter of its own enum, with
                // the arguments true and null. This default explicitly names Type1_6 for its one
                // entry, and the uplink AMC type list uses the same value.
                m_MapDlAmcType.ElementType = new EnumParameter<VsaOFDMAZoneAMCType>(true, null);
                m_MapDlAmcType.DefaultValue = new ListValue(new VsaOFDMAZoneAMCType[] { VsaOFDMAZoneAMCType.Type1_6 });
                m_MapDlAmcType.Value = m_MapDlAmcType.DefaultValue;

                m_MapDlIdCell.Key = prefix + "DemodOfdmaMap_DL_IDCell";
                m_MapDlIdCell.ElementType = elementType;
                // new int[1] is one element holding 0, so the default is { 0 }. The same form
                // recurs below: new bool[1] gives { false }, new double[1] gives { 0.0 }, and an
                // enum array of length one holds that enum's zero value, whichever member that is.
                m_MapDlIdCell.DefaultValue = new ListValue(new int[1]);
                m_MapDlIdCell.Value = m_MapDlIdCell.DefaultValue;

                m_MapDlIdCellCouple.Key = prefix + "DemodOfdmaMap_DL_IDCellCouple";
                m_MapDlIdCellCouple.ElementType = boolElementType;
                // The default and the current value are both a single true entry.
                m_MapDlIdCellCouple.DefaultValue = new ListValue(new bool[] { true });
                m_MapDlIdCellCouple.Value = m_MapDlIdCellCouple.DefaultValue;

                m_MapDlZoneLen.Key = prefix + "DemodOfdmaMap_DL_Len";
                m_MapDlZoneLen.ElementType = elementType;
                // Downlink zone length defaults to 2, while the uplink zone length defaults to 3.
                m_MapDlZoneLen.DefaultValue = new ListValue(new int[] { 2 });
                m_MapDlZoneLen.Value = m_MapDlZoneLen.DefaultValue;

                m_MapDlLocked.Key = prefix + "DemodOfdmaMap_DL_Locked";
                m_MapDlLocked.ElementType = boolElementType;
                m_MapDlLocked.DefaultValue = new ListValue(new bool[1]);
                m_MapDlLocked.Value = m_MapDlLocked.DefaultValue;

                m_MapDlZoneName.Key = prefix + "DemodOfdmaMap_DL_ZoneName";
                m_MapDlZoneName.ElementType = stringElementType;
                // Default zone name Zone01; the uplink zone name list starts with "unnamed"
                // instead.
                m_MapDlZoneName.DefaultValue = new ListValue(new string[] { "Zone01" });
                m_MapDlZoneName.Value = m_MapDlZoneName.DefaultValue;

                m_MapDlPrbsId.Key = prefix + "DemodOfdmaMap_DL_PrbsID";
                m_MapDlPrbsId.ElementType = elementType;
                m_MapDlPrbsId.DefaultValue = new ListValue(new int[1]);
                m_MapDlPrbsId.Value = m_MapDlPrbsId.DefaultValue;

                m_MapDlZoneSymbolOffset.Key = prefix + "DemodOfdmaMap_DL_SymOffset";
                m_MapDlZoneSymbolOffset.ElementType = elementType;
                // Downlink zone symbol offset starts at 1, whereas the uplink zone symbol offset
                // starts at 0.
                m_MapDlZoneSymbolOffset.DefaultValue = new ListValue(new int[] { 1 });
                m_MapDlZoneSymbolOffset.Value = m_MapDlZoneSymbolOffset.DefaultValue;

                m_MapDlUseAllSc.Key = prefix + "DemodOfdmaMap_DL_UseAllSC";
                m_MapDlUseAllSc.ElementType = boolElementType;
                m_MapDlUseAllSc.DefaultValue = new ListValue(new bool[1]);
                m_MapDlUseAllSc.Value = m_MapDlUseAllSc.DefaultValue;

                m_MapDlWrapType.Key = prefix + "DemodOfdmaMap_DL_WrapType";
                m_MapDlWrapType.ElementType = new EnumParameter<VsaOFDMAWrapType>(true, null);
                m_MapDlWrapType.DefaultValue = new ListValue(new VsaOFDMAWrapType[1]);
                m_MapDlWrapType.Value = m_MapDlWrapType.DefaultValue;

                m_MapDlZoneType.Key = prefix + "DemodOfdmaMap_DL_ZoneType";
                m_MapDlZoneType.ElementType = new EnumParameter<VsaOFDMADownlinkZoneType>(true, null);
                m_MapDlZoneType.DefaultValue = new ListValue(new VsaOFDMADownlinkZoneType[1]);
                m_MapDlZoneType.Value = m_MapDlZoneType.DefaultValue;

                m_MapDlDedicatedPilot.Key = prefix + "DemodOfdmaMap_DL_DedicPilots";
                m_MapDlDedicatedPilot.ElementType = boolElementType;
                m_MapDlDedicatedPilot.DefaultValue = new ListValue(new bool[1]);
                m_MapDlDedicatedPilot.Value = m_MapDlDedicatedPilot.DefaultValue;

                m_MapDlStcType.Key = prefix + "DemodOfdmaMap_DL_StcType";
                m_MapDlStcType.ElementType = new EnumParameter<VsaOFDMADownlinkZoneStcType>(true, null);
                m_MapDlStcType.DefaultValue = new ListValue(new VsaOFDMADownlinkZoneStcType[1]);
                m_MapDlStcType.Value = m_MapDlStcType.DefaultValue;

                m_MapDlStcMatrix.Key = prefix + "DemodOfdmaMap_DL_StcMatrix";
                m_MapDlStcMatrix.ElementType = new EnumParameter<VsaOFDMADownlinkZoneStcMatrix>(true, null);
                m_MapDlStcMatrix.DefaultValue = new ListValue(new VsaOFDMADownlinkZoneStcMatrix[1]);
                m_MapDlStcMatrix.Value = m_MapDlStcMatrix.DefaultValue;
                //Downlink Zone Map END
                //Downlink Burst Map
                m_MapDlBurstActive.Key = prefix + "DemodOfdmaMap_DL_BurstActive";
                m_MapDlBurstActive.ElementType = boolElementType;
                m_MapDlBurstActive.DefaultValue = new ListValue(new bool[] { true });
                m_MapDlBurstActive.Value = m_MapDlBurstActive.DefaultValue;

                m_MapDlAllocType.Key = prefix + "DemodOfdmaMap_DL_AllocType";
                m_MapDlAllocType.ElementType = new EnumParameter<VsaOFDMABurstAllocType>(true, null);
                m_MapDlAllocType.DefaultValue = new ListValue(new VsaOFDMABurstAllocType[1]);
                m_MapDlAllocType.Value = m_MapDlAllocType.DefaultValue;

                m_MapDlBoost.Key = prefix + "DemodOfdmaMap_DL_Boost";
                m_MapDlBoost.DefaultValue = new ListValue(new double[1]);
                m_MapDlBoost.Value = m_MapDlBoost.DefaultValue;

                m_MapDlBurstType.Key = prefix + "DemodOfdmaMap_DL_BurstType";
                m_MapDlBurstType.ElementType = new EnumParameter<VsaOFDMADownlinkBurstType>(true, null);
                // The first downlink burst defaults to the FCH burst type. Together with the burst
                // name <FCH> and modulation QPSK set below, this makes the default burst lists
                // describe one burst.
                m_MapDlBurstType.DefaultValue = new ListValue(new VsaOFDMADownlinkBurstType[] { VsaOFDMADownlinkBurstType.FCH });
                m_MapDlBurstType.Value = m_MapDlBurstType.DefaultValue;

                m_MapDlColorIndex.Key = prefix + "DemodOfdmaMap_DL_ColorIndex";
                m_MapDlColorIndex.ElementType = elementType;
                // Downlink color index default is 80; the uplink burst color index defaults to 1.
                m_MapDlColorIndex.DefaultValue = new ListValue(new int[] { 80 });
                m_MapDlColorIndex.Value = m_MapDlColorIndex.DefaultValue;

                m_MapDlModType.Key = prefix + "DemodOfdmaMap_DL_ModType";
                m_MapDlModType.ElementType = new EnumParameter<VsaOFDMADataToneModFmt>(true, null);
                m_MapDlModType.DefaultValue = new ListValue(new VsaOFDMADataToneModFmt[] { VsaOFDMADataToneModFmt.QPSK });
                m_MapDlModType.Value = m_MapDlModType.DefaultValue;

                m_MapDlModTypeWithRate.Key = prefix + "DemodOfdmaMap_DL_ModTypeWithRate";
                m_MapDlModTypeWithRate.ElementType = new EnumParameter<VsaOFDMADataToneModFmtWithCR>(true, null);
                m_MapDlModTypeWithRate.DefaultValue = new ListValue(new VsaOFDMADataToneModFmtWithCR[1]);
                m_MapDlModTypeWithRate.Value = m_MapDlModTypeWithRate.DefaultValue;

                m_MapDlBurstName.Key = prefix + "DemodOfdmaMap_DL_BurstName";
                m_MapDlBurstName.ElementType = stringElementType;
                m_MapDlBurstName.DefaultValue = new ListValue(new string[] { "<FCH>" });
                m_MapDlBurstName.Value = m_MapDlBurstName.DefaultValue;

                m_MapDlSubchannelOffset.Key = prefix + "DemodOfdmaMap_DL_SubchannelOffset";
                m_MapDlSubchannelOffset.ElementType = elementType;
                m_MapDlSubchannelOffset.DefaultValue = new ListValue(new int[1]);
                m_MapDlSubchannelOffset.Value = m_MapDlSubchannelOffset.DefaultValue;

                m_MapDlSubchannelInterval.Key = prefix + "DemodOfdmaMap_DL_SubchannelInterval";
                m_MapDlSubchannelInterval.ElementType = elementType;
                // Downlink subchannel interval 4 and symbol interval 2; the uplink burst lists use
                // 1 and 3.
                m_MapDlSubchannelInterval.DefaultValue = new ListValue(new int[] { 4 });
                m_MapDlSubchannelInterval.Value = m_MapDlSubchannelInterval.DefaultValue;

                m_MapDlSymbolOffset.Key = prefix + "DemodOfdmaMap_DL_SymbolOffset";
                m_MapDlSymbolOffset.ElementType = elementType;
                m_MapDlSymbolOffset.DefaultValue = new ListValue(new int[1]);
                m_MapDlSymbolOffset.Value = m_MapDlSymbolOffset.DefaultValue;

                m_MapDlSymbolInterval.Key = prefix + "DemodOfdmaMap_DL_SymbolInterval";
                m_MapDlSymbolInterval.ElementType = elementType;
                m_MapDlSymbolInterval.DefaultValue = new ListValue(new int[] { 2 });
                m_MapDlSymbolInterval.Value = m_MapDlSymbolInterval.DefaultValue;
                //Downlink Burst Map END
                //Uplink Zone Map
                m_MapUlBurstCount.Key = prefix + "DemodOfdmaMap_UL_BurstCount";
                m_MapUlBurstCount.ElementType = elementType;
                m_MapUlBurstCount.DefaultValue = new ListValue(new int[] { 1 });
                m_MapUlBurstCount.Value = m_MapUlBurstCount.DefaultValue;

                m_MapUlZoneActive.Key = prefix + "DemodOfdmaMap_UL_ZoneActive";
                m_MapUlZoneActive.ElementType = boolElementType;
                // Several uplink zone lists, starting here, pass a single value to ListValue
                // rather than an array, which none of the downlink lists do. A block edited later
                // should keep to the form it already uses.
                m_MapUlZoneActive.DefaultValue = new ListValue(true);
                m_MapUlZoneActive.Value = m_MapUlZoneActive.DefaultValue;

                m_MapUlAmcType.Key = prefix + "DemodOfdmaMap_UL_AmcType";
                m_MapUlAmcType.ElementType = new EnumParameter<VsaOFDMAZoneAMCType>(true, null);
                m_MapUlAmcType.DefaultValue = new ListValue(VsaOFDMAZoneAMCType.Type1_6);
                m_MapUlAmcType.Value = m_MapUlAmcType.DefaultValue;

                m_MapUlIdCell.Key = prefix + "DemodOfdmaMap_UL_IDCell";
                m_MapUlIdCell.ElementType = elementType;
                m_MapUlIdCell.DefaultValue = new ListValue(0);
                m_MapUlIdCell.Value = m_MapUlIdCell.DefaultValue;

                m_MapUlGap.Key = prefix + "DemodOfdmaMap_UL_Gap";
                m_MapUlGap.ElementType = elementType;
                m_MapUlGap.DefaultValue = new ListValue(0);
                m_MapUlGap.Value = m_MapUlGap.DefaultValue;

                m_MapUlZoneLen.Key = prefix + "DemodOfdmaMap_UL_Len";
                m_MapUlZoneLen.ElementType = elementType;
                m_MapUlZoneLen.DefaultValue = new ListValue(3);
                m_MapUlZoneLen.Value = m_MapUlZoneLen.DefaultValue;

                m_MapUlLocked.Key = prefix + "DemodOfdmaMap_UL_Locked";
                m_MapUlLocked.ElementType = boolElementType;
                m_MapUlLocked.DefaultValue = new ListValue(false);
                m_MapUlLocked.Value = m_MapUlLocked.DefaultValue;

                m_MapUlZoneName.Key = prefix + "DemodOfdmaMap_UL_ZoneName";
                m_MapUlZoneName.ElementType = stringElementType;
                m_MapUlZoneName.DefaultValue = new ListValue(new string[] { "unnamed" });
                m_MapUlZoneName.Value = m_MapUlZoneName.DefaultValue;

                m_MapUlZoneSymbolOffset.Key = prefix + "DemodOfdmaMap_UL_SymOffset";
                m_MapUlZoneSymbolOffset.ElementType = elementType;
                m_MapUlZoneSymbolOffset.DefaultValue = new ListValue(0);
                m_MapUlZoneSymbolOffset.Value = m_MapUlZoneSymbolOffset.DefaultValue;

                m_MapUlWrapType.Key = prefix + "DemodOfdmaMap_UL_WrapType";
                m_MapUlWrapType.ElementType = new EnumParameter<VsaOFDMAWrapType>(true, null);
                // Uplink wrap type explicitly names Sym, whereas the downlink wrap type takes the
                // enum's zero value.
                m_MapUlWrapType.DefaultValue = new ListValue(new VsaOFDMAWrapType[] { VsaOFDMAWrapType.Sym });
                m_MapUlWrapType.Value = m_MapUlWrapType.DefaultValue;

                m_MapUlZoneType.Key = prefix + "DemodOfdmaMap_UL_ZoneType";
                m_MapUlZoneType.ElementType = new EnumParameter<VsaOFDMAUplinkZoneType>(true, null);
                // Uplink zone type defaults to PUSC.
                m_MapUlZoneType.DefaultValue = new ListValue(VsaOFDMAUplinkZoneType.PUSC);
                m_MapUlZoneType.Value = m_MapUlZoneType.DefaultValue;

                m_MapUlUseSubchRotate.Key = prefix + "DemodOfdmaMap_UL_UseSubchRotate";
                m_MapUlUseSubchRotate.ElementType = boolElementType;
                m_MapUlUseSubchRotate.DefaultValue = new ListValue(new bool[1]);
                m_MapUlUseSubchRotate.Value = m_MapUlUseSubchRotate.DefaultValue;
                //Uplink Zone Map END
                //Uplink Burst Map
                m_MapUlBurstActive.Key = prefix + "DemodOfdmaMap_UL_BurstActive";
                m_MapUlBurstActive.ElementType = boolElementType;
                m_MapUlBurstActive.DefaultValue = new ListValue(new bool[] { true });
                m_MapUlBurstActive.Value = m_MapUlBurstActive.DefaultValue;

                m_MapUlAllocType.Key = prefix + "DemodOfdmaMap_UL_AllocType";
                m_MapUlAllocType.ElementType = new EnumParameter<VsaOFDMABurstAllocType>(true, null);
                // Uplink allocation type defaults to Wrap, whereas the downlink allocation type
                // takes the enum's zero value.
                m_MapUlAllocType.DefaultValue = new ListValue(new VsaOFDMABurstAllocType[] { VsaOFDMABurstAllocType.Wrap });
                m_MapUlAllocType.Value = m_MapUlAllocType.DefaultValue;

                m_MapUlBoost.Key = prefix + "DemodOfdmaMap_UL_Boost";
                m_MapUlBoost.DefaultValue = new ListValue(new double[1]);
                m_MapUlBoost.Value = m_MapUlBoost.DefaultValue;

                m_MapUlBurstType.Key = prefix + "DemodOfdmaMap_UL_BurstType";
                m_MapUlBurstType.ElementType = new EnumParameter<VsaOFDMAUplinkBurstType>(true, null);
                m_MapUlBurstType.DefaultValue = new ListValue(new VsaOFDMAUplinkBurstType[1]);
                m_MapUlBurstType.Value = m_MapUlBurstType.DefaultValue;

                m_MapUlColorIndex.Key = prefix + "DemodOfdmaMap_UL_ColorIndex";
                m_MapUlColorIndex.ElementType = elementType;
                m_MapUlColorIndex.DefaultValue = new ListValue(new int[] { 1 });
                m_MapUlColorIndex.Value = m_MapUlColorIndex.DefaultValue;

                m_MapUlModType.Key = prefix + "DemodOfdmaMap_UL_ModType";
                m_MapUlModType.ElementType = new EnumParameter<VsaOFDMADataToneModFmt>(true, null);
                m_MapUlModType.DefaultValue = new ListValue(new VsaOFDMADataToneModFmt[] { VsaOFDMADataToneModFmt.QPSK });
                m_MapUlModType.Value = m_MapUlModType.DefaultValue;

                m_MapUlModTypeWithRate.Key = prefix + "DemodOfdmaMap_UL_ModTypeWithRate";
                m_MapUlModTypeWithRate.ElementType = new EnumParameter<VsaOFDMADataToneModFmtWithCR>(true, null);
                m_MapUlModTypeWithRate.DefaultValue = new ListValue(new VsaOFDMADataToneModFmtWithCR[1]);
                m_MapUlModTypeWithRate.Value = m_MapUlModTypeWithRate.DefaultValue;

                m_MapUlBurstName.Key = prefix + "DemodOfdmaMap_UL_BurstName";
                m_MapUlBurstName.ElementType = stringElementType;
                // Default uplink burst name Burst01, versus <FCH> for the first downlink burst.
                m_MapUlBurstName.DefaultValue = new ListValue(new string[] { "Burst01" });
                m_MapUlBurstName.Value = m_MapUlBurstName.DefaultValue;

                m_MapUlSubchannelOffset.Key = prefix + "DemodOfdmaMap_UL_SubchannelOffset";
                m_MapUlSubchannelOffset.ElementType = elementType;
                m_MapUlSubchannelOffset.DefaultValue = new ListValue(new int[1]);
                m_MapUlSubchannelOffset.Value = m_MapUlSubchannelOffset.DefaultValue;

                m_MapUlSubchannelInterval.Key = prefix + "DemodOfdmaMap_UL_SubchannelInterval";
                m_MapUlSubchannelInterval.ElementType = elementType;
                m_MapUlSubchannelInterval.DefaultValue = new ListValue(new int[] { 1 });
                m_MapUlSubchannelInterval.Value = m_MapUlSubchannelInterval.DefaultValue;

                m_MapUlSymbolOffset.Key = prefix + "DemodOfdmaMap_UL_SymbolOffset";
                m_MapUlSymbolOffset.ElementType = elementType;
                m_MapUlSymbolOffset.DefaultValue = new ListValue(new int[1]);
                m_MapUlSymbolOffset.Value = m_MapUlSymbolOffset.DefaultValue;

                m_MapUlSymbolInterval.Key = prefix + "DemodOfdmaMap_UL_SymbolInterval";
                m_MapUlSymbolInterval.ElementType = elementType;
                m_MapUlSymbolInterval.DefaultValue = new ListValue(new int[] { 3 });
                m_MapUlSymbolInterval.Value = m_MapUlSymbolInterval.DefaultValue;

                m_MapUlStcMode.Key = prefix + "DemodOfdmaMap_UL_StcMode";
                m_MapUlStcMode.ElementType = new EnumParameter<VsaOFDMAUplinkBurstStcMode>(true, null);
                // STC mode and, below, pilot pattern both default to a single entry equal to their
                // enum's zero value.
                m_MapUlStcMode.DefaultValue = new ListValue(new VsaOFDMAUplinkBurstStcMode[1]);
                m_MapUlStcMode.Value = m_MapUlStcMode.DefaultValue;

                m_MapUlPilotPattern.Key = prefix + "DemodOfdmaMap_UL_PilotPattern";
                m_MapUlPilotPattern.ElementType = new EnumParameter<VsaOFDMAUplinkBurstPilotPattern>(true, null);
                m_MapUlPilotPattern.DefaultValue = new ListValue(new VsaOFDMAUplinkBurstPilotPattern[1]);
                m_MapUlPilotPattern.Value = m_MapUlPilotPattern.DefaultValue;
                //Uplink Burst Map END
                m_RefreshMap.Key = prefix + "DemodOfdmaMap_RefreshMap";
                // Refresh flag starts true; it belongs to none of the four map groups, and neither
                // preset helper touches it.
                m_RefreshMap.DefaultValue = true;
                m_RefreshMap.Value = m_RefreshMap.DefaultValue;

            }
        }

        /// <summary>
        /// Static, so it needs only a dictionary whose parameters use the same prefix and keys that
        /// InitializeDataObjects builds; prefix "X_" reaches X_DemodOfdmaMap_DL_ZoneCount. Each
        /// lookup is cast directly to IListParameter, so an entry of another type throws
        /// InvalidCastException, and a null entry fails at its Preset call with
        /// NullReferenceException.
        /// </summary>
        public static void PresetDLMapParameters(BriroDor.InstInterfaces.IDataDictionary dic, string prefix)
        {
            // All zone-level parameters, plus both downlink counts, are fetched before any is
            // preset, so a failed lookup in this group leaves every parameter in it unchanged.
            IListParameter zoneCount = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_ZoneCount"];
            IListParameter burstCount = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_BurstCount"];
            IListParameter zoneActive = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_ZoneActive"];
            IListParameter amcType = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_AmcType"];
            IListParameter idCell = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_IDCell"];
            IListParameter idCellCouple = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_IDCellCouple"];
            IListParameter len = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_Len"];
            IListParameter locked = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_Locked"];
            IListParameter name = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_ZoneName"];
            IListParameter prbsId = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_PrbsID"];
            IListParameter symOffset = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_SymOffset"];
            IListParameter useAllSC = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_UseAllSC"];
            IListParameter wrapType = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_WrapType"];
            IListParameter zoneType = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_ZoneType"];
            IListParameter dedicPilots = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_DedicPilots"];
            IListParameter stcType = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_StcType"];
            IListParameter stcMatrix = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_StcMatrix"];

            // Zone group presets, run only after all of the lookups above have succeeded.
            zoneCount.Preset();
            burstCount.Preset();
            zoneActive.Preset();
            amcType.Preset();
            idCell.Preset();
            idCellCouple.Preset();
            len.Preset();
            locked.Preset();
            name.Preset();
            prbsId.Preset();
            symOffset.Preset();
            useAllSC.Preset();
            wrapType.Preset();
            zoneType.Preset();
            dedicPilots.Preset();
            stcType.Preset();
            stcMatrix.Preset();

            // The burst group is fetched only after the zone group has been preset, so a failure
            // here leaves the zone lists already preset and the burst lists untouched.
            IListParameter burstActive = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_BurstActive"];
            IListParameter allocType = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_AllocType"];
            IListParameter boost = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_Boost"];
            IListParameter burstType = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_BurstType"];
            IListParameter colorIndex = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_ColorIndex"];
            IListParameter modType = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_ModType"];
            IListParameter modTypeWithRate = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_ModTypeWithRate"];
            IListParameter burstName = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_BurstName"];
            IListParameter subchOffset = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_SubchannelOffset"];
            IListParameter subchInterval = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_SubchannelInterval"];
            // DL_SymbolOffset is the burst symbol offset; the zone offset, keyed DL_SymOffset, was
            // preset in the group above.
            IListParameter symOff = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_SymbolOffset"];
            IListParameter symInterval = (IListParameter)dic[prefix + "DemodOfdmaMap_DL_SymbolInterval"];

            burstActive.Preset();
            allocType.Preset();
            boost.Preset();
            burstType.Preset();
            colorIndex.Preset();
            modType.Preset();
            modTypeWithRate.Preset();
            burstName.Preset();
            subchOffset.Preset();
            subchInterval.Preset();
            symOff.Preset();
            symInterval.Preset();

        }

        /// <summary>
        /// Uplink counterpart of PresetDLMapParameters, with the same prefix rules, casts and
        /// two-phase order. Its zone group covers 13 parameters, including the gap and subchannel
        /// rotation, and its burst group adds STC mode and pilot pattern.
        /// </summary>
        public static void PresetULMapParameters(BriroDor.InstInterfaces.IDataDictionary dic, string prefix)
        {
            IListParameter zoneCount = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_ZoneCount"];
            IListParameter burstCount = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_BurstCount"];
            IListParameter zoneActive = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_ZoneActive"];
            IListParameter amcType = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_AmcType"];
            IListParameter idCell = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_IDCell"];
            IListParameter gap = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_Gap"];
            IListParameter len = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_Len"];
            IListParameter locked = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_Locked"];
            IListParameter name = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_ZoneName"];
            IListParameter symOffset = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_SymOffset"];
            IListParameter wrapType = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_WrapType"];
            IListParameter zoneType = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_ZoneType"];
            // Only this entry is read through SafeGet instead of the indexer with a cast; its
            // result is then preset like the others.
            IListParameter subchRotate = dic.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_UseSubchRotate");

            zoneCount.Preset();
            burstCount.Preset();
            zoneActive.Preset();
            amcType.Preset();
            idCell.Preset();
            gap.Preset();
            len.Preset();
            locked.Preset();
            name.Preset();
            symOffset.Preset();
            wrapType.Preset();
            zoneType.Preset();
            // Last preset of the zone group; the burst lookups below start only after this call
            // returns.
            subchRotate.Preset();

            // As in the downlink helper, burst parameters are fetched only after every zone
            // parameter has been preset, so a failure here leaves a partly preset map.
            IListParameter burstActive = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_BurstActive"];
            IListParameter allocType = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_AllocType"];
            IListParameter boost = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_Boost"];
            IListParameter burstType = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_BurstType"];
            IListParameter colorIndex = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_ColorIndex"];
            IListParameter modType = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_ModType"];
            IListParameter modTypeWithRate = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_ModTypeWithRate"];
            IListParameter burstName = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_BurstName"];
            IListParameter subchOffset = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_SubchannelOffset"];
            IListParameter subchInterval = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_SubchannelInterval"];
            // UL_SymbolOffset is the burst symbol offset, distinct from the zone key UL_SymOffset
            // preset above.
            IListParameter symbolOffset = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_SymbolOffset"];
            IListParameter symbolInterval = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_SymbolInterval"];
            IListParameter stcMode = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_StcMode"];
            IListParameter pilotPattern = (IListParameter)dic[prefix + "DemodOfdmaMap_UL_PilotPattern"];

            burstActive.Preset();
            allocType.Preset();
            boost.Preset();
            burstType.Preset();
            colorIndex.Preset();
            modType.Preset();
            modTypeWithRate.Preset();
            burstName.Preset();
            subchOffset.Preset();
            subchInterval.Preset();
            symbolOffset.Preset();
            symbolInterval.Preset();
            // The two uplink-only burst lists come last, after the ten lists shared in form with
            // the downlink burst group.
            stcMode.Preset();
            pilotPattern.Preset();

        }
    }

}
