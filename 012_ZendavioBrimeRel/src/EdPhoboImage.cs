/*
 * Image component that can be bound to a database picture. Besides the base image properties, it
 * holds a collection of bounds items, an alternate picture ID, an aspect-ratio flag and an order
 * number, and reads and writes them. Loading runs through three hooks: element attributes, simple
 * properties, and collection items. For each BoundsCollection item the collection hook creates an
 * empty item, adds it and returns it to the caller. SetDatabinding points the image data at a
 * picture ID together with an OimID and a rotation, while ClearDatabinding falls back to the
 * alternate picture. Scaling applies to the base geometry and then to every bounds item.
 */
using System;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;
using System.Drawing;
using static Zendavio.Common.Data.DBClient;
using System.Xml;
using Zendavio.Common.WPF;
using System.Collections.ObjectModel;

namespace Zendavio.BrimeRel
{
    public class EdPhoboImage : EdAbstractImage
    {
        /// <summary>
        /// Created empty in Initialize. AddCollectionPropertyItem and Scale both rely on it
        /// existing.
        /// </summary>
        public Collection<EdBoundsItem> BoundsCollection;
        /// <summary>
        /// Null when the attribute is empty. ClearDatabinding binds the image to this ID, or clears
        /// the binding when it is null.
        /// </summary>
        public int? AlternatePicID;
        public bool KeepAspectRatio;
        /// <summary>
        /// Read with int.Parse and written back as a simple property.
        /// </summary>
        public int Order;

        public EdPhoboImage()
        {
        }

        public EdPhoboImage(EdContainer aContainer)
            : base(aContainer)
        {
        }

        /// <summary>
        /// A fresh collection is created after the base setup, so a re-initialized component starts
        /// with no bounds items.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            BoundsCollection = new Collection<EdBoundsItem>();
        }

        // define custom XML-Reader
        protected override void ReadAttributeFromXML(string aName, string aValue)
        {
            // The "clientpicid" attribute is accepted but its value is dropped, so it never
            // reaches the base reader.
            switch (aName)
            {
                case "clientpicid":
                    break;
                case "alternatepicid":
                    // An empty value gives null and "7" gives 7. Non-numeric text makes int.Parse
                    // throw.
                    AlternatePicID = aValue == "" ? null : (int?)int.Parse(aValue);
                    break;
                default:
                    base.ReadAttributeFromXML(aName, aValue);
                    break;
            }
        }

        /// <summary>
        /// For BoundsCollection this returns PropertyKind.Collection, so its items arrive through
        /// AddCollectionPropertyItem rather than as a value.
        /// </summary>
        public override EdComponent.PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, string aName)
        {
            string lAttributeValue = aXMLRdr.GetAttribute("defaultvalue");
            EdComponent.PropertyKind lResult = EdComponent.PropertyKind.Simple;

            switch (aName)
            {
                case "BoundsCollection":
                    lResult = EdComponent.PropertyKind.Collection;
                    break;
                case "KeepAspectRatio":
                    // Boolean.Parse accepts "True" or "False" in any letter case and throws on
                    // anything else, including a missing attribute.
                    KeepAspectRatio = Boolean.Parse(lAttributeValue);
                    break;
                case "OimID":
                    // OimID is inherited. A missing or empty value gives null.
                    OimID = lAttributeValue == "" || lAttributeValue == null ? null : (int?)int.Parse(lAttributeValue);
                    break;
                case "Order":
                    // The value must be a whole number, since int.Parse has no fallback.
                    Order = int.Parse(lAttributeValue);
                    break;
                default:
                    lResult = base.ReadPropertyFromXML(aXMLRdr, aName);
                    break;
            }

            return lResult;
        }

        /// <summary>
        /// For BoundsCollection a new item is appended before it is returned, so the item is
        /// already in the collection while the caller fills it. Other names go to the base.
        /// </summary>
        public override object AddCollectionPropertyItem(XmlTextReader aXMLRdr, string aName)
        {
            switch (aName)
            {
                case "BoundsCollection":
                    EdBoundsItem lResult = new EdBoundsItem();
                    BoundsCollection.Add(lResult);
                    return lResult;
                default:
                    return base.AddCollectionPropertyItem(aXMLRdr, aName);
            }
        }

        /// <summary>
        /// A null AlternatePicID is written as an empty string, which the attribute reader turns
        /// back into null. This attribute is written before the base attributes.
        /// </summary>
        protected override void WriteCustomAttributesToXML(EdXMLWriter aWriter)
        {
            aWriter.XMLWriter.WriteAttributeString("alternatepicid", AlternatePicID.ToString());
            base.WriteCustomAttributesToXML(aWriter);
        }

        /// <summary>
        /// Does not call the base writer. Unlike the fixed image, it writes BoundsCollection,
        /// FreeFitting, KeepAspectRatio, OimID, Order and SourceRotation, and it writes no image
        /// meta ID.
        /// </summary>
        protected override void WritePropertiesToXML(EdXMLWriter aWriter)
        {
            aWriter.WriteSimpleProperty("AdvVisible", AdvVisible.ToString());
            Align.WritePropertiesToXML(aWriter);
            aWriter.WriteCollectionProperty(BoundsCollection, "BoundsCollection");
            aWriter.WriteSimpleProperty("Color", Color.ToString());
            aWriter.WriteSimpleProperty("Color.ColorMetaID", Color_ColorMetaID.ToString());
            aWriter.WriteSimpleProperty("Color.ColorStyleVariants", Color_ColorStyleVariants.ToString());
            aWriter.WriteSimpleProperty("Color.Direct", Color_Direct.ToString());
            if (aWriter.WriteDefaults) aWriter.WriteSimpleProperty("DuplicatorName", "");
            aWriter.WriteSimpleProperty("Fitting", Fitting.ToString());
            aWriter.WriteSimpleProperty("Flipping", Flipping.ToString());
            aWriter.WriteSimpleProperty("FrameColor", FrameColor.ToString());
            aWriter.WriteSimpleProperty("FrameColor.ColorMetaID", FrameColor_ColorMetaID.ToString());
            aWriter.WriteSimpleProperty("FrameColor.ColorStyleVariants", FrameColor_ColorStyleVariants.ToString());
            aWriter.WriteSimpleProperty("FrameColor.Direct", FrameColor_Direct.ToString());
            aWriter.WriteSimpleProperty("FrameWidth", FrameWidth.ToString());
            aWriter.WriteSimpleProperty("FreeFitting", FreeFitting.ToString());
            aWriter.WriteSimpleProperty("FreeRotation", FreeRotation.ToString());
            aWriter.WriteSimpleProperty("Height", Height.ToString());
            aWriter.WriteDatabindedProperty("ImageData", "", ImageDataDatabindFieldName, ImageDataID, ImageDataDatasource);
            ImageRect.WritePropertiesToXML(aWriter, "ImageRect");
            aWriter.WriteSimpleProperty("KeepAspectRatio", KeepAspectRatio.ToString());
            aWriter.WriteOffsetedSimpleProperty("Left", Left.ToString());
            aWriter.WriteSimpleProperty("MirrorContent", MirrorContent.ToString());
            aWriter.WriteSimpleProperty("OimID", OimID.ToString());
            aWriter.WriteSimpleProperty("Order", Order.ToString());
            aWriter.WriteSimpleProperty("Rotation", Rotation.ToString());
            aWriter.WriteSimpleProperty("SourceRotation", SourceRotation.ToString());
            aWriter.WriteSimpleProperty("Top", Top.ToString());
            aWriter.WriteSimpleProperty("Visible", Visible.ToString());
            aWriter.WriteSimpleProperty("Width", Width.ToString());
            aWriter.WriteSimpleProperty("ZZoneType", ZZoneType.ToString());
        }

        /// <summary>
        /// Reverses SetDatabinding: OimID becomes null, the image data follows AlternatePicID, and
        /// SourceRotation is reset to the enum's default value. FreeFitting ends up false in both
        /// methods.
        /// </summary>
        public virtual void ClearDatabinding()
        {
            OimID = null;
            DatabindImage(AlternatePicID);            
            SourceRotation = default(enEdRotation);
            FreeFitting = false;
        }

        /// <summary>
        /// The image data is bound to aDataID before SourceRotation is set. The OimID is stored as
        /// given.
        /// </summary>
        public virtual void SetDatabinding(int aOimID, int aDataID, enEdRotation aRotation)
        {
            OimID = aOimID;
            DatabindImage (aDataID);
            FreeFitting = false;            
            SourceRotation = aRotation;       
        }

        /// <summary>
        /// Keeps the ID, field name and data source consistent, because WriteDatabindedProperty
        /// writes all three together. For example, 12 gives ID 12, field "picID" and source
        /// "Image", while null clears all three.
        /// </summary>
        private void DatabindImage(int? aDataID)
        {
            if (aDataID == null)
            {
                ImageDataID = null;
                ImageDataDatabindFieldName = "";
                ImageDataDatasource = "";
            }
            else
            {
                ImageDataID = aDataID;
                ImageDataDatabindFieldName = "picID";
                ImageDataDatasource = "Image";
            }
        }

        /// <summary>
        /// The base geometry is scaled first, then each bounds item is scaled with the same X and Y
        /// factors.
        /// </summary>
        public override void Scale(double aScaleFactorX, double aScaleFactorY)
        {
            base.Scale(aScaleFactorX, aScaleFactorY);
            for (int i = 0; i < BoundsCollection.Count; i++)
            {
                EdBoundsItem lBI = BoundsCollection[i];
                ScaleEdBoundsItem(ref lBI, aScaleFactorX, aScaleFactorY);
            }
        }        
    }
}
