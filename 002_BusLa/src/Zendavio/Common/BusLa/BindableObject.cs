/*
 * Implements property change notification so that serialization, including cloning by binary
 * serialization, carries along only those subscribers that can themselves be serialized. A handler
 * whose method is public and either static or declared on a serializable type goes into a
 * serialized delegate field. Any other handler goes into a NonSerialized field and is dropped from
 * serialized copies. Raising the event calls both lists, serializable handlers first.
 */
using System;
using System.ComponentModel;
namespace Zendavio.Common.BusLa
{
	[Serializable()]
    public abstract class BindableObject : INotifyPropertyChanged
    {
		private PropertyChangedEventHandler serializablePropertyChangedHandler;
		[NonSerialized]
		private PropertyChangedEventHandler nonSerializablePropertyChangedHandler;
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				if (value.Method.IsPublic &&
					(value.Method.DeclaringType.IsSerializable ||
					value.Method.IsStatic))
				{
					serializablePropertyChangedHandler += value;
				}
				else
				{
					nonSerializablePropertyChangedHandler += value;
				}
			}
			remove
			{
				// Removal applies the same test as add, so a handler is removed from the list it
				// joined.
				if (value.Method.IsPublic &&
					(value.Method.DeclaringType.IsSerializable ||
					value.Method.IsStatic))
				{
					serializablePropertyChangedHandler -= value;
				}
				else
				{
					nonSerializablePropertyChangedHandler -= value;
				}
			}
		}

		protected virtual void OnPropertyChanged()
		{
			// An empty property name is the standard signal that any or all properties may have
			// changed.
			OnPropertyChanged(String.Empty);
		}

		protected virtual void OnPropertyChanged(string aPropertyName)
		{
			PropertyChangedEventArgs e = new PropertyChangedEventArgs(aPropertyName);
			if (serializablePropertyChangedHandler != null)
			{
				serializablePropertyChangedHandler(this, e);
			}
			if (nonSerializablePropertyChangedHandler != null)
			{
				nonSerializablePropertyChangedHandler(this, e);
			}
		}
    }
}
