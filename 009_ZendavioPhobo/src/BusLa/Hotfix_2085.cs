/*
 * A database hotfix that walks every publication and every one of its pages. For each page that is
 * not an application form, it reparses the page XML, tags its components, refreshes offline images
 * and updates the overflow text count. The page XML is saved only when UpdateOverflowTextCount
 * returns true. Progress is reported once per publication, then 100, and the base Apply runs last.
 */
using System;
using System.Collections.Generic;
using Zendavio.Common.Data;
using Zendavio.BrimeRel;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo.BusLa
{
    [DatabaseHotfix(2085, "20110525PK")]
    class Hotfix_2085 : ApplicationHotfix
    {
        //update OverflowTextCount for each publication page
        public override bool NeedDelay { get { return true; } }
        public override void Apply(DBConnection aDBConnection)
        {
            PublicationList pl = PublicationList.Load();
            for (int n = 0; n < pl.Count; n++)
            {
                // Integer percent before publication n is handled: with 8 publications, n = 3
                // gives 300 / 8 = 37. It stays below 100 inside the loop, and an empty list skips
                // the loop, so no division by zero occurs.
                OnReportProgress(n * 100 / pl.Count);
                Publication p = pl[n];
                DataPublication.InitCaches(p.ID);
                DataPublication dp = new DataPublication();
                dp.ReadPublication(p);
                DataPublicationMultiPageList publicationMultiPageList = new DataPublicationMultiPageList();
                publicationMultiPageList.ReadMultiPages(p.ID);
                List<DataPublicationPage> pages = publicationMultiPageList.CreatePageList();
                foreach (DataPublicationPage pp in pages)
                {
                    if (pp.Suitable != enPageTemplateSuitable.ApplicationForm)
                    {
                        EdXMLReader r = new EdXMLReader();
                        EdContainerMultiPage cmp = (EdContainerMultiPage)r.ReadXML(pp.Xml);
                        cmp.TagComponents(pp.PageID);
                        MultipageHelper helper = new MultipageHelper(pp.CoverPage, EdCoordinateConvertor.enDrawingMode.enOutput, dp, pp.PageID, pp.DesignStyleID, null, null);
                        DataPublication.UpdateOfflineImagesEx(pp.PageID, cmp);
                        if (DataPublication.UpdateOverflowTextCount(pp.PageID, cmp, helper, true))
                            DataPublication.SavePublicationPageXML(pp.PageID, cmp, helper);
                    }
                    // Runs after every page, application forms included.
                    DesignerWPFUtils.FreeFlowDocumentMemory();
                }
            }
            OnReportProgress(100);

            // Reached only after all publications are processed; an exception earlier leaves
            // base.Apply unrun.
            base.Apply(aDBConnection);
        }
    }
}
