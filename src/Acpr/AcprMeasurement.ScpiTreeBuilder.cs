/*
 * Builds the SCPI command tree for the adjacent channel power measurement and binds each
 * list-valued command and query to parameter arrays held in a data dictionary. Execute finds or
 * creates the :SENSe branch with its ACPower and MCPower children. It then adds carrier nodes when
 * asked, always adds outer offset nodes, and adds inner offset nodes when non-contiguous carriers
 * are supported; each offset pass also builds the matching :CALCulate limit nodes. Every leaf
 * comes from a Create...ScpiNode helper that pairs a command handler with a query handler, and the
 * numeric suffix typed by the client (1 or 2) selects the BS or MS array. Handlers post errors
 * through a lazily resolved MessageService, and per-mode defaults come from overridable methods
 * that switch on MeasMode.
 */
using System;
using BriroDor.Measurements;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.Acpr
{
	/// <summary>
	/// Holds no tree of its own: it keeps the data dictionary and measurement mode from
	/// construction and adds nodes to whatever tree Execute receives. Every handler is a delegate
	/// over an instance method, so the built nodes keep a reference to this builder and reach its
	/// _data and MeasMode whenever a command or query runs.
	/// </summary>
	internal class ScpiTreeBuilder
	{
		/// <summary>
		/// Source of every parameter array the handlers read or write. Arrays are looked up by
		/// string key on each handler call rather than cached, so the handlers see whatever array
		/// the dictionary holds at that moment.
		/// </summary>
		private readonly IDataDictionary _data;
		/// <summary>
		/// Backing field for MessageService. It stays null until the first get resolves a service
		/// or the setter injects one; after that the setter refuses any further value.
		/// </summary>
		private BriroDor.InstInterfaces.IMessageService _messageService;

		/// <summary>
		/// Stores the mode before any node is built, because the default-value methods switch on
		/// MeasMode while Execute creates the leaves.
		/// </summary>
		public ScpiTreeBuilder(AcprMeasurement acpr, IDataDictionary dataDictionary, MeasMode measMode)
		{
			MeasMode = measMode;
			_data = dataDictionary;
		}

		/// <summary>
		/// Adds the measurement's branches to theTree. buildCarrierNode controls the CARRier
		/// subtrees and supportNonContiguous controls the INNer offset subtrees; outer offsets are
		/// always added. Every intermediate node goes through FindOrCreateScpiNode, so nodes
		/// already present are reused. Any later request for an existing node must repeat that
		/// node's suffix maximum, or an ArgumentException is thrown.
		/// </summary>
		public void Execute(Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree, bool buildCarrierNode,
			bool supportNonContiguous)
		{
			// :SENSe
			ScpiNode senseNode = FindOrCreateScpiNode(theTree.Root, "[:SENSe]", -1);

			//:SENSe:ACPower
			ScpiNode acpNode = FindOrCreateScpiNode(senseNode, "ACPower", -1);

			//:SENSe:MCPower
			ScpiNode mcpNode = FindOrCreateScpiNode(senseNode, "MCPower", -1);

			// Carrier nodes hang under their own CARRier keyword. The offset passes below never
			// look them up, so skipping this step leaves only offset and limit commands in the
			// tree.
			if (buildCarrierNode)
			{
				AddScpiForCarrier(acpNode, mcpNode);
			}
			// The outer pass creates :SENSe:ACPower:OFFSet with suffix maximum 2. The inner pass
			// finds that same node, so INNer:LIST and [OUTer]:LIST children share one suffix
			// element: for example, OFFSet2:INNer:LIST:FREQuency and OFFSet2:LIST:FREQuency both
			// pass 2 to their handlers and reach the MS arrays.
			AddScpiForOuterOffset(theTree, mcpNode, senseNode, acpNode);
			// Without this flag the INNer keyword never enters the tree, so inner offset commands
			// are unknown to the parser.
			if (supportNonContiguous)
				AddScpiForInnerOffset(theTree, senseNode, acpNode);
		}
		#region AddScpiForCarrier
		/// <summary>
		/// Builds matching carrier branches under ACPower and MCPower. Each CARRier node takes
		/// suffix maximum 2, and width, integration bandwidth and filter leaves are attached to its
		/// LIST child. Each leaf receives its branch's NumericSuffix. For example,
		/// :SENSe:ACPower:CARRier2:LIST:WIDTh passes 2 to CarrierSpacingListCommand, which then
		/// writes the MS spacing array.
		/// </summary>
		private void AddScpiForCarrier(ScpiNode acpNode, ScpiNode mcpNode)
		{
			ScpiNode bsCarrierNode = FindOrCreateScpiNode(acpNode, "CARRier", 2);
			ScpiNode bsCarrierListNode = FindOrCreateScpiNode(bsCarrierNode, "LIST", -1);
			// The suffix element is read back from the CARRier node after creation so that every
			// leaf under that node shares one element and reports the same suffix value to its
			// handler.
			NumericSuffixDataElement bsNumericSuffix = bsCarrierNode.NumericSuffix;
			ScpiNode msCarrierNode = FindOrCreateScpiNode(mcpNode, "CARRier", 2);
			ScpiNode msCarrierListNode = FindOrCreateScpiNode(msCarrierNode, "LIST", -1);
			NumericSuffixDataElement msNumericSuffix = msCarrierNode.NumericSuffix;

			//:SENSe:ACPower:CARRier:LIST:WIDTh
			ScpiNode bsCarrierWidthNode = CreateCarrierSpacingScpiNode("WIDTh", bsNumericSuffix);
			// Both branches use the same spacing handlers and differ only in the suffix element
			// they pass. The handler chooses the BS or MS array from the suffix value, not from
			// the branch the command came through.
			bsCarrierListNode.AddChild(bsCarrierWidthNode);
			//:SENSe:MCPower:CARRier:LIST:WIDTh
			ScpiNode msCarrierWidthNode = CreateCarrierSpacingScpiNode("WIDTh", msNumericSuffix);
			msCarrierListNode.AddChild(msCarrierWidthNode);

			//:SENSe:ACPower:CARRier:LIST:BANDwidth:INTegration
			ScpiNode bsCarrierBandwidthNode = FindOrCreateScpiNode(bsCarrierListNode, "BANDwidth", -1);
			// BANDwidth and BWIDth each get their own INTegration leaf from the same factory, so
			// both spellings read and write the same carrier noise bandwidth arrays. The optional
			// brackets let the INTegration keyword be omitted.
			ScpiNode bsCarrierBandwidthIntegrationNode =
				CreateMeasurementNoiseBandwidthScpiNode("[INTegration]", bsNumericSuffix);
			bsCarrierBandwidthNode.AddChild(bsCarrierBandwidthIntegrationNode);

			//:SENSe:ACPower:CARRier:LIST:BWIDth:INTegration
			ScpiNode bsCarrierBwidthNode = FindOrCreateScpiNode(bsCarrierListNode, "BWIDth", -1);
			ScpiNode bsCarrierBwidthIntegrationNode =
				CreateMeasurementNoiseBandwidthScpiNode("[INTegration]", bsNumericSuffix);
			bsCarrierBwidthNode.AddChild(bsCarrierBwidthIntegrationNode);

			//:SENSe:MCPower:CARRier:LIST:BANDwidth:INTegration
			ScpiNode msCarrierBandwidthNode = FindOrCreateScpiNode(msCarrierListNode, "BANDwidth", -1);
			ScpiNode msCarrierBandwidthIntegrationNode =
				CreateMeasurementNoiseBandwidthScpiNode("[INTegration]", msNumericSuffix);
			msCarrierBandwidthNode.AddChild(msCarrierBandwidthIntegrationNode);

			//:SENSe:MCPower:CARRier:LIST:BWIDth:INTegration
			ScpiNode msCarrierBwidthNode = FindOrCreateScpiNode(msCarrierListNode, "BWIDth", -1);
			ScpiNode msCarrierBwidthIntegrationNode =
				CreateMeasurementNoiseBandwidthScpiNode("[INTegration]", msNumericSuffix);
			msCarrierBwidthNode.AddChild(msCarrierBwidthIntegrationNode);

			// Compatibility form :SENSe:ACPower:BANDwidth:INTegration sits directly under ACPower
			// rather than under CARRier:LIST. It therefore cannot use the CARRier node's suffix
			// element and gets a fresh one with maximum 2.
			NumericSuffixDataElement bsNumericSuffixForCompatibility = new NumericSuffixDataElement(2);
			ScpiNode bsCarriersBandwidthNode = FindOrCreateScpiNode(acpNode, "BANDwidth", -1);
			ScpiNode bsCarriersBandwidthIntegrationNode =
				CreateMeasurementNoiseBandwidthScpiNode("INTegration", bsNumericSuffixForCompatibility);
			// Assigning the element to the node as well as passing it to the factory puts the
			// suffix on the INTegration keyword itself, the same way FindOrCreateScpiNode gives
			// OFFSet and CARRier their suffixes.
			bsCarriersBandwidthIntegrationNode.NumericSuffix = bsNumericSuffixForCompatibility;
			bsCarriersBandwidthNode.AddChild(bsCarriersBandwidthIntegrationNode);

			// The BWIDth spelling gets its own separate element, so the two compatibility nodes do
			// not share one suffix object.
			NumericSuffixDataElement bsNumericSuffixForCompatibility2 = new NumericSuffixDataElement(2);
			ScpiNode bsCarriersBwidthNode = FindOrCreateScpiNode(acpNode, "BWIDth", -1);
			ScpiNode bsCarriersBwidthIntegrationNode =
				CreateMeasurementNoiseBandwidthScpiNode("INTegration", bsNumericSuffixForCompatibility2);
			bsCarriersBwidthIntegrationNode.NumericSuffix = bsNumericSuffixForCompatibility2;
			bsCarriersBwidthNode.AddChild(bsCarriersBwidthIntegrationNode);

			//:SENSe:ACPower:CARRier:LIST:FILTer[:RRC][:STATe]
			ScpiNode bsFilterNode = FindOrCreateScpiNode(bsCarrierListNode, "FILTer", -1);
			// [RRC] and [STATe] are both optional keywords. A client can therefore send
			// ...:LIST:FILTer followed by a boolean list: true selects RRC and false selects IBW
			// in CarrierPowerCalcMethodCommand.
			ScpiNode rrcNode = FindOrCreateScpiNode(bsFilterNode, "[RRC]", -1);
			ScpiNode bsCarrierMeasMethodCommandNode =
				CreateCarrierPowerCalcMethodCommandScpiNode("[STATe]", bsNumericSuffix);
			rrcNode.AddChild(bsCarrierMeasMethodCommandNode);
		}

		#endregion

		#region AddScpiForOuterOffset
		// Create the SCPI nodes for outer offsets and integrate them into measurement's SCPI tree.
		private void AddScpiForOuterOffset(ScpiTree theTree, ScpiNode mcpNode, ScpiNode senseNode, ScpiNode acpNode)
		{
			// Everything under OUTer:LIST uses this node's suffix element, including frequency,
			// integration, resolution and video bandwidths, absolute and relative limits, and
			// RPSDensity.
			ScpiNode bsOffsetNode = FindOrCreateScpiNode(acpNode, "OFFSet", 2);

			// Because [OUTer] is optional, :SENSe:ACPower:OFFSet:LIST:FREQuency and the longer
			// form with OUTer reach the same leaf.
			ScpiNode bsOuterNode = FindOrCreateScpiNode(bsOffsetNode, "[OUTer]", -1);
			ScpiNode bsOuterListNode = FindOrCreateScpiNode(bsOuterNode, "LIST", -1);
			NumericSuffixDataElement bsNumericSuffix = bsOffsetNode.NumericSuffix;
			// MCPower offsets have no OUTer level; their LIST node hangs directly from OFFSet and
			// carries MCPower's own suffix element.
			ScpiNode msOffsetNode = FindOrCreateScpiNode(mcpNode, "OFFSet", 2);
			ScpiNode msOffsetListNode = FindOrCreateScpiNode(msOffsetNode, "LIST", -1);
			NumericSuffixDataElement msNumericSuffix = msOffsetNode.NumericSuffix;

			//:SENSe:ACPower:OFFSet:[OUTer]:LIST:[FREQuency]
			ScpiNode bsOffsetListFreqNode = CreateOffsetListFreqScpiNode("[FREQuency]", bsNumericSuffix);
			bsOuterListNode.AddChild(bsOffsetListFreqNode);
			//:SENSe:MCPower:OFFSet:LIST:[FREQuency]
			ScpiNode msOffsetListFreqNode = CreateOffsetListFreqScpiNode("[FREQuency]", msNumericSuffix);
			msOffsetListNode.AddChild(msOffsetListFreqNode);

			//:SENSe:ACPower:OFFSet:[OUTer]:LIST:BANDwidth:INTegration
			ScpiNode bsBandwidthNode = FindOrCreateScpiNode(bsOuterListNode, "BANDwidth", -1);
			ScpiNode bsOffsetListBandIntegrationNode =
				CreateOffsetListBandIntegScpiNode("[INTegration]", bsNumericSuffix);
			bsBandwidthNode.AddChild(bsOffsetListBandIntegrationNode);

			//:SENSe:ACPower:OFFSet:[OUTer]:LIST:BWIDth:INTegration
			ScpiNode bsBwidthNode = FindOrCreateScpiNode(bsOuterListNode, "BWIDth", -1);
			ScpiNode bsOffsetListBwidthIntegrationNode =
				CreateOffsetListBandIntegScpiNode("[INTegration]", bsNumericSuffix);
			bsBwidthNode.AddChild(bsOffsetListBwidthIntegrationNode);

			//:SENSe:ACPR:OFFSet:LIST:BANDwidth and BWIDth
			ScpiNode bssenseAcprNode = FindOrCreateScpiNode(senseNode, "ACPR", -1);
			ScpiNode bssensebsOffsetNode = FindOrCreateScpiNode(bssenseAcprNode, "OFFSet", 2);
			ScpiNode bssensebsOffsetListNode = FindOrCreateScpiNode(bssensebsOffsetNode, "LIST", -1);
			NumericSuffixDataElement bssenseNumericSuffix = bssensebsOffsetNode.NumericSuffix;
			// Under ACPR, BANDwidth and BWIDth are leaves themselves with no INTegration child,
			// yet they are bound to the same integration bandwidth handlers.
			ScpiNode bssenseBandwidthNode = CreateOffsetListBandIntegScpiNode("BANDwidth", bssenseNumericSuffix);
			bssensebsOffsetListNode.AddChild(bssenseBandwidthNode);
			ScpiNode bssenseBwidthNode = CreateOffsetListBandIntegScpiNode("BWIDth", bssenseNumericSuffix);
			bssensebsOffsetListNode.AddChild(bssenseBwidthNode);

			//:SENSe:MCPower:OFFSet:LIST:BANDwidth:INTegration
			ScpiNode msBandwidthNode = FindOrCreateScpiNode(msOffsetListNode, "BANDwidth", -1);
			ScpiNode msOffsetListBandIntegrationNode =
				CreateOffsetListBandIntegScpiNode("[INTegration]", msNumericSuffix);
			msBandwidthNode.AddChild(msOffsetListBandIntegrationNode);

			//:SENSe:MCPower:OFFSet:LIST:BWIDth:INTegration
			ScpiNode msBwidthNode = FindOrCreateScpiNode(msOffsetListNode, "BWIDth", -1);
			ScpiNode msOffsetListBwidthIntegrationNode =
				CreateOffsetListBandIntegScpiNode("[INTegration]", msNumericSuffix);
			msBwidthNode.AddChild(msOffsetListBwidthIntegrationNode);

			//:SENSe:ACPower:OFFSet:[OUTer]:LIST:BANDwidth:INTegration:RESolution
			ScpiNode bsOldOffsetListBandResNode = FindOrCreateScpiNode(bsBandwidthNode, "RESolution", -1);
			ScpiNode bsOffsetListBandResNode = CreateOffsetListBandResScpiNode("RESolution", bsNumericSuffix);
			// Move RESolution node in BANDwidth level to INTEGration level.
			// Fore details, please search "SENSE:ACPR:BANDWIDTH:RESOLUTION".
			ScpiNodeUtility.MoveNode(bsOldOffsetListBandResNode, bsOffsetListBandResNode);
			bsBandwidthNode.DeleteGrandchild(bsOldOffsetListBandResNode);
			bsBandwidthNode.AddChild(bsOffsetListBandResNode);

			//:SENSe:ACPower:OFFSet:[OUTer]:LIST:BWIDth:INTegration:RESolution
			ScpiNode bsOldOffsetListBwidthResNode = FindOrCreateScpiNode(bsBwidthNode, "RESolution", -1);
			ScpiNode bsOffsetListBwidthResNode = CreateOffsetListBandResScpiNode("RESolution", bsNumericSuffix);
			// Move RESolution node in BWIDth level to INTEGration level for compatible with BANDwidth.
			// Fore details, please search "SENSE:ACPR:BANDWIDTH:RESOLUTION".
			ScpiNodeUtility.MoveNode(bsOldOffsetListBwidthResNode, bsOffsetListBwidthResNode);
			bsBwidthNode.DeleteGrandchild(bsOldOffsetListBwidthResNode);
			bsBwidthNode.AddChild(bsOffsetListBwidthResNode);

			//:SENSe:ACPower:OFFSet:[OUTer]:LIST:BANDwidth:INTegration:VIDeo
			ScpiNode bsOldOffsetListBandVideoNode = FindOrCreateScpiNode(bsBandwidthNode, "VIDeo", -1);
			ScpiNode bsOffsetListBandVideoNode = CreateOffsetListBandVideoScpiNode("VIDeo", bsNumericSuffix);
			// Move VIDeo node in BANDwidth level to INTEGration level.
			// Fore details, please search "SENSE:ACPR:BANDWIDTH:VIDEO:RATIO".
			ScpiNodeUtility.MoveNode(bsOldOffsetListBandVideoNode, bsOffsetListBandVideoNode);
			bsBandwidthNode.DeleteGrandchild(bsOldOffsetListBandVideoNode);
			bsBandwidthNode.AddChild(bsOffsetListBandVideoNode);

			//:SENSe:ACPower:OFFSet:[OUTer]:LIST:BWIDth:INTegration:VIDeo
			ScpiNode bsOldOffsetListBwidthVideoNode = FindOrCreateScpiNode(bsBwidthNode, "VIDeo", -1);
			ScpiNode bsOffsetListBwidthVideoNode = CreateOffsetListBandVideoScpiNode("VIDeo", bsNumericSuffix);
			// Move VIDeo node in BWIDth level to INTEGration level for compatible with BANDwidth.
			// Fore details, please search "SENSE:ACPR:BANDWIDTH:VIDEO:RATIO".
			ScpiNodeUtility.MoveNode(bsOldOffsetListBwidthVideoNode, bsOffsetListBwidthVideoNode);
			bsBwidthNode.DeleteGrandchild(bsOldOffsetListBwidthVideoNode);
			bsBwidthNode.AddChild(bsOffsetListBwidthVideoNode);

			//:SENSe:ACPower:OFFSet:[OUTer]:LIST:ABSolute
			ScpiNode bsOffsetListAbsNode = CreateOffsetListAbsScpiNode("ABSolute", bsNumericSuffix);
			bsOuterListNode.AddChild(bsOffsetListAbsNode);

			ScpiNode bssenseOffsetListAbsNode = CreateOffsetListAbsScpiNode("ABSolute", bssenseNumericSuffix);
			bssensebsOffsetListNode.AddChild(bssenseOffsetListAbsNode);

			//:SENSe:MCPower:OFFSet:LIST:ABSolute
			ScpiNode msOffsetListAbsNode = CreateOffsetListAbsScpiNode("ABSolute", msNumericSuffix);
			msOffsetListNode.AddChild(msOffsetListAbsNode);

			//SENSe:ACPower:OFFSet:[OUTer]:LIST:RCARrier
			ScpiNode bsOffsetListRCarrierNode = CreateOffsetListRCarrierScpiNode("RCARrier", bsNumericSuffix);
			bsOuterListNode.AddChild(bsOffsetListRCarrierNode);


			////////////////////////////////////////////////////////////////////////////////////////////
			//:CALCulate
			ScpiNode calculateNode = FindOrCreateScpiNode(theTree.Root, "CALCulate", -1);

			//:CALCulate:ACPower
			ScpiNode calculateAcpNode = FindOrCreateScpiNode(calculateNode, "ACPower", -1);

			//:CALCulate:ACPower:OFFSet
			ScpiNode calculateBsAcpOffsetNode = FindOrCreateScpiNode(calculateAcpNode, "OFFSet", 2);

			//:CALCulate:ACPower:OFFSet:[OUTer]
			ScpiNode calculateBsAcpOuterNode = FindOrCreateScpiNode(calculateBsAcpOffsetNode, "[OUTer]", -1);

			//:CALCulate:ACPower:OFFSet:[OUTer]:LIST
			ScpiNode calculateBsAcpOuterListNode = FindOrCreateScpiNode(calculateBsAcpOuterNode, "LIST", -1);
			// CALCulate:ACPower:OFFSet has its own suffix element, separate from the :SENSe one.
			// CALCulate:ACPower:OFFSet2 therefore selects the MS limit arrays by its own suffix.
			NumericSuffixDataElement calculateBsNumsuffix = calculateBsAcpOffsetNode.NumericSuffix;

			//:CALCulate:ACPower:OFFSet:[OUTer]:LIST:LIMit
			ScpiNode calculateBsAcpLimitNode = FindOrCreateScpiNode(calculateBsAcpOuterListNode, "LIMit", -1);
			//:CALCulate:ACPower:OFFSet:[OUTer]:LIST:LIMit:POSitive
			ScpiNode calculateBsAcpLimitPositiveNode = FindOrCreateScpiNode(calculateBsAcpLimitNode, "POSitive", -1);
			//:CALCulate:ACPower:OFFSet:[OUTer]:LIST:LIMit:POSitive[:UPPer]
			ScpiNode calculateBsPositiveUpperNode = FindOrCreateScpiNode(calculateBsAcpLimitPositiveNode, "[UPPer]", -1);
			//:CALCulate:ACPower:OFFSet:[OUTer]:LIST:LIMit:NEGative
			ScpiNode calculateBsAcpLimitNegativeNode = FindOrCreateScpiNode(calculateBsAcpLimitNode, "NEGative", -1);
			//:CALCulate:ACPower:OFFSet:[OUTer]:LIST:LIMit:NEGative[:UPPer]
			ScpiNode calculateBsNegativeUpperNode = FindOrCreateScpiNode(calculateBsAcpLimitNegativeNode, "[UPPer]", -1);

			//:CALCulate:ACPower:OFFSet:[OUTer]:LIST:LIMit:POSitive[:UPPer]:DATA
			ScpiNode calBsAcpOffsetListLimitPositiveNode =
				CreateOffsetListLimitPositive("DATA", calculateBsNumsuffix);
			// POSitive and NEGative each end in a DATA leaf under an optional [UPPer] level. They
			// are bound to the AcpPositiveOffsetLimitArray and AcpNegativeOffsetLimitArray keys
			// respectively.
			calculateBsPositiveUpperNode.AddChild(calBsAcpOffsetListLimitPositiveNode);

			//:CALCulate:ACPower:OFFSet:[OUTer]:LIST:LIMit:NEGative[:UPPer]:DATA
			ScpiNode calBsAcpOffsetListLimitNegativeNode =
				CreateOffsetListLimitNegative("DATA", calculateBsNumsuffix);
			calculateBsNegativeUpperNode.AddChild(calBsAcpOffsetListLimitNegativeNode);

			//:CALCulate:MCPower
			ScpiNode calculateMcpNode = FindOrCreateScpiNode(calculateNode, "MCPower", -1);
			//:CALCulate:MCPower:OFFSet
			ScpiNode calculateMsAcpOffsetNode = FindOrCreateScpiNode(calculateMcpNode, "OFFSet", 2);
			//:CALCulate:MCPower:OFFSet:LIST
			ScpiNode calculateMsAcpOffsetListNode = FindOrCreateScpiNode(calculateMsAcpOffsetNode, "LIST", -1);
			// The MCPower limits mirror the ACPower ones without an OUTer level. Both branches use
			// the same handlers, so CALCulate:MCPower:OFFSet1 and CALCulate:ACPower:OFFSet1 write
			// the same BS limit array.
			NumericSuffixDataElement calculateMsNumsuffix = calculateMsAcpOffsetNode.NumericSuffix;
			//:CALCulate:MCPower:OFFSet:LIST:LIMit
			ScpiNode calculateMsAcpLimitNode = FindOrCreateScpiNode(calculateMsAcpOffsetListNode, "LIMit", -1);
			//:CALCulate:MCPower:OFFSet:LIST:LIMit:POSitive
			ScpiNode calculateMsAcpLimitPositiveNode = FindOrCreateScpiNode(calculateMsAcpLimitNode, "POSitive", -1);
			//:CALCulate:MCPower:OFFSet:LIST:LIMit:POSitive[:UPPer]
			ScpiNode calculateMsPositiveUpperNode = FindOrCreateScpiNode(calculateMsAcpLimitPositiveNode, "[UPPer]",
				-1);
			//:CALCulate:MCPower:OFFSet:LIST:LIMit:NEGative
			ScpiNode calculateMsAcpLimitNegativeNode = FindOrCreateScpiNode(calculateMsAcpLimitNode, "NEGative", -1);
			//:CALCulate:MCPower:OFFSet:LIST:LIMit:NEGative[:UPPer]
			ScpiNode calculateMsNegativeUpperNode = FindOrCreateScpiNode(calculateMsAcpLimitNegativeNode, "[UPPer]",
				-1);

			//:CALCulate:MCPower:OFFSet:LIST:LIMit:POSitive[:UPPer][:DATA]
			ScpiNode calMsAcpOffsetListLimitPositiveNode =
				CreateOffsetListLimitPositive("DATA", calculateMsNumsuffix);
			calculateMsPositiveUpperNode.AddChild(calMsAcpOffsetListLimitPositiveNode);

			//:CALCulate:MCPower:OFFSet:LIST:LIMit:NEGative[:UPPer][:DATA]
			ScpiNode calMsAcpOffsetListLimitNegativeNode =
				CreateOffsetListLimitNegative("DATA", calculateMsNumsuffix);
			calculateMsNegativeUpperNode.AddChild(calMsAcpOffsetListLimitNegativeNode);

			//:SENSe:MCPower:OFFSet:LIST:RCARrier
			ScpiNode msOffsetListRCarrierNode = CreateOffsetListRCarrierScpiNode("RCARrier", msNumericSuffix);
			// This uses MCPower's :SENSe suffix element, so MCPower:OFFSet2:LIST:RCARrier writes
			// AcpOffsetCarrierRelativeLimitArrayMS, the same array ACPower:OFFSet2 reaches.
			msOffsetListNode.AddChild(msOffsetListRCarrierNode);

			//:SENSe:ACPower:OFFSet:[OUTer]:LIST:RPSDensity
			ScpiNode bsOffsetPowerSpecDensityRelListNode =
				CreateOffsetListRPSDScpiNode("RPSDensity", bsNumericSuffix);
			// RPSDensity is added only under ACPower OUTer:LIST; the MCPower branch gets no
			// relative PSD node.
			bsOuterListNode.AddChild(bsOffsetPowerSpecDensityRelListNode);
		}

		#endregion

		#region AddScpiForInnerOffset
		// Create the SCPI nodes for inner offsets and integrated them into measurement's SCPI Tree.
		private void AddScpiForInnerOffset(ScpiTree theTree, ScpiNode senseNode, ScpiNode acpNode)
		{
			// :SENSe:ACPower:OFFSet
			ScpiNode bsOffsetNode = FindOrCreateScpiNode(acpNode, "OFFSet", 2);

			//SENSe:ACPower:OFFSet:INNer
			ScpiNode bsInnerNode = FindOrCreateScpiNode(bsOffsetNode, "INNer", -1);

			//SENSe:ACPower:OFFSet:INNer:LIST
			ScpiNode bsInnerListNode = FindOrCreateScpiNode(bsInnerNode, "LIST", -1);
			// bsOffsetNode is the OFFSet node the outer pass created, so the INNer:LIST leaves
			// share its suffix element. Requesting OFFSet with any maximum other than 2 here would
			// throw in FindOrCreateScpiNode.
			NumericSuffixDataElement bsNumericSuffix = bsOffsetNode.NumericSuffix;
			//SENSe:ACPower:OFFSet:INNer:LIST:[FREQuency]
			ScpiNode bsOffsetListFreqNode = CreateInnerOffsetListFreqScpiNode("[FREQuency]", bsNumericSuffix);
			// Inner offsets have no ACPR or MCPower counterpart and no BWIDth spelling; only the
			// ACPower BANDwidth form is built.
			bsInnerListNode.AddChild(bsOffsetListFreqNode);

			//SENSe:ACPower:OFFSet:INNer:LIST:BANDwidth:INTegration
			ScpiNode bsBandwidthNode = FindOrCreateScpiNode(bsInnerListNode, "BANDwidth", -1);
			ScpiNode bsOffsetListBandIntegrationNode =
				CreateInnerOffsetListBandIntegScpiNode("[INTegration]", bsNumericSuffix);
			bsBandwidthNode.AddChild(bsOffsetListBandIntegrationNode);

			//:SENSe:ACPower:OFFSet:INNer:LIST:BANDwidth:INTegration:RESolution
			ScpiNode bsOldOffsetListBandResNode = FindOrCreateScpiNode(bsBandwidthNode, "RESolution", -1);
			// This uses the same find, move, delete and add steps as the outer pass. The
			// replacement here binds the AcpInnerOffsetResolutionBandwidthArrayUI keys, so inner
			// and outer resolution bandwidths stay separate.
			ScpiNode bsOffsetListBandResNode = CreateInnerOffsetListBandResScpiNode("RESolution", bsNumericSuffix);
			// Move RESolution node in BANDwidth level to INTEGration level.
			// Fore details, please search "SENSE:ACPR:BANDWIDTH:RESOLUTION".
			ScpiNodeUtility.MoveNode(bsOldOffsetListBandResNode, bsOffsetListBandResNode);
			bsBandwidthNode.DeleteGrandchild(bsOldOffsetListBandResNode);
			bsBandwidthNode.AddChild(bsOffsetListBandResNode);

			//:SENSe:ACPower:OFFSet:INNer:LIST:BANDwidth:INTegration:VIDeo
			ScpiNode bsOldOffsetListBandVideoNode = FindOrCreateScpiNode(bsBandwidthNode, "VIDeo", -1);
			ScpiNode bsOffsetListBandVideoNode = CreateInnerOffsetListBandVideoScpiNode("VIDeo", bsNumericSuffix);
			// Move VIDeo node in BANDwidth level to INTEGration level.
			// Fore details, please search "SENSE:ACPR:BANDWIDTH:VIDEO:RATIO".
			ScpiNodeUtility.MoveNode(bsOldOffsetListBandVideoNode, bsOffsetListBandVideoNode);
			bsBandwidthNode.DeleteGrandchild(bsOldOffsetListBandVideoNode);
			bsBandwidthNode.AddChild(bsOffsetListBandVideoNode);

			//SENSe:ACPower:OFFSet:INNer:LIST:ABSolute
			ScpiNode bsOffsetListAbsNode = CreateInnerOffsetListAbsScpiNode("ABSolute", bsNumericSuffix);
			// The inner absolute limit node draws its default from the outer
			// GetDefaultValueForOffsetListAbs but writes the AcpInnerOffsetAbsoluteLimitArray
			// keys.
			bsInnerListNode.AddChild(bsOffsetListAbsNode);

			//SENSe:ACPower:OFFSet:INNer:LIST:RCARrier
			ScpiNode bsOffsetListRCarrierNode = CreateInnerOffsetListRCarrierScpiNode("RCARrier", bsNumericSuffix);
			bsInnerListNode.AddChild(bsOffsetListRCarrierNode);

			//:CALCulate
			ScpiNode calculateNode = FindOrCreateScpiNode(theTree.Root, "CALCulate", -1);

			//:CALCulate:ACPower
			ScpiNode calculateAcpNode = FindOrCreateScpiNode(calculateNode, "ACPower", -1);

			//:CALCulate:ACPower:OFFSet
			ScpiNode calculateBsAcpOffsetNode = FindOrCreateScpiNode(calculateAcpNode, "OFFSet", 2);

			//:CALCulate:ACPower:OFFSet:INNer
			ScpiNode calculateBsAcpInnerNode = FindOrCreateScpiNode(calculateBsAcpOffsetNode, "INNer", -1);

			//:CALCulate:ACPower:OFFSet:INNer:LIST
			ScpiNode calculateBsAcpInnerListNode = FindOrCreateScpiNode(calculateBsAcpInnerNode, "LIST", -1);
			// As in the outer pass, CALCulate:ACPower:OFFSet is found or created with maximum 2,
			// and INNer is added beside the optional [OUTer], so the two limit sets share one
			// suffix element.
			NumericSuffixDataElement calculateBsNumsuffix = calculateBsAcpOffsetNode.NumericSuffix;

			//:CALCulate:ACPower:OFFSet:INNer:LIST:LIMit
			ScpiNode calculateBsAcpLimitNode = FindOrCreateScpiNode(calculateBsAcpInnerListNode, "LIMit", -1);

			//:CALCulate:ACPower:OFFSet:INNer:LIST:LIMit:POSitive
			ScpiNode calculateBsAcpLimitPositiveNode = FindOrCreateScpiNode(calculateBsAcpLimitNode, "POSitive", -1);

			//:CALCulate:ACPower:OFFSet:INNer:LIMit:POSitive[:UPPer]
			ScpiNode calculateBsPositiveUpperNode = FindOrCreateScpiNode(calculateBsAcpLimitPositiveNode, "[UPPer]",
				-1);

			//:CALCulate:ACPower:OFFSet:INNer:LIST:LIMit:NEGative
			ScpiNode calculateBsAcpLimitNegativeNode = FindOrCreateScpiNode(calculateBsAcpLimitNode, "NEGative", -1);

			//:CALCulate:ACPower:OFFSet:INNer:LIMit:NEGative[:UPPer]
			ScpiNode calculateBsNegativeUpperNode =
				FindOrCreateScpiNode(calculateBsAcpLimitNegativeNode, "[UPPer]", -1);

			//:CALCulate:ACPower:OFFSet:INNer:LIST:LIMit:POSitive[:UPPer][:DATA]
			ScpiNode calBsAcpOffsetListLimitPositiveNode =
				CreateInnerOffsetListLimitPositive("DATA", calculateBsNumsuffix);
			// The inner DATA leaves bind the AcpPositiveInnerOffsetLimitArray and
			// AcpNegativeInnerOffsetLimitArray keys. This keeps inner limits apart from the outer
			// ones under the same OFFSet suffix.
			calculateBsPositiveUpperNode.AddChild(calBsAcpOffsetListLimitPositiveNode);

			//:CALCulate:ACPower:OFFSet:INNer:LIST:LIMit:NEGative[:UPPer][:DATA]
			ScpiNode calBsAcpOffsetListLimitNegativeNode =
				CreateInnerOffsetListLimitNegative("DATA", calculateBsNumsuffix);
			calculateBsNegativeUpperNode.AddChild(calBsAcpOffsetListLimitNegativeNode);

			//:SENSe:ACPower:OFFSet:INNer:LIST:RPSDensity
			ScpiNode bsOffsetPowerSpecDensityRelListNode =
				CreateInnerOffsetListRPSDScpiNode("RPSDensity", bsNumericSuffix);
			bsInnerListNode.AddChild(bsOffsetPowerSpecDensityRelListNode);
		}

		#endregion

		#region Help methods for top level nodes.

		/// <summary>
		/// Looks up a child by the mnemonic with "[:", "[" and "]" removed, so "[:SENSe]" is
		/// searched as "SENSe" and "[OUTer]" as "OUTer". If no child is found, it creates one with
		/// the full bracketed mnemonic. A maxNumericSuffix of -1 means no suffix; any other value
		/// gives a new node a NumericSuffixDataElement with that maximum.
		/// </summary>
		private ScpiNode FindOrCreateScpiNode(ScpiNode parentScpiNode, string mnemonic, int maxNumericSuffix)
		{
			ScpiNode theNode = parentScpiNode.FindChild(mnemonic.Replace("[:", string.Empty).Replace("[", string.Empty)
					.Replace("]", string.Empty));
			if (theNode == null)
			{
				// The node is created without a parameter. Leaves are attached to it later with
				// AddChild.
				theNode = parentScpiNode.AddChild(mnemonic, (ScpiParameter)null);
				if (maxNumericSuffix != -1)
				{
					theNode.NumericSuffix = new NumericSuffixDataElement(maxNumericSuffix);
				}
			}
			else
			{
				// An existing node must agree with the request. For example, OFFSet created with 2
				// and later requested with -1 throws here, and a request with a maximum of 3
				// throws on the next check.
				if (maxNumericSuffix == -1 && theNode.NumericSuffix != null)
				{
					throw new ArgumentException("Inconsistant numeric suffix.");
				}
				if (maxNumericSuffix != -1 && maxNumericSuffix != theNode.NumericSuffix.MaxValue)
				{
					throw new ArgumentException("Inconsistant numeric suffix.");
				}
			}

			return theNode;
		}

		#endregion

		#region Help methods for creating child nodes in 1st level nodes.

		#region Help methods for carrier

		/// <summary>
		/// Builds the carrier spacing list node. Its elements range from 0 Hz up to the span
		/// maximum that AcprCarrierParamStateFactory.GetSpanMax reads from the data dictionary, its
		/// default comes from the mode, and it is bound to CarrierSpacingListCommand and
		/// CarrierSpacingListQuery.
		/// </summary>
		private ScpiNode CreateCarrierSpacingScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			// Step values run from 0 Hz to 45e6 Hz in a repeating 1, 1.5, 2, 3, 5, 7.5 pattern per
			// decade.
			PredefinedStepProvider acpStepSpec = new PredefinedStepProvider(new[]
			{
				0.0, 1.0, 2.0, 3.0, 5.0, 10.0, 15.0, 20.0, 30.0, 50.0, 75.0, 100.0, 150.0, 200.0, 300.0, 500.0, 750.0,
				1000.0, 1500.0, 2000.0, 3000.0, 5000.0, 7500.0, 10000.0, 15000.0, 20000.0, 30000.0, 50000.0, 75000.0,
				100000.0, 150000.0, 200000.0, 300000.0, 500000.0, 750000.0,1000000.0, 1500000.0, 2000000.0,
				3000000.0, 5000000.0, 7500000.0, 10000000.0, 15000000.0, 20000000.0, 30000000.0, 45000000.0
			});

			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(CarrierSpacingListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(CarrierSpacingListQuery);

			// The default is computed once, when the node is built. MeasMode has only a private
			// setter and is assigned in the constructor, so the value matches the builder's mode.
			double defaultForCarrierSpacing = GetDefaultValueForCarrierSpacing();
			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.FrequencyParameter,
				numericSuffix,
				defaultForCarrierSpacing,
				0.0,
				AcprCarrierParamStateFactory.GetSpanMax(_data),
				acpStepSpec,
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// This method is virtual so a derived builder can supply another default; this version
		/// asks AcprCarrierParamStateFactory for the mode's carrier spacing.
		/// </summary>
		protected virtual double GetDefaultValueForCarrierSpacing()
		{
			return AcprCarrierParamStateFactory.GetDefaultCarrierSpacing(MeasMode);
		}

		/// <summary>
		/// Writes the given spacings into the BS or MS array position by position. The list may be
		/// shorter than the carrier count but not longer: with two carriers, three values post
		/// UNEXPECTED_NUMBER_OF_PARAMETERS and change nothing, while one value sets only element 0.
		/// </summary>
		private void CarrierSpacingListCommand(int numericSuffix, ListValue values)
		{
			// NumberOfCarriers holds one count per suffix: suffix 1 reads element 0 and suffix 2
			// reads element 1.
			int iCarrierNumber = NumberOfCarriers[numericSuffix - 1].Value;
			if (values.Length > iCarrierNumber)
			{
				// The MessageService getter tries to resolve a service here. The error is posted
				// only if one is found, but either way the command returns without writing.
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}

			IFrequencyParameterArray carrierSpacingArray = CarrierSpacingBS;
			// Any suffix other than 2 leaves the BS array selected.
			if (numericSuffix == 2)
			{
				carrierSpacingArray = CarrierSpacingMS;
			}
			for (int i = 0; i < values.Length; i++)
			{
				carrierSpacingArray[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns one value per carrier. Each optional token in minMaxDefaults picks the element's
		/// minimum, maximum or current value, and positions beyond the tokens report the current
		/// value. With three carriers and tokens MIN,MAX the reply is the minimum of element 0, the
		/// maximum of element 1 and the value of element 2.
		/// </summary>
		private ListValue CarrierSpacingListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			int iCarrierNumber = NumberOfCarriers[numericSuffix - 1].Value;
			if (minMaxDefaults.Length > iCarrierNumber)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				// After posting the error the query returns null instead of a list, so more tokens
				// than carriers gives no values.
				return null;
			}

			// The reply length follows the carrier count for this suffix, not the size of the
			// spacing array.
			double[] carrierSpacingHz = new double[iCarrierNumber];
			IFrequencyParameterArray spacings = CarrierSpacingBS;
			if (numericSuffix == 2)
			{
				spacings = CarrierSpacingMS;
			}
			for (int i = 0; i < carrierSpacingHz.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					// Any token other than MINIMUM or MAXIMUM, including DEFAULT, reports the
					// current value.
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							carrierSpacingHz[i] = spacings[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							carrierSpacingHz[i] = spacings[i].MaxValue;
							break;
						default:
							carrierSpacingHz[i] = spacings[i].Value;
							break;
					}
				}
				else
				{
					carrierSpacingHz[i] = spacings[i].Value;
				}
			}
			return new ListValue(carrierSpacingHz);
		}

		#endregion

		#region CarrierMeasurementNoiseBandwidthFreqScpiNode

		/// <summary>
		/// Builds the carrier integration bandwidth node. Its range is 10 Hz to the span maximum,
		/// its default is the mode's noise bandwidth, and its handlers follow the same length rules
		/// as the carrier spacing pair but read and write the noise bandwidth arrays.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateMeasurementNoiseBandwidthScpiNode(string nodeName,
			NumericSuffixDataElement numericSuffix)
		{
			// Step values run from 100 Hz to 20e6 Hz in the same per-decade pattern as the spacing
			// table.
			PredefinedStepProvider acpStepSpec = new PredefinedStepProvider(new[]
			{
				100.0, 150.0, 200.0, 300.0, 500.0, 750.0, 1000.0, 1500.0, 2000.0, 3000.0, 5000.0, 7500.0, 10000.0, 15000.0,
				20000.0, 30000.0, 50000.0, 75000.0, 100000.0, 150000.0, 200000.0, 300000.0, 500000.0, 750000.0, 1000000.0, 
				1500000.0, 2000000.0, 3000000.0, 5000000.0, 7500000.0, 10000000.0,
				15000000.0, 20000000.0
			});

			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(CarrierMeasurementNoiseBandwidthCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(CarrierMeasurementNoiseBandwidthQuery);

			// Despite the local's name, this value comes from the noise bandwidth default, not the
			// spacing default.
			double defaultForCarrierSpacing = GetDefaultValueForCarrierMeasurementNoiseBw();
			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.FrequencyParameter,
				numericSuffix,
				defaultForCarrierSpacing,
				10.0,
				AcprCarrierParamStateFactory.GetSpanMax(_data),
				acpStepSpec,
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// This virtual method returns AcprCarrierParamStateFactory's noise bandwidth default for
		/// the current mode.
		/// </summary>
		protected virtual double GetDefaultValueForCarrierMeasurementNoiseBw()
		{
			return AcprCarrierParamStateFactory.GetDefaultCarrierNoiseBw(MeasMode);
		}

		/// <summary>
		/// Follows the same rule as the spacing command: no more values than the suffix's carrier
		/// count, otherwise an error is posted and nothing changes.
		/// </summary>
		private void CarrierMeasurementNoiseBandwidthCommand(int numericSuffix, ListValue values)
		{
			int iCarrierNumber = NumberOfCarriers[numericSuffix - 1].Value;
			if (values.Length > iCarrierNumber)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}

			IFrequencyParameterArray bs = CarrierMeasurementNoiseBandwidthBS;
			if (numericSuffix == 2)
			{
				bs = CarrierMeasurementNoiseBandwidthMS;
			}
			for (int i = 0; i < values.Length; i++)
			{
				bs[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Builds a reply as long as the carrier count from the noise bandwidth arrays; the local
		/// named spacings holds the BS or MS noise bandwidth array.
		/// </summary>
		private ListValue CarrierMeasurementNoiseBandwidthQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			int iCarrierNumber = NumberOfCarriers[numericSuffix - 1].Value;
			if (minMaxDefaults.Length > iCarrierNumber)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] noiseBwHz = new double[iCarrierNumber];
			IFrequencyParameterArray spacings = CarrierMeasurementNoiseBandwidthBS;
			if (numericSuffix == 2)
			{
				spacings = CarrierMeasurementNoiseBandwidthMS;
			}
			for (int i = 0; i < noiseBwHz.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							noiseBwHz[i] = spacings[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							noiseBwHz[i] = spacings[i].MaxValue;
							break;
						default:
							noiseBwHz[i] = spacings[i].Value;
							break;
					}
				}
				else
				{
					noiseBwHz[i] = spacings[i].Value;
				}
			}
			return new ListValue(noiseBwHz);
		}

		#endregion

		#region Help methods for carrier measurement method

		/// <summary>
		/// Built by hand rather than through CreateFlexLengthArrayScpiNode because the values are
		/// booleans. The command takes an ASCII list of booleans with block input disabled. The
		/// query takes an optional list of enum tokens and replies with a boolean list in
		/// QuotedEmbedded format.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateCarrierPowerCalcMethodCommandScpiNode(string nodeName
			, NumericSuffixDataElement numericSuffix)
		{
			// listDataElement1 holds the boolean list, starting as a single false. It is the
			// command's input element and also the query action's result element.
			ListDataElement listDataElement1 = new ListDataElement(new bool[] {false});
			// listDataElement2 holds the query tokens and starts empty, so a bare query passes a
			// zero-length list to CarrierPowerCalcMethodQuery.
			ListDataElement listDataElement2 = new ListDataElement(new QueryParameterValue[0]);
			BooleanDataElement booleanDataElement1 = new BooleanDataElement(false);
			// The settings list puts the numeric suffix element first and the list element second,
			// matching the delegate's int and ListValue parameters.
			CommandUIAction commandUiAction = new CommandUIAction(
				(Delegate) new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(CarrierPowerCalcMethodCommand),
				(IScpiSetting) null, new IScpiSetting[2]
				{
					numericSuffix,
					listDataElement1
				});
			QueryUIAction queryUiAction = new QueryUIAction(
				(Delegate) new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(CarrierPowerCalcMethodQuery),
				listDataElement1, new IScpiSetting[2]
				{
					numericSuffix,
					listDataElement2
				});
			
			// Each query token is parsed as a QueryParameterValue enum whose element starts at
			// DEFAULT.
			EnumDataElement enumDataElement = new EnumDataElement(QueryParameterValue.DEFAULT);
			EnumParameter enumParameter = new EnumParameter(enumDataElement);
			// IsOptional allows the query to be sent with no tokens at all.
			ListParameter listParameter1 = new ListParameter(listDataElement2)
			{
				EnableAsciiListInput = true,
				EnableBlockInput = false,
				InputParameter = enumParameter,
				IsOptional = true,
				OutputParameter = enumParameter
			};

			BoolParameter boolParameter = new BoolParameter(booleanDataElement1);
			ListParameter listParameter2 = new ListParameter(listDataElement1)
			{
				EnableAsciiListInput = true,
				EnableBlockInput = false,
				InputParameter = boolParameter,
				OutputFormat = ListResponseFormat.QuotedEmbedded,
				OutputParameter = boolParameter
			};


			ScpiCommand commandScpi1 = new ScpiCommand(new ScpiParameter[1]
			{
				listParameter2
			}, commandUiAction);
			// The query reads tokens through listParameter1 and answers through listParameter2,
			// the same boolean list parameter the command uses.
			ScpiQuery queryScpi = new ScpiQuery(new ScpiParameter[1]
			{
				listParameter1
			}, queryUiAction, new ScpiParameter[1]
			{
				listParameter2
			});
			return new ScpiNode(nodeName, commandScpi1, queryScpi);
		}

		/// <summary>
		/// Maps each boolean to a method: true gives RRC and false gives IBW. Values beyond the
		/// carrier count are skipped without an error, so with two carriers the list 1,0,1 sets
		/// carrier 0 to RRC and carrier 1 to IBW and drops the third value.
		/// </summary>
		private void CarrierPowerCalcMethodCommand(int numericSuffix, ListValue values)
		{
			int iCarrierNumber = NumberOfCarriers[numericSuffix - 1].Value;
			// Suffix 1 selects BS and any other suffix selects MS; the list handlers instead test
			// for 2.
			IEnumParameterArray carrierMethodArray = numericSuffix == 1?CarrierMethodSelectionBS:CarrierMethodSelectionMS;
			for (int i = 0; i < values.Length; i++)
			{
				if (iCarrierNumber > i)
				{
					if ((bool) values[i])
						carrierMethodArray[i].Value = CarrierMethod.RRC;
					else
						carrierMethodArray[i].Value = CarrierMethod.IBW;
				}
			}
		}

		/// <summary>
		/// Returns one boolean per carrier for the suffix, true where the stored method is RRC and
		/// false for any other method.
		/// </summary>
		private ListValue CarrierPowerCalcMethodQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			int iCarrierNumber = NumberOfCarriers[numericSuffix - 1].Value;
			IEnumParameterArray carrierMethodArray = numericSuffix == 1 ? CarrierMethodSelectionBS : CarrierMethodSelectionMS;
			bool[] boolCarrierMethod = new bool[iCarrierNumber];
			for (int i = 0; i < iCarrierNumber; i++)
			{
				CarrierMethod carrierPowerCalcMethod = (CarrierMethod)carrierMethodArray[i].Value;
				if (carrierPowerCalcMethod == CarrierMethod.RRC)
					boolCarrierMethod[i] = true;
				else
					boolCarrierMethod[i] = false;
			}
			return new ListValue(boolCarrierMethod);
		}

		#endregion

		#endregion

		#region Help methods for outer offset

		#region OffsetFreqScpiNode

		/// <summary>
		/// Builds the offset frequency node. It defaults to 0 Hz, is bounded by 0 Hz and the span
		/// maximum, and steps with a LogarithmicSequenceProvider.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOffsetListFreqScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(OffsetListFreqListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(OffsetListFreqListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.FrequencyParameter,
				numericSuffix,
				0.0,
				0,
				AcprCarrierParamStateFactory.GetSpanMax(_data),
				new LogarithmicSequenceProvider(24, AccuracyFactory.Relative(2)),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		// Command and query for SCPI node of offsets' ListFreq
		private void OffsetListFreqListCommand(int numericSuffix, ListValue values)
		{
			// Offset lists hold at most six entries. A seventh value posts
			// UNEXPECTED_NUMBER_OF_PARAMETERS and leaves the array untouched; the limit is the
			// fixed number 6, not a count read from the data.
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IFrequencyParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				// The array is fetched by key on every call: suffix 2 reads
				// AcpOffsetFrequencyArray_MS, and any other suffix reads the _BS key.
				offsetListArray = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetFrequencyArray_MS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetFrequencyArray_BS");
			}
			// Only the first values.Length entries change, so sending two values keeps entries 2
			// to 5 as they were.
			for (int i = 0; i < values.Length; i++)
			{
				offsetListArray[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Always replies with six values, whatever number of tokens is sent. For example, MAX
		/// alone gives the maximum of entry 0 and the current values of entries 1 to 5.
		/// </summary>
		private ListValue OffsetListFreqListQuery(int numericSuffix, ListValue minMaxDefauls)
		{
			if (minMaxDefauls.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] freqListHz = new double[6];
			IFrequencyParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetFrequencyArray_MS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetFrequencyArray_BS");
			}
			for (int i = 0; i < freqListHz.Length; i++)
			{
				if (i < minMaxDefauls.Length)
				{
					switch ((QueryParameterValue) minMaxDefauls[i])
					{
						case QueryParameterValue.MINIMUM:
							freqListHz[i] = offsetListArray[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							freqListHz[i] = offsetListArray[i].MaxValue;
							break;
						default:
							freqListHz[i] = offsetListArray[i].Value;
							break;
					}
				}
				else
				{
					freqListHz[i] = offsetListArray[i].Value;
				}
			}
			return new ListValue(freqListHz);
		}
		#endregion

		#region OffsetListBandIntegScpiNode

		/// <summary>
		/// Builds the offset integration bandwidth node, from 10 Hz up to the span maximum, with
		/// StepFactory.PPD(SixPPD) stepping. It is used for the INTegration leaves under ACPower
		/// and MCPower and for the ACPR BANDwidth and BWIDth leaves.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOffsetListBandIntegScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			double defaultForOffsetListBandInteg = GetDefaultValueForOffsetListBandInteg();
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(OffsetListBandIntegListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(OffsetListBandIntegListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.FrequencyParameter,
				numericSuffix,
				defaultForOffsetListBandInteg,
				10.0,
				AcprCarrierParamStateFactory.GetSpanMax(_data),
				StepFactory.PPD(SequenceTypeEnum.SixPPD),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// Gives the mode default for offset integration bandwidth. WCDMA gives 3.84E+06;
		/// WiMAXOFDMA, ZigBee and Vma give 1E+07; CDMA2K and CDMA1XEVDO give 3E+04; MSR, FDDLTEADV,
		/// TDDLTEADV and NR5G give 4.515E+06; TDSCDMA gives 1.28E+06. SAMS and any unlisted mode
		/// get 2E+06.
		/// </summary>
		protected virtual double GetDefaultValueForOffsetListBandInteg()
		{
			double valueReturn = 2E+06;
			switch (MeasMode)
			{
				case MeasMode.SAMS:
					valueReturn = 2E+06;
					break;
				case MeasMode.WCDMA:
					valueReturn = 3.84E+06;
					break;
				case MeasMode.WiMAXOFDMA:
					valueReturn = 1E+07;
					break;
				case MeasMode.CDMA1XEVDO:
				case MeasMode.CDMA2K:
					valueReturn = 3E+04;
					break;
				case MeasMode.MSR:
				case MeasMode.FDDLTEADV:
				case MeasMode.TDDLTEADV:
				case MeasMode.NR5G:
					valueReturn = 4.515E+06;
					break;
				case MeasMode.DigitalVideo:
					valueReturn = 7.61E+06;
					break;
				case MeasMode.DTMB:
					valueReturn = 7.56E+06;
					break;
				case MeasMode.CMMB:
					valueReturn = 7.512E+06;
					break;
				case MeasMode.ISDBT:
					valueReturn = 5.6E+06;
					break;
				case MeasMode.DigitalCATV:
					valueReturn = 8.0E+06;
					break;
				case MeasMode.TDSCDMA:
					valueReturn = 1.28E+06;
					break;
				case MeasMode.ZigBee:
					valueReturn = 1E+07;
					break;
				case MeasMode.Vma:
					valueReturn = 1E+07;
					break;
				default:
					valueReturn = 2E+06;
					break;
			}
			return valueReturn;
		}

		/// <summary>
		/// Writes up to six integration bandwidths into AcpOffsetIntegrationBandwidthArray_BS or
		/// _MS. Commands through the ACPR BANDwidth and BWIDth leaves land here too.
		/// </summary>
		private void OffsetListBandIntegListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IFrequencyParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetIntegrationBandwidthArray_MS");
			}
			else
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetIntegrationBandwidthArray_BS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offset[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns a six-entry reply from the same integration bandwidth arrays. Tokens map to
		/// minimum, maximum or current value by position, and entries past the tokens report the
		/// current value.
		/// </summary>
		private ListValue OffsetListBandIntegListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] offsetListArrayHz = new double[6];
			IFrequencyParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetIntegrationBandwidthArray_MS");
			}
			else
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetIntegrationBandwidthArray_BS");
			}
			for (int i = 0; i < offsetListArrayHz.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							offsetListArrayHz[i] = offset[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							offsetListArrayHz[i] = offset[i].MaxValue;
							break;
						default:
							offsetListArrayHz[i] = offset[i].Value;
							break;
					}
				}
				else
				{
					offsetListArrayHz[i] = offset[i].Value;
				}
			}
			return new ListValue(offsetListArrayHz);
		}

		#endregion

		#region OffsetListBandResScpiNode

		/// <summary>
		/// Builds the offset resolution bandwidth node, 1 Hz to 8e6 Hz, stepping through the fixed
		/// 1, 3, 10 ... 3e6, 8e6 table. AddScpiForOuterOffset swaps this node in for the old
		/// RESolution nodes.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOffsetListBandResScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			double defaultForOffsetListBandRes = GetDefaultValueForOffsetListBandRes();
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(OffsetListBandResListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(OffsetListBandResListQuery);

			PredefinedStepProvider acpStepSpec = new PredefinedStepProvider(new[]
			{
				1.0, 3.0, 10.0, 30.0, 100.0, 300.0, 1000.0, 3000.0, 10000.0, 30000.0, 100000.0, 300000.0, 1000000.0, 3000000.0,
				8000000.0
			});
			
			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.FrequencyParameter,
				numericSuffix,
				defaultForOffsetListBandRes,
				1.0,
				8000000,
				acpStepSpec,
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// Gives resolution bandwidth defaults. SAMS and unlisted modes get 220000. WCDMA,
		/// WiMAXOFDMA, MSR, FDDLTEADV, TDDLTEADV, NR5G, ZigBee and Vma get 100000. CDMA2K gets
		/// 15000, while CDMA1XEVDO and TDSCDMA get 30000. DigitalVideo, DTMB, CMMB, ISDBT and
		/// DigitalCATV get 40000.
		/// </summary>
		protected virtual double GetDefaultValueForOffsetListBandRes()
		{
			double valueReturn = 220000;
			switch (MeasMode)
			{
				case MeasMode.SAMS:
					valueReturn = 220000;
					break;
				case MeasMode.WCDMA:
				case MeasMode.WiMAXOFDMA:
					valueReturn = 100000;
					break;
				case MeasMode.CDMA2K:
					valueReturn = 15000;
					break;
				case MeasMode.CDMA1XEVDO:
					valueReturn = 30000;
					break;
				case MeasMode.MSR:
				case MeasMode.FDDLTEADV:
				case MeasMode.TDDLTEADV:
				case MeasMode.NR5G:
					valueReturn = 100000;
					break;
				case MeasMode.DigitalVideo:
					valueReturn = 40000;
					break;
				case MeasMode.DTMB:
					valueReturn = 40000;
					break;
				case MeasMode.CMMB:
					valueReturn = 40000;
					break;
				case MeasMode.ISDBT:
					valueReturn = 40000;
					break;
				case MeasMode.DigitalCATV:
					valueReturn = 40000;
					break;
				case MeasMode.TDSCDMA:
					valueReturn = 30000;
					break;
				case MeasMode.ZigBee:
					valueReturn = 100000;
					break;
				case MeasMode.Vma:
					valueReturn = 100000;
					break;
				default:
					valueReturn = 220000;
					break;
			}
			return valueReturn;
		}

		/// <summary>
		/// Writes the AcpOffsetResolutionBandwidthArrayUI_BS or _MS array, whose keys carry a UI
		/// part that the integration and video keys lack.
		/// </summary>
		private void OffsetListBandResListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IFrequencyParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetResolutionBandwidthArrayUI_MS");
			}
			else
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetResolutionBandwidthArrayUI_BS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offset[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Builds a six-entry reply from the UI resolution bandwidth arrays. A query with more than
		/// six tokens returns null after the error.
		/// </summary>
		private ListValue OffsetListBandResListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] offsetListArrayHz = new double[6];
			IFrequencyParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetResolutionBandwidthArrayUI_MS");
			}
			else
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetResolutionBandwidthArrayUI_BS");
			}
			for (int i = 0; i < offsetListArrayHz.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							offsetListArrayHz[i] = offset[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							offsetListArrayHz[i] = offset[i].MaxValue;
							break;
						default:
							offsetListArrayHz[i] = offset[i].Value;
							break;
					}
				}
				else
				{
					offsetListArrayHz[i] = offset[i].Value;
				}
			}
			return new ListValue(offsetListArrayHz);
		}
		#endregion

		#region OffsetListBandVideoScpiNode

		/// <summary>
		/// Builds the video bandwidth node, 1 Hz to 5e7 Hz with TwoPPD stepping. It also passes a
		/// RelativeAccuracy(10) argument, which only the two video nodes in this builder do.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOffsetListBandVideoScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			double defaultForOffsetListBandVideo = GetDefaultValueForOffsetListBandVideo();
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(OffsetListBandVideoListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(OffsetListBandVideoListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.FrequencyParameter,
				numericSuffix,
				defaultForOffsetListBandVideo,
				1.0,
				50000000.0,
				StepFactory.PPD(SequenceTypeEnum.TwoPPD),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate,
			new RelativeAccuracy(10));
		}

		/// <summary>
		/// Gives video bandwidth defaults. SAMS and unlisted modes get 22000. WCDMA, WiMAXOFDMA,
		/// MSR, FDDLTEADV, TDDLTEADV, NR5G, ZigBee and Vma get 1000000. CDMA2K gets 150000, while
		/// CDMA1XEVDO and TDSCDMA get 300000. DigitalVideo, DTMB, CMMB, ISDBT and DigitalCATV get
		/// 400000. Overriding this also changes the inner video node, which reads the same method.
		/// </summary>
		protected virtual double GetDefaultValueForOffsetListBandVideo()
		{
			double valueReturn = 22000;
			switch (MeasMode)
			{
				case MeasMode.SAMS:
					valueReturn = 22000;
					break;
				case MeasMode.WCDMA:
					valueReturn = 1000000;
					break;
				case MeasMode.WiMAXOFDMA:
					valueReturn = 1000000;
					break;
				case MeasMode.CDMA2K:
					valueReturn = 150000;
					break;
				case MeasMode.CDMA1XEVDO:
					valueReturn = 300000;
					break;
				case MeasMode.MSR:
				case MeasMode.FDDLTEADV:
				case MeasMode.TDDLTEADV:
				case MeasMode.NR5G:
					valueReturn = 1000000;
					break;
				case MeasMode.DigitalVideo:
					valueReturn = 400000;
					break;
				case MeasMode.DTMB:
					valueReturn = 400000;
					break;
				case MeasMode.CMMB:
					valueReturn = 400000;
					break;
				case MeasMode.ISDBT:
					valueReturn = 400000;
					break;
				case MeasMode.DigitalCATV:
					valueReturn = 400000;
					break;
				case MeasMode.TDSCDMA:
					valueReturn = 300000;
					break;
				case MeasMode.ZigBee:
					valueReturn = 1000000;
					break;
				case MeasMode.Vma:
					valueReturn = 1000000;
					break;
				default:
					valueReturn = 22000;
					break;
			}
			return valueReturn;
		}

		/// <summary>
		/// Writes up to six video bandwidths into AcpOffsetVideoBandwidthArray_BS or _MS, leaving
		/// later entries as they were.
		/// </summary>
		private void OffsetListBandVideoListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IFrequencyParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetVideoBandwidthArray_MS");
			}
			else
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetVideoBandwidthArray_BS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offset[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Builds a six-entry reply from the video bandwidth arrays, mapping tokens by position to
		/// minimum, maximum or current value.
		/// </summary>
		private ListValue OffsetListBandVideoListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] offsetListArrayHz = new double[6];
			IFrequencyParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetVideoBandwidthArray_MS");
			}
			else
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpOffsetVideoBandwidthArray_BS");
			}
			for (int i = 0; i < offsetListArrayHz.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							offsetListArrayHz[i] = offset[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							offsetListArrayHz[i] = offset[i].MaxValue;
							break;
						default:
							offsetListArrayHz[i] = offset[i].Value;
							break;
					}
				}
				else
				{
					offsetListArrayHz[i] = offset[i].Value;
				}
			}
			return new ListValue(offsetListArrayHz);
		}

		#endregion

		#region OffsetListAbsScpiNode

		/// <summary>
		/// Builds the absolute limit node in amplitude units, from -200 to 50 with linear steps of
		/// 5. Its default comes from GetDefaultValueForOffsetListAbs, which the inner absolute node
		/// also uses.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOffsetListAbsScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			double defaultForOffsetListAbs = GetDefaultValueForOffsetListAbs();
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(OffsetListAbsListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(OffsetListAbsListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.AmplitudeParameter,
				numericSuffix,
				defaultForOffsetListAbs,
				-200.0,
				50.0,
				new LinearSequenceProvider(5.0),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// Gives absolute limit defaults. SAMS and unlisted modes get 0. WCDMA, WiMAXOFDMA, CDMA2K,
		/// CDMA1XEVDO, TDSCDMA, ZigBee and Vma get -27. MSR, FDDLTEADV, TDDLTEADV and NR5G get -15.
		/// DigitalVideo, DTMB, CMMB, ISDBT and DigitalCATV get 50, the node's upper bound.
		/// </summary>
		protected virtual double GetDefaultValueForOffsetListAbs()
		{
			double valueReturn = 0;
			switch (MeasMode)
			{
				case MeasMode.SAMS:
					valueReturn = 0;
					break;
				case MeasMode.WCDMA:
				case MeasMode.WiMAXOFDMA:
				case MeasMode.CDMA2K:
				case MeasMode.CDMA1XEVDO:
					valueReturn = -27;
					break;
				case MeasMode.MSR:
				case MeasMode.FDDLTEADV:
				case MeasMode.TDDLTEADV:
				case MeasMode.NR5G:
					valueReturn = -15;
					break;
				case MeasMode.DigitalVideo:
					valueReturn = 50;
					break;
				case MeasMode.DTMB:
					valueReturn = 50;
					break;
				case MeasMode.CMMB:
					valueReturn = 50;
					break;
				case MeasMode.ISDBT:
					valueReturn = 50;
					break;
				case MeasMode.DigitalCATV:
					valueReturn = 50;
					break;
				case MeasMode.TDSCDMA:
					valueReturn = -27;
					break;
				case MeasMode.ZigBee:
					valueReturn = -27;
					break;
				case MeasMode.Vma:
					valueReturn = -27;
					break;
				default:
					valueReturn = 0;
					break;
			}
			return valueReturn;
		}

		/// <summary>
		/// Writes absolute limits into AcpOffsetAbsoluteLimitArrayMS or BS, keys without the
		/// underscore used by the frequency arrays. Commands from the ACPower, ACPR and MCPower
		/// ABSolute leaves all arrive here.
		/// </summary>
		private void OffsetListAbsListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IAmplitudeParameterArray>("AcpOffsetAbsoluteLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IAmplitudeParameterArray>("AcpOffsetAbsoluteLimitArrayBS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offsetListArray[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns six absolute limits, each chosen by its token or as the current value when no
		/// token is given for that position.
		/// </summary>
		private ListValue OffsetListAbsListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] absoluteLimit = new double[6];
			IAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IAmplitudeParameterArray>("AcpOffsetAbsoluteLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IAmplitudeParameterArray>("AcpOffsetAbsoluteLimitArrayBS");
			}
			for (int i = 0; i < absoluteLimit.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							absoluteLimit[i] = offsetListArray[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							absoluteLimit[i] = offsetListArray[i].MaxValue;
							break;
						default:
							absoluteLimit[i] = offsetListArray[i].Value;
							break;
					}
				}
				else
				{
					absoluteLimit[i] = offsetListArray[i].Value;
				}
			}
			return new ListValue(absoluteLimit);
		}

		#endregion

		#region OffsetListLimitPositiveScpiNode

		/// <summary>
		/// Builds the positive relative limit node with default 0, range -150 to 50 and linear
		/// steps of 5. The ACPower and MCPower CALCulate branches both bind it.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOffsetListLimitPositive(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(OffsetListLimitPositiveListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(OffsetListLimitPositiveListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
				numericSuffix,
				0.0,
				-150.0,
				50.0,
				new LinearSequenceProvider(5.0),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// Writes up to six positive limits into AcpPositiveOffsetLimitArrayMS for suffix 2, or the
		/// BS key otherwise.
		/// </summary>
		private void OffsetListLimitPositiveListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IRelativeAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveOffsetLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveOffsetLimitArrayBS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offsetListArray[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns six positive limits; a query with seven tokens returns null after posting the
		/// error.
		/// </summary>
		private ListValue OffsetListLimitPositiveListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] relativeLimit = new double[6];
			IRelativeAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveOffsetLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveOffsetLimitArrayBS");
			}
			for (int i = 0; i < relativeLimit.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							relativeLimit[i] = offsetListArray[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							relativeLimit[i] = offsetListArray[i].MaxValue;
							break;
						default:
							relativeLimit[i] = offsetListArray[i].Value;
							break;
					}
				}
				else
				{
					relativeLimit[i] = offsetListArray[i].Value;
				}
			}
			return new ListValue(relativeLimit);
		}

		#endregion

		#region OffsetListLimitNegativeScpiNode

		/// <summary>
		/// Builds the negative relative limit node with the same default, range and steps as the
		/// positive node, bound to the negative limit arrays.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOffsetListLimitNegative(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(OffsetListLimitNegativeListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(OffsetListLimitNegativeListQuery);
				
			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
				numericSuffix,
				0.0,
				-150.0,
				50.0,
				new LinearSequenceProvider(5.0),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// Writes up to six negative limits into AcpNegativeOffsetLimitArrayMS or BS, keeping any
		/// later entries.
		/// </summary>
		private void OffsetListLimitNegativeListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IRelativeAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeOffsetLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeOffsetLimitArrayBS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offsetListArray[i].Value = (double)values[i];
			}
		}

		/// <summary>
		/// Returns six negative limits, token by token, with the current value past the last token.
		/// </summary>
		private ListValue OffsetListLimitNegativeListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] relativeLimit = new double[6];
			IRelativeAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeOffsetLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeOffsetLimitArrayBS");
			}
			for (int i = 0; i < relativeLimit.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							relativeLimit[i] = offsetListArray[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							relativeLimit[i] = offsetListArray[i].MaxValue;
							break;
						default:
							relativeLimit[i] = offsetListArray[i].Value;
							break;
					}
				}
				else
				{
					relativeLimit[i] = offsetListArray[i].Value;
				}
			}
			return new ListValue(relativeLimit);
		}

		#endregion

		#region OffsetListRCarrierScpiNode

		/// <summary>
		/// Builds the carrier-relative limit node with default 0, range -150 to 50 and steps of 5.
		/// It is placed under both the ACPower and MCPower :SENSe LIST nodes.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOffsetListRCarrierScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(OffsetListRelCarListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(OffsetListRelCarListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
				numericSuffix,
				0.0,
				-150.0,
				50.0,
				new LinearSequenceProvider(5.0),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// Writes up to six carrier-relative limits into AcpOffsetCarrierRelativeLimitArrayMS or
		/// BS.
		/// </summary>
		private void OffsetListRelCarListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IRelativeAmplitudeParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetCarrierRelativeLimitArrayMS");
			}
			else
			{
				offset = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetCarrierRelativeLimitArrayBS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offset[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns six carrier-relative limits from the chosen array, mapped by token position.
		/// </summary>
		private ListValue OffsetListRelCarListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] relativeLimit = new double[6];
			IRelativeAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetCarrierRelativeLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetCarrierRelativeLimitArrayBS");
			}
			for (int i = 0; i < relativeLimit.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							relativeLimit[i] = offsetListArray[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							relativeLimit[i] = offsetListArray[i].MaxValue;
							break;
						default:
							relativeLimit[i] = offsetListArray[i].Value;
							break;
					}
				}
				else
				{
					relativeLimit[i] = offsetListArray[i].Value;
				}
			}
			return new ListValue(relativeLimit);
		}

		#endregion

		#region OffsetListRPSDScpiNode

		/// <summary>
		/// Builds the relative PSD limit node with the same range and steps as the other relative
		/// limits, bound to the AcpOffsetPsdRelativeLimitArray keys.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOffsetListRPSDScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(OffsetListRelPSDListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(OffsetListRelPSDLimitListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
				numericSuffix,
				0.0,
				-150.0,
				50.0,
				new LinearSequenceProvider(5.0),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// Writes up to six relative PSD limits into the MS or BS array chosen by the suffix.
		/// </summary>
		private void OffsetListRelPSDListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IRelativeAmplitudeParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetPsdRelativeLimitArrayMS");
			}
			else
			{
				offset = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetPsdRelativeLimitArrayBS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offset[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns a six-entry reply read from AcpOffsetPsdRelativeLimitArrayMS or BS.
		/// </summary>
		private ListValue OffsetListRelPSDLimitListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] relativeLimit = new double[6];
			IRelativeAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetPsdRelativeLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetPsdRelativeLimitArrayBS");
			}
			for (int i = 0; i < relativeLimit.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							relativeLimit[i] = offsetListArray[i].Value;
							break;
						case QueryParameterValue.MAXIMUM:
							relativeLimit[i] = offsetListArray[i].Value;
							break;
						default:
							relativeLimit[i] = offsetListArray[i].Value;
							break;
					}
				}
				else
				{
					relativeLimit[i] = offsetListArray[i].Value;
				}
			}
			return new ListValue(relativeLimit);
		}
		#endregion

		#endregion

		#region Help methods for inner offset

		#region InnerOffsetFreqScpiNode

		/// <summary>
		/// Builds the inner offset frequency node with the same bounds and stepping as the outer
		/// one, bound to the AcpInnerOffsetFrequencyArray keys.
		/// </summary>
		private Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateInnerOffsetListFreqScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(InnerOffsetListFreqListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(InnerOffsetListFreqListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.FrequencyParameter,
				numericSuffix,
				0.0,
				0,
				AcprCarrierParamStateFactory.GetSpanMax(_data),
				new LogarithmicSequenceProvider(24, AccuracyFactory.Relative(2)),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		// Command and query for SCPI node of offsets' ListFreq
		private void InnerOffsetListFreqListCommand(int numericSuffix, ListValue values)
		{
			// Inner offset frequency lists are also capped at six entries; a longer list posts the
			// error and writes nothing.
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IFrequencyParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetFrequencyArray_MS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetFrequencyArray_BS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offsetListArray[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns six inner offset frequencies, mapped by token as in the outer query.
		/// </summary>
		private ListValue InnerOffsetListFreqListQuery(int numericSuffix, ListValue minMaxDefauls)
		{
			if (minMaxDefauls.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] freqListHz = new double[6];
			IFrequencyParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetFrequencyArray_MS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetFrequencyArray_BS");
			}
			for (int i = 0; i < freqListHz.Length; i++)
			{
				if (i < minMaxDefauls.Length)
				{
					switch ((QueryParameterValue) minMaxDefauls[i])
					{
						case QueryParameterValue.MINIMUM:
							freqListHz[i] = offsetListArray[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							freqListHz[i] = offsetListArray[i].MaxValue;
							break;
						default:
							freqListHz[i] = offsetListArray[i].Value;
							break;
					}
				}
				else
				{
					freqListHz[i] = offsetListArray[i].Value;
				}
			}
			return new ListValue(freqListHz);
		}

		#endregion
		#region InnerOffsetListBandIntegScpiNode

		/// <summary>
		/// Builds the inner integration bandwidth node, 10 Hz up to the span maximum with SixPPD
		/// stepping, defaulting from GetDefaultValueForInnerOffsetListBandInteg.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateInnerOffsetListBandIntegScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			double defaultForInnerOffsetListBandInteg = GetDefaultValueForInnerOffsetListBandInteg();
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(InnerOffsetListBandIntegListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(InnerOffsetListBandIntegListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.FrequencyParameter,
				numericSuffix,
				defaultForInnerOffsetListBandInteg,
				10.0,
				AcprCarrierParamStateFactory.GetSpanMax(_data),
				StepFactory.PPD(SequenceTypeEnum.SixPPD),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// Gives the same per-mode defaults as the outer integration method for the modes it
		/// assigns. DigitalVideo, DTMB, ISDBT, CMMB and DigitalCATV break without assigning, so
		/// they keep the initial 2E+06, as do TDSCDMA, ZigBee and Vma through the default branch.
		/// </summary>
		protected virtual double GetDefaultValueForInnerOffsetListBandInteg()
		{
			double valueReturn = 2E+06;
			switch (MeasMode)
			{
				case MeasMode.SAMS:
					valueReturn = 2E+06;
					break;
				case MeasMode.WCDMA:
					valueReturn = 3.84E+06;
					break;
				case MeasMode.WiMAXOFDMA:
					valueReturn = 1E+07;
					break;
				case MeasMode.CDMA1XEVDO:
				case MeasMode.CDMA2K:
					valueReturn = 3E+04;
					break;
				case MeasMode.MSR:
				case MeasMode.FDDLTEADV:
				case MeasMode.TDDLTEADV:
				case MeasMode.NR5G:
					valueReturn = 4.515E+06;
					break;
				case MeasMode.DigitalVideo:
					break;
				case MeasMode.DTMB:
					break;
				case MeasMode.ISDBT:
					break;
				case MeasMode.CMMB:
					break;
				case MeasMode.DigitalCATV:
					break;
				default:
					valueReturn = 2E+06;
					break;
			}
			return valueReturn;
		}

		/// <summary>
		/// Writes up to six inner integration bandwidths into
		/// AcpInnerOffsetIntegrationBandwidthArray_BS or _MS.
		/// </summary>
		private void InnerOffsetListBandIntegListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IFrequencyParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetIntegrationBandwidthArray_MS");
			}
			else
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetIntegrationBandwidthArray_BS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offset[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns six inner integration bandwidths from the suffix's array.
		/// </summary>
		private ListValue InnerOffsetListBandIntegListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] offsetListArrayHz = new double[6];
			IFrequencyParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetIntegrationBandwidthArray_MS");
			}
			else
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetIntegrationBandwidthArray_BS");
			}
			for (int i = 0; i < offsetListArrayHz.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							offsetListArrayHz[i] = offset[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							offsetListArrayHz[i] = offset[i].MaxValue;
							break;
						default:
							offsetListArrayHz[i] = offset[i].Value;
							break;
					}
				}
				else
				{
					offsetListArrayHz[i] = offset[i].Value;
				}
			}
			return new ListValue(offsetListArrayHz);
		}

		#endregion
		#region InnerOffsetListBandResScpiNode

		/// <summary>
		/// Builds the inner resolution bandwidth node with the same 1 Hz to 8e6 Hz table as the
		/// outer node, defaulting from GetDefaultValueForInnerOffsetListBandRes.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateInnerOffsetListBandResScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			double defaultForInnerOffsetListBandRes = GetDefaultValueForInnerOffsetListBandRes();
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(InnerOffsetListBandResListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(InnerOffsetListBandResListQuery);

			PredefinedStepProvider acpStepSpec = new PredefinedStepProvider(new[]
			{
				1.0, 3.0, 10.0, 30.0, 100.0, 300.0, 1000.0, 3000.0, 10000.0, 30000.0, 100000.0, 300000.0, 1000000.0, 3000000.0,
				8000000.0
			});

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.FrequencyParameter,
				numericSuffix,
				defaultForInnerOffsetListBandRes,
				1.0,
				8000000,
				acpStepSpec,
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// For the modes it assigns, this gives the outer resolution defaults. DigitalVideo, DTMB,
		/// ISDBT, CMMB and DigitalCATV break without assigning and keep 220000, and TDSCDMA, ZigBee
		/// and Vma reach the default branch, also 220000.
		/// </summary>
		protected virtual double GetDefaultValueForInnerOffsetListBandRes()
		{
			double valueReturn = 220000;
			switch (MeasMode)
			{
				case MeasMode.SAMS:
					valueReturn = 220000;
					break;
				case MeasMode.WCDMA:
				case MeasMode.WiMAXOFDMA:
					valueReturn = 100000;
					break;
				case MeasMode.CDMA2K:
					valueReturn = 15000;
					break;
				case MeasMode.CDMA1XEVDO:
					valueReturn = 30000;
					break;
				case MeasMode.MSR:
				case MeasMode.FDDLTEADV:
				case MeasMode.TDDLTEADV:
				case MeasMode.NR5G:
					valueReturn = 100000;
					break;
				case MeasMode.DigitalVideo:
					break;
				case MeasMode.DTMB:
					break;
				case MeasMode.ISDBT:
					break;
				case MeasMode.CMMB:
					break;
				case MeasMode.DigitalCATV:
					break;
				default:
					valueReturn = 220000;
					break;
			}
			return valueReturn;
		}

		/// <summary>
		/// Writes up to six inner resolution bandwidths into the
		/// AcpInnerOffsetResolutionBandwidthArrayUI keys.
		/// </summary>
		private void InnerOffsetListBandResListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IFrequencyParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetResolutionBandwidthArrayUI_MS");
			}
			else
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetResolutionBandwidthArrayUI_BS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offset[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns six inner resolution bandwidths, mapped by token position.
		/// </summary>
		private ListValue InnerOffsetListBandResListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] offsetListArrayHz = new double[6];
			IFrequencyParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetResolutionBandwidthArrayUI_MS");
			}
			else
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetResolutionBandwidthArrayUI_BS");
			}
			for (int i = 0; i < offsetListArrayHz.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							offsetListArrayHz[i] = offset[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							offsetListArrayHz[i] = offset[i].MaxValue;
							break;
						default:
							offsetListArrayHz[i] = offset[i].Value;
							break;
					}
				}
				else
				{
					offsetListArrayHz[i] = offset[i].Value;
				}
			}
			return new ListValue(offsetListArrayHz);
		}

		#endregion
		#region InnerOffsetListBandVideoScpiNode

		/// <summary>
		/// Builds the inner video bandwidth node. It takes its default from the outer
		/// GetDefaultValueForOffsetListBandVideo, so overriding that method changes both video
		/// nodes.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateInnerOffsetListBandVideoScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			double defaultForInnerOffsetListBandVideo = GetDefaultValueForOffsetListBandVideo();
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(InnerOffsetListBandVideoListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(InnerOffsetListBandVideoListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.FrequencyParameter,
				numericSuffix,
				defaultForInnerOffsetListBandVideo,
				1.0,
				50000000.0,
				StepFactory.PPD(SequenceTypeEnum.TwoPPD),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate,
				new RelativeAccuracy(10));
		}

		protected virtual double GetDefaultValueForInnerOffsetListBandVideo()
		{
			double valueReturn = 22000;
			switch (MeasMode)
			{
				case MeasMode.SAMS:
					valueReturn = 22000;
					break;
				case MeasMode.WCDMA:
					valueReturn = 1000000;
					break;
				case MeasMode.WiMAXOFDMA:
					valueReturn = 1000000;
					break;
				case MeasMode.CDMA2K:
					valueReturn = 150000;
					break;
				case MeasMode.CDMA1XEVDO:
					valueReturn = 300000;
					break;
				case MeasMode.MSR:
				case MeasMode.FDDLTEADV:
				case MeasMode.TDDLTEADV:
				case MeasMode.NR5G:
					valueReturn = 1000000;
					break;
				case MeasMode.DigitalVideo:
					break;
				case MeasMode.DTMB:
					break;
				case MeasMode.ISDBT:
					break;
				case MeasMode.CMMB:
					break;
				case MeasMode.DigitalCATV:
					break;
				default:
					valueReturn = 22000;
					break;
			}
			return valueReturn;
		}

		/// <summary>
		/// Writes up to six inner video bandwidths into AcpInnerOffsetVideoBandwidthArray_BS or
		/// _MS.
		/// </summary>
		private void InnerOffsetListBandVideoListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IFrequencyParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetVideoBandwidthArray_MS");
			}
			else
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetVideoBandwidthArray_BS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offset[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns six inner video bandwidths from the suffix's array.
		/// </summary>
		private ListValue InnerOffsetListBandVideoListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] offsetListArrayHz = new double[6];
			IFrequencyParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetVideoBandwidthArray_MS");
			}
			else
			{
				offset = _data.SafeGet<IFrequencyParameterArray>("AcpInnerOffsetVideoBandwidthArray_BS");
			}
			for (int i = 0; i < offsetListArrayHz.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							offsetListArrayHz[i] = offset[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							offsetListArrayHz[i] = offset[i].MaxValue;
							break;
						default:
							offsetListArrayHz[i] = offset[i].Value;
							break;
					}
				}
				else
				{
					offsetListArrayHz[i] = offset[i].Value;
				}
			}
			return new ListValue(offsetListArrayHz);
		}

		#endregion
		#region InnerOffsetListAbsScpiNode

		/// <summary>
		/// Builds the inner absolute limit node, -200 to 50 in steps of 5. Its default comes from
		/// the outer GetDefaultValueForOffsetListAbs.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateInnerOffsetListAbsScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			double defaultForInnerOffsetListAbs = GetDefaultValueForOffsetListAbs();
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(InnerOffsetListAbsListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(InnerOffsetListAbsListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.AmplitudeParameter,
				numericSuffix,
				defaultForInnerOffsetListAbs,
				-200.0,
				50.0,
				new LinearSequenceProvider(5.0),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		protected virtual double GetDefaultValueForInnerOffsetListAbs()
		{
			double valueReturn = 0;
			switch (MeasMode)
			{
				case MeasMode.SAMS:
					valueReturn = 0;
					break;
				case MeasMode.WCDMA:
				case MeasMode.WiMAXOFDMA:
				case MeasMode.CDMA2K:
				case MeasMode.CDMA1XEVDO:
					valueReturn = -27;
					break;
				case MeasMode.MSR:
				case MeasMode.FDDLTEADV:
				case MeasMode.TDDLTEADV:
				case MeasMode.NR5G:
					valueReturn = -15;
					break;
				case MeasMode.DigitalVideo:
					break;
				case MeasMode.DTMB:
					break;
				case MeasMode.ISDBT:
					break;
				case MeasMode.CMMB:
					break;
				case MeasMode.DigitalCATV:
					break;
				default:
					valueReturn = 0;
					break;
			}
			return valueReturn;
		}

		/// <summary>
		/// Writes up to six inner absolute limits into AcpInnerOffsetAbsoluteLimitArrayMS or BS.
		/// </summary>
		private void InnerOffsetListAbsListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IAmplitudeParameterArray>("AcpInnerOffsetAbsoluteLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IAmplitudeParameterArray>("AcpInnerOffsetAbsoluteLimitArrayBS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offsetListArray[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns six inner absolute limits, token by token.
		/// </summary>
		private ListValue InnerOffsetListAbsListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] absoluteLimit = new double[6];
			IAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IAmplitudeParameterArray>("AcpInnerOffsetAbsoluteLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IAmplitudeParameterArray>("AcpInnerOffsetAbsoluteLimitArrayBS");
			}
			for (int i = 0; i < absoluteLimit.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							absoluteLimit[i] = offsetListArray[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							absoluteLimit[i] = offsetListArray[i].MaxValue;
							break;
						default:
							absoluteLimit[i] = offsetListArray[i].Value;
							break;
					}
				}
				else
				{
					absoluteLimit[i] = offsetListArray[i].Value;
				}
			}
			return new ListValue(absoluteLimit);
		}

		#endregion
		#region OffsetListLimitPositiveScpiNode

		/// <summary>
		/// Builds the inner positive limit node bound to the AcpPositiveInnerOffsetLimitArray keys.
		/// AddScpiForInnerOffset places it under
		/// CALCulate:ACPower:OFFSet:INNer:LIST:LIMit:POSitive.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateInnerOffsetListLimitPositive(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(InnerOffsetListLimitPositiveListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(InnerOffsetListLimitPositiveListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
				numericSuffix,
				0.0,
				-150.0,
				50.0,
				new LinearSequenceProvider(5.0),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// Writes up to six inner positive limits; suffix 2 selects the MS key.
		/// </summary>
		private void InnerOffsetListLimitPositiveListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IRelativeAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveInnerOffsetLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveInnerOffsetLimitArrayBS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offsetListArray[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns six inner positive limits from the chosen array.
		/// </summary>
		private ListValue InnerOffsetListLimitPositiveListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] relativeLimit = new double[6];
			IRelativeAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveInnerOffsetLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveInnerOffsetLimitArrayBS");
			}
			for (int i = 0; i < relativeLimit.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							relativeLimit[i] = offsetListArray[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							relativeLimit[i] = offsetListArray[i].MaxValue;
							break;
						default:
							relativeLimit[i] = offsetListArray[i].Value;
							break;
					}
				}
				else
				{
					relativeLimit[i] = offsetListArray[i].Value;
				}
			}
			return new ListValue(relativeLimit);
		}

		#endregion
		#region OffsetListLimitNegativeScpiNode

		/// <summary>
		/// Builds the inner negative limit node bound to the AcpNegativeInnerOffsetLimitArray keys,
		/// with default 0 and range -150 to 50.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateInnerOffsetListLimitNegative(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(InnerOffsetListLimitNegativeListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(InnerOffsetListLimitNegativeListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
				numericSuffix,
				0.0,
				-150.0,
				50.0,
				new LinearSequenceProvider(5.0),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// Writes up to six inner negative limits into the MS or BS array.
		/// </summary>
		private void InnerOffsetListLimitNegativeListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IRelativeAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeInnerOffsetLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeInnerOffsetLimitArrayBS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offsetListArray[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns six inner negative limits, mapped by token position.
		/// </summary>
		private ListValue InnerOffsetListLimitNegativeListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] relativeLimit = new double[6];
			IRelativeAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeInnerOffsetLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeInnerOffsetLimitArrayBS");
			}
			for (int i = 0; i < relativeLimit.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							relativeLimit[i] = offsetListArray[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							relativeLimit[i] = offsetListArray[i].MaxValue;
							break;
						default:
							relativeLimit[i] = offsetListArray[i].Value;
							break;
					}
				}
				else
				{
					relativeLimit[i] = offsetListArray[i].Value;
				}
			}
			return new ListValue(relativeLimit);
		}

		#endregion
		#region OffsetListRCarrierScpiNode

		/// <summary>
		/// Builds the inner carrier-relative limit node bound to the
		/// AcpInnerOffsetCarrierRelativeLimitArray keys.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateInnerOffsetListRCarrierScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(InnerOffsetListRelCarListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(InnerOffsetListRelCarListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
				numericSuffix,
				0.0,
				-150.0,
				50.0,
				new LinearSequenceProvider(5.0),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// Writes up to six inner carrier-relative limits; a longer list posts the error and leaves
		/// the array as it was.
		/// </summary>
		private void InnerOffsetListRelCarListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IRelativeAmplitudeParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpInnerOffsetCarrierRelativeLimitArrayMS");
			}
			else
			{
				offset = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpInnerOffsetCarrierRelativeLimitArrayBS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offset[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns six inner carrier-relative limits from the suffix's array.
		/// </summary>
		private ListValue InnerOffsetListRelCarListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] relativeLimit = new double[6];
			IRelativeAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpInnerOffsetCarrierRelativeLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpInnerOffsetCarrierRelativeLimitArrayBS");
			}
			for (int i = 0; i < relativeLimit.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							relativeLimit[i] = offsetListArray[i].MinValue;
							break;
						case QueryParameterValue.MAXIMUM:
							relativeLimit[i] = offsetListArray[i].MaxValue;
							break;
						default:
							relativeLimit[i] = offsetListArray[i].Value;
							break;
					}
				}
				else
				{
					relativeLimit[i] = offsetListArray[i].Value;
				}
			}
			return new ListValue(relativeLimit);
		}

		#endregion
		#region OffsetListRPSDScpiNode

		/// <summary>
		/// Builds the inner relative PSD limit node bound to the
		/// AcpInnerOffsetPsdRelativeLimitArray keys.
		/// </summary>
		public Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateInnerOffsetListRPSDScpiNode(string nodeName, NumericSuffixDataElement numericSuffix)
		{
			ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listCommandWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListCommandWithNumericSufficsDelegate(InnerOffsetListRelPSDListCommand);

			ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listQueryWithNumericSufficsDelegate
				= new ScpiNodeUtility.ListQueryWithNumericSufficsDelegate(InnerOffsetListRelPSDLimitListQuery);

			return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
				nodeName,
				ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
				numericSuffix,
				0.0,
				-150.0,
				50.0,
				new LinearSequenceProvider(5.0),
				listCommandWithNumericSufficsDelegate,
				listQueryWithNumericSufficsDelegate);
		}

		/// <summary>
		/// Writes up to six inner relative PSD limits into the MS or BS array chosen by the suffix.
		/// </summary>
		private void InnerOffsetListRelPSDListCommand(int numericSuffix, ListValue values)
		{
			if (values.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return;
			}
			IRelativeAmplitudeParameterArray offset;
			if (numericSuffix == 2)
			{
				offset = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpInnerOffsetPsdRelativeLimitArrayMS");
			}
			else
			{
				offset = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpInnerOffsetPsdRelativeLimitArrayBS");
			}
			for (int i = 0; i < values.Length; i++)
			{
				offset[i].Value = (double) values[i];
			}
		}

		/// <summary>
		/// Returns a six-entry reply read from the inner relative PSD limit arrays.
		/// </summary>
		private ListValue InnerOffsetListRelPSDLimitListQuery(int numericSuffix, ListValue minMaxDefaults)
		{
			if (minMaxDefaults.Length > 6)
			{
				if (MessageService != null)
				{
					MessageService.PostErrorMsg(ScpiStatusNumber.UNEXPECTED_NUMBER_OF_PARAMETERS, "");
				}
				return null;
			}
			double[] relativeLimit = new double[6];
			IRelativeAmplitudeParameterArray offsetListArray;
			if (numericSuffix == 2)
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpInnerOffsetPsdRelativeLimitArrayMS");
			}
			else
			{
				offsetListArray = _data.SafeGet<IRelativeAmplitudeParameterArray>("AcpInnerOffsetPsdRelativeLimitArrayBS");
			}
			for (int i = 0; i < relativeLimit.Length; i++)
			{
				if (i < minMaxDefaults.Length)
				{
					switch ((QueryParameterValue) minMaxDefaults[i])
					{
						case QueryParameterValue.MINIMUM:
							relativeLimit[i] = offsetListArray[i].Value;
							break;
						case QueryParameterValue.MAXIMUM:
							relativeLimit[i] = offsetListArray[i].Value;
							break;
						default:
							relativeLimit[i] = offsetListArray[i].Value;
							break;
					}
				}
				else
				{
					relativeLimit[i] = offsetListArray[i].Value;
				}
			}
			return new ListValue(relativeLimit);
		}
		#endregion

		#endregion
		#region Messageservice and Measmode
		/// <summary>
		/// Resolved lazily: the first get asks InstrumentServiceProvider for an IMessageService and
		/// keeps it. If that lookup yields null, each later get asks again, and the handlers skip
		/// posting their error.
		/// </summary>
		public BriroDor.InstInterfaces.IMessageService MessageService
		{
			get
			{
				if (_messageService == null)
				{
					_messageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
				}
				return _messageService;
			}
			set
			{
				// Injection works only before any service is held. Once a handler's null check has
				// resolved a service through the getter, a later set throws
				// InvalidOperationException.
				if (_messageService != null)
				{
					throw new InvalidOperationException("MessageService is already constructed or injected.");
				}
				_messageService = value;
			}
		}

		/// <summary>
		/// Assigned only in the constructor; every default-value method switches on it while nodes
		/// are built.
		/// </summary>
		private BriroDor.Measurements.MeasMode MeasMode { get; set; }
		#endregion

		#region private properties

		/// <summary>
		/// Holds one carrier count per suffix, element 0 for BS and element 1 for MS. It is read
		/// fresh from the data dictionary on each access.
		/// </summary>
		IIntParameterArray NumberOfCarriers
		{
			get { return _data.SafeGet<IIntParameterArray>("AcpNumberOfCarriers"); }
		}

		/// <summary>
		/// BS carrier spacing array, fetched by key on each access; the handlers index it by
		/// carrier number starting at 0.
		/// </summary>
		IFrequencyParameterArray CarrierSpacingBS
		{
			get { return _data.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_BS"); }
		}

		/// <summary>
		/// MS carrier spacing array, chosen by the spacing handlers when the suffix is 2.
		/// </summary>
		IFrequencyParameterArray CarrierSpacingMS
		{
			get { return _data.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_MS"); }
		}

		/// <summary>
		/// BS carrier integration bandwidth array, used by the noise bandwidth handlers for suffix
		/// 1.
		/// </summary>
		IFrequencyParameterArray CarrierMeasurementNoiseBandwidthBS
		{
			get { return _data.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_BS"); }
		}

		/// <summary>
		/// MS carrier integration bandwidth array, used when the suffix is 2.
		/// </summary>
		IFrequencyParameterArray CarrierMeasurementNoiseBandwidthMS
		{
			get { return _data.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_MS"); }
		}

		/// <summary>
		/// BS carrier method array, holding a CarrierMethod per carrier that the filter state
		/// handlers map to and from booleans.
		/// </summary>
		IEnumParameterArray CarrierMethodSelectionBS
		{
			get { return _data.SafeGet<IEnumParameterArray>("AcpCarrierMethodArray_BS"); }
		}

		/// <summary>
		/// MS carrier method array, chosen whenever the suffix is not 1.
		/// </summary>
		IEnumParameterArray CarrierMethodSelectionMS
		{
			get { return _data.SafeGet<IEnumParameterArray>("AcpCarrierMethodArray_MS"); }
		}
		#endregion
	}
}
