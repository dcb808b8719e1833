/*
 * Adds a MMEMory:STORe:TRACe:DATA SCPI command that exports the current data to a file. The
 * command is added only when the license allows disk access. Its single string argument is bound
 * to a data element and passed to DoMmemStorTrace. DoMmemStorTrace resolves the argument against
 * the default data directory and then runs the export.
 */
using System;
using System.IO;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Utils;
using Keysight.SA.Data;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.Audio
{
    public static class MmemScpiHandler
    {
		public static void AddScpiMmemNode (ScpiTree theTree)
		{
            if (LicenseUtil.IsDiskAccessAllowed)
			{
				ScpiNode mmemStorNode = theTree.FindNode("MMEMory:STORe");

				var pathDataElement = new StringDataElement("");
				var fileParam = new StringParameter(pathDataElement);
				var localAction = new CommandUIAction(new Action<string>(DoMmemStorTrace), null, new IScpiSetting[] { pathDataElement }); 
				var storeCommand = new ScpiCommand(new ScpiParameter[] { fileParam },	localAction);

				ScpiNode storeTraceNode = theTree.FindNode("MMEMory:STORe:TRACe");
				storeTraceNode.AddChild(new ScpiNode("DATA", storeCommand, null)); 
			}
		}

		public static void DoMmemStorTrace(string path)
		{
			var service = InstrumentServiceProvider.GetService<ISaveRecallService>();
			string defaultPath = service.GetDataDefaultDirectory(DataContainerType.DataFile, null);
			// Path.Combine returns path unchanged when it is rooted, so an absolute argument skips
			// the default directory. A relative one, such as trace.csv, ends up inside it.
			string fullpath = Path.Combine(defaultPath, path);
            service.DoExportDataToFile(ref fullpath, DataContainerType.DataFile, 1);
		}
    }
}
