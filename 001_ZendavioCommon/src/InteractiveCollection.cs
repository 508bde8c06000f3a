using System;
using System.Collections.ObjectModel;

namespace Zendavio.Common
{
    /// <summary>
    /// A list that tells its owner about every item inserted or removed; Clear removes the items
    /// one by one, so ItemRemoved is raised for each of them.
    /// </summary>
    public class InteractiveCollection<T> : Collection<T>
    {
        public event EventHandler<ItemInsertedArgs<T>> ItemInserted;
        public event EventHandler<ItemRemovedArgs<T>> ItemRemoved;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (ItemInserted != null)
                ItemInserted(this, new ItemInsertedArgs<T>(index, item));
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            if (ItemRemoved != null)
                ItemRemoved(this, new ItemRemovedArgs<T>(index, item));
        }

        protected override void SetItem(int index, T item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveItem(Count - 1);
        }
    }
}
