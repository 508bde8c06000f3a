/*
 * Event data carrying an inserted item and the index it was inserted at; the constructor sets both
 * once, and the properties only read them.
 */
using System;

namespace Zendavio.Common
{
    public class ItemInsertedArgs<T> : EventArgs
    {
        private int index;
        private T item;

        public int Index
        {
            get
            {
                return index;
            }
        }

        public T Item
        {
            get
            {
                return item;
            }
        }

        public ItemInsertedArgs(int aIndex, T aItem)
        {
            this.item = aItem;
            this.index = aIndex;
        }

    }
}
