/*
 * Loads every font row returned by the "Read Fonts" query into a dictionary keyed by each font's
 * ID, reading at once on construction through the thread's database client.
 */
using System.Data;
using System.Linq;
using Zendavio.Common.Data;
using static Zendavio.Common.Data.DBClient;
using static Zendavio.Common.Data.DBQuery;

namespace Zendavio.BrimeRel
{
    #region EdFonts
    public class EdFonts : System.Collections.Generic.Dictionary<int, EdFont>
    {
        /// <summary>
        /// Shared instance slot; it starts as null and this class never assigns it.
        /// </summary>
        public static EdFonts FontsCache = null;

		public void ReRead()
		{
			// Clearing first makes a reload replace the contents; a duplicate font ID makes Add
			// throw midway, leaving only the rows read so far.
			base.Clear();

            ThreadDBClient.AssignQueryCommandText("Read Fonts");
            ThreadDBClient.Query.Execute(delegate()
            {
                using (IDataReader aDataReader = ThreadDBClient.Query.ExecuteReader())
                    try
                    {
                        EdFont aFont;

						while (aDataReader.Read())
                        {
                            //New font object
                            aFont = new EdFont();
                            //Load class info from reader
                            aFont.ReadFromReader(aDataReader);
                            //Add to collection
                            this.Add(aFont.ID, aFont);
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

        public EdFonts():base()
		{
			this.ReRead();
		}
    }
    #endregion
}
