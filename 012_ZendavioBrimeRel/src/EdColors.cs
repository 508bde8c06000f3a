/*
 * Loads every color row returned by the "Read Colors" query into a dictionary keyed by each
 * color's ID, and turns IDs into Windows Forms or WPF color values. The constructor runs the load,
 * so creating an instance needs a working thread database client, and ReRead can be called again
 * to refresh the contents.
 */
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Media;
using Zendavio.Common.Data;
using static Zendavio.Common.Data.DBClient;
using static Zendavio.Common.Data.DBQuery;

namespace Zendavio.BrimeRel
{
    #region EdColors
    public class EdColors : System.Collections.Generic.Dictionary<int, EdColor>
    {
        /// <summary>
        /// Shared instance slot; it starts as null and this class never assigns it.
        /// </summary>
        public static EdColors ColorsCache = null;

		public void ReRead()
		{
			// Clearing first makes a reload replace the contents rather than merge with them.
			base.Clear();

            ThreadDBClient.AssignQueryCommandText("Read Colors");
            ThreadDBClient.Query.Execute(delegate()
            {
                using (IDataReader aDataReader = ThreadDBClient.Query.ExecuteReader())
                    try
                    {
                        EdColor aColor;

						while (aDataReader.Read())
                        {
                            //New color object
                            aColor = new EdColor();
                            //Load class info from reader
                            aColor.ReadFromReader(aDataReader);
                            //Add to collection
                            this.Add(aColor.ID, aColor);
                        }
                    }
                    finally
                    {
                        //Always close the reader
                        aDataReader.Close();
                    }
            }
            );
		}

        public System.Drawing.Color GetColor(int aID)
        {
            EdColor aColor;

            // TryGetValue avoids an exception for unknown IDs, so callers always get a color back.
            if (this.TryGetValue(aID, out aColor))
                return aColor.GetColor();
            return System.Drawing.Color.Pink;  // the color is not known
        }

        public System.Windows.Media.Color GetWPFColor(int aID)
        {
            EdColor aColor;

            if (this.TryGetValue(aID, out aColor))
                return aColor.GetWPFColor();
            return System.Windows.Media.Colors.Pink;  // the color is not known
        }

        public EdColors():base()
		{
			this.ReRead();
		}
    }
    #endregion
}
