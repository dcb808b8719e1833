/*
 * Reads one side's offset results from an IOffsetResultsHolder and chooses between their power and
 * PSD forms. OffsetAbsAndRelResultExtractor holds the caller's settings. Setting OffsetSide builds
 * an inner extractor for the upper or lower side. Each Get method first hands that inner extractor
 * the current holder, then reads the absolute, relative or reference value that IsPsd and PsdUnit
 * pick. The two subclasses of OffsetResultExtractor differ only in which Upper or Lower holder
 * properties they forward, so the wrapper's branching never depends on the side, and OffsetSide
 * must be set before any Get call.
 */
using System;
using System.Collections.Generic;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{

  public class OffsetAbsAndRelResultExtractor
  {
    /// <summary>
    /// None is only what OffsetSide reports before any side is set; assigning None makes the setter
    /// throw ArgumentOutOfRangeException.
    /// </summary>
    public enum ResultSide { None, Upper, Lower }

    public bool IsPsd { get; set; }
    public PowerSpectralDensityUnit PsdUnit { get; set; }

    /// <summary>
    /// The getter reports the side of the current inner extractor; the setter replaces that
    /// extractor with a new instance every time, even when the same side is assigned again.
    /// </summary>
    public ResultSide OffsetSide
    {
      get
      {
        if (InnerResultExtractor == null)
        {
          return ResultSide.None;
        }

        return InnerResultExtractor.ResultSide;
      }
      set
      {
        CreateInnerExtractor(value);
      }
    }

    private void CreateInnerExtractor(ResultSide side)
    {
      switch (side)
      {
        case ResultSide.Upper:
          InnerResultExtractor = new UpperOffsetResultExtractor();
          break;
        case ResultSide.Lower:
          InnerResultExtractor = new LowerOffsetResultExtractor();
          break;
        default:
          throw new ArgumentOutOfRangeException("side");
      }
    }

    /// <summary>
    /// Setting this does not pass it to the inner extractor; each Get method copies it across, so a
    /// holder swapped between calls is used on the next call.
    /// </summary>
    public IOffsetResultsHolder OffsetResultsHolder { get; set; }

    protected OffsetResultExtractor InnerResultExtractor { get; set; }

    /// <summary>
    /// Returns the side's relative power in dB, or its relative PSD in dB when IsPsd is true;
    /// PsdUnit plays no part here.
    /// </summary>
    public double GetRelativeResult()
    {
      SetupInnerExtractor();
      if (!IsPsd)
      {
        return InnerResultExtractor.RelPowerDb;
      }

      return InnerResultExtractor.RelPsdInbB;
    }

    /// <summary>
    /// Must run before every read of the inner extractor, because its getters dereference the
    /// holder; if OffsetSide was never set, InnerResultExtractor is null and this throws
    /// NullReferenceException.
    /// </summary>
    private void SetupInnerExtractor()
    {
      InnerResultExtractor.OffsetResultsHolder = OffsetResultsHolder;
    }

    public double GetAbsoluteResult()
    {
      SetupInnerExtractor();

      double result = 0;

      // Only the Hz unit selects the per-Hz value; every other PsdUnit value falls to the per-MHz
      // one.
      bool isHzBandwidth = (PsdUnit == PowerSpectralDensityUnit.Hz);
      if (IsPsd)
      {
        result = isHzBandwidth ? InnerResultExtractor.PsdInDBmPerHz : InnerResultExtractor.PsdInDBmPerMHz;
      }
      else
      {
        result = InnerResultExtractor.AbsPowerDbm;
      }
      return result;
    }

    /// <summary>
    /// Unlike GetAbsoluteResult, this ignores IsPsd and always gives the power figure.
    /// </summary>
    public double GetAbsolutePowerInDbm()
    {
      SetupInnerExtractor();
      return InnerResultExtractor.AbsPowerDbm;
    }

    public double GetReferenceResult()
    {
      SetupInnerExtractor();

      double result = 0;

      if (IsPsd)
      {
        bool isHzBandwidth = (PsdUnit == PowerSpectralDensityUnit.Hz);
        result = isHzBandwidth ? InnerResultExtractor.RefPsdDBmPerHz : InnerResultExtractor.RefPsdDBmPerMHz;
      }
      else
      {
        result = InnerResultExtractor.RefPowerDBm;
      }

      return result;
    }

    public double GetReferenceIndex1()
    {
      return GerReferenceIndex(0);
    }

    /// <summary>
    /// Turns a zero-based slot in the side's reference carrier list into a one-based carrier
    /// number, e.g. a stored 0 gives 1.0. It returns NaN, meaning no reference, when the list is
    /// null, has too few entries (refIndex 1 needs at least two) or holds a negative value at that
    /// slot.
    /// </summary>
    private double GerReferenceIndex(int refIndex)
    {
      SetupInnerExtractor();

      double result = 0;
      IList<int> referenceCarrierIndices = InnerResultExtractor.ReferenceCarrierIndices;
      if (referenceCarrierIndices == null || referenceCarrierIndices.Count < refIndex + 1 || referenceCarrierIndices[refIndex] < 0)
      {
        result = Double.NaN;
      }
      else
      {
        result = referenceCarrierIndices[refIndex] + 1;
      }

      return result;
    }

    public double GetReferenceIndex2()
    {
      return GerReferenceIndex(1);
    }
  }

  /// <summary>
  /// Base for the per-side views: the virtual properties read the holder directly and the abstract
  /// ones are supplied per side, so the holder must be set before any property is read.
  /// </summary>
  public abstract class OffsetResultExtractor
  {
    public IOffsetResultsHolder OffsetResultsHolder { get; set; }
    public virtual double OffsetFrequency { get { return OffsetResultsHolder.OffsetFrequency; } }
    public virtual double IntegBw { get { return OffsetResultsHolder.IntegBw; } }
    public virtual string Filter { get { return OffsetResultsHolder.Filter; } }
    public virtual Offset Offset { get { return OffsetResultsHolder.Offset; } }
    public virtual OffsetGroup OffsetGroup { get { return OffsetResultsHolder.OffsetGroup; } }
    public virtual OffsetPowerRefType PowerRefType { get { return OffsetResultsHolder.PowerRefType; } }
    public virtual bool CurrentPsdUnitBwIsMHz { get { return OffsetResultsHolder.CurrentPsdUnitBwIsMHz; } }

    public abstract OffsetAbsAndRelResultExtractor.ResultSide ResultSide { get; }
    public abstract bool ResultAvailable { get; }
    public abstract double AbsPowerDbm { get; }
    public abstract double AbsPsd { get; }
    public abstract double PsdInDBmPerHz { get; }
    public abstract double PsdInDBmPerMHz { get; }
    public abstract double RelPowerDb { get; }
    public abstract double RelPsdInbB { get; }
    public abstract double RefPowerDBm { get; }
    public abstract double RefPsdDBmPerHz { get; }
    public abstract double RefPsdDBmPerMHz { get; }
    public abstract IList<int> ReferenceCarrierIndices { get; }
    public abstract bool TestPass { get; }
  }

  /// <summary>
  /// Forwards each abstract member to the holder's Upper-prefixed counterpart;
  /// LowerOffsetResultExtractor mirrors it with the Lower-prefixed ones.
  /// </summary>
  public class UpperOffsetResultExtractor : OffsetResultExtractor
  {
    public override OffsetAbsAndRelResultExtractor.ResultSide ResultSide { get { return OffsetAbsAndRelResultExtractor.ResultSide.Upper; } }
    public override bool ResultAvailable { get { return OffsetResultsHolder.UpperResultAvailable; } }
    public override double AbsPowerDbm { get { return OffsetResultsHolder.UpperDBm; } }
    public override double AbsPsd { get { return OffsetResultsHolder.UpperAbsPsd; } }
    public override double PsdInDBmPerHz { get { return OffsetResultsHolder.UpperPsdInDBmPerHz; } }
    public override double PsdInDBmPerMHz { get { return OffsetResultsHolder.UpperPsdInDBmPerMHz; } }
    public override double RelPowerDb { get { return OffsetResultsHolder.UpperDBc; } }
    public override double RelPsdInbB { get { return OffsetResultsHolder.UpperRelPsdInDB; } }
    public override double RefPowerDBm { get { return OffsetResultsHolder.UpperRefPowerDBm; } }
    public override double RefPsdDBmPerHz { get { return OffsetResultsHolder.UpperRefPsdDBmPerHz; } }
    public override double RefPsdDBmPerMHz { get { return OffsetResultsHolder.UpperRefPsdDBmPerMHz; } }
    public override IList<int> ReferenceCarrierIndices { get { return OffsetResultsHolder.UpperReferenceCarrierIndices; } }
    public override bool TestPass { get { return OffsetResultsHolder.UpperTestPass; } }
  }

  public class LowerOffsetResultExtractor : OffsetResultExtractor
  {
    public override OffsetAbsAndRelResultExtractor.ResultSide ResultSide { get { return OffsetAbsAndRelResultExtractor.ResultSide.Lower; } }
    public override bool ResultAvailable { get { return OffsetResultsHolder.LowerResultAvailable; } }
    public override double AbsPowerDbm { get { return OffsetResultsHolder.LowerDBm; } }
    public override double AbsPsd { get { return OffsetResultsHolder.LowerAbsPsd; } }
    public override double PsdInDBmPerHz { get { return OffsetResultsHolder.LowerPsdInDBmPerHz; } }
    public override double PsdInDBmPerMHz { get { return OffsetResultsHolder.LowerPsdInDBmPerMHz; } }
    public override double RelPowerDb { get { return OffsetResultsHolder.LowerDBc; } }
    public override double RelPsdInbB { get { return OffsetResultsHolder.LowerRelPsdInDB; } }
    public override double RefPowerDBm { get { return OffsetResultsHolder.LowerRefPowerDBm; } }
    public override double RefPsdDBmPerHz { get { return OffsetResultsHolder.LowerRefPsdDBmPerHz; } }
    public override double RefPsdDBmPerMHz { get { return OffsetResultsHolder.LowerRefPsdDBmPerMHz; } }
    public override IList<int> ReferenceCarrierIndices { get { return OffsetResultsHolder.LowerReferenceCarrierIndices; } }
    public override bool TestPass { get { return OffsetResultsHolder.LowerTestPass; } }
  }
}
