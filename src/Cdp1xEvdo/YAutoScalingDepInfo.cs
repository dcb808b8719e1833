/*
 * Applies the X auto-scale pattern to Y scaling for chip power, slot power 1 and 2, and symbol
 * power 1 and 2. Each result's auto node has div and ref nodes as superiors.
 * CdpYAutoScaleDepInfoBase.Adjust turns that result's Y auto scale off once its changeable flag is
 * set, and re-arms the flag on every qualifying adjustment. Presetting or a missing instigator
 * skips the work.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Y counterpart of CdpXAutoScaleDepInfoBase; here both key prefixes come from
    /// NameStringDisplay rather than RLNameStringDisplay.
    /// </summary>
    public class CdpYAutoScaleDepInfoBase : DataObjDepInfo
    {
        /// <summary>
        /// _yScaleAutoChangeable must already be true before an adjustment may clear _yScaleAuto.
        /// </summary>
        private IBooleanParameter _yScaleAutoChangeable, _yScaleAuto, _isPresetting;

        /// <summary>
        /// yAutoScaling goes to the base as the node's own object, apart from the _yScaleAuto
        /// parameter looked up by key.
        /// </summary>
        public CdpYAutoScaleDepInfoBase(IBooleanParameter yAutoScaling, IBooleanParameter isPresetting, IDataDictionary data, string name, Type[] superiors)
            : base(yAutoScaling, superiors)
        {
            // The name suffix selects which result's Y flags are edited.
            _yScaleAuto = data.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAuto + name);
            _yScaleAutoChangeable = data.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAutoChangeable + name);
            _isPresetting = isPresetting;
        }

        /// <summary>
        /// Order matters: base adjustment, then the auto check, then arming. Swapping the last two
        /// would switch auto off on the very first adjustment.
        /// </summary>
        public override void Adjust()
        {
            // Presetting leaves both flags untouched.
            if (_isPresetting.Value) return;

            // No instigator means no change to react to.
            if (_dependencyResolver.Instigator == null) return;

            base.Adjust();

            // Only an already armed flag lets this adjustment clear Y auto.
            if (_yScaleAutoChangeable.Value)
            {
                _yScaleAuto.Value = false;
            }

            _yScaleAutoChangeable.Value = true;
        }
    }

    /// <summary>
    /// Chip power Y auto node, keyed by NameStringDisplay.ChipPower, the same suffix the X chip
    /// power node uses.
    /// </summary>
    public class YAutoScalingChipPowDepInfo : CdpYAutoScaleDepInfoBase
    {
        /// <summary>
        /// The chip power Y div and ref nodes are this node's superiors.
        /// </summary>
        static private Type[] _superiors = new[] {typeof(YScaleDivChipPowDepInfo), typeof(YScaleRefChipPowDepInfo)};

        public YAutoScalingChipPowDepInfo(IBooleanParameter yAutoScaling, IDataDictionary data, IBooleanParameter isPresetting)
            : base(yAutoScaling, isPresetting, data, NameStringDisplay.ChipPower, _superiors)
        {
        }
    }

    /// <summary>
    /// Wraps the chip power Y scale div parameter with no logic of its own.
    /// </summary>
    public class YScaleDivChipPowDepInfo : DataObjDepInfo
    {
        public YScaleDivChipPowDepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        {
        }
    }

    /// <summary>
    /// Wraps the chip power Y scale ref parameter.
    /// </summary>
    public class YScaleRefChipPowDepInfo : DataObjDepInfo
    {
        public YScaleRefChipPowDepInfo(IDoubleParameter yScaleRef)
            : base(yScaleRef)
        {
        }
    }

    /// <summary>
    /// Slot power 1 Y auto node, keyed by NameStringDisplay.SlotPower1.
    /// </summary>
    public class YAutoScalingSlotPow1DepInfo : CdpYAutoScaleDepInfoBase
    {
        static private Type[] _superiors = new[] { typeof(YScaleDivSlotPow1DepInfo), typeof(YScaleRefSlotPow1DepInfo) };

        public YAutoScalingSlotPow1DepInfo(IBooleanParameter yAutoScaling, IDataDictionary data, IBooleanParameter isPresetting)
            : base(yAutoScaling, isPresetting, data, NameStringDisplay.SlotPower1, _superiors)
        {
        }
    }

    /// <summary>
    /// Div wrapper for slot power 1.
    /// </summary>
    public class YScaleDivSlotPow1DepInfo : DataObjDepInfo
    {
        public YScaleDivSlotPow1DepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        {
        }
    }

    /// <summary>
    /// Ref wrapper for slot power 1.
    /// </summary>
    public class YScaleRefSlotPow1DepInfo : DataObjDepInfo
    {
        public YScaleRefSlotPow1DepInfo(IDoubleParameter yScaleRef)
            : base(yScaleRef)
        {
        }
    }

    /// <summary>
    /// Slot power 2 Y auto node, keyed by NameStringDisplay.SlotPower2.
    /// </summary>
    public class YAutoScalingSlotPow2DepInfo : CdpYAutoScaleDepInfoBase
    {
        static private Type[] _superiors = new[] { typeof(YScaleDivSlotPow2DepInfo), typeof(YScaleRefSlotPow2DepInfo) };

        public YAutoScalingSlotPow2DepInfo(IBooleanParameter yAutoScaling, IDataDictionary data, IBooleanParameter isPresetting)
            : base(yAutoScaling, isPresetting, data, NameStringDisplay.SlotPower2, _superiors)
        {
        }
    }

    /// <summary>
    /// Div wrapper for slot power 2.
    /// </summary>
    public class YScaleDivSlotPow2DepInfo : DataObjDepInfo
    {
        public YScaleDivSlotPow2DepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        {
        }
    }

    /// <summary>
    /// Ref wrapper for slot power 2.
    /// </summary>
    public class YScaleRefSlotPow2DepInfo : DataObjDepInfo
    {
        public YScaleRefSlotPow2DepInfo(IDoubleParameter yScaleRef)
            : base(yScaleRef)
        {
        }
    }

    /// <summary>
    /// Symbol power 1 Y auto node; its suffix comes from RLNameStringDisplay while the base prefix
    /// comes from NameStringDisplay.
    /// </summary>
    public class YAutoScalingSymbolPow1DepInfo : CdpYAutoScaleDepInfoBase
    {
        static private Type[] _superiors = new[] { typeof(YScaleDivSymbolPow1DepInfo), typeof(YScaleRefSymbolPow1DepInfo) };

        public YAutoScalingSymbolPow1DepInfo(IBooleanParameter yAutoScaling, IDataDictionary data, IBooleanParameter isPresetting)
            : base(yAutoScaling, isPresetting, data, RLNameStringDisplay.SymbolPower1, _superiors)
        {
        }
    }

    /// <summary>
    /// Div wrapper for symbol power 1.
    /// </summary>
    public class YScaleDivSymbolPow1DepInfo : DataObjDepInfo
    {
        public YScaleDivSymbolPow1DepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        {
        }
    }

    /// <summary>
    /// Ref wrapper for symbol power 1.
    /// </summary>
    public class YScaleRefSymbolPow1DepInfo : DataObjDepInfo
    {
        public YScaleRefSymbolPow1DepInfo(IDoubleParameter yScaleRefValue)
            : base(yScaleRefValue)
        {
        }
    }

    /// <summary>
    /// Symbol power 2 Y auto node, keyed by RLNameStringDisplay.SymbolPower2.
    /// </summary>
    public class YAutoScalingSymbolPow2DepInfo : CdpYAutoScaleDepInfoBase
    {
        static private Type[] _superiors = new[] { typeof(YScaleDivSymbolPow2DepInfo), typeof(YScaleRefSymbolPow2DepInfo) };

        public YAutoScalingSymbolPow2DepInfo(IBooleanParameter yAutoScaling, IDataDictionary data, IBooleanParameter isPresetting)
            : base(yAutoScaling, isPresetting, data, RLNameStringDisplay.SymbolPower2, _superiors)
        {
        }
    }

    /// <summary>
    /// Div wrapper for symbol power 2.
    /// </summary>
    public class YScaleDivSymbolPow2DepInfo : DataObjDepInfo
    {
        public YScaleDivSymbolPow2DepInfo(IDoubleParameter yScaleDiv)
            : base(yScaleDiv)
        {
        }
    }

    /// <summary>
    /// Ref wrapper for symbol power 2, the last superior pair in this file.
    /// </summary>
    public class YScaleRefSymbolPow2DepInfo : DataObjDepInfo
    {
        public YScaleRefSymbolPow2DepInfo(IDoubleParameter yScaleRefValue)
            : base(yScaleRefValue)
        {
        }
    }

}
