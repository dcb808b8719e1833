/*
 * Wires automatic X scaling for the named results: chip power, slot power 1 and 2, symbol power 1
 * and 2, mag error, phase error and EVM per symbol. Each has an auto node whose superiors are a
 * div node and a ref node, each just wrapping its double parameter.
 * CdpXAutoScaleDepInfoBase.Adjust does the work. Outside presetting and with an instigator, it
 * runs the base adjustment and switches the result's X auto scale off if its changeable flag is
 * already set. It then sets that flag, so the first such adjustment after the flag is cleared only
 * arms it.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Chip power auto node; the NameStringDisplay.ChipPower suffix selects its auto and changeable
    /// flags in the data dictionary.
    /// </summary>
    public class XScaleAutoChipPowerDepInfo: CdpXAutoScaleDepInfoBase
    {
        /// <summary>
        /// The chip power div and ref nodes are the superiors of this node.
        /// </summary>
        static private Type[] _superiors = new[] { typeof(XScaleDivChipPowerDepInfo), typeof(XScaleRefChipPowerDepInfo) };

        public XScaleAutoChipPowerDepInfo(IBooleanParameter xScaleAuto, IDataDictionary data, IBooleanParameter isPresetting)
            : base(xScaleAuto, isPresetting, data, NameStringDisplay.ChipPower, _superiors)
        {
        }
    }

    /// <summary>
    /// Wraps the chip power X scale div parameter; it has no logic of its own.
    /// </summary>
    public class XScaleDivChipPowerDepInfo : DataObjDepInfo
    {
        public XScaleDivChipPowerDepInfo(IDoubleParameter xScaleDiv)
            : base(xScaleDiv)
        {
        }
    }

    /// <summary>
    /// Wraps the chip power X scale ref parameter as the other superior of the auto node.
    /// </summary>
    public class XScaleRefChipPowerDepInfo : DataObjDepInfo
    {
        public XScaleRefChipPowerDepInfo(IDoubleParameter xScaleRef)
            : base(xScaleRef)
        {
        }
    }

    /// <summary>
    /// Slot power 1 auto node, keyed by NameStringDisplay.SlotPower1.
    /// </summary>
    public class XScaleAutoSlotPower1DepInfo : CdpXAutoScaleDepInfoBase
    {
        static private Type[] _superiors = new[] { typeof(XScaleDivSlotPower1DepInfo), typeof(XScaleRefSlotPower1DepInfo) };

        public XScaleAutoSlotPower1DepInfo(IBooleanParameter xScaleAuto, IDataDictionary data, IBooleanParameter isPresetting)
            : base(xScaleAuto, isPresetting, data, NameStringDisplay.SlotPower1, _superiors)
        {
        }
    }

    /// <summary>
    /// Div wrapper for slot power 1.
    /// </summary>
    public class XScaleDivSlotPower1DepInfo : DataObjDepInfo
    {
        public XScaleDivSlotPower1DepInfo(IDoubleParameter xScaleDiv)
            : base(xScaleDiv)
        {
        }
    }

    /// <summary>
    /// Ref wrapper for slot power 1.
    /// </summary>
    public class XScaleRefSlotPower1DepInfo : DataObjDepInfo
    {
        public XScaleRefSlotPower1DepInfo(IDoubleParameter xScaleRef)
            : base(xScaleRef)
        {
        }
    }

    /// <summary>
    /// Slot power 2 auto node, keyed by NameStringDisplay.SlotPower2.
    /// </summary>
    public class XScaleAutoSlotPower2DepInfo : CdpXAutoScaleDepInfoBase
    {
        static private Type[] _superiors = new[] { typeof(XScaleDivSlotPower2DepInfo), typeof(XScaleRefSlotPower2DepInfo) };

        public XScaleAutoSlotPower2DepInfo(IBooleanParameter xScaleAuto, IDataDictionary data, IBooleanParameter isPresetting)
            : base(xScaleAuto, isPresetting, data, NameStringDisplay.SlotPower2, _superiors)
        {
        }
    }

    /// <summary>
    /// Div wrapper for slot power 2.
    /// </summary>
    public class XScaleDivSlotPower2DepInfo : DataObjDepInfo
    {
        public XScaleDivSlotPower2DepInfo(IDoubleParameter xScaleDiv)
            : base(xScaleDiv)
        {
        }
    }

    /// <summary>
    /// Ref wrapper for slot power 2.
    /// </summary>
    public class XScaleRefSlotPower2DepInfo : DataObjDepInfo
    {
        public XScaleRefSlotPower2DepInfo(IDoubleParameter xScaleRef)
            : base(xScaleRef)
        {
        }
    }

    /// <summary>
    /// Shared logic for every X auto node in this file; the name passed in is appended to
    /// RLNameStringDisplay keys to find the flags it edits.
    /// </summary>
    public class CdpXAutoScaleDepInfoBase : DataObjDepInfo
    {
        /// <summary>
        /// _xScaleAutoChangeable works as an arm: it must already be true before an adjustment may
        /// turn _xScaleAuto off.
        /// </summary>
        private IBooleanParameter _xScaleAutoChangeable, _xScaleAuto, _isPresetting;

        /// <summary>
        /// xAutoScaling goes to the base as the node's own object, apart from the _xScaleAuto
        /// parameter looked up by key.
        /// </summary>
        public CdpXAutoScaleDepInfoBase(IBooleanParameter xAutoScaling, IBooleanParameter isPresetting, IDataDictionary data, string name, Type[] superiors)
            : base(xAutoScaling, superiors)
        {
            // The name suffix picks which result's flag is fetched from the dictionary.
            _xScaleAuto = data.SafeGet<IBooleanParameter>(RLNameStringDisplay.XScaleAuto + name);
            _xScaleAutoChangeable = data.SafeGet<IBooleanParameter>(RLNameStringDisplay.XScaleAutoChangeable + name);
            _isPresetting = isPresetting;
        }

        /// <summary>
        /// Example: with the changeable flag false, a first adjustment leaves auto on and sets the
        /// flag; a second one then turns auto off.
        /// </summary>
        public override void Adjust()
        {
            // No flags are touched while presetting is in progress.
            if (_isPresetting.Value) return;

            // Without an instigator there is no change to react to, so nothing is done.
            if (_dependencyResolver.Instigator == null) return;

            // The base adjustment runs before the flags are updated.
            base.Adjust();

            if (_xScaleAutoChangeable.Value)
            {
                _xScaleAuto.Value = false;
            }

            // Set after the check, so the flag is armed only for the next adjustment.
            _xScaleAutoChangeable.Value = true;
        }
    }
    
    /// <summary>
    /// Symbol power 1 auto node; unlike chip and slot power, its key suffix comes from
    /// RLNameStringDisplay.
    /// </summary>
    public class XScaleAutoSymbolPower1DepInfo : CdpXAutoScaleDepInfoBase
    {
        static private Type[] _superiors = new[] { typeof(XScaleDivSymbolPower1DepInfo), typeof(XScaleRefSymbolPower1DepInfo) };

        public XScaleAutoSymbolPower1DepInfo(IBooleanParameter xScaleAuto, IDataDictionary data, IBooleanParameter isPresetting)
            : base(xScaleAuto, isPresetting, data, RLNameStringDisplay.SymbolPower1, _superiors)
        {
        }
    }

    /// <summary>
    /// Div wrapper for symbol power 1.
    /// </summary>
    public class XScaleDivSymbolPower1DepInfo : DataObjDepInfo
    {
        public XScaleDivSymbolPower1DepInfo(IDoubleParameter xScaleDiv)
            : base(xScaleDiv)
        {
        }
    }

    /// <summary>
    /// Ref wrapper for symbol power 1.
    /// </summary>
    public class XScaleRefSymbolPower1DepInfo : DataObjDepInfo
    {
        public XScaleRefSymbolPower1DepInfo(IDoubleParameter xScaleRef)
            : base(xScaleRef)
        {
        }
    }

    /// <summary>
    /// Symbol power 2 auto node, keyed by RLNameStringDisplay.SymbolPower2.
    /// </summary>
    public class XScaleAutoSymbolPower2DepInfo : CdpXAutoScaleDepInfoBase
    {
        static private Type[] _superiors = new[] { typeof(XScaleDivSymbolPower2DepInfo), typeof(XScaleRefSymbolPower2DepInfo) };

        public XScaleAutoSymbolPower2DepInfo(IBooleanParameter xScaleAuto, IDataDictionary data, IBooleanParameter isPresetting)
            : base(xScaleAuto, isPresetting, data, RLNameStringDisplay.SymbolPower2, _superiors)
        {
        }
    }

    /// <summary>
    /// Div wrapper for symbol power 2.
    /// </summary>
    public class XScaleDivSymbolPower2DepInfo : DataObjDepInfo
    {
        public XScaleDivSymbolPower2DepInfo(IDoubleParameter xScaleDiv)
            : base(xScaleDiv)
        {
        }
    }

    /// <summary>
    /// Ref wrapper for symbol power 2.
    /// </summary>
    public class XScaleRefSymbolPower2DepInfo : DataObjDepInfo
    {
        public XScaleRefSymbolPower2DepInfo(IDoubleParameter xScaleRef)
            : base(xScaleRef)
        {
        }
    }

    /// <summary>
    /// Mag error auto node, keyed by RLNameStringDisplay.MagErrorInSymbol.
    /// </summary>
    public class XScaleAutoMagErrorDepInfo : CdpXAutoScaleDepInfoBase
    {
        static private Type[] _superiors = new[] { typeof(XScaleDivMagErrorDepInfo), typeof(XScaleRefMagErrorDepInfo) };

        public XScaleAutoMagErrorDepInfo(IBooleanParameter xScaleAuto, IDataDictionary data, IBooleanParameter isPresetting)
            : base(xScaleAuto, isPresetting, data, RLNameStringDisplay.MagErrorInSymbol, _superiors)
        {
        }
    }

    /// <summary>
    /// Div wrapper for mag error.
    /// </summary>
    public class XScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        public XScaleDivMagErrorDepInfo(IDoubleParameter xScaleDiv)
            : base(xScaleDiv)
        {
        }
    }

    /// <summary>
    /// Ref wrapper for mag error.
    /// </summary>
    public class XScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        public XScaleRefMagErrorDepInfo(IDoubleParameter xScaleRef)
            : base(xScaleRef)
        {
        }
    }

    /// <summary>
    /// Phase error auto node, keyed by RLNameStringDisplay.PhaseErrorInSymbol.
    /// </summary>
    public class XScaleAutoPhaseErrorDepInfo : CdpXAutoScaleDepInfoBase
    {
        static private Type[] _superiors = new[] { typeof(XScaleDivPhaseErrorDepInfo), typeof(XScaleRefPhaseErrorDepInfo) };

        public XScaleAutoPhaseErrorDepInfo(IBooleanParameter xScaleAuto, IDataDictionary data, IBooleanParameter isPresetting)
            : base(xScaleAuto, isPresetting, data, RLNameStringDisplay.PhaseErrorInSymbol, _superiors)
        {
        }
    }

    /// <summary>
    /// Div wrapper for phase error.
    /// </summary>
    public class XScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        public XScaleDivPhaseErrorDepInfo(IDoubleParameter xScaleDiv)
            : base(xScaleDiv)
        {
        }
    }

    /// <summary>
    /// Ref wrapper for phase error.
    /// </summary>
    public class XScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        public XScaleRefPhaseErrorDepInfo(IDoubleParameter xScaleRef)
            : base(xScaleRef)
        {
        }
    }

    /// <summary>
    /// EVM auto node, keyed by RLNameStringDisplay.EvmInSymbol.
    /// </summary>
    public class XScaleAutoEvmSymbolDepInfo : CdpXAutoScaleDepInfoBase
    {
        static private Type[] _superiors = new[] { typeof(XScaleDivEvmSymbolDepInfo), typeof(XScaleRefEvmSymbolDepInfo) };

        public XScaleAutoEvmSymbolDepInfo(IBooleanParameter xScaleAuto, IDataDictionary data, IBooleanParameter isPresetting)
            : base(xScaleAuto, isPresetting, data, RLNameStringDisplay.EvmInSymbol, _superiors)
        {
        }
    }

    /// <summary>
    /// Div wrapper for EVM.
    /// </summary>
    public class XScaleDivEvmSymbolDepInfo : DataObjDepInfo
    {
        public XScaleDivEvmSymbolDepInfo(IDoubleParameter xScaleDiv)
            : base(xScaleDiv)
        {
        }
    }

    /// <summary>
    /// Ref wrapper for EVM, the last superior pair in this file.
    /// </summary>
    public class XScaleRefEvmSymbolDepInfo : DataObjDepInfo
    {
        public XScaleRefEvmSymbolDepInfo(IDoubleParameter xScaleRef)
            : base(xScaleRef)
        {
        }
    }
}
