/*
 * Base for editable business objects that adds a dirty flag, deep cloning through binary
 * serialization, and undo support for IEditableObject. BeginEdit snapshots the undoable fields
 * into a byte buffer, CancelEdit writes them back, and EndEdit discards the buffer; a read-only
 * object ignores all three. Property setters call NotifyPropertyChanged, which marks the object
 * dirty and raises PropertyChanged for that setter's property.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;
using System.Reflection;

namespace Zendavio.Common.BusLa
{
	[Serializable()]
	public abstract class BusinessObjectBase : BindableObject, ICloneable, IEditableObject
	{
		/// <summary>
		/// Starts true, so a newly created object counts as changed until SetDirty(false) is
		/// called.
		/// </summary>
		bool isDirty = true;
		protected bool isNew = true;
		private bool readOnly;
		[NoUndo]
		private byte[] undoBuffer;
		private bool isEditing;

		[Browsable(false)]
		public bool IsDirty { get { return isDirty; } }

	    [Browsable(false)]
		public virtual bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		protected void SetDirty(bool aDirty)
		{
            SetDirty(aDirty, true);
		}

        protected void SetDirty(bool aDirty, bool aNotifyChanged)
        {
            isDirty = aDirty;
            if (aNotifyChanged)
                OnPropertyChanged();
        }

	    [Browsable(false)]
		public bool IsNew { get { return isNew; } }

		#region  Cloning
		object ICloneable.Clone()
		{
			return CreateClone();
		}

		protected virtual object CreateClone()
		{
			return SerializableObjectCloner.Clone(this);
		}
		#endregion

		/// <summary>
		/// NoInlining keeps the calling setter at frame 1, so this must be called directly from a
		/// property setter; for example, set_Price yields "Price".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void NotifyPropertyChanged()
		{
			StackTrace st = new StackTrace();
			// Method name directly follows "set_".
			NotifyPropertyChanged(st.GetFrame(1).GetMethod().Name.Substring(4));
		}

		protected virtual void NotifyPropertyChanged(string propertyName)
		{
			// The dirty flag is set without its own empty-name notification, so listeners receive
			// only the named change.
			SetDirty(true, false);
			OnPropertyChanged(propertyName);
		}

		private bool IsUndoable(FieldInfo aField)
		{
			return !(Attribute.IsDefined(aField, typeof(NoUndoAttribute)));
		}


		/// <summary>
		/// Walks from the runtime type up to, but not including, BusinessObjectBase, so fields
		/// declared on this class or on BindableObject are never captured; each level takes only
		/// the fields it declares itself.
		/// </summary>
		private void SaveState()
		{
			Type lType = GetType();
			HybridDictionary lState = new HybridDictionary();
			do {
				FieldInfo[] lFields = lType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
				foreach (FieldInfo lField in lFields){
					if (lField.DeclaringType != lType)
						continue;
					if (! IsUndoable(lField))
						continue;
					Object lValue = lField.GetValue(this);
		  		    // Fields are keyed by name alone, so two levels that declare the same field
		  		    // name make Add throw; every stored value must be serializable by
		  		    // BinaryFormatter.
		  		    lState.Add(lField.Name, lValue);
		  		}
		  		lType = lType.BaseType;
		  	} while (lType != typeof(BusinessObjectBase));
		    using (MemoryStream lMemoryStream = new MemoryStream()) {
		    	new BinaryFormatter().Serialize(lMemoryStream, lState);
				undoBuffer = lMemoryStream.ToArray();
			}  
		}   
		
		private void RestoreState()
		{
			HybridDictionary lState;
			using (MemoryStream lMemoryStream = new MemoryStream(undoBuffer)) {
				lMemoryStream.Seek(0, System.IO.SeekOrigin.Begin);
				lState = (HybridDictionary) new BinaryFormatter().
			Deserialize(lMemoryStream);
		    }

			Type lType = this.GetType();
		    do {
		        FieldInfo[] lFields = lType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
		        foreach (FieldInfo lField in lFields){
					if (lField.DeclaringType != lType)
						continue;
					if (!IsUndoable(lField))
						continue;
		  		    Object oldValue = lState[lField.Name];
					lField.SetValue(this, oldValue);
		 		}
		  		lType = lType.BaseType;
		  	} while (lType != typeof(BusinessObjectBase));
		}

		#region IEditableObject methods
		public void BeginEdit()
		{
			// A second BeginEdit while editing is ignored, so CancelEdit returns to the state at
			// the first BeginEdit.
			if (isEditing || readOnly) 
				return;
			isEditing = true;
			SaveState();
		}

		public void CancelEdit()
		{
			if (!isEditing || readOnly) 
				return;
			// Restored values are deserialized copies, so reference fields end up pointing to new
			// instances rather than to the originals.
			RestoreState();
			undoBuffer = null;
			isEditing = false;
		}

		public void EndEdit()
		{
			if (!isEditing || readOnly) 
				return;
		     undoBuffer = null;
		     isEditing = false;
		}
		#endregion
	}
}
