/*
 * Keeps the step, knob and entry quantization of the "InfoBw" frequency parameter in line with the
 * selected filter shape and IF path. The constructor builds two fixed bandwidth sequences: one
 * from the flattop table and one from the ten-percent RBW set. Both are extended through
 * InfoBwUtils.ExtendSequenceForBBIQ with the sixPPD sequence. FirstChange and Adjust both end in
 * SelectiveIFBw, which does nothing without an instigator and otherwise swaps providers. Adjust
 * first refreshes the parameter's maximum from the active IF database.
 */
using System;
using Agilent.Physics;
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements.BluetoothEnums;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.GpsaEngine;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class InfoBWDepInfo : DataObjDepInfo
   {
      /// <summary>
      /// Superiors handed to the base constructor; they include the filter shape resolver whose
      /// parameter SwitchStepRpgProviderForFiterType reads.
      /// </summary>
      static Type[] m_superiors = new Type[] { typeof(RbwFilterShapeDepInfo), typeof(SignalInputPortDepInfo), typeof(BbiqSignalInputDepInfo),typeof(IFPathSelectionDepInfo)};
      private IEnumParameter m_IFBwType;
      private IFrequencyParameter m_IFBW;
      private double m_MaxIFBW;
      /// <summary>
      /// Built once and reused, so the Equals checks below can tell whether a sequence is already
      /// installed and skip reassigning it.
      /// </summary>
      private ExplicitSequenceProvider m_GausStepProvider;
      private ExplicitSequenceProvider m_FlattopStepProvider;
      private ActiveIFDatabase m_ActiveIFDB;
      /// <summary>
      /// Raised by app_Presetting and cleared by app_Presetted; protected so derived classes can
      /// read it.
      /// </summary>
      protected bool m_IsPresettingFlag;

      public InfoBWDepInfo(IDataDictionary data)
         : base(data.SafeGet<IFrequencyParameter>("InfoBw"), data, m_superiors)
      {
         m_IFBwType =data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
         m_IFBW     = data.SafeGet<IFrequencyParameter>("InfoBw");
         m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

         m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
                  
         double[] sixPPDFlattopBwSeq =
            InfoBwUtils.ExtendSequenceForBBIQ((double[])m_ActiveIFDB.PDB["RbwFlattopTable"],
                                              m_ActiveIFDB,
                                              m_ActiveIFDB.PDB,
                                              CommonPPDSequence.sixPPD,
                                              false);
         m_FlattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence<double>(sixPPDFlattopBwSeq));

         double[] rbwSet = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_ActiveIFDB.PDB["RbwSetTenPercent"],
                                                             m_ActiveIFDB,
                                                             m_ActiveIFDB.PDB,
                                                             CommonPPDSequence.sixPPD,
                                                             false);

         m_GausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence<double>(rbwSet));
      }

      /// <summary>
      /// Unlike Adjust, the first change does not refresh the maximum; it only switches providers.
      /// </summary>
      public override void FirstChange()
      {
         SelectiveIFBw();
      }

      // Update the Max Info BW for the active IF (and update m_MaxIFBW)
      public override void Adjust()
      {
         InfoBwUtils.AdjustMaxValue(m_IFBW, m_ActiveIFDB);
         m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);

         // Runs after the limit update, so the value rewrite below happens under the new maximum.
         SelectiveIFBw();
      }

      protected void app_Presetting(object sender, EventArgs e)
      {
         m_IsPresettingFlag = true;
      }

      protected void app_Presetted(object sender, EventArgs e)
      {
         m_IsPresettingFlag = false;
      }

      private void SelectiveIFBw()
      {
         if (_dependencyResolver.Instigator == null) return;
         string className = _dependencyResolver.Instigator.Name;

         SwitchStepRpgProviderForFiterType();
      }

      private void SwitchStepRpgProviderForFiterType()
      {
         double val = 0.0;

         val = m_IFBW.Value;          //remember the current value
         // Outside arbitrary sample rate, the filter shape picks one prebuilt sequence for step,
         // knob and entry quantization alike. A shape other than Gaussian or Flattop keeps
         // whatever providers are installed.
         if (!IFPathStateHelpers.IsArbitrarySampleRateActive(_data))
         {
            if ((ChannelFilterType)m_IFBwType.Value == ChannelFilterType.Gaussian)
            {
               if (!m_IFBW.StepProvider.Equals(m_GausStepProvider))
               {
                  m_IFBW.StepProvider = m_GausStepProvider;
                  m_IFBW.RpgProvider = m_GausStepProvider;
                  m_IFBW.EntryQuantizer = m_GausStepProvider;
               }
            }
            else if ((ChannelFilterType)m_IFBwType.Value == ChannelFilterType.Flattop)
            {
               if (!m_IFBW.StepProvider.Equals(m_FlattopStepProvider))
               {
                  m_IFBW.StepProvider = m_FlattopStepProvider;
                  m_IFBW.RpgProvider = m_FlattopStepProvider;
                  m_IFBW.EntryQuantizer = m_FlattopStepProvider;
               }
            }
            // Writing a different value first makes the following write of val a change, so the
            // remembered value is entered again through the current providers; this also runs when
            // no switch took place.
            m_IFBW.Value = val - 1.0;  //quantize incoming value below lower limit
            m_IFBW.Value = val;
         }
         else
         {
            // With an arbitrary sample rate, steps fall back to the factory sixPPD sequence and
            // the knob to Rpg24PPD, entry quantization is removed, and the value is not rewritten.
            if (!m_IFBW.StepProvider.Equals(StepFactory.PPD(SequenceTypeEnum.SixPPD)))
            {
               m_IFBW.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
               m_IFBW.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
               m_IFBW.EntryQuantizer = null;
            }
         }
      }
   }
}
