/*
 * Describes one command addressed by two numeric suffixes, holding its name and a callback that
 * takes two ints. A caller sets FirstScpiIndex and SecondScpiIndex, then reads IsActive. IsActive
 * turns each index into a zero-based position by subtracting its suffix base, then checks the
 * first against a row count and the second against that row's own column count.
 */
using System;

namespace BriroDor.Measurements
{
    using Keysight.SA.Data;

    public class TwoDimensionalImmediateActionCommand
    {
        public TwoDimensionalImmediateActionCommand(string name, Action<int, int> callback,
                                                    IIntParameter index1Constraint,
                                                    IIntParameterArray index2Constraints,
                                                    int suffix1Base, int suffix2Base)
        {
            Callback = callback;
            Name = name;
            Suffix1Base = suffix1Base;
            Suffx2Base = suffix2Base;
            m_index1Constraint = index1Constraint;
            m_index2Constraints = index2Constraints;
        }


        public int Suffix1Base { get; private set; }
        public int Suffx2Base { get; private set; }

        /// <summary>
        /// This property is scpi index with suffix1 base offset
        /// </summary>
        public int FirstScpiIndex { get; set; }
        private int FirstIndex
        {
            get
            {
                // Example: with Suffix1Base 1 and FirstScpiIndex 3, FirstIndex is 2.
                return FirstScpiIndex - Suffix1Base;
            }
        }

        /// <summary>
        /// This property is scpi index with suffix2 base offset
        /// </summary>
        public int SecondScpiIndex { get; set; }
        private int SecondIndex
        {
            get
            {
                return SecondScpiIndex - Suffx2Base;
            }
        }

        public bool IsActive
        {
            get
            {
                //table index parameters
                //index1Constraint = table rows, index2Constraints = table columns

                if (FirstIndex >= m_index1Constraint.Value)
                {
                    return false;
                }

                // The row check must run first, because this line uses FirstIndex to pick that
                // row's column limit. With a row limit of 3 and FirstIndex 2, the check passes,
                // and SecondIndex is then tested against element 2.
                if (SecondIndex >= m_index2Constraints[FirstIndex].Value)
                {
                    return false;
                }

                return true;
            }
        }

        public string Name
        {
            get;
            private set;
        }

        public Action<int, int> Callback
        {
            get;
            private set;
        }

        private IIntParameter m_index1Constraint;

        private IIntParameterArray m_index2Constraints;
    }
}
