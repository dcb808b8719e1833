/*
 * Carries one paging request, a PagingType value, from the event raiser to its handler; the value
 * is set once in the constructor and read through PagingTypeValue.
 */
using System;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class PagingEventArgs : EventArgs
    {
        public enum PagingType { PrevPage, NextPage, ScrollUp, ScrollDown, FirstPage, LastPage };

        private PagingType m_pagingType;

        public PagingType PagingTypeValue
        {
            get { return m_pagingType; }
        }

        public PagingEventArgs(PagingType pagingType)
        {
            m_pagingType = pagingType;
        }

    }
}
