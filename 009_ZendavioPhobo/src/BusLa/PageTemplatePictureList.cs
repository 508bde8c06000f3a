/*
 * Fills this list with the page template pictures of one degID and replaces any previous contents.
 * The query text comes from a named script with two fragments put into it: the no-double-page
 * condition, which is empty when aNoDoublePage is false, and the caller's left/right condition as
 * given. Each reader row becomes one item through PageTemplatePicture.Load.
 */
using System.Data;

using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.BusLa;

namespace Zendavio.Phobo.BusLa
{
    /// <summary>
    /// Kolekce PageTemplatePicture pro potřeby vytvoření miniatur stran. Aktuální
    /// je jen pro variantní sekvence stran.
    /// </summary>
    public class PageTemplatePictureList : BusinessObjectList<PageTemplatePictureList, PageTemplatePicture>
    {
        public void LoadTemplateVariants(int aDegID, bool aNoDoublePage, string aLeftRightCondition)
        {
            // Clearing first means that repeated loads replace the items instead of adding to
            // them.
            Clear();
            string lNoDoublePageCondition = (aNoDoublePage 
                ? DatabaseAccess.DBClient.ScriptList.GetScript("PTS Select PageTemplatePictures no doublepage page condition")
                : "");
            DatabaseAccess.DBClient.AssignQueryCommandText("PTS Select PageTemplatePictures", lNoDoublePageCondition, aLeftRightCondition);
            DatabaseAccess.DBClient.Query.Parameters.Add("degID", (int)aDegID);
            DatabaseAccess.DBClient.Query.Execute(() =>
            {
                using (IDataReader lReader = DatabaseAccess.DBClient.Query.ExecuteReader())
                {
                    while (lReader.Read())
                    {
                        Add(PageTemplatePicture.Load(lReader));
                    }
                }
            });
        }
    }
}
