/*
 * Serializes collection items to and from XML. Each item writes itself as one item element, with
 * attributes first and properties after, and is read back one attribute and one named property at
 * a time. The base class throws for any attribute or property name that reaches it, so a subclass
 * must override the read methods for every name it stores. EdBoundsItem keeps position, size and
 * free rotation under fixed names and copies them onto a component.
 */
using System;
using System.Linq.Expressions;
using System.Xml;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;

namespace Zendavio.BrimeRel
{
    public abstract class EdCollectionItem
    {
        protected abstract void WritePropertiesToXML(EdXMLWriter aWriter);

        /// <summary>
        /// This is the end of the override chain: subclasses handle the names they know and pass
        /// the rest here, where a remaining name raises an ApplicationException that names it.
        /// </summary>
        public virtual EdComponent.PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, String aName)
        {
            throw new ApplicationException(String.Format("Unknown Property {0}", aName));
        }

        protected virtual void WriteAttributesToXML(EdXMLWriter aWriter)
        {
            // No action
        }

        protected virtual void ReadAttributeFromXML(String aName, String aValue)
        {
            throw new ApplicationException(String.Format("Unknown Attribute {0}", aName));
        }

        public void ReadAttributesFromXML(XmlTextReader aXMLRdr)
        {
            // MoveToNextAttribute visits each attribute of the current element in turn and returns
            // false after the last one, so every attribute is dispatched by its name and value.
            while (aXMLRdr.MoveToNextAttribute())
            {
                ReadAttributeFromXML(aXMLRdr.Name, aXMLRdr.Value);
            }
        }

        public void WriteToXML(EdXMLWriter aWriter)
        {
            aWriter.XMLWriter.WriteStartElement("item");
            // Attributes come before properties because XmlWriter rejects an attribute once
            // content has been written inside the element.
            WriteAttributesToXML(aWriter);
            WritePropertiesToXML(aWriter);
            aWriter.XMLWriter.WriteEndElement();
        }

        public String GetClassName()
        {
            // Prefixes T to the runtime type name, so an EdBoundsItem gives TEdBoundsItem, and a
            // subclass gives its own name.
            return @"T" + GetType().Name;
        }
    }

    public class EdBoundsItem : EdCollectionItem
    {
        public int FreeRotation;
        public int Height;
        public int Left;
        public int Top;
        public int Width;

        public override EdComponent.PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, String aName)
        {
            String lDefaultValue = aXMLRdr.GetAttribute("defaultvalue");
            EdComponent.PropertyKind result = EdComponent.PropertyKind.Simple;
            switch (aName)
            {
                case "Left":
                    Left = Int32.Parse(lDefaultValue);
                    break;
                case "Top":
                    Top = Int32.Parse(lDefaultValue);
                    break;
                case "Height":
                    Height = Int32.Parse(lDefaultValue);
                    break;
                case "Width":
                    Width = Int32.Parse(lDefaultValue);
                    break;
                case "FreeRotation":
                    FreeRotation = Int32.Parse(lDefaultValue);
                    break;
                // Rotation is accepted and discarded so that it never reaches the throwing base;
                // only FreeRotation is kept.
                case "Rotation":
                    // No action
                    break;

                default:
                    result = base.ReadPropertyFromXML(aXMLRdr, aName);
                    break;
            }
            return result;
        }

        protected override void WritePropertiesToXML(EdXMLWriter aWriter)
        {
            aWriter.WriteSimpleProperty("FreeRotation", FreeRotation.ToString());
            aWriter.WriteSimpleProperty("Height", Height.ToString());
            // Left is the only bound written through the offset writer, mirroring the component's
            // own XML output.
            aWriter.WriteOffsetedSimpleProperty("Left", Left.ToString());
            aWriter.WriteSimpleProperty("Top", Top.ToString());
            aWriter.WriteSimpleProperty("Width", Width.ToString());
        }

        public void SetToComponent(EdComponent aComponent)
        {
            // Bounds is replaced as a whole Rectangle built from the four stored values, in left,
            // top, width, height order.
            aComponent.Bounds = new Rectangle(Left, Top, Width, Height);
            aComponent.FreeRotation = FreeRotation;
        }
    }
}
