/*
 * Caches Identity objects keyed by their ID string. Refresh rebuilds the cache from the database,
 * and AddNewIdentity writes one row before caching it. FindByName and SortedIdentitiesByName work
 * only on the cached values. Each database call sets the command text, and any parameters, on the
 * shared DBClient query before executing it.
 */
using System;
using System.Collections.Generic;
using Zendavio.Common.Data;

namespace Zendavio.Phobo
{
    public sealed class IdentityList : System.Collections.Generic.Dictionary<string, Identity> 
    {
        #region Private Fields

        private readonly DBClient dbClient;

        #endregion Private Fields

        #region Public Constructors

        public IdentityList(DBClient aDBClient)
        {
            dbClient = aDBClient;
        }

        #endregion Public Constructors

        #region Public Methods

        public void AddNewIdentity(string aID, string aName)
        {
            // A known ID returns at once, without touching the database or updating the stored
            // name.
            if (ContainsKey(aID))
            {
                return;
            }
            // The number is obtained before the transaction and reused as the cached Identity's
            // GurID, so the database row and the cache entry carry the same value.
            int aGurId = dbClient.Connection.GetIdentity("GUIDUser");
            dbClient.Query.ExecuteInTransaction(delegate()
            {
                dbClient.AssignQueryCommandText("InsertUserIdentity");
                dbClient.Query.Parameters.Add("gurID", DBTypes.Number, aGurId);
                dbClient.Query.Parameters.Add("gurGUID", DBTypes.Char, aID);
                dbClient.Query.Parameters.Add("gurName", DBTypes.Char, aName);
                dbClient.Query.Execute();
            });
            // Runs only after ExecuteInTransaction returns, so an exception there leaves the cache
            // unchanged.
            Add(aID, new Identity(aID, aName, aGurId));
        }

        public Identity FindByName(string aName)
        {
            foreach (Identity aIdentity in Values)
            {
                // The match is culture-aware and case-insensitive. The first match in dictionary
                // enumeration order wins, and null is returned when nothing matches.
                if (string.Compare(aName, aIdentity.Name, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return (aIdentity);
                }
            }
            return null;
        }

        public void Refresh()
        {
            // Clearing happens before the read, so a failing read leaves the cache empty or only
            // partly filled.
            Clear();
            dbClient.AssignQueryCommandText("SelectUserIdentities");
            dbClient.Query.Execute(delegate()
            {
                using (System.Data.IDataReader aReader = dbClient.Query.ExecuteReader())
                {
                    while (aReader.Read())
                    {
                        // The ID is trimmed before it is used as a key. Two rows whose IDs differ
                        // only by surrounding spaces make Add throw on the duplicate key.
                        string aID = Convert.ToString(aReader["gurGUID"]).Trim();
                        Identity aIdentity = new Identity(aID, Convert.ToString(aReader["gurName"]), Convert.ToInt32(aReader["gurID"]));
                        Add(aID, aIdentity);
                    }
                }
            });
        }

        public Identity[] SortedIdentitiesByName()
        {
            Identity[] result = new Identity[Values.Count];
            Values.CopyTo(result, 0);
            // Sorts a copy, leaving the dictionary untouched. The order is culture-sensitive and
            // case-sensitive by Name, and null names sort first.
            Array.Sort(result, delegate(Identity x, Identity y) { return string.Compare(x.Name, y.Name); });
            return (result);
        }

        #endregion Public Methods
    }
}
