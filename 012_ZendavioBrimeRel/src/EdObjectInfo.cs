/*
 * Two small holders for editable objects: one pairs an object type with a string ID, and the other
 * keeps a reference to an element's editable parent.
 */
namespace Zendavio.BrimeRel
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public class EdObjectInfo
    {
        Type fObjectType;
        string fObjectID;

        public Type ObjectType
        {
            get { return fObjectType; }
        }
        public string ObjectID
        {
            get { return fObjectID; }
        }

        public EdObjectInfo(Type aObjectType, string aObjectID)
        {
            this.fObjectType = aObjectType;
            this.fObjectID = aObjectID;
        }
    }

    /// <summary>
    /// Holds only the parent element given at construction. The property is read-only and the class
    /// never changes the reference.
    /// </summary>
    public class EdObjectInfoChild
    {
        FrameworkElement fEditableParent;

        public FrameworkElement EditableParent
        {
            get { return fEditableParent; }
        }

        public EdObjectInfoChild(FrameworkElement aEditableParent)
        {
            fEditableParent = aEditableParent;
        }
    }
}
