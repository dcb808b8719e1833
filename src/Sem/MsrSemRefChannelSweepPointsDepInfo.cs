/*
 * Computes the number of sweep points for the SEM reference channel and stores it in the integer
 * parameter given to the constructor. Adjust reads PowerReferenceType to choose which bandwidth
 * the sweep is sized for. Selected carriers go through SemUtilities.CalculateSweepPointsMsr, while
 * the whole RF bandwidth or each subblock bandwidth goes through
 * SemUtilities.CalculateSweepPoints. Counts are summed when more than one range is swept. Carrier
 * and subblock layout is read from the static MsrEntireCarrierInfo rather than from the
 * dictionary, and the device index chosen by the derived class is passed through to every
 * calculation.
 */
using System;
using System.Linq;
using BriroDor.Measurements.Msr;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
	///<summary>
    /// Class which determines the SweepPoints associated with the current set of carriers
	///</summary>
	public class MsrSemRefChannelSweepPointsDepInfo : DataObjDepInfo
	{
        /// <summary>
        /// Set once by the derived class: 0 for the base station, 1 for the mobile station. It is
        /// passed unchanged to each SemUtilities call in Adjust.
        /// </summary>
        private readonly int _deviceIndex;

        /// <summary>
        /// Constructor.
        /// Used to create a dependency info.
        /// </summary>
        /// <param name="dataObj">SweepPoint data object.</param>
        /// <param name="dictionary">Data dictionary.</param>
        /// <param name="superiors">Array of superior (dependency) data items.</param>
        /// <param name="depInfoName">The name of this dependency info (the method this dependency info is established for).</param>
        /// <param name="deviceIndex">The index of current radio device.</param>
		public MsrSemRefChannelSweepPointsDepInfo(IIntParameter dataObj, IDataDictionary dictionary, int deviceIndex, string[] superiors, string depInfoName)
            : base(dataObj, dictionary, superiors, depInfoName)
		{
            this._deviceIndex = deviceIndex;
		}

		/// <summary>
        /// Perform the adjustment of SweepPointsX.
		/// </summary>
		public override void Adjust()
		{
            // ExternalObject is the IIntParameter given to the constructor. Each branch that
            // computes a count writes it straight into this parameter, while the Manual branch
            // with MeasAllRefCarriers off leaves the previous value in place.
            IIntParameter externalParameter = (IIntParameter)ExternalObject;

			var powerRefType = _data.SafeGet<IEnumParameter>("PowerReferenceType");
			// The raw enum value is cast to the power reference type. A value with no matching
			// case reaches default and throws.
			var powerReferenceType = (PowerRefTypeStateFactory.PowerRefType)(powerRefType.Value);
            switch (powerReferenceType)
			{
				case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
                    // When all reference carriers are measured, the count covers the whole RF
                    // bandwidth or both subblocks, as computed by CalcMeasAllSweepPoint.
                    if (true == _data.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                    {
                        externalParameter.Value = CalcMeasAllSweepPoint();
                    }
                    else
                    {
                        // For SEM Inner LandR measurement, calculate sweep points on two closest carriers of each subblock
                        if (SemUtilities.IsInnerMsr(_data))
                        {
                            // Point counts are accumulated here. A subblock with no active carrier
                            // yields null from the lookup and adds nothing.
                            int index = 0;
                            MsrSingleCarrierInfo carrierInfo1 = MsrEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
                            if (carrierInfo1 != null)
                            {
                                index += SemUtilities.CalculateSweepPointsMsr(_data, carrierInfo1.Index, _deviceIndex);
                            }

                            // Subblocks are numbered from 1, so 1 and 2 select the first and
                            // second subblock.
                            MsrSingleCarrierInfo carrierInfo2 = MsrEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
                            if (carrierInfo2 != null)
                            {
                                 index += SemUtilities.CalculateSweepPointsMsr(_data, carrierInfo2.Index, _deviceIndex);
                            }

                            if (index == 0)
                            {
                                // No Active carrier, default to CarrierIndex=0
                                 index = SemUtilities.CalculateSweepPointsMsr(_data, 0, _deviceIndex);
                            }
                            externalParameter.Value = index;
                        }
                           
                        else
                        {
                            // The sweep covers the lowest and highest active carriers. When they
                            // are the same carrier, for example a single active carrier at
                            // position 2, its count is added once, not twice.
                            int lowerActiveCarrierIndex = MsrEntireCarrierInfo.LowerActiveCarrierIndex;
                            int upperActiveCarrierIndex = MsrEntireCarrierInfo.UpperActiveCarrierIndex;
                            externalParameter.Value = SemUtilities.CalculateSweepPointsMsr(_data, lowerActiveCarrierIndex, _deviceIndex);
                            if (lowerActiveCarrierIndex != upperActiveCarrierIndex)
                            {
                                externalParameter.Value += SemUtilities.CalculateSweepPointsMsr(_data, upperActiveCarrierIndex, _deviceIndex);
                            }
                        }
                    }
                    
					break;

                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
                    // One count sized to the full RF bandwidth replaces any per-carrier sizing.
                    externalParameter.Value = SemUtilities.CalculateSweepPoints(_data, MsrEntireCarrierInfo.RFBW, _deviceIndex);
					break;

                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
                    {
                        // With one subblock the whole RF bandwidth is sized as a single range.
                        // Otherwise only subblocks 1 and 2 are considered, each with its own
                        // bandwidth.
                        int subBlockNum = SemUtilities.MaxNumOfSubblock(_data);
                        if (1 == subBlockNum)
                        {
                            externalParameter.Value = SemUtilities.CalculateSweepPoints(_data, MsrEntireCarrierInfo.RFBW, _deviceIndex);
                        }
                        else
                        {
                            // A subblock counts as disabled when all of its carriers are disabled.
                            // The two flags decide which subblock bandwidths contribute points.
                            bool isDetailRange0Disabled = MsrEntireCarrierInfo.CheckSubblockAllCarriersDisable(1) ? true : false;
                            bool isDetailRange1Disabled = MsrEntireCarrierInfo.CheckSubblockAllCarriersDisable(2) ? true : false;

                            // both are the same, and maybe not all zeros
                            if (isDetailRange0Disabled == isDetailRange1Disabled)
                            {
                                // Here both subblocks are enabled, or both are fully disabled.
                                // Their counts are summed: for example, 1001 and 601 points give
                                // 1602.
                                double subBlockBw1 = MsrEntireCarrierInfo.SubBlockBw(1);
                                double subBlockBw2 = MsrEntireCarrierInfo.SubBlockBw(2);
                                externalParameter.Value = SemUtilities.CalculateSweepPoints(_data, subBlockBw1, _deviceIndex) + SemUtilities.CalculateSweepPoints(_data, subBlockBw2, _deviceIndex);
                            }
                            else if (!isDetailRange0Disabled)
                            {
                                // Only subblock 2 is fully disabled, so only subblock 1 is sized.
                                double subBlockBw = MsrEntireCarrierInfo.SubBlockBw(1);
                                externalParameter.Value = SemUtilities.CalculateSweepPoints(_data, subBlockBw, _deviceIndex);
                            }
                            else
                            {
                                // Only subblock 1 is fully disabled, so only subblock 2 is sized.
                                double subBlockBw = MsrEntireCarrierInfo.SubBlockBw(2);
                                externalParameter.Value = SemUtilities.CalculateSweepPoints(_data, subBlockBw, _deviceIndex);
                            }
                        }
                    }

                    break;

                case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
                    if (true == _data.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                    {
                        externalParameter.Value = CalcMeasAllSweepPoint();
                    }
                    else
                    {
                        IIntParameter carrierIndex = _data.SafeGet<IIntParameter>("CarrierIndex");
                        // The stored CarrierIndex is decremented before use. A value of 3
                        // therefore sizes the sweep for the carrier at position 2.
                        externalParameter.Value = SemUtilities.CalculateSweepPointsMsr(_data, carrierIndex.Value-1, _deviceIndex);
                    }
					break;

                case PowerRefTypeStateFactory.PowerRefType.Manual:
                    // In Manual mode the count is recomputed only when all reference carriers are
                    // measured. Otherwise the parameter keeps whatever value it already had.
                    if (true == _data.SafeGet<IBooleanParameter>("MeasAllRefCarriers").Value)
                    {
                        externalParameter.Value = SemUtilities.CalculateSweepPoints(_data, MsrEntireCarrierInfo.RFBW, _deviceIndex);
                    }
                    break;

                default:
                    // An unhandled reference type ends Adjust with InvalidOperationException
                    // rather than returning with the count unchanged.
                    AssertUtil.DebugAssert("MsrSemRefChannelSweepPointsDepInfo.Adjust", false, "Unknown PowerRefType", "Unknown PowerRefType: " + powerReferenceType);
                    throw new InvalidOperationException("MsrSemRefChannelSweepPointsDepInfo.Adjust detected unknown PowerRefType: " + powerReferenceType);
			}
		}

        /// <summary>
        /// Calculate the sweep points for Meas All Ref Carriers
        /// </summary>
        /// <returns>Calculated sweep points</returns>
        private int CalcMeasAllSweepPoint()
        {
            // The initial 1 is overwritten on both paths, so the result always comes from
            // CalculateSweepPoints.
            int sweepPoints = 1;

            int subBlockNum = SemUtilities.MaxNumOfSubblock(_data);
            if (1 == subBlockNum)
            {
                sweepPoints = SemUtilities.CalculateSweepPoints(_data, MsrEntireCarrierInfo.RFBW, _deviceIndex);
            }
            else
            {
                // Only subblocks 1 and 2 are counted, each sized by its own bandwidth, and their
                // counts are added.
                double subBlockBw1 = MsrEntireCarrierInfo.SubBlockBw(1);
                double subBlockBw2 = MsrEntireCarrierInfo.SubBlockBw(2);
                sweepPoints = SemUtilities.CalculateSweepPoints(_data, subBlockBw1, _deviceIndex) + SemUtilities.CalculateSweepPoints(_data, subBlockBw2, _deviceIndex);
            }

            return sweepPoints;
        }
	}
}
