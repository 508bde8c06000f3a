/*
 * Reads the design styles of one degID from the database and keeps them in query order, then lets
 * callers find a style's position by its dstID. Every query goes through the shared
 * DatabaseAccess.DBClient: a named command text is assigned, parameters are added, and a reader
 * runs inside Query.Execute. The static GetXIDByID runs its own query and does not need an
 * instance. DesignStyle holds one row's dstID, dstXID and nullable colID.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using Zendavio.Common;
using Zendavio.Common.Data;

namespace Zendavio.Phobo.BusLa
{
    /// <summary>
    /// Kolekce DesignStyle do createru publikací z DTP odkazů. 
    /// </summary>
    public class DesignStyles
    {
        private int fDegID;
        private Collection<DesignStyle> fStyles;

        public DesignStyles(int aDegID)
        {
            fDegID = aDegID;
            fStyles = new Collection<DesignStyle>();
            // The styles are read only here, so the collection is already filled when the
            // constructor returns and there is no public way to reload it.
            ReadStyles();
        }

        /// <summary>
        /// Returns the internal collection itself, so any change a caller makes to it changes this
        /// object's styles.
        /// </summary>
        public Collection<DesignStyle> Styles { get { return fStyles; } }

        /// <summary>
        /// Načtení stylů
        /// </summary>
        private void ReadStyles()
        {
            fStyles.Clear();
            DatabaseAccess.DBClient.AssignQueryCommandText("Read DesignStyles");
            DatabaseAccess.DBClient.Query.Parameters.Add("degID", fDegID);

            DatabaseAccess.DBClient.Query.Execute(() =>
            {
                using (IDataReader lReader = DatabaseAccess.DBClient.Query.ExecuteReader())
                {
                    while (lReader.Read())
                    {
                        DesignStyle lStyle = new DesignStyle();
                        lStyle.ReadFromReader(lReader);
                        fStyles.Add(lStyle);
                    }
                }
            });
        }

        /// <summary>
        /// Metoda na zjištění indexu stylu podle jeho dstID
        /// </summary>
        public int IndexOfStyle(int? aDstID)
        {
            // A null dstID gives -1, the same result as an ID that is not in the list.
            if (!aDstID.HasValue)
                return -1;
            for (int i = 0; i < Styles.Count; i++)
            {
                // The first match wins, so with duplicates the lower index is returned; for dstIDs
                // [5, 7, 5] and aDstID 5 the result is 0.
                if (Styles[i].DstID == aDstID)
                    return i;
            }
            return -1;
        }

        public static int? GetXIDByID(int? aID)
        {
            // A null ID returns null without touching the database.
            if (!aID.HasValue)
                return null;


            int? lDstXID = null;

            DatabaseAccess.DBClient.AssignQueryCommandText("Read DesignStyle.dstXID by dstID");
            DatabaseAccess.DBClient.Query.Parameters.Add("dstID", aID.Value);

            DatabaseAccess.DBClient.Query.Execute(() =>
            {
                using (IDataReader lReader = DatabaseAccess.DBClient.Query.ExecuteReader())
                {
                    // Only the first returned row is used; if there is no row, the result stays
                    // null.
                    if (lReader.Read())
                    {
                        lDstXID = Convert.ToInt32(lReader["dstXID"]);
                    }
                }
            });

            return lDstXID;
        }


    }
    /// <summary>
    /// Jeden styl, který je převzatý z DTP.
    /// dstID - ID stylu
    /// dstXID - XID stylu
    /// colID - ID barvy textu
    /// </summary>
    public class DesignStyle
    {
        private int dstID;
        private int dstXID;
        private int? colID;

        public int DstID { get { return dstID; } }
        public int DstXID { get { return dstXID; } }
        public int? ColID { get { return colID; } }

        /// <summary>
        /// Nastaví hodnoty z readeru.
        /// </summary>
        /// <param name="aReader">Reader s daty stylu</param>
        public void ReadFromReader(IDataReader aReader)
        {
            dstID = Convert.ToInt32(aReader["dstID"]);
            dstXID = Convert.ToInt32(aReader["dstXID"]);
            // colID goes through the nullable helper because the text colour may be missing, while
            // dstID and dstXID are converted as plain integers.
            colID = ConvertUtils.DBObjectToInt32Nullable(aReader["colID"]);
        }
    }
}
