/*
 * Observable collection whose change notifications can be suspended and then collapsed into one
 * Reset. DisableUpdate and EnableUpdate nest as a counter; while it is above zero,
 * CollectionChanged still fires but marks an update as pending, and views that check IDisableable
 * ignore those events. Load creates a list and runs its OnLoad hook.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;

namespace Zendavio.Common.BusLa
{
	public abstract class BusinessObjectList<T,I> : ObservableCollection<I>, IDisableable where T : BusinessObjectList<T,I>, new()
	{
		private bool fNeedUpdate;

		private int fIsDisabled = 0;
		public bool IsDisabled
		{
			get { return fIsDisabled != 0; }
		}

		public void DisableUpdate()
		{
			fIsDisabled++;
		}

		public void EnableUpdate()
		{
			if (fIsDisabled == 0)
				throw new Exception("Cannot enable update that is not disabled");
			fIsDisabled--;
			// Example: two DisableUpdate calls and three adds, then one EnableUpdate, leave the
			// count at 1 with no Reset; a second EnableUpdate reaches 0 and raises a single Reset.
			if (fIsDisabled == 0 && fNeedUpdate == true)
			{
				fNeedUpdate = false;
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			}
		}

		#region Static Factory Methods
		public static T Load()
		{
			T lT = new T();
			lT.OnLoad();
			return lT;
		}

        protected virtual void OnLoad()
        {
        }
		#endregion

		#region Privates

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			base.OnCollectionChanged(e);
			if (this.IsDisabled)
				fNeedUpdate = true;
		}

		#endregion

		protected override void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			base.OnPropertyChanged(args);
        }
	}
}
