/*
 * Exposes the resolution bandwidth and its auto mode as SCPI commands and queries. ConnectScpi
 * builds one command/query pair for the value and one for the auto flag. It attaches both pairs
 * under [:SENSe] at BANDwidth[:RESolution] and at BWIDth[:RESolution], with AUTO as a child of
 * each, so both spellings reach the same handlers. Writes to the value go through SetRbw, which
 * may also change the EMC standard parameter when pulse mode is on. Writes to the auto flag go
 * through SetRbwMode, which refuses the change with an error message when the mode parameter is
 * disabled.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;


using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using EmcStandard = BriroDor.Types.EmcStandard;


namespace BriroDor.Measurements.FrequencyScan
{
    [System.ComponentModel.DesignerCategory("")]
    public class BWStateFactory : EmiCommonBWStateFactory
    {
        private delegate void SetRbwDelegate(Double rbw);
        private delegate double GetRbwDelegate();
        /// <summary>
        /// Flag checked by SetRbw to decide whether a bandwidth write also rewrites the EMC
        /// standard; it starts false, so by default only the bandwidth changes.
        /// </summary>
        private IBooleanParameter m_rbwPulseMode;
        private delegate void SetRbwModeDelegate(bool auto);
        private delegate bool GetRbwModeDelegate();

        /// <summary>
        /// The label string is passed to the base constructor as given; the pulse-mode parameter is
        /// built here rather than taken from the data dictionary.
        /// </summary>
        public BWStateFactory(IDataDictionary data)
            : base(data, "RBW(Meters)")
        {
            m_rbwPulseMode = new BooleanParameter();
            m_rbwPulseMode.Key = NameStrings.RbwPulseMode;
            m_rbwPulseMode.Value = m_rbwPulseMode.DefaultValue = false;
            m_rbwPulseMode.SaveRecallType = (int)SaveRecallType.View;
        }

        /// <summary>
        /// Expects the tree to already hold a [:SENSe] node; the handlers are bound to this
        /// instance, so SCPI writes and reads act on this factory's parameters.
        /// </summary>
        public void ConnectScpi(ScpiTree tree)
        {
            // Create a node for RBW control.
            ScpiNode freqScanSensRoot = tree.FindNode("[:SENSe]");

            // define RBW parameters
            FrequencyDataElement pRBW = new FrequencyDataElement(0, AccuracyFactory.Fixed(20));
            // One SCPI parameter object serves both the set command and the query, so they share
            // the same units and accuracy from pRBW.
            DecimalNumericParameter<double> rbwPara = new DecimalNumericParameter<double>(pRBW);

            // define RBW commands
            CommandUIAction setRBW = new CommandUIAction(new SetRbwDelegate(this.SetRbw), null, pRBW);
            ScpiCommand commRBW = new ScpiCommand(new ScpiParameter[] { rbwPara }, setRBW);

            QueryUIAction getRBW = new QueryUIAction(new GetRbwDelegate(this.GetRbw), pRBW);
            ScpiQuery queryRBW = new ScpiQuery(null, getRBW, new ScpiParameter[] { rbwPara });

            ScpiNode node1 = freqScanSensRoot.AddChild("BANDwidth");
            // The same command and query objects are registered a second time below, so both
            // header forms behave identically.
            ScpiNode node1a = node1.AddChild("[RESolution]", commRBW, queryRBW);

            ScpiNode node2 = freqScanSensRoot.AddChild("BWIDth");
            ScpiNode node2a = node2.AddChild("[RESolution]", commRBW, queryRBW);

            // RBW Mode control (node3)
            BooleanDataElement pRbwMode = new BooleanDataElement(false);
            BoolParameter rbwModeParameter = new BoolParameter(pRbwMode);

            CommandUIAction setRbwMode = new CommandUIAction(new SetRbwModeDelegate(this.SetRbwMode), null, pRbwMode);
            ScpiCommand commRbwAuto = new ScpiCommand(new ScpiParameter[] { rbwModeParameter }, setRbwMode);

            QueryUIAction getRbwMode = new QueryUIAction(new GetRbwModeDelegate(this.GetRbwMode), pRbwMode);
            ScpiQuery queryRbwAuto = new ScpiQuery(null, getRbwMode, new ScpiParameter[] { rbwModeParameter });

            // AUTO hangs under the [RESolution] nodes, giving paths such as
            // BANDwidth[:RESolution]:AUTO.
            node1a.AddChild("AUTO", commRbwAuto, queryRbwAuto);
            node2a.AddChild("AUTO", commRbwAuto, queryRbwAuto);

            return;
        }

        private void SetRbw(double rbw)
        {
            IEnumParameter emcStdParameter = m_state.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);

            // With pulse mode on, writing 10000 or 100000 selects CISPR and any other value
            // selects None. For example, 100000.7 truncates to 100000 and selects CISPR. With
            // pulse mode off, the standard is left alone.
            if (m_rbwPulseMode.Value)
            {
                if ((int)rbw == 10000 || (int)rbw == 100000)
                {
                    emcStdParameter.Value = EmcStandard.CISPR;
                }
                else
                {
                    emcStdParameter.Value = EmcStandard.None;
                }
            }

            // The bandwidth is stored after the standard is updated, whatever branch ran.
            m_rbw.Value = rbw;
        }

        private double GetRbw()
        {
            return m_rbw.Value;
        }

        private void SetRbwMode(bool auto)
        {
            // When the mode parameter is disabled, the value is not touched; the user instead gets
            // error number -221 with the resource text looked up below.
            if (m_rbwMode.Enabled)
            {
                m_rbwMode.Value = auto;
            }
            else
            {
                ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                ISAResourceManager resources = factory.GetResourceManager("EMIReceiver");

                // attempt to use auto rbw when its off - give off that special message.
                var service = InstrumentServiceProvider.GetService<IMessageService>();
                service.PostErrorMsg((ScpiStatusNumber)(-221), resources.GetMessage("EMIReceiver.NoAutoRbwInZeroSpanNoneStd"));
            }
        }

        private bool GetRbwMode()
        {
            return m_rbwMode.Value;
        }
    }
}
