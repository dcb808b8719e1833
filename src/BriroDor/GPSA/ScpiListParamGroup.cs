/*
 * Builds the SCPI nodes under [:SENSe]:LIST that read and write the list parameters of a
 * ListParamGroup. AddScpi creates the SENSe and LIST nodes if missing, then adds attenuation,
 * bandwidth, sweep time, trigger, sequence and preselector nodes. UpdateFreqLimits then rebuilds
 * the FREQuency node and its POINts, SYNThesis and AUTO children from a tracking frequency
 * parameter. It finds the SENSe and LIST nodes without null checks, so AddScpi must run on the
 * same tree first. The private get and set methods are bound as SCPI callbacks onto the group's
 * parameters.
 */
using System.Collections;
using System.Linq;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.Physics.Dimensions;
using Keysight.Dca.Hooks;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Utils;

namespace BriroDor.GPSA
{
    public class ScpiListParamGroup
    {
        /// <summary>
        /// Holds only the most recently created list node. Each creation in AddScpi and
        /// UpdateFreqLimits overwrites it.
        /// </summary>
        private ListScpiNode m_node;
        private IntListScpiNode m_intNode;
        private BooleanListScpiNode m_boolNode;
        private ListParamGroup m_listGroup;
        private Hashtable m_platform;

        /// <summary>
        /// Only stores the group and platform table; no SCPI nodes exist until AddScpi is called.
        /// </summary>
        public ScpiListParamGroup(ListParamGroup theList, Hashtable platData)
        {
            m_listGroup = theList;
            m_platform = platData;
        }

        public void UpdateFreqLimits(ScpiTree tree, IFrequencyParameter trackingParm) 
        {
        	// No null checks are made here: if [:SENSe] or LIST is missing, the next lookup or the
        	// FREQuency handling throws.
        	ScpiNode cmdTreeRoot = tree.FindNode("[:SENSe]");
            ScpiNode listNode = cmdTreeRoot.FindChild("LIST");
            double trackingParmDefaultValue = trackingParm.DefaultValue;
            double trackingParmMin = trackingParm.MinValue;
            double trackingParmMax = trackingParm.MaxValue;
            
            // Don't change list frequency limits unless we're tracking an ok default value.
            if (trackingParmDefaultValue < trackingParmMin || trackingParmDefaultValue > trackingParmMax) {
            	return;
            }
        	
            // Remove current freq parameters from the list node.
            ScpiNode freqNode = listNode.FindChild("FREQuency");
            // The existing FREQuency node is removed so that the one built with the new limits
            // does not sit beside it.
            if (freqNode != null)
                listNode.DeleteGrandchild(freqNode);
                        
        	// The default, minimum and maximum come straight from the tracking parameter.
        	FrequencyDataElement listFreqElement = new FrequencyDataElement(trackingParmDefaultValue,
				                                             AccuracyFactory.Complex(15, 0),
				                                             trackingParmMin,
				                                             trackingParmMax);
			m_node = new ListScpiNode(m_listGroup.FreqList, "FREQuency", listFreqElement);
            m_node.AddNode(listNode);            
            
            // Create new points and synth nodes for the current limits.
            ScpiNode frequencyNode = listNode.FindChild("FREQuency");
            // POINts is a query only, with a null command. Its element starts at the ListLength
            // default, but the reply reads the live value through GetListLength.
            IntDataElement pointsElement = new IntDataElement(m_listGroup.FreqInit.ListLength.DefaultValue);
            DecimalNumericParameter<int> pointsParameter = new DecimalNumericParameter<int>(pointsElement);
            GetIntDelegate pointsQueryDelegate = GetListLength;
            QueryUIAction pointsQueryUiAction = new QueryUIAction(pointsQueryDelegate, pointsElement);
            ScpiQuery pointsQuery = new ScpiQuery(null, pointsQueryUiAction, new ScpiParameter[] { pointsParameter, });
            ScpiUtil.CreateOrUpdateNode(frequencyNode, "POINts", null, pointsQuery);

            // SYNThesis is bounded by FreqSyn's own minimum and maximum. Both its command and its
            // query route through SetSynth and GetSynth to FreqSyn.Value.
            IntDataElement synthElement = new IntDataElement(m_listGroup.FreqSyn.DefaultValue, m_listGroup.FreqSyn.MinValue, m_listGroup.FreqSyn.MaxValue);
            DataElement[] synthParams = new DataElement[] { synthElement };
            DecimalNumericParameter<int> synthParameter = new DecimalNumericParameter<int>(synthElement);
            SetIntDelegate synthCommandDelegate = SetSynth;
            CommandUIAction synthCommandUiAction = new CommandUIAction(synthCommandDelegate, null, synthParams);
            GetIntDelegate synthQueryDelegate = GetSynth;
            QueryUIAction synthQueryUiAction = new QueryUIAction(synthQueryDelegate, synthElement);
            ScpiCommand synthCommand = new ScpiCommand(new ScpiParameter[] { synthParameter }, synthCommandUiAction);
            ScpiQuery synthQuery = new ScpiQuery(null, synthQueryUiAction, new ScpiParameter[] { synthParameter });
            ScpiUtil.CreateOrUpdateNode(frequencyNode, "SYNThesis", synthCommand, synthQuery);

            // AUTO sits beneath SYNThesis, so the node is fetched after CreateOrUpdateNode has
            // made or updated it. Its command and query map to FreqSynAuto.
            ScpiNode synthNode = frequencyNode.FindChild("SYNThesis");
            BooleanDataElement synthAutoElement = new BooleanDataElement(m_listGroup.FreqSynAuto.DefaultValue);
            DataElement[] synthAutoParams = new DataElement[] { synthAutoElement };
            BoolParameter synthAutoParameter = new BoolParameter(synthAutoElement);
            SetBoolDelegate synthAutoCommandDelegate = SetSynthAuto;
            CommandUIAction synthAutoCommandUiAction = new CommandUIAction(synthAutoCommandDelegate, null, synthAutoParams);
            GetBoolDelegate synthAutoQueryDelegate = GetSynthAuto;
            QueryUIAction synthAutoQueryUiAction = new QueryUIAction(synthAutoQueryDelegate, synthAutoElement);
            ScpiCommand synthAutoCommand = new ScpiCommand(new ScpiParameter[] { synthAutoParameter }, synthAutoCommandUiAction);
            ScpiQuery synthAutoQuery = new ScpiQuery(null, synthAutoQueryUiAction, new ScpiParameter[] { synthAutoParameter });
            ScpiUtil.CreateOrUpdateNode(synthNode, "AUTO", synthAutoCommand, synthAutoQuery);                        
        }

		/// <summary>
		/// Returns the current list length, not the default used to build the POINts element.
		/// </summary>
		private int GetListLength() {
            return m_listGroup.FreqInit.ListLength.Value;
        }
        
		/// <summary>
		/// Private callback signatures, used to bind the getter and setter methods into the UI
		/// actions above.
		/// </summary>
		private delegate int GetIntDelegate();		
		private delegate void SetIntDelegate(int int1);
		private delegate bool GetBoolDelegate();		
		private delegate void SetBoolDelegate(bool bool1);
		
        private void SetSynth(int synth) {
            m_listGroup.FreqSyn.Value = synth;
        }

        private int GetSynth() {
            return m_listGroup.FreqSyn.Value;
        }
				
        private void SetSynthAuto(bool synthAuto) {
            m_listGroup.FreqSynAuto.Value = synthAuto;
        }

        private bool GetSynthAuto() {
            return m_listGroup.FreqSynAuto.Value;
        }

        /// <summary>
        /// A null tree does nothing. Existing [:SENSe] and LIST nodes are reused; only missing ones
        /// are created.
        /// </summary>
        public void AddScpi(ScpiTree tree)
        {
            if (tree != null)
            {

            	ScpiNode cmdTreeRoot = tree.FindNode("[:SENSe]");

                if(cmdTreeRoot == null)
                {
                    cmdTreeRoot = new ScpiNode("[:SENSe]", null);
                    tree.AddNodeToRoot(cmdTreeRoot);
                }

                //
                // used to set the list parameters
                //
                ScpiNode listNode = cmdTreeRoot.FindChild("LIST");
                if (listNode == null)
                {
                    listNode = new ScpiNode("LIST", null);
                    cmdTreeRoot.AddChild(listNode);                    
                }
                           				
				// Create union AMPLitude datatype.
				var zero = new ImpedanceDataElement(50, AccuracyFactory.Fixed(4));					
                // A -10..10 dBm element is combined with the 50-ohm impedance element to form the
                // ATTenuation amplitude. ATTenuation allows 0..70.
                var mechAtten = new DbmDataElement(0, AccuracyFactory.Fixed(4), -10, 10);
                var ampl = new DbmDataElement(0, AccuracyFactory.Fixed(4), 0, 70, zero, mechAtten);
                m_node = new ListScpiNode(m_listGroup.MechAttenList, "ATTenuation", ampl);
                m_node.AddNode(listNode);

                // EATTenuation reuses the same impedance and extra elements but widens the range
                // to 0..100.
                ampl = new DbmDataElement(0, AccuracyFactory.Fixed(4), 0, 100, zero, mechAtten);
                m_node = new ListScpiNode(m_listGroup.ElecAttenList, "EATTenuation", ampl);
                m_node.AddNode(listNode);

                //
                // create the band width node
                //
                ScpiNode bandwWidthNode = new ScpiNode("BANDwidth", null);
                // Both BANDwidth and BWIDth receive their own RESolution and VIDeo nodes backed by
                // the same RBWList and VBWList, so either spelling reaches the same lists.
                listNode.AddChild(bandwWidthNode);
                ScpiNode bWidthNode = new ScpiNode("BWIDth", null);
                listNode.AddChild(bWidthNode);
				
				// RBW and VBW share these bounds: a 3e6 default, a minimum of 1 and no upper
				// limit. Each node gets a freshly built element rather than a shared one.
				var defaultValue = (double)3e6;
				var minValue = (double)1;
				var maxValue = (double)double.PositiveInfinity;
                var freqEl = new FrequencyDataElement(defaultValue, AccuracyFactory.Complex(11, 0), minValue, maxValue);
                m_node = new ListScpiNode(m_listGroup.RBWList, "RESolution", freqEl);
                m_node.AddNode(bandwWidthNode);

                freqEl = new FrequencyDataElement(defaultValue, AccuracyFactory.Complex(11, 0), minValue, maxValue);
                m_node = new ListScpiNode(m_listGroup.RBWList, "RESolution", freqEl);
                m_node.AddNode(bWidthNode);

                freqEl = new FrequencyDataElement(defaultValue, AccuracyFactory.Complex(11, 0), minValue, maxValue);
                m_node = new ListScpiNode(m_listGroup.VBWList, "VIDeo", freqEl);
                m_node.AddNode(bandwWidthNode);

                freqEl = new FrequencyDataElement(defaultValue, AccuracyFactory.Complex(11, 0), minValue, maxValue);
                m_node = new ListScpiNode(m_listGroup.VBWList, "VIDeo", freqEl);
                m_node.AddNode(bWidthNode);

                

                //
                // create the sweep node
                //
                ScpiNode sweepNode = new ScpiNode("SWEep", null);
                listNode.AddChild(sweepNode);
				
				// Sweep time defaults to 0.001 with a minimum of 1e-06 and no upper limit.
				defaultValue = 0.001;
				minValue = 1e-06;
				maxValue = double.PositiveInfinity;
                var timeEl = new TimeDataElement(defaultValue, AccuracyFactory.Fixed(6), minValue, maxValue);
                m_node = new ListScpiNode(m_listGroup.SweepTimeList, "TIME", timeEl);
                m_node.AddNode(sweepNode);

                //
                // create the trigger node
                //
                ScpiNode trigNode = new ScpiNode("TRIGger", null);
                listNode.AddChild(trigNode);

				// Trigger delay may be negative, down to -0.15, and defaults to 0.
				defaultValue = 0;
				minValue = -0.15;
				maxValue = double.PositiveInfinity;
                timeEl = new TimeDataElement(defaultValue, AccuracyFactory.Fixed(6), minValue, maxValue);
                m_node = new ListScpiNode(m_listGroup.TrigDelayList, "DELay", timeEl);
                m_node.AddNode(trigNode);

                defaultValue = 0;
				minValue = 0;
				maxValue = double.PositiveInfinity;
                timeEl = new TimeDataElement(defaultValue, AccuracyFactory.Fixed(6), minValue, maxValue);
                m_node = new ListScpiNode(m_listGroup.TrigHoldOffList, "HOLDoff", timeEl);
                // Of the list nodes built here, only HOLDoff and LEVel set MaxLength, both to 1.
                m_node.MaxLength = 1;
                m_node.AddNode(trigNode);

				// Trigger level defaults to 1.2 within -5..5, as a linear amplitude carrying the
				// 50-ohm impedance element.
				defaultValue = 1.2;
				minValue = -5;
				maxValue = 5;
                var transCons = new LinearAmplitudeDataElement(defaultValue, AccuracyFactory.Fixed(3), true, minValue, maxValue, zero, null);
                m_node = new ListScpiNode(m_listGroup.TrigLevelList, "LEVel", transCons);
                m_node.MaxLength = 1;
                m_node.AddNode(trigNode);

				defaultValue = 1;
				minValue = 1;
				maxValue = 2000;
				// The sequence bounds are held as doubles and cast to int, giving a default of 1
				// and a range of 1..2000.
				var intEl = new IntDataElement((int)defaultValue, (int)minValue, (int)maxValue);
                m_intNode = new IntListScpiNode(m_listGroup.ListSequence, "SEQuence", intEl);
                m_intNode.AddNode(listNode);

                // PCENter is a boolean list that defaults to false.
                BooleanDataElement booleanElem = new BooleanDataElement(false);
                m_boolNode = new BooleanListScpiNode(m_listGroup.PreselectorCenterList, "PCENter", booleanElem);
                m_boolNode.AddNode(listNode);

				// PADJust is a frequency list with a default of 0 and no bound in either
				// direction.
				defaultValue = 0;
				minValue = double.NegativeInfinity;
				maxValue = double.PositiveInfinity;
                freqEl = new FrequencyDataElement(defaultValue, AccuracyFactory.Complex(15, 0), minValue, maxValue);
                m_node = new ListScpiNode(m_listGroup.PreselectorAdjustList, "PADJust", freqEl);
                m_node.AddNode(listNode);

            }
        }
    }
}
