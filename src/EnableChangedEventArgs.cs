/*
 * Event data that carries one row number, set at construction and only readable afterwards.
 */
using System;

namespace BriroDor.Measurements
{
    public class EnableChangedEventArgs : EventArgs
    {
        public EnableChangedEventArgs(int rowNum) { m_rowNum = rowNum; }

        public int RowNum
        {
            get { return m_rowNum; }
        }

        private int m_rowNum;
    }
}
