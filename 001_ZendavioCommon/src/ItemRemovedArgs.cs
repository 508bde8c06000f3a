/*
 * Event data carrying a removed item and the index it was removed from; the constructor sets both
 * once, and the properties only read them.
 */
using System;

namespace Zendavio.Common
{
    public class ItemRemovedArgs<T> : EventArgs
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

        public ItemRemovedArgs(int aIndex, T aItem)
        {
            this.index = aIndex;
            this.item = aItem;
        }

    }
}
