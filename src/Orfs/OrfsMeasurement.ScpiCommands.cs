/*
 * Builds the SCPI command tree for this measurement and holds the handlers behind its custom limit
 * lists, along with resource setup and creation of the measurement engines. AddScpi finds or
 * creates [:SENSe]:<ScpiName>, plus an alias node when one is set, and CreateListScpis hangs
 * LIST:MODulation and LIST:SWITching subtrees under each. Every list leaf has a command delegate
 * that stores the incoming ListValue in an m_custom...List field. It also has a query delegate
 * that returns that stored list, or answers MIN/MAX requests with fixed bounds. Handlers named Mod
 * serve the MODulation branch, and handlers named Trans serve the SWITching branch.
 * ConstructRelationWithMac creates the MAC measurement and the zero-span engine, and
 * PrepareResources and ReleaseResources later enable and subscribe them, then disable and
 * unsubscribe them.
 */
using System;

using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Dsp;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Hooks;
using Keysight.SA.Data;

using PushCountdownMessageEventArgs = Keysight.SA.Hooks.PushCountdownMessageEventArgs;
using Keysight.NativeMemory.Arrays;

using BriroDor.Measurements.MeasurementOperation;
using BriroDor.PlatformDatabase;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Vsa.FrameworkSupport;
using StackHelpers = BriroDor.Vsa.FrameworkSupport.StackHelpers;

using BriroDor.Graph.DrawEngine;
using MeasurementName = BriroDor.Application.MeasurementName;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
	public partial class OrfsMeasurement : BriroDor.Application.MeasurementBase
	{
		#region Scpis

		public override void AddScpi(ScpiTree theTree)
		{
			base.AddScpi(theTree);
            // -1 asks for a node without a numeric suffix. The brackets are stripped before
            // lookup, so a SENSe node that already exists, for example one made by base.AddScpi,
            // is reused rather than duplicated.
            ScpiNode _measNode = FindOrCreateScpiNode(theTree.Root, "[:SENSe]", -1);
			ScpiNode _orfsNode = FindOrCreateScpiNode(_measNode, ScpiName, -1);
			CreateListScpis(_orfsNode);

			//For backward compatibility, create SCPI by the alias name of this measurement. 
			if (_measAliasNode != null)
			{
                // The alias gets its own full copy of the LIST subtree. Its leaves use the same
                // delegates, so a value written through the alias path can be read back through
                // the main path, and the reverse.
                ScpiNode _orfsAliasNode = FindOrCreateScpiNode(_measNode, _measAliasNode, -1);
				CreateListScpis(_orfsAliasNode);
			}

			// Registers diagnostic store commands under ScpiName and routes its two
			// string-parameter commands to StoreBebopParams and StoreBebopOutputs.
			StoreBebopInfo.AddDiagStoreBebopCommands(theTree, this.ScpiName,
				new StoreBebopInfo.ImmediateCommandWithStringParam(this.StoreBebopParams),
				new StoreBebopInfo.ImmediateCommandWithStringParam(this.StoreBebopOutputs),
				null, null);

			// Only in the multi-touch UI are the MEAS, READ and FETCH queries under
			// _measReadFetchAlias routed to this class's MeasCommand, ReadCommand and
			// FetchCommand.
			if (IsMultiTouchUi())
			{
				GsmCommonUtilities.SetMeasReadFetchDelegates(theTree, _measReadFetchAlias,
					new BriroDor.Application.ScpiListQuery.ListNumericSuffixQueryDelegate(this.MeasCommand),
					new BriroDor.Application.ScpiListQuery.ListNumericSuffixQueryDelegate(this.ReadCommand),
					new BriroDor.Application.ScpiListQuery.ListNumericSuffixQueryDelegate(this.FetchCommand));
			}
		}

		/// <summary>
		/// The five leaves hang under MODulation and SWITching, or under their LOFFset child. This
		/// produces paths such as LIST:MODulation:BWIDth and LIST:SWITching:LOFFset:ABSolute. The
		/// leaves are added with AddChild and not looked up first; only the intermediate nodes go
		/// through FindOrCreateScpiNode.
		/// </summary>
		private void CreateListScpis(ScpiNode orfsNode)
		{
			ScpiNode _limitNode = FindOrCreateScpiNode(orfsNode, "LIST", -1);
			ScpiNode _modulationNode = FindOrCreateScpiNode(_limitNode, "MODulation", -1);
			ScpiNode _modLoffsetNode = FindOrCreateScpiNode(_modulationNode, "LOFFset", -1);
			ScpiNode _switchingNode = FindOrCreateScpiNode(_limitNode, "SWITching", -1);
			ScpiNode _switLoffsetNode = FindOrCreateScpiNode(_switchingNode, "LOFFset", -1);

			CreateListModFreqScpi(_modulationNode);
			CreateListModBandScpi(_modulationNode);
			CreateListModBwidScpi(_modulationNode);
			CreateListModLoffScpi(_modLoffsetNode);
			CreateListModLoffAbsScpi(_modLoffsetNode);

			CreateListSwitFreqScpi(_switchingNode);
			CreateListSwitBandScpi(_switchingNode);
			CreateListSwitBwidScpi(_switchingNode);
			CreateListSwitLoffScpi(_switLoffsetNode);
			CreateListSwitLoffAbsScpi(_switLoffsetNode);
		}

		/// <summary>
		/// Leaf for the switching absolute limits: a list of any length of relative-amplitude
		/// values, with default 0 and bounds taken from m_customTransAbsLimit.
		/// </summary>
		private void CreateListSwitLoffAbsScpi(ScpiNode scpiNode)
		{
			ScpiNode _absoluteNode = ScpiNodeUtility.CreateFlexLengthArrayScpiNode("ABSolute"
				, ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter
				, 0
				, m_customTransAbsLimit.MinValue
				, m_customTransAbsLimit.MaxValue
				, null
				, new ScpiNodeUtility.ListCommandDelegate(this.CustomTransAbsLimListCommand)
				, new ScpiNodeUtility.ListQueryDelegate(this.CustomTransAbsLimListQuery)
				, null
				);
			scpiNode.AddChild(_absoluteNode);
		}

		private void CreateListSwitLoffScpi(ScpiNode scpiNode)
		{
			// Because [RCARrier] is optional in SCPI syntax, LOFFset on its own accepts the list
			// of relative limits.
			ScpiNode _relativeNode = ScpiNodeUtility.CreateFlexLengthArrayScpiNode("[RCARrier]"
				, ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter
				, 0
				, m_customTransRelLimit.MinValue
				, m_customTransRelLimit.MaxValue
				, null
				, new ScpiNodeUtility.ListCommandDelegate(this.CustomTransRelLimListCommand)
				, new ScpiNodeUtility.ListQueryDelegate(this.CustomTransRelLimListQuery)
				, null
				);
			scpiNode.AddChild(_relativeNode);
		}

		private void CreateListSwitBwidScpi(ScpiNode scpiNode)
		{
			// Create BWIDth port node, This is actually LOFFset[:FREQuency]:BWIDth, but for user, it is a variable name
			ScpiNode _bwidNode = ScpiNodeUtility.CreateFlexLengthArrayScpiNode("BWIDth"
				, ScpiNodeUtility.DataElementType.FrequencyParameter
				, Double.NaN
				, m_customTransResBw.MinValue
				, m_customTransResBw.MaxValue
				, null
				, new ScpiNodeUtility.ListCommandDelegate(this.CustomTransResBwListCommand)
				, new ScpiNodeUtility.ListQueryDelegate(this.CustomTransResBwListQuery)
				, true
				, null
				);
			scpiNode.AddChild(_bwidNode);
		}

		private void CreateListSwitBandScpi(ScpiNode scpiNode)
		{
			// Create BANDwidth port node, This is actually LOFFset[:FREQuency]:BWIDth, but for user, it is a variable name
			ScpiNode _bandNode = ScpiNodeUtility.CreateFlexLengthArrayScpiNode("BANDwidth"
				, ScpiNodeUtility.DataElementType.FrequencyParameter
				, Double.NaN
				, m_customTransResBw.MinValue
				, m_customTransResBw.MaxValue
				, null
				, new ScpiNodeUtility.ListCommandDelegate(this.CustomTransResBwListCommand)
				, new ScpiNodeUtility.ListQueryDelegate(this.CustomTransResBwListQuery)
				, true
				, null
				);
			scpiNode.AddChild(_bandNode);
		}

		private void CreateListSwitFreqScpi(ScpiNode scpiNode)
		{
			// Create [:FREQuency] port node, This is actually LOFFset[:FREQuency], but for user, it is a variable name
			ScpiNode _freqNode = ScpiNodeUtility.CreateFlexLengthArrayScpiNode("[FREQuency]"
				, ScpiNodeUtility.DataElementType.FrequencyParameter
				, Double.NaN
				, m_customTransOffsetFreq.MinValue
				, m_customTransOffsetFreq.MaxValue
				, null
				, new ScpiNodeUtility.ListCommandDelegate(this.CustomTransFreqListCommand)
				, new ScpiNodeUtility.ListQueryDelegate(this.CustomTransFreqListQuery)
				, true
				, null
				);
			scpiNode.AddChild(_freqNode);
		}

		private void CreateListModLoffAbsScpi(ScpiNode scpiNode)
		{
			ScpiNode _absoluteNode = ScpiNodeUtility.CreateFlexLengthArrayScpiNode("ABSolute"
				, ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter
				, 0
				, m_customModAbsLimit.MinValue
				, m_customModAbsLimit.MaxValue
				, null
				, new ScpiNodeUtility.ListCommandDelegate(this.CustomModAbsLimListCommand)
				, new ScpiNodeUtility.ListQueryDelegate(this.CustomModAbsLimListQuery)
				, null
				);
			scpiNode.AddChild(_absoluteNode);
		}

		private void CreateListModLoffScpi(ScpiNode scpiNode)
		{
			ScpiNode _relativeNode = ScpiNodeUtility.CreateFlexLengthArrayScpiNode("[RCARrier]"
				, ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter
				, 0
				, m_customModRelLimit.MinValue
				, m_customModRelLimit.MaxValue
				, null
				, new ScpiNodeUtility.ListCommandDelegate(this.CustomModRelLimListCommand)
				, new ScpiNodeUtility.ListQueryDelegate(this.CustomModRelLimListQuery)
				, null
				);
			scpiNode.AddChild(_relativeNode);
		}

		private void CreateListModBwidScpi(ScpiNode scpiNode)
		{
			// Create BWIDth port node, This is actually LOFFset[:FREQuency]:BWIDth, but for user, it is a variable name
			ScpiNode _bwidNode = ScpiNodeUtility.CreateFlexLengthArrayScpiNode("BWIDth"
				, ScpiNodeUtility.DataElementType.FrequencyParameter
				, Double.NaN
				, m_customModResBw.MinValue
				, m_customModResBw.MaxValue
				, null
				, new ScpiNodeUtility.ListCommandDelegate(this.CustomModResBwListCommand)
				, new ScpiNodeUtility.ListQueryDelegate(this.CustomModResBwListQuery)
				, true
				, null
				);
			scpiNode.AddChild(_bwidNode);
		}


		private void CreateListModBandScpi(ScpiNode scpiNode)
		{
			// Create BANDwidth port node, This is actually LOFFset[:FREQuency]:BWIDth, but for user, it is a variable name
			ScpiNode _bandNode = ScpiNodeUtility.CreateFlexLengthArrayScpiNode("BANDwidth"
				, ScpiNodeUtility.DataElementType.FrequencyParameter
				, Double.NaN
				, m_customModResBw.MinValue
				, m_customModResBw.MaxValue
				, null
				, new ScpiNodeUtility.ListCommandDelegate(this.CustomModResBwListCommand)
				, new ScpiNodeUtility.ListQueryDelegate(this.CustomModResBwListQuery)
				, true
				, null
				);
			scpiNode.AddChild(_bandNode);
		}

		private void CreateListModFreqScpi(ScpiNode scpiNode)
		{
			// Create [:FREQuency] port node, This is actually LOFFset[:FREQuency], but for user, it is a variable name
			ScpiNode _freqNode = ScpiNodeUtility.CreateFlexLengthArrayScpiNode("[FREQuency]"
				, ScpiNodeUtility.DataElementType.FrequencyParameter
				, Double.NaN
				, m_customModOffsetFreq.MinValue
				, m_customModOffsetFreq.MaxValue
				, null
				, new ScpiNodeUtility.ListCommandDelegate(this.CustomModFreqListCommand)
				, new ScpiNodeUtility.ListQueryDelegate(this.CustomModFreqListQuery)
				, true
				, null
				);
			scpiNode.AddChild(_freqNode);
		}


		#region Common SCPIs for Measurement
		/// <summary>
		/// Looks up a child by its bare mnemonic, with "[:", "[" and "]" removed, so "[:SENSe]" is
		/// found as "SENSe" and "[FREQuency]" as "FREQuency". A new node is created with the
		/// original bracketed mnemonic, so the optional parts stay optional. -1 means the node has
		/// no numeric suffix. Any other value becomes the suffix's maximum.
		/// </summary>
		private ScpiNode FindOrCreateScpiNode(ScpiNode parentScpiNode, string mnemonic, int maxNumericSuffix)
		{
			ScpiNode childScpiNode = parentScpiNode.FindChild(mnemonic.Replace("[:", String.Empty).Replace("[", String.Empty).Replace("]", String.Empty));
			if (null == childScpiNode)
			{
				childScpiNode = parentScpiNode.AddChild(mnemonic, null);
				if (-1 != maxNumericSuffix)
				{
					childScpiNode.NumericSuffix = new Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement(maxNumericSuffix);
				}
			}
			else
			{
				// Reusing a node requires its numeric suffix to match the request. For example,
				// asking with -1 for a node that already carries a suffix throws
				// ArgumentException. Every call in this file passes -1, so only this first check
				// can apply here.
				if (-1 == maxNumericSuffix && null != childScpiNode.NumericSuffix)
				{
					throw new System.ArgumentException("Inconsistant numeric suffix.");
				}
				else if (-1 != maxNumericSuffix && maxNumericSuffix != childScpiNode.NumericSuffix.MaxValue)
				{
					throw new System.ArgumentException("Inconsistant numeric suffix.");
				}
			}
			return childScpiNode;
		}
		#endregion



		/// <summary>
		/// Each element is rounded toward zero before the list is stored. For example, 200000.7
		/// becomes 200000 and -1800.9 becomes -1800. The new array has the incoming element type
		/// and length.
		/// </summary>
		private void CustomModFreqListCommand(ListValue values)
		{
			// Truncate each offset frequency to whole Hz.
			System.Collections.IList hzValues = Array.CreateInstance(values.ElementType, (Int32)values.Length);
			for (int i = 0; i < (Int32)values.Length; i++)
			{
				hzValues[i] = Math.Truncate((double)values[i]);
			}
			// Stores a new ListValue built from the truncated array, not the incoming one.
			m_customModFreqList.Value = new ListValue(hzValues as System.Array);
		}

		/// <summary>
		/// An empty minMaxDefaults means a plain query, which returns the stored list.
		/// </summary>
		private ListValue CustomModFreqListQuery(ListValue minMaxDefaults)
		{
			if (0 == (Int32)minMaxDefaults.Length)
			{
				return m_customModFreqList.Value;
			}
			else
			{
				double[] queriedValues = new double[minMaxDefaults.Length];
				// Slot 0 is always 0, and the loop starts at 1, so the first element is never read
				// as MIN or MAX. Elements that are neither Minimum nor Maximum stay at the array
				// default of 0. Example: three entries with MAX and MIN in slots 1 and 2 return
				// [0, 12e6, 0].
				queriedValues[0] = 0;
				for (int i = 1; i < (Int32)minMaxDefaults.Length; i++)
				{
					switch ((Keysight.Ccl.Api.UI.Scpi.QueryParameterValue)minMaxDefaults[i])
					{
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Minimum://MIN
							queriedValues[i] = 0;
							break;
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Maximum://MAX
							queriedValues[i] = 12.0e6;
							break;
					}
				}
				return new ListValue(queriedValues);
			}
		}

		/// <summary>
		/// Stores the list as given. Range checking is left to the node's bounds.
		/// </summary>
		private void CustomModResBwListCommand(ListValue values)
		{
			m_customModResBwList.Value = values;
		}

		/// <summary>
		/// Here the loop starts at 0. MIN answers 1000 Hz, MAX answers 5 MHz, and any other entry
		/// answers 0. Example: [MAX, MIN] returns [5e6, 1000].
		/// </summary>
		private ListValue CustomModResBwListQuery(ListValue minMaxDefaults)
		{
			if (0 == (Int32)minMaxDefaults.Length)
			{
				return m_customModResBwList.Value;
			}
			else
			{
				double[] queriedValues = new double[minMaxDefaults.Length];
				for (int i = 0; i < (Int32)minMaxDefaults.Length; i++)
				{
					switch ((Keysight.Ccl.Api.UI.Scpi.QueryParameterValue)minMaxDefaults[i])
					{
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Minimum://MIN
							queriedValues[i] = 1000.0;
							break;
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Maximum://MAX
							queriedValues[i] = 5.0e6;
							break;
					}
				}
				return new ListValue(queriedValues);
			}
		}

		private void CustomModRelLimListCommand(ListValue values)
		{
			m_customModRelLimList.Value = values;
		}

		/// <summary>
		/// MIN and MAX map to -200 and 200 for every entry, with the loop starting at 0. Other
		/// entries return 0.
		/// </summary>
		private ListValue CustomModRelLimListQuery(ListValue minMaxDefaults)
		{
			if (0 == (Int32)minMaxDefaults.Length)
			{
				return m_customModRelLimList.Value;
			}
			else
			{
				double[] queriedValues = new double[minMaxDefaults.Length];
				for (int i = 0; i < (Int32)minMaxDefaults.Length; i++)
				{
					switch ((Keysight.Ccl.Api.UI.Scpi.QueryParameterValue)minMaxDefaults[i])
					{
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Minimum://MIN
							queriedValues[i] = -200.0;
							break;
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Maximum://MAX
							queriedValues[i] = 200.0;
							break;
					}
				}
				return new ListValue(queriedValues);
			}
		}

		private void CustomModAbsLimListCommand(ListValue values)
		{
			m_customModAbsLimList.Value = values;
		}

		/// <summary>
		/// Same pattern as the relative limit query: an empty request returns the stored list, and
		/// otherwise MIN and MAX become -200 and 200.
		/// </summary>
		private ListValue CustomModAbsLimListQuery(ListValue minMaxDefaults)
		{
			if (0 == (Int32)minMaxDefaults.Length)
			{
				return m_customModAbsLimList.Value;
			}
			else
			{
				double[] queriedValues = new double[minMaxDefaults.Length];
				for (int i = 0; i < (Int32)minMaxDefaults.Length; i++)
				{
					switch ((Keysight.Ccl.Api.UI.Scpi.QueryParameterValue)minMaxDefaults[i])
					{
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Minimum://MIN
							queriedValues[i] = -200.0;
							break;
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Maximum://MAX
							queriedValues[i] = 200.0;
							break;
					}
				}
				return new ListValue(queriedValues);
			}
		}

		/// <summary>
		/// Stores the switching offset frequencies as received. The modulation handler truncates
		/// them instead.
		/// </summary>
		private void CustomTransFreqListCommand(ListValue values)
		{
			m_customTransFreqList.Value = values;
		}

		/// <summary>
		/// Like the modulation frequency query: slot 0 is fixed at 0, and from slot 1 on, MIN gives
		/// 0 and MAX gives 12e6.
		/// </summary>
		private ListValue CustomTransFreqListQuery(ListValue minMaxDefaults)
		{
			if (0 == (Int32)minMaxDefaults.Length)
			{
				return m_customTransFreqList.Value;
			}
			else
			{
				double[] queriedValues = new double[minMaxDefaults.Length];
				queriedValues[0] = 0;
				for (int i = 1; i < (Int32)minMaxDefaults.Length; i++)
				{
					switch ((Keysight.Ccl.Api.UI.Scpi.QueryParameterValue)minMaxDefaults[i])
					{
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Minimum://MIN
							queriedValues[i] = 0;
							break;
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Maximum://MAX
							queriedValues[i] = 12.0e6;
							break;
					}
				}
				return new ListValue(queriedValues);
			}
		}

		private void CustomTransResBwListCommand(ListValue values)
		{
			m_customTransResBwList.Value = values;
		}

		/// <summary>
		/// Switching bandwidth bounds match the modulation ones: 1000 Hz for MIN and 5 MHz for MAX.
		/// </summary>
		private ListValue CustomTransResBwListQuery(ListValue minMaxDefaults)
		{
			if (0 == (Int32)minMaxDefaults.Length)
			{
				return m_customTransResBwList.Value;
			}
			else
			{
				double[] queriedValues = new double[minMaxDefaults.Length];
				for (int i = 0; i < (Int32)minMaxDefaults.Length; i++)
				{
					switch ((Keysight.Ccl.Api.UI.Scpi.QueryParameterValue)minMaxDefaults[i])
					{
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Minimum://MIN
							queriedValues[i] = 1000.0;
							break;
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Maximum://MAX
							queriedValues[i] = 5.0e6;
							break;
					}
				}
				return new ListValue(queriedValues);
			}
		}

		private void CustomTransRelLimListCommand(ListValue values)
		{
			m_customTransRelLimList.Value = values;
		}

		/// <summary>
		/// Switching relative limits answer MIN and MAX as -200 and 200.
		/// </summary>
		private ListValue CustomTransRelLimListQuery(ListValue minMaxDefaults)
		{
			if (0 == (Int32)minMaxDefaults.Length)
			{
				return m_customTransRelLimList.Value;
			}
			else
			{
				double[] queriedValues = new double[minMaxDefaults.Length];
				for (int i = 0; i < (Int32)minMaxDefaults.Length; i++)
				{
					switch ((Keysight.Ccl.Api.UI.Scpi.QueryParameterValue)minMaxDefaults[i])
					{
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Minimum://MIN
							queriedValues[i] = -200.0;
							break;
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Maximum://MAX
							queriedValues[i] = 200.0;
							break;
					}
				}
				return new ListValue(queriedValues);
			}
		}

		private void CustomTransAbsLimListCommand(ListValue values)
		{
			m_customTransAbsLimList.Value = values;
		}

		/// <summary>
		/// Switching absolute limits answer MIN and MAX as -200 and 200. An empty request returns
		/// m_customTransAbsLimList.Value.
		/// </summary>
		private ListValue CustomTransAbsLimListQuery(ListValue minMaxDefaults)
		{
			if (0 == (Int32)minMaxDefaults.Length)
			{
				return m_customTransAbsLimList.Value;
			}
			else
			{
				double[] queriedValues = new double[minMaxDefaults.Length];
				for (int i = 0; i < (Int32)minMaxDefaults.Length; i++)
				{
					switch ((Keysight.Ccl.Api.UI.Scpi.QueryParameterValue)minMaxDefaults[i])
					{
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Minimum://MIN
							queriedValues[i] = -200.0;
							break;
						case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Maximum://MAX
							queriedValues[i] = 200.0;
							break;
					}
				}
				return new ListValue(queriedValues);
			}
		}
		#endregion

		/// <summary>
		/// Used to synchronize access to all state variables.
		/// </summary>
		public object SyncRoot { get { return m_lockObj; } }

		/// <summary>
		/// Enables both engines and subscribes the handler fields. The same delegate instances must
		/// still be in those fields when ReleaseResources runs, or its -= removes nothing. Each
		/// call adds another subscription, so calls to this method must pair with ReleaseResources.
		/// </summary>
		public override void PrepareResources()
		{
			base.PrepareResources();

			m_macMeas.Enabled = true;
			m_zeroSpanEngine.Enabled = true;
			m_macMeas.Completed += m_macCompletedEventHandler;
			m_macMeas.DemodCompleted += m_demodCompletedEventHandler;
			m_macMeas.PartialUpdate += m_partialUpdateEventHandler;
			m_macMeas.AvgCounterUpdated += m_avgCounterUpdatedEventHandler;
			m_zeroSpanEngine.Completed += m_onZeroSpanCompletedEventHandler;

			// not resizing the traces resets the accumulated statistics when switching back to the measurement
			m_spectrumTrace.Resize(0);
			// Each of the eight traces is emptied, so the accumulated statistics restart every
			// time resources are prepared.
			m_spectrumTrace2.Resize(0);
			m_spectrumTrace3.Resize(0);
			m_limitMaskTrace.Resize(0);
			m_limitMaskTrace2ForAdaptive.Resize(0);
			m_limitMaskTrace3ForAdaptive.Resize(0);
			m_SingleOffsetModulationTrace.Resize(0);
			m_SingleOffsetSwitchingTrace.Resize(0);

			// Trigger parameter events are prepared last, after the engines and traces.
			_triggerParamEvents.PrepareResources();
		}
		/// <summary>
		/// Reverses PrepareResources, except that base.ReleaseResources runs last here, while
		/// base.PrepareResources runs first there.
		/// </summary>
		public override void ReleaseResources()
		{
			m_macMeas.Enabled = false;
			m_zeroSpanEngine.Enabled = false;
			m_macMeas.Completed -= m_macCompletedEventHandler;
			m_macMeas.DemodCompleted -= m_demodCompletedEventHandler;
			m_macMeas.PartialUpdate -= m_partialUpdateEventHandler;
			m_macMeas.AvgCounterUpdated -= m_avgCounterUpdatedEventHandler;
			m_zeroSpanEngine.Completed -= m_onZeroSpanCompletedEventHandler;

			base.ReleaseResources();
		}

		protected override void OnPresetting(object sender, EventArgs e)
		{
			base.OnPresetting(sender, e);
			// After the base preset, fetches the "Electrical Atten State" parameter through
			// DDUtil.NullCheck and re-enables its SCPI object. The casts require the parameter to
			// implement both IBooleanParameter and IScpiFactoryObject.
			IBooleanParameter eleAttenStateParameter = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Electrical Atten State");
			((IScpiFactoryObject)eleAttenStateParameter).Enabled = true;
		}

		protected override void OnPresetted(object sender, EventArgs e)
		{
			base.OnPresetted(sender, e);
		}

		/// <summary>
		/// Event-handler shaped wrapper. sender and e are ignored, and the parameterless
		/// AbortAndRestart is called.
		/// </summary>
		protected void DoAbortAndRestart(object sender, EventArgs e)
		{
			AbortAndRestart();
		}
		public override void AbortAndRestart(bool forceRestart)
		{
			// Both flags are set before the base restart runs, so anything the restart triggers
			// already sees them as set.
			_dirtyMarker.Value = true;
			m_aborted = true;
			base.AbortAndRestart(forceRestart);
		}

		/// <summary>
		/// Creates the ORFS MAC measurement, the IQ and swept sync acquisition engines, the
		/// auto-ranging operations and the zero-span engine. Each of these is registered with
		/// this.ArrayManagerObserver. Call it before PrepareResources, which dereferences m_macMeas
		/// and m_zeroSpanEngine.
		/// </summary>
		public void ConstructRelationWithMac(string appName)
		{
			// At the time of implementation of ORFS minimum working converage, zoom display did not exist. So we will rely on full span to provide update rate. 
			// Hence we will not set the update rate for measurement panel.
			MacFactory macFactory = MacMetaFactory.Create();
			IPhysicsRequestFactories physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

			// The direct cast requires the factory to return a BriroDor.MAC.Orfs for this name.
			m_macMeas = (BriroDor.MAC.Orfs)macFactory.CreateMeasurement("BriroDor.MAC.Orfs", appName, "MeasScience");
			m_macMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);

			// cache some factories which will be passed to the setup assistant with operations out of the Orfs measurement
			// we can only pass the data dictionary (see above) and the physicsRequestManager (see below)
			// to the setup with AN operation (the physicResource are unknown as it is a generic parameter)
			m_commonIqAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] { physicsRequestFactories.HostName });
			// Both sync engines receive the physics host name as their only constructor argument.
			m_commonSweptAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", new object[] { physicsRequestFactories.HostName });

			// Auto-ranging operations are built only when both sync engines exist.
			if (m_commonSweptAcq != null && m_commonIqAcq != null)
			{
				m_commonIqAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver);
				m_commonSweptAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver);
				// Auto front-end gain and RF input power ranging on the IQ engine are created
				// when available, and auto attenuation on the swept engine always. The front-end gain branch does not set
				// m_isAutoRangingEnabled.
				if (IoUtils.AutoFeGainAvailable())
				{
					// AutoFeGain is bound to the swept engine here, not the IQ engine.
					m_AutoFeGainMop = new AutoFeGain(m_commonSweptAcq, this._dataDictionary);
				}
				if (IoUtils.RFInputPowerRangingAvailable) // Autorange RF Attenuation and Preamp Gain
				{
					// Power ranging is bound to the IQ engine and also marks auto-ranging as
					// enabled.
					m_AutoPowerRangingMop = new AutoPowerRanging(m_commonIqAcq, this._dataDictionary);
					m_isAutoRangingEnabled.Value = true;
					AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in OrfsMeas.", m_AutoPowerRangingMop != null);
				}
				{
					//Create automatic attenuation operation so that the mechanical and electronic attenuators get autoranged
					m_autoAttenMop = new AutoAttenuator(m_commonSweptAcq, this._dataDictionary);

					AssertUtil.DebugAssert("Unable to create m_autoAttenMop in OrfsMeas.", m_autoAttenMop != null);
					// This block runs whenever both engines exist, so m_isAutoRangingEnabled
					// always ends up true in that case, whatever the feature checks above
					// returned.
					m_isAutoRangingEnabled.Value = true;
				}

			}
			else
			{
				// Without both sync engines, no ranging operation is created and the flag is
				// cleared.
				m_isAutoRangingEnabled.Value = false;
			}

			// set order of standard diag data
			m_diagDataAcqEventHandlers.PhysicsSourceLocationType = LocationType.Simulated;
			// Standard diag data is described as coming from a simulated location on the RF input,
			// with SimulationType.None.
			m_diagDataAcqEventHandlers.SignalInput = SignalInput.RF;
			m_diagDataAcqEventHandlers.SimulationType = SimulationType.None;

			// The host, Bebop server and platform database are assigned before Initialize(null),
			// so all three are in place when it runs.
			m_macMeas.PhysicsServerLocation = physicsRequestFactories.HostName;
			m_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
			m_macMeas.PlatformDatabase = m_platformDatabase;
			m_macMeas.Initialize(null);

			//add operation that are not part of MAC
			m_setupAssistantMac = new SetupAssistant(this, m_macMeas);

			// Uses the same availability check as AutoPowerRanging, but this one does not depend
			// on both sync engines existing.
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				m_setupAssistantMac.AddOperation(new RFInputPowerRangeAssignOperation());
			}

			// The zero-span engine gets the observer and host name before Initialize, but no Bebop
			// server or platform database, unlike m_macMeas.
			m_zeroSpanEngine = (ZeroSpan)macFactory.CreateMeasurement("BriroDor.MAC.ZeroSpan", appName, "MeasScience");
			m_zeroSpanEngine.AddParentArrayManagerObserver(this.ArrayManagerObserver);
			m_zeroSpanEngine.PhysicsServerLocation = physicsRequestFactories.HostName;
			m_zeroSpanEngine.Initialize(null);

			//add operation that are not part of MAC
			m_setupAssistantZeroSpan = new SetupAssistant(this, m_zeroSpanEngine);

			if (IoUtils.RFInputPowerRangingAvailable)
			{
				//add only for Mini-V
				m_setupAssistantZeroSpan.AddOperation(new RFInputPowerRangeAssignOperation());
			}
		}
	}   // class OrfsMeasurement
}  // namespace BriroDor.Measurements.Orfs
