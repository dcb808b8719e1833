/*
 * Turns marker positions, counted in chips, into readouts on the measurement's result traces.
 * InitializeLocal fetches the result-trace list array and the display parameters from the data
 * dictionary by key. InitializeEvents subscribes to the chip-position array, which InitializeLocal
 * must have fetched first. Editing a chip or index value moves the marker's absolute X position,
 * and a delta marker adds its reference marker's position. Trace 5 is read as interleaved pairs
 * (real at even, imaginary at odd indices) and only inside the displayed chip window. Other traces
 * are read at the rounded chip position.
 */
using System;
using System.Diagnostics;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Types;
using Type=BriroDor.Measurements.MarkerDepInfos.MarkerType;

namespace BriroDor.Measurements.QpskEvm
{   

    public class MarkerDataHandlerQpskEvm : MarkerDataHandlerBase
    {
        // Result traces    
        protected SAListParameterArray<double> m_resultTraceArray;
        /// <summary>
        /// One chip position per marker; touching or changing an element re-places that marker.
        /// </summary>
        protected IDoubleParameterArray m_markerXChipDataArray;
        /// <summary>
        /// Samples per chip in trace 5; used to scale a chip position into a list index only while
        /// interpolation is on.
        /// </summary>
        protected IIntParameter m_IqPointsPerChip;
        /// <summary>
        /// First chip of the displayed window; complex readouts below it return NaN.
        /// </summary>
        protected IIntParameter m_DispChipOffset;
        /// <summary>
        /// Number of chips shown; complex readouts beyond offset + interval - 1 return NaN.
        /// </summary>
        protected IIntParameter m_DispChipInterval;
        protected IBooleanParameter m_DispInterpolation;

        public MarkerDataHandlerQpskEvm(int markerCount, IDataDictionary dic)
            : base(markerCount, dic) { }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            // The keys must match the names under which the parameters are registered in the data
            // dictionary.
            m_resultTraceArray = _dataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results");
            m_markerXChipDataArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerChip");
            m_IqPointsPerChip = _dataDictionary.SafeGet<IIntParameter>(QpskEvmMarkerNameStrings.IqPointsPerChip);
            m_DispChipOffset = _dataDictionary.SafeGet<IIntParameter>(QpskEvmMarkerNameStrings.DispChipOffset);
            m_DispChipInterval = _dataDictionary.SafeGet<IIntParameter>(QpskEvmMarkerNameStrings.DispChipInterval);
            m_DispInterpolation = _dataDictionary.SafeGet<IBooleanParameter>(QpskEvmMarkerNameStrings.DispInterpolation);
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // The same handler is hooked to both change and touch, so writing an unchanged value
            // still re-applies the position.
            _eventConnectionManager.Add(m_markerXChipDataArray, MarkerXChipDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(m_markerXChipDataArray, MarkerXChipDataTouchedOrChanged);
        }

        /// <summary>
        /// Off markers are left as they are. For a delta marker the entered value is an offset from
        /// the reference marker. With the reference at chip 40 and an entry of 5, the stored
        /// absolute position becomes 45.
        /// </summary>
        protected override void MarkerXIndexDataTouchedOrChanged(object sender, EventArgs args)
        {
            Debug.Assert(sender != null);
            int index = MarkerXIndexDataArray.FindIndex(sender);
            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(Type.Delta))
                {
                    // Reference numbers are one-based, so subtract one to get the marker index.
                    int referenceMarkerIndex = GetMarkerReference(index) - 1;
                    SetMarkerAbsXPosition(index, GetMarkerAbsXPosition(referenceMarkerIndex) + MarkerXIndexDataArray[index].Value);
                }
                else
                {
                    SetMarkerAbsXPosition(index, MarkerXIndexDataArray[index].Value);
                }
            }
        }

        protected void MarkerXChipDataTouchedOrChanged(object sender, EventArgs args)
        {
            Debug.Assert(sender != null);
            // Maps the element that raised the event back to its marker index.
            int index = m_markerXChipDataArray.FindIndex(sender);
            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(Type.Delta))
                {
                    int referenceMarkerIndex = GetMarkerReference(index) - 1;
                    double markerReferenceChip = GetMarkerAbsXPosition(referenceMarkerIndex) + m_markerXChipDataArray[index].Value;
                    SetMarkerAbsXPosition(index, markerReferenceChip);
                }
                else
                {
                    SetMarkerAbsXPosition(index, m_markerXChipDataArray[index].Value);
                }
            }

        }

        #region Base Overrides

        /// <summary>
        /// Returns the marker's absolute chip position, or NaN while the marker is off.
        /// </summary>
        public double GetMarkerChipIndex(int index)
        {
            if (GetMarkerState(index))
            {
                return this.GetMarkerAbsXPosition(index);
            }
            else
            {
                return Double.NaN;
            }
        }

        /// <summary>
        /// Returns the trace value at the rounded chip position. It returns NaN for an off marker,
        /// an empty trace, a NaN position, a negative position, or one that rounds past the end.
        /// With a length of 10, 9.4 reads element 9 and 9.6 rounds to 10, giving NaN.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            // The trace is fetched before the state check, so this lookup runs even for an off
            // marker.
            ListValue markerTrace = m_resultTraceArray[GetMarkerTrace(index)].Value;
            if (GetMarkerState(index) && markerTrace.Length != 0)
            {
                double absXPos = GetMarkerAbsXPosition(index);
                if (Double.IsNaN(absXPos))
                {
                    return Double.NaN;
                }
                if (absXPos < 0 || Math.Round(absXPos) >= markerTrace.Length)
                {
                    return Double.NaN;
                }
                else
                {
                    return (double)(object)markerTrace[(int)Math.Round(absXPos)];
                }
            }
            else
            {
                return Double.NaN;
            }
        }

        /// <summary>
        /// Normal markers report the imaginary part on trace 5 and the trace value elsewhere. Delta
        /// markers report a difference from their reference only when both are on the same trace,
        /// or one is on trace 2 and the other on trace 3. Any other combination or type yields NaN.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            if (GetMarkerType(index).Equals(Type.Normal))
            {
                if (GetMarkerTrace(index) == 5)
                {
                    return GetMarkerComplexImag(index);
                    
                }
                else
                {
                    return GetMarkerAbsYPosition(index);
                }
            }
            else if (GetMarkerType(index).Equals(Type.Delta))
            {
                int referenceMarkerIndex = GetMarkerReference(index) - 1;

                if(GetMarkerTrace(index) == GetMarkerTrace(referenceMarkerIndex))
                {
                    if (GetMarkerTrace(index) == 5)
                    {
                        return GetMarkerComplexImag(index) - GetMarkerComplexImag(referenceMarkerIndex);
                    }
                    else
                    {
                        return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(referenceMarkerIndex);
                    }
                }
                else if((GetMarkerTrace(index) == 2 && GetMarkerTrace(referenceMarkerIndex) == 3)
                        || (GetMarkerTrace(index) == 3 && GetMarkerTrace(referenceMarkerIndex) == 2))
                {
                    return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(referenceMarkerIndex);
                }
            }
            return Double.NaN;
        }

        /// <summary>
        /// Normal markers report the real part on trace 5 and the chip position elsewhere. Delta
        /// markers report the difference from the reference; only the marker's own trace decides
        /// between real parts and positions. Marker at 45 and reference at 40 gives 5.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            
            if (GetMarkerType(index) == Type.Normal)
            {
                 if (GetMarkerTrace(index) == 5)
                {
                    return GetMarkerComplexReal(index);
                }
                else
                {
                    return GetMarkerAbsXPosition(index);
                }
                
            }
            else if (GetMarkerType(index).Equals(Type.Delta))
            {
                int referenceMarkerIndex = GetMarkerReference(index) - 1;
                if (GetMarkerTrace(index) == 5)
                {
                    return GetMarkerComplexReal(index) - GetMarkerComplexReal(referenceMarkerIndex);
                }
                else
                {
                    return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(referenceMarkerIndex);
                }
            }
            return Double.NaN;
        }

        /// <summary>
        /// Returns the unrounded position only inside 0 to length - 1 of the marker's trace. With
        /// length 100, 99 passes but 99.4 gives NaN, though GetMarkerAbsYPosition would round 99.4
        /// to element 99.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (!GetMarkerState(index))
            {
                return double.NaN;
            }

            double resultListLength = m_resultTraceArray[GetMarkerTrace(index)].Value.Length;
            double markerPosition = GetMarkerAbsXPosition(index);

            if(markerPosition > resultListLength - 1  || markerPosition < 0)
            {
                return double.NaN;
            }

            return markerPosition;
        }

        /// <summary>
        /// Reports the chip position without looking at the trace. Any type other than Normal is
        /// treated as relative to its reference marker.
        /// </summary>
        public double GetMarkerScpiXChip(int index)
        {
            if (!GetMarkerState(index))
            {
                return double.NaN;
            }

            double markerPosition = GetMarkerAbsXPosition(index);

            if (GetMarkerType(index) == Type.Normal)
            {
                return markerPosition;
            }
            else
            {
                return markerPosition - GetMarkerAbsXPosition(this.GetMarkerReference(index) - 1);
            }
        }

        /// <summary>
        /// The window test is done in chips before scaling. The chip position is then scaled by
        /// points per chip when interpolation is on, rounded, and doubled to reach the real element
        /// of a pair. Chip 2.3 with 4 points per chip gives round(9.2) = 9, so index 18. Without
        /// interpolation it rounds to 2, so index 4.
        /// </summary>
        public double GetMarkerComplexReal(int index)
        {
            double xPos = this.GetMarkerAbsXPosition(index);
            if (this.m_DispChipOffset.Value > (double) xPos || this.m_DispChipOffset.Value + this.m_DispChipInterval.Value - 1 < (double) xPos)
                return double.NaN;
            ListValue listValue = this.m_resultTraceArray[5].Value;
            double perChip = this.m_DispInterpolation.Value ? (double) this.m_IqPointsPerChip.Value : 1.0;
            int listIndex = (int) Math.Round(xPos * perChip) * 2;
            if (listIndex >= 0 && listIndex < listValue.Length)
                return (double) listValue[listIndex];
            return double.NaN;
        }

        /// <summary>
        /// Same steps as GetMarkerComplexReal, plus one to reach the imaginary element. Chip 2.3
        /// with 4 points per chip gives index 19.
        /// </summary>
        public double GetMarkerComplexImag(int index)
        {
            double xPos = this.GetMarkerAbsXPosition(index);
            if (this.m_DispChipOffset.Value > (double) xPos || this.m_DispChipOffset.Value + this.m_DispChipInterval.Value - 1 < (double) xPos)
                return double.NaN;
            ListValue listValue = this.m_resultTraceArray[5].Value;
            double perChip = this.m_DispInterpolation.Value ? (double) this.m_IqPointsPerChip.Value : 1.0;
            int listIndex = (int) Math.Round(xPos * perChip) * 2 + 1;
            if (listIndex >= 0 && listIndex < listValue.Length)
                return (double) listValue[listIndex];
            return double.NaN;
        }
        #endregion
    }
    

}
