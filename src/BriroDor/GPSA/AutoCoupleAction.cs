using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Measurements;

namespace BriroDor.GPSA
{
    internal class AutoCoupleAction : IAutoCoupleAction
    {
        private IDataDictionary m_data = null;
        /// <summary>
        /// Parameters switched together by Couple All or Couple None. Names missing from the
        /// dictionary or not boolean are skipped, so the list may name parameters that only some
        /// measurements have.
        /// </summary>
        private string[] m_autoBoolParams = new String[] {
            "Center Frequency Step State", 
            "Mechanical Atten Auto",
            "SweepTypeMode",
            "SweepTypeRuleAuto",
            "Sweep Time Auto",
            "SwpTimeAutoRuleAuto",
            "RbwMode",
            "VbwMode",
            "VbwRbwRatioMode",
            "Average Type Auto",
            "SpanRbwRatioMode",
            "Phase Noise Opt Auto",
            "Adc Dither Auto",
            "Swept IF Gain Auto",
            "FftIFGainAuto", // Spectrum Analyzer's FFT requirement
            "FftWidthAuto",  // Spectrum Analyzer's FFT requirement
            "SourceAmplitudeStepAuto"
        };

        public AutoCoupleAction(IDataDictionary state)
        {
            m_data = state;
            // Registers itself in the dictionary so other code can find it by this key.
            m_data["AutoCoupleAction"] = this;  // note: should only need to do once when creating measurement
            m_data["SuppressAllAutoMessage"] = false;  // Default in auto coupling message posting            
        }

        #region IAutoCoupleAction Members

        public void DoAutoCouple(CoupleType option)
        {
            // Any option other than Couple All turns every listed auto off.
            bool value = (option == CoupleType.CoupleTypeAll);      // true for Couple All: false for Couple None

            foreach (string parameterName in m_autoBoolParams)
            {
                IBooleanParameter param = m_data[parameterName] as IBooleanParameter;
                if (param != null)
                {
                    try
                    {
                        // A constraint rejection of either write is absorbed, so a rejected
                        // parameter does not stop the rest.
                        m_data.SafeGet<IBooleanParameter>(parameterName).Value = value;
                        param.Value = value;
                    }
                    catch (Keysight.Ccl.Api.UI.ConstraintException)
                    {
                        //no biggie
                    }
                }
            }

            var detectorAutoParam = m_data.SafeGet<IBooleanParameterArray>("Detector Auto");
            // Each trace's detector auto is set separately, and a rejected element does not stop
            // the rest.
            for (int i = 0; i < detectorAutoParam.Size; i++)
            {
                try
                {
                    detectorAutoParam[i].Value = value;
                }
                catch (Keysight.Ccl.Api.UI.ConstraintException)
                {
                    //no biggie
                }
            }

            //post an info message if auto coupling all
            if (!(Boolean)m_data["SuppressAllAutoMessage"])
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                // When not suppressed, Couple All posts an advisory and Couple None clears the
                // message line.
                if (value)
                {
                    msgService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.AutoCouplingAll));
                }
                else
                {
                    msgService.ClearMsgLine();
                }
            }
        }

        #endregion
    }
}
