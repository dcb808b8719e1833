/*
 * Sets or clears the PreselMeasBWConflict status bit as the info bandwidth parameter named by
 * infoBwName changes. The caller supplies the superiors as names. Adjust sets the bit when three
 * things hold: the bandwidth exceeds 40000000, IsBandZero is false, and a preselector is both
 * available and set up for use. Otherwise it clears the bit. InSettingAlertCondition records
 * whether the bit is set, so the message service is called only when that state flips.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class PreselectorMeasBwConflictDepInfo : DataObjDepInfo
    {
        const double maxIFBWForNormalPreselector = 40000000.0;
        string _infoBwName;
        IMessageService _messageService;

        public bool InSettingAlertCondition { get; protected set; }

        public PreselectorMeasBwConflictDepInfo(IDataDictionary dic, string infoBwName, string[] superiors)
            : base((IParameter)dic.SafeGet<IFrequencyParameter>(infoBwName), dic, superiors)
        {
            _infoBwName = infoBwName;
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        public override void Adjust()
        {
            if (CheckAlertCondition())
            {
                SetSettingAlert();
            }
            else
            {
                ClearSettingAlert();           
            }
        }

        private bool CheckAlertCondition()
        {
            // ExternalObject is the parameter named by infoBwName. A value of exactly 40000000
            // does not count as a conflict, because the test is strictly greater.
            double infoBW = (double)((IDataObject)this.ExternalObject).Value;
            IBooleanParameter isBandZeroParameter = _data.SafeGet<IBooleanParameter>("IsBandZero");
            bool PreselectorOn = MicrowavePathStateUtility.IsPreselAvailable(_data) && MicrowavePathStateUtility.SetupUsePreselector(_data);

            if ((infoBW > maxIFBWForNormalPreselector) &&
                !isBandZeroParameter.Value &&
                PreselectorOn)
            {
                return true;
            }
            return false;
        }

        private void SetSettingAlert()
        {
            // Returning early when already set avoids a repeat SetStatusBit call on every Adjust.
            if (InSettingAlertCondition)
                return;
            _messageService.SetStatusBit(StatusQuestionableIntegrity.PreselMeasBWConflict);
            InSettingAlertCondition = true;
        }

        /// <summary>
        /// Public, and a call when no alert is set does nothing.
        /// </summary>
        public void ClearSettingAlert()
        {
            if (!InSettingAlertCondition)
                return;
            _messageService.ClearStatusBit(StatusQuestionableIntegrity.PreselMeasBWConflict);
            InSettingAlertCondition = false;
        }

    }
}
