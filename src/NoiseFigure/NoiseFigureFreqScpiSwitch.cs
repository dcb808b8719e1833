/*
 * Rebinds the noise figure frequency SCPI commands to the parameters of the currently selected
 * frequency context. Each method reads the Context enum from the shared data dictionary and picks
 * the matching frequency parameters. It attaches command and query forms to them in a new
 * extender, then, under the tree's writer lock, removes any nodes already at those paths before
 * registering the extender. SwitchScpi rebinds center, fixed, start, stop and span; SwitchDUTType
 * rebinds only the fixed frequency.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Utils;

namespace BriroDor.Measurements.NoiseFigure
{
	/// <summary>
	///	The NoiseFigureFreqScpiSwitch class makes the scpi switch for
	///	frequency parameters, when Context and DUT type chagne.
	/// </summary>
	public class NoiseFigureFreqScpiSwitch
	{
		#region Private Members

		/// <summary>
		/// SCPI command tree that both methods edit; each change to it is made while holding its
		/// writer lock.
		/// </summary>
		private ScpiTree m_Tree;
		/// <summary>
		/// Holds Context and the RF, LO and IF frequency parameters; it is also cast to
		/// ISaveRecallable to label each registered extender, so it must implement that interface
		/// or the cast throws InvalidCastException.
		/// </summary>
		private IDataDictionary m_Data;

		#endregion

		#region Ctor

		public NoiseFigureFreqScpiSwitch(ScpiTree tree, IDataDictionary data, NoiseFigureMeasurement theMeas)
		{
			m_Data = data;
			m_Tree = tree;
		}

		#endregion

		#region methods

		//Switches the SCpi command for the frequency parameters
		// based on Context.
		public void SwitchScpi()
		{
			ScpiExtender ext = new ScpiExtender();
			SAScpiFactory factory = new SAScpiFactory();
			factory.ScpiTree = m_Tree;
			factory.GroupName = "Noise Figure";
			// The cases below map contexts to parameter sets: with Context at LOPath, for example,
			// FREQuency:CENTer writes and reads the LO center parameter; any value other than
			// LOPath or DutPath falls to the IF set.
			var context = m_Data.SafeGet<IEnumParameter>("Context");
			IFrequencyParameter centerParam, fixedParam,
				startParam, stopParam, spanParam;
			switch ((FrequencyContext)context.Value)
			{
				case FrequencyContext.LOPath:
					centerParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.LOCenterFreq);
					fixedParam = NoiseFigureFunctions.GetCurrentLOFixedFreq(m_Data);
					startParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.LOFreqStart);
					stopParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.LOFreqStop);
					spanParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.LOSpan);
					break;
				case FrequencyContext.DutPath:
					centerParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.RFCenterFreq);
					fixedParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.RFFixedFreq);
					startParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.RFFreqStart);
					stopParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.RFFreqStop);
					spanParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.RFSpan);
					break;
				default:
					centerParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.IFCenterFreq);
					fixedParam = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_Data);
					startParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.IFFreqStart);
					stopParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.IFFreqStop);
					spanParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.IFSpan);
					break;
			}
			// The bracketed SENSe and NFIGure levels are optional in SCPI, so a short command such
			// as FREQ:CENT reaches the same binding as the full path.
			ext.SetScpiCommand(centerParam, "[:SENSe][:NFIGure]:FREQuency:CENTer");
			ext.SetScpiQuery(centerParam, "[:SENSe][:NFIGure]:FREQuency:CENTer");
			ext.SetScpiCommand(fixedParam, "[:SENSe][:NFIGure]:FREQuency:FIXed");
			ext.SetScpiQuery(fixedParam, "[:SENSe][:NFIGure]:FREQuency:FIXed");
			ext.SetScpiCommand(startParam, "[:SENSe][:NFIGure]:FREQuency:STARt");
			ext.SetScpiQuery(startParam, "[:SENSe][:NFIGure]:FREQuency:STARt");
			ext.SetScpiCommand(stopParam, "[:SENSe][:NFIGure]:FREQuency:STOP");
			ext.SetScpiQuery(stopParam, "[:SENSe][:NFIGure]:FREQuency:STOP");
			ext.SetScpiCommand(spanParam, "[:SENSe][:NFIGure]:FREQuency:SPAN");
			ext.SetScpiQuery(spanParam, "[:SENSe][:NFIGure]:FREQuency:SPAN");
			try
			{
				m_Tree.AcquireWriterLock();
				// Nodes left from an earlier call still point at the previous context's
				// parameters; removing them first lets the new bindings take these paths, and the
				// null checks cover paths not yet registered.
				var node = m_Tree.FindNode(":SENSe:NFIGure:FREQuency:STARt");
				if (node != null)
					m_Tree.RemoveNode(node);
				node = m_Tree.FindNode(":SENSe:NFIGure:FREQuency:STOP");
				if (node != null)
					m_Tree.RemoveNode(node);
				node = m_Tree.FindNode(":SENSe:NFIGure:FREQuency:CENTer");
				if (node != null)
					m_Tree.RemoveNode(node);
				node = m_Tree.FindNode(":SENSe:NFIGure:FREQuency:SPAN");
				if (node != null)
					m_Tree.RemoveNode(node);
				node = m_Tree.FindNode(":SENSe:NFIGure:FREQuency:FIXed");
				if (node != null)
					m_Tree.RemoveNode(node);
				ScpiUtil.AddScpiExtender(factory, ext,
					GetType().Name, ((ISaveRecallable)m_Data).Name + " Context SCPI");
			}
			finally
			{
				// Releasing in finally keeps the tree from staying locked if registering the
				// extender throws.
				m_Tree.ReleaseWriterLock();
			}
		}
		// Switches the SCPI command for RF fixed freq.
		public void SwitchDUTType()
		{
			// Uses the same context-to-parameter mapping as SwitchScpi but touches only the FIXed
			// path, so start, stop, center and span keep whatever bindings they had before.
			ScpiExtender ext = new ScpiExtender();
			SAScpiFactory factory = new SAScpiFactory();
			factory.ScpiTree = m_Tree;
			factory.GroupName = "Noise Figure";
			var context = m_Data.SafeGet<IEnumParameter>("Context");
			IFrequencyParameter fixedParam;
			switch ((FrequencyContext)context.Value)
			{
				case FrequencyContext.DutPath:
					fixedParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.RFFixedFreq);
					break;
				case FrequencyContext.LOPath:
					fixedParam = NoiseFigureFunctions.GetCurrentLOFixedFreq(m_Data);
					break;
				default:
					fixedParam = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_Data);
					break;
			}
			ext.SetScpiCommand(fixedParam, "[:SENSe][:NFIGure]:FREQuency:FIXed");
			ext.SetScpiQuery(fixedParam, "[:SENSe][:NFIGure]:FREQuency:FIXed");
			try
			{
				m_Tree.AcquireWriterLock();
				var node = m_Tree.FindNode(":SENSe:NFIGure:FREQuency:FIXed");
				if (node != null)
					m_Tree.RemoveNode(node);
				ScpiUtil.AddScpiExtender(factory, ext,
					GetType().Name, ((ISaveRecallable)m_Data).Name + " DUT Type SCPI");
			}
			finally
			{
				m_Tree.ReleaseWriterLock();
			}
		}
		#endregion

	}
}
