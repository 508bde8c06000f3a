/*
 * Holds one page of a publication: its position, left or right side, cover flag, picture counts,
 * template fit, and the page template's XML and thumbnail. ReadFromDataReader fills the page from
 * one row. ReRead queries the database by the page's ID and passes the returned row to
 * ReadFromDataReader. PositionOrder and PositionOrder_NewValue follow the same pending-value
 * pattern as the picture order.
 */
using System;
using System.Data;
using Zendavio.Phobo.Wizard;
using Zendavio.SQL.Calroren;
using Zendavio.Common.ZLib;
using Zendavio.Common.Data;

namespace Zendavio.Phobo
{
    public partial class DataPublicationPage : WizDataCommonObject
    {
        private enPageTemplateSuitable leftRight;
        public int PositionOrder_NewValue;
        private int fPositionOrder;
        public bool CoverPage;
        private int pictureCount;
        public int LowQualityPictureCount;
        private enPageTemplateSuitable suitable;
        private enPageTemplateInteligence inteligence;
        private byte[] xml;
        private int pageTemplateID;

        public int PositionOrder
        {
            get { return fPositionOrder; }
            // Setting the order also resets the pending value, so a load from the database leaves
            // both equal.
            set 
            { 
                fPositionOrder = value;
                PositionOrder_NewValue = fPositionOrder;
            }
        }


        public enPageTemplateSuitable LeftRight 
        {
            get { return leftRight; }
            set { leftRight = value; }
        }


        public int PictureCount
        {
            get { return pictureCount; }
            set { pictureCount = value; }
        }


        public enPageTemplateSuitable Suitable
        {
            get { return suitable; }
            set { suitable = value; }
        }


        public enPageTemplateInteligence Inteligence
        {
            get { return inteligence; }
            set { inteligence = value; }
        }

        public byte[] Xml
        {
            get { return xml; }
            set { xml = value; }
        }

        public int PageTemplateID
        {
            get { return pageTemplateID; }
            set { pageTemplateID = value; }
        }

        /// <summary>
        /// IsLeftPage and IsRightPage both return false when LeftRight holds any other value, such
        /// as LeftAndRightPage.
        /// </summary>
        public Boolean IsLeftPage() 
        { return leftRight == enPageTemplateSuitable.LeftPage; } 

        public Boolean IsRightPage()
        { return leftRight == enPageTemplateSuitable.RightPage ; }

        public String PageNumber2;

        public void ReadFromDataReader(System.Data.IDataReader aRow, Boolean aReadPicture)
        {
            this.ID = Convert.ToInt32(aRow["ppgID"]);
            this.PositionOrder = Convert.ToInt32(aRow["ppgPositionOrder"]);
            this.LeftRight = (enPageTemplateSuitable)Convert.ToInt32(aRow["ppgLeftRight"]);
            this.CoverPage = Convert.ToBoolean(aRow["ppgCover"]);
            this.PictureCount = Convert.ToInt32(aRow["ppgPictureCount"]);
            this.LowQualityPictureCount = Convert.ToInt32(aRow["ppgLowQualityPictCount"]);
            this.Inteligence = (enPageTemplateInteligence)Convert.ToInt32(aRow["ppgInteligence"]);
            this.Suitable = (enPageTemplateSuitable)Convert.ToInt32(aRow["ppgSuitable"]);
            // Pages that fit both sides skip the XML, the template ID and the thumbnail, so on
            // ReRead those fields keep their earlier values.
            if (this.Suitable != enPageTemplateSuitable.LeftAndRightPage)
            {
                // The stored XML is compressed, and DecompressDBData unpacks it into a byte array.
                this.Xml = (byte[])ZLib.DecompressDBData(aRow["ppgXML"]);
                this.PageTemplateID = Convert.ToInt32(aRow["pgtID"]);
            }
            if (this.Suitable != enPageTemplateSuitable.LeftAndRightPage)
                this.Picture = DataCommon.GetImageThumb(aRow["picID"], aReadPicture);
        }


        public void ReRead()
        {
            DataCommon.DBClient.AssignQueryCommandText("Select PublicationPage by ppgID");
            DataCommon.DBClient.Query.Parameters.Add("ppgID", this.ID);
            DataCommon.DBClient.Query.Execute(delegate()
            {
                using (System.Data.IDataReader lRows = DataCommon.DBClient.Query.ExecuteReader())
                {
                    // If no row comes back, the page is left unchanged; the thumbnail is requested
                    // with aReadPicture set to true.
                    if (lRows.Read())
                        ReadFromDataReader(lRows, /*aReadPicture*/true);
                }
            });
        }
    }

}
