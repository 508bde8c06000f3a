/*
 * Loads page layout templates for a given degID and picks the best fit for a page from the number
 * of pictures and texts it must hold. Each PageTemplate row carries its suitability and
 * inteligence, and gets its picture and text counts by unpacking the stored layout.
 * PageTemplateList.Load runs the query and fills the list. GetBestTemplates then picks suitability
 * filters from the page's side and calls GetPageTemplate, which walks the list once and keeps one
 * candidate by comparing counts and inteligence rank. A double page with no DoublePage template
 * falls back to one template per half, returned in the two out parameters.
 */
using System;
using System.Collections.Generic;
using Zendavio.SQL.Calroren;
using System.Data;
using Zendavio.Common.BusLa;
using Zendavio.Common.Data;
using System.Windows;
using Zendavio.BrimeRel;
using Zendavio.Common.ZLib;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo;

namespace Zendavio.Phobo.BusLa
{
    /// <summary>
    /// One template row; all fields are set only by Read, so a fresh instance reports zero counts
    /// and the default enum values until Read runs.
    /// </summary>
    public class PageTemplate
    {
        private int pgtID;
        private enPageTemplateSuitable pgtSuitable;
        private enPageTemplateInteligence pgtInteligence;
        private int pictureCount;
        private int textCount;

        public int PgtID
        {
            get { return pgtID; }
        }

        public enPageTemplateSuitable PgtSuitable
        {
            get { return pgtSuitable; }
        }

        public enPageTemplateInteligence PgtInteligence
        {
            get { return pgtInteligence; }
        }

        public int PictureCount
        {
            get { return pictureCount; }
        }

        public int TextCount
        {
            get { return textCount; }
        }

        /// <summary>
        /// Fills the object from the reader's current row, so the reader must already be positioned
        /// on a row. Both counts come from the lists returned for argument 0 of the parsed layout,
        /// and only those feed the picture and text matching.
        /// </summary>
        public void Read(IDataReader aDataReader)
        {
            pgtID = Convert.ToInt32(aDataReader["pgtID"]);
            pgtSuitable = (enPageTemplateSuitable)Enum.ToObject(typeof(enPageTemplateSuitable), aDataReader["pgtSuitable"]);
            pgtInteligence = (enPageTemplateInteligence)Enum.ToObject(typeof(enPageTemplateInteligence), aDataReader["pgtInteligence"]);
            // ptxXML is stored compressed and is unpacked to bytes before parsing; the parsed root
            // is then cast to EdContainerMultiPage, so any other root type throws
            // InvalidCastException.
            byte[] lTemplate =  (byte[])ZLib.DecompressDBData(aDataReader["ptxXML"]);

            EdXMLReader lReader = new EdXMLReader();
            EdContainerMultiPage lMPage = (EdContainerMultiPage)lReader.ReadXML(lTemplate);
            List<EdPhoboImage> lPhoboImages = lMPage.GetPhoboImageListByPageID(0);
            List<EdPhoboText> lPhoboText = lMPage.GetPhoboTextList(0);

            pictureCount = lPhoboImages.Count;
            textCount = lPhoboText.Count;
        }
    }


    public class PageTemplateList : List<PageTemplate>
    {
        /// <summary>
        /// Decides which suitability values a search may use; GetBestTemplates passes a different
        /// one for each side of the page.
        /// </summary>
        private delegate bool TemplateSuitable(enPageTemplateSuitable aSuitable);
        /// <summary>
        /// Appends one PageTemplate per returned row without clearing first, so calling it twice on
        /// the same list doubles the entries.
        /// </summary>
        public void Read(int aDegID)
        {
            DatabaseAccess.DBClient.AssignQueryCommandText("Select PageTemplates");
            DatabaseAccess.DBClient.Query.Parameters.Add("degID", aDegID);

            DatabaseAccess.DBClient.Query.Execute(() =>
            {
                using (IDataReader lReader = DatabaseAccess.DBClient.Query.ExecuteReader())
                {
                    while (lReader.Read())
                    {
                        PageTemplate lTemplate = new PageTemplate();
                        lTemplate.Read(lReader);
                        Add(lTemplate);
                    }
                }
            }

            );
          }

        public static PageTemplateList Load(int aDegID)
        {
            PageTemplateList lRetVal = new PageTemplateList();
            lRetVal.Read(aDegID);
            return lRetVal;
        }

        /// <summary>
        /// The result has the smallest picture count that reaches aPictureCount, or the largest
        /// count when none reaches it. Among templates with exactly aPictureCount, a higher
        /// inteligence rank wins, and among equal ranks the text count is narrowed the same way as
        /// pictures. Returns null for an empty list or when the filter rejects every template. Ties
        /// at a picture count other than the target keep the first one seen.
        /// </summary>
        private PageTemplate GetPageTemplate(int aPictureCount, int aTextCount, TemplateSuitable aTemplateSuitable)
        {
            if (Count == 0)
                return null;

            PageTemplate lRetVal = null;

            
            for (int i = 0; i < Count; i++)
            {
                #region SUITABLE

                // Rejected templates are skipped entirely, so the first accepted template seeds
                // the candidate.
                if (aTemplateSuitable(this[i].PgtSuitable) == false)
                    continue;

                #endregion

                #region TEMPLATE

                if (lRetVal == null)
                    lRetVal = this[i];
                else
                {
                    #region PICTURE COUNT
                    // Example with aPictureCount 3 and counts 2, 5, 4 in list order: 2 seeds the
                    // candidate, 5 replaces it because it is higher while the candidate is short,
                    // and 4 replaces 5 because it is lower but still at least 3.
                    if (lRetVal.PictureCount != aPictureCount)
                    {
                        // The candidate is short of the target, so any template with more pictures
                        // is taken, even one past the target; the else branch then narrows back
                        // down.
                        if (lRetVal.PictureCount < aPictureCount)
                        {
                            if (this[i].PictureCount > lRetVal.PictureCount)
                            {
                                lRetVal = this[i];
                            }

                            
                        }
                        else
                        {
                            // The candidate has too many pictures, so only a template between the
                            // target and the candidate replaces it; the count never drops below
                            // the target again.
                            if (this[i].PictureCount < lRetVal.PictureCount && this[i].PictureCount >= aPictureCount)
                            {
                                lRetVal = this[i];
                            }
                        }
                    }
                    else
                    {
                        // Once the candidate matches the target exactly, only templates that also
                        // match can replace it.
                        if(this[i].PictureCount == aPictureCount)
                        {
                            #region PICTURE COUNT je stejny
                            // A different inteligence decides by rank alone, even if its text
                            // count fits worse; text counts are compared only between equal ranks.
                            if (this[i].PgtInteligence != lRetVal.PgtInteligence)
                            {
                                if (GetInteligenceValue(this[i].PgtInteligence) > GetInteligenceValue(lRetVal.PgtInteligence))
                                {
                                    lRetVal = this[i];
                                }
                            }
                            #endregion

                            #region TEXT COUNT
                            else
                            {
                                // Same narrowing as for pictures: when short of aTextCount take
                                // more text, otherwise take less but not below aTextCount. An
                                // exact text match is never replaced here.
                                if (lRetVal.TextCount < aTextCount)
                                {
                                    if (this[i].TextCount > lRetVal.TextCount)
                                    {
                                        lRetVal = this[i];
                                    }
                                }
                                else
                                {
                                    if (this[i].TextCount < lRetVal.TextCount && this[i].TextCount >= aTextCount)
                                    {
                                        lRetVal = this[i];
                                    }
                                }
                            }
                            #endregion

                        }
                    }
                    #endregion
                }

                #endregion
            }

            return lRetVal;
        }

        /// <summary>
        /// Ranks used for the tie-break: Automatic 2 beats Slave 1 beats Completed 0, and any other
        /// value gets -1 and loses to all three.
        /// </summary>
        private int GetInteligenceValue(enPageTemplateInteligence aInteligence)
        {
            switch (aInteligence)
            {
                case enPageTemplateInteligence.Completed:
                    return 0;

                case enPageTemplateInteligence.Slave:
                    return 1;

                case enPageTemplateInteligence.Automatic:
                    return 2;

                default:
                    return -1;
            }
        }

        /// <summary>
        /// Both outputs start null, and either may stay null when no template passes the filter.
        /// aTemplate2 is set only when a double page falls back to two halves, and then holds the
        /// right-half template.
        /// </summary>
        public void GetBestTemplates(DataPublicationPage aPage, int aPictureCount, int aTextCount, out PageTemplate aTemplate, out PageTemplate aTemplate2)
        {
            aTemplate = null;
            aTemplate2 = null;

            // A double page first looks for a single DoublePage template that holds everything.
            if (aPage.Suitable == enPageTemplateSuitable.DoublePage)
            {
                aTemplate = GetPageTemplate(aPictureCount, aTextCount, 

                    delegate(enPageTemplateSuitable aSuitable)
                    {
                        return aSuitable == enPageTemplateSuitable.DoublePage;
                    }
                    
                    );

                if (aTemplate == null)
                {
                    // The left half takes the larger share, rounded up: 5 pictures gives 5 - 2 =
                    // 3. A share of 0 is raised to 1, so 0 pictures still asks the left half for
                    // 1.
                    int lPictureCount = aPictureCount - (aPictureCount / 2);
                    if (lPictureCount == 0)
                        lPictureCount++;

                    int lTextCount = aTextCount - (aTextCount / 2);
                    if (lTextCount == 0)
                        lTextCount++;

                    aTemplate = GetPageTemplate(lPictureCount, lTextCount,

                    delegate(enPageTemplateSuitable aSuitable)
                    {
                        // The left half accepts Both, Odd or either split; the right-half search
                        // below accepts Even instead of Odd.
                        return aSuitable == enPageTemplateSuitable.Both || aSuitable == enPageTemplateSuitable.Odd
                            || aSuitable == enPageTemplateSuitable.LeftRightSplit || aSuitable == enPageTemplateSuitable.RightLeftSplit;

                    }

                    );

                    // The right half is searched with the total minus this value, so for 5
                    // pictures the right asks for 5 - 3 = 2, the remaining share.
                    lPictureCount = aPictureCount - (aPictureCount / 2);
                    if (lPictureCount == 0)
                        lPictureCount++;

                    lTextCount = aTextCount - (aTextCount / 2);
                    if (lTextCount == 0)
                        lTextCount++;

                    // The right half asks for what the left did not take, so with 1 picture it
                    // asks for 1 - 1 = 0.
                    aTemplate2 = GetPageTemplate
                    (
                        aPictureCount - lPictureCount, aTextCount - lTextCount,

                    delegate(enPageTemplateSuitable aSuitable)
                    {
                        return aSuitable == enPageTemplateSuitable.Both || aSuitable == enPageTemplateSuitable.Even
                            || aSuitable == enPageTemplateSuitable.LeftRightSplit || aSuitable == enPageTemplateSuitable.RightLeftSplit;

                    }
                    );
                }
            }

            else if (aPage.LeftRight == enPageTemplateSuitable.Odd)
            {
                // Not a double page: an Odd page uses the left-side filter, and every other value
                // falls to the Even filter below.
                aTemplate = GetPageTemplate(aPictureCount, aTextCount, 
                    delegate(enPageTemplateSuitable aSuitable)
                    {
                        return aSuitable == enPageTemplateSuitable.Both || aSuitable == enPageTemplateSuitable.Odd
                            || aSuitable == enPageTemplateSuitable.LeftRightSplit || aSuitable == enPageTemplateSuitable.RightLeftSplit;
                    }
                    );
            }
            else
            {
                aTemplate = GetPageTemplate(aPictureCount, aTextCount,

                    delegate(enPageTemplateSuitable aSuitable)
                    {
                        return aSuitable == enPageTemplateSuitable.Both || aSuitable == enPageTemplateSuitable.Even 
                            || aSuitable == enPageTemplateSuitable.LeftRightSplit || aSuitable == enPageTemplateSuitable.RightLeftSplit;
                    }

                    );
            }
        }
    }
}
