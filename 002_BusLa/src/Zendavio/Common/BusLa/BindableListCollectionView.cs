/*
 * Wraps an IList in a WPF ListCollectionView and also presents it as a read-only IBindingList, so
 * consumers that only understand ListChanged can follow the same collection. Each
 * CollectionChanged that passes through OnCollectionChanged is translated into a matching
 * ListChanged event, whose subscribers are kept by the explicit IBindingList.ListChanged
 * accessors. Count and the indexer read InternalList, so they see the view's own ordering.
 * Mutating, searching and sorting members throw NotSupportedException. While the source reports
 * IsDisabled, notifications are swallowed.
 */
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;

namespace Zendavio.Common.BusLa
{
	public class BindableListCollectionView : ListCollectionView, IBindingList, IList, ICollection, IEnumerable, IRaiseItemChangedEvents
	{
        /// <summary>
        /// Holds the subscribers of the explicit IBindingList.ListChanged event; it is null while
        /// nobody listens.
        /// </summary>
        private ListChangedEventHandler fListChanged;

        public BindableListCollectionView(IList aCollection): base(aCollection)
        {
            
        }

        private void OnListChanged(ListChangedEventArgs args)
        {
            if (fListChanged != null)
                fListChanged(this, args);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
        }

        /// <summary>
        /// A suspended source such as BusinessObjectList raises a single Reset once it is
        /// re-enabled, and that Reset then passes through here as usual.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (this.SourceCollection is IDisableable && ((this.SourceCollection) as IDisableable).IsDisabled)
                return;

            // The view's own CollectionChanged is raised before ListChanged, so WPF listeners are
            // told first.
            base.OnCollectionChanged(args);
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, args.NewStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Move:
                    // ListChangedEventArgs takes the new index before the old one, so an item
                    // moved from 2 to 5 gives NewIndex 5 and OldIndex 2.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, args.NewStartingIndex, args.OldStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // A removed item has no new position, so its former index is reported.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, args.OldStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Replace:
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, args.NewStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Reset tells binding consumers to re-read the whole list.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, args.NewStartingIndex));
                    break;
            }
        }

		#region IRaiseItemChangedEvents Members

		/// <summary>
		/// Property changes inside items are not forwarded as ItemChanged events; only structural
		/// changes are.
		/// </summary>
		bool IRaiseItemChangedEvents.RaisesItemChangedEvents
		{
			get { return false; }
		}

		#endregion

		#region IList Members

		int IList.Add(object value)
		{
			throw new System.NotSupportedException();
		}

		void IList.Clear()
		{
			throw new System.NotSupportedException();
		}

		bool IList.Contains(object value)
		{
			throw new System.NotSupportedException();
		}

		int IList.IndexOf(object value)
		{
			throw new System.NotSupportedException();
		}

		void IList.Insert(int index, object value)
		{
			throw new System.NotSupportedException();
		}

		bool IList.IsFixedSize
		{
			// These read-only flags defer to the wrapped list, which the constructor requires to
			// be an IList.
			get { return (this.SourceCollection as IList).IsFixedSize; }
		}

		bool IList.IsReadOnly
		{
			get { return (this.SourceCollection as IList).IsReadOnly; }
		}

		void IList.Remove(object value)
		{
			throw new System.NotSupportedException();
		}

		void IList.RemoveAt(int index)
		{
			throw new System.NotSupportedException();
		}

		object IList.this[int index]
		{
			get
			{
				// Indexes the view's internal list, whose order or content can differ from the
				// source when the view sorts or filters.
				return this.InternalList[index];
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		#endregion

		#region ICollection Members

		void ICollection.CopyTo(System.Array array, int index)
		{
			throw new System.NotSupportedException();
		}

		int ICollection.Count
		{
			get { return this.InternalList.Count; }
		}

		bool ICollection.IsSynchronized
		{
			get { return (this.SourceCollection as ICollection).IsSynchronized; }
		}

		object ICollection.SyncRoot
		{
			get { return (this.SourceCollection as ICollection).SyncRoot; }
		}

		#endregion

		#region IBindingList Members

		void IBindingList.AddIndex(PropertyDescriptor property)
		{
            throw new System.NotSupportedException();
		}

		object IBindingList.AddNew()
		{
            throw new System.NotSupportedException();
        }

		/// <summary>
		/// AllowEdit, AllowNew and AllowRemove all report false, matching the throwing IList
		/// mutators.
		/// </summary>
		bool IBindingList.AllowEdit
		{
			get { return false; }
		}

		bool IBindingList.AllowNew
		{
			get { return false; }
		}

		bool IBindingList.AllowRemove
		{
			get { return false; }
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new System.NotSupportedException();
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			throw new System.NotSupportedException();
		}

		bool IBindingList.IsSorted
		{
			get { return false; }
		}

        event ListChangedEventHandler IBindingList.ListChanged
        {
            add
            {
                fListChanged += value;
            }
            remove
            {
                fListChanged -= value;
            }
        }

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			throw new System.NotSupportedException();
		}

		void IBindingList.RemoveSort()
		{
			throw new System.NotSupportedException();
		}

		ListSortDirection IBindingList.SortDirection
		{
			get { throw new System.NotSupportedException(); }
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get { throw new System.NotSupportedException(); }
		}

		/// <summary>
		/// True because ListChanged is raised from OnCollectionChanged.
		/// </summary>
		bool IBindingList.SupportsChangeNotification
		{
			get { return true; }
		}

		bool IBindingList.SupportsSearching
		{
			get { return false; }
		}

		bool IBindingList.SupportsSorting
		{
			get { return false; }
		}

		#endregion
	}
}
