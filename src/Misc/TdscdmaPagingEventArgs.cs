/*
 * Carries which paging or scrolling action was requested, as one of six PagingType values fixed at
 * construction and read back through PagingTypeValue.
 */
using System;

namespace BriroDor.Measurements.Misc
{
    public class TdscdmaPagingEventArgs : EventArgs
    {

        public enum PagingType
        {
            PrevPage,
            NextPage, 
            ScrollUp,
            ScrollDown,
            FirstPage,
            LastPage
        }

        public PagingType PagingTypeValue
        {
            get
            {
                return m_pagingType;
            }
        }

        public TdscdmaPagingEventArgs(PagingType pagingType)
        {
            m_pagingType = pagingType;
        }

        private PagingType m_pagingType;

    }
}
