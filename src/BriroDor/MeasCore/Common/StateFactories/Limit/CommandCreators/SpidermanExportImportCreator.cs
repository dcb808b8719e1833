/*
 * Registers the limit store and load SCPI commands at the root of a ScpiTree and binds them to
 * delegates the caller supplies. Each command takes a which-limit enum and a string parameter.
 */
using System;
using BriroDor.GPSA;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.MeasCore.Common.StateFactories.Limit.CommandCreators
{
	/// <summary>
	/// Adds ":MMEMory:STORe:LIMit" and ":MMEMory:LOAD:LIMit" to the tree
	/// and attach them to the ExportLimit/ImportLimit delegates.
	/// </summary>
	class SpidermanExportImportCreator
	{
		private readonly string _measNode;
		private readonly ScpiTree _scpiTree;

		public SpidermanExportImportCreator(ScpiTree scpiTree, string measNode)
		{
			_measNode = (String.IsNullOrEmpty(measNode)) ? String.Empty : measNode + ":";
			_scpiTree = scpiTree;
		}

		public void CreateExportImportCommand(Delegate exportLimitDelegate, Delegate importLimitDelegate)
		{
			// Defaults the limit selector to WhichLimit.LimitOne.
			CreateExportImportCommand(exportLimitDelegate, importLimitDelegate, WhichLimit.LimitOne);
		}

		public void CreateExportImportCommand(Delegate exportLimitDelegate, Delegate importLimitDelegate, Enum whichLimitEnum)
		{
			CommandUIAction action;
			ScpiCommand cmd;

			// The enum and string data elements are created once and shared by both commands, so
			// the parsed arguments of either command land in the same two elements that both
			// actions pass to their delegate.
			var expWhichLimitEnum = new EnumDataElement(whichLimitEnum);
			var expEnptar = new EnumParameter(expWhichLimitEnum);
			var expQstr = new StringDataElement(string.Empty);
			var expQstrpar = new StringParameter(expQstr);
			action = new CommandUIAction(exportLimitDelegate, null, new IScpiSetting[] { expWhichLimitEnum, expQstr });
			cmd = new ScpiCommand(new ScpiParameter[] { expEnptar, expQstrpar }, action);
			_scpiTree.AddNodeToRoot(":MMEMory:STORe:LIMit", cmd, null);

			// Reuses the cmd and action variables; the store command already holds its own
			// instances, so reassigning them does not affect it.
			action = new CommandUIAction(importLimitDelegate, null, new IScpiSetting[] { expWhichLimitEnum, expQstr });
			cmd = new ScpiCommand(new ScpiParameter[] { expEnptar, expQstrpar }, action);
			_scpiTree.AddNodeToRoot(":MMEMory:LOAD:LIMit", cmd, null);
		}

	}
}
