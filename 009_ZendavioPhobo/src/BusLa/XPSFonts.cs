/*
 * Static helpers that run named commands through the shared DatabaseAccess.DBClient query. They
 * link XPS fonts to a publication page by hash, remove those links, store font bytes once per
 * hash, and delete unused fonts. Each method assigns the command text before adding its parameters
 * and executing.
 */
using System;
using Zendavio.Common;

namespace Zendavio.Phobo.BusLa
{
	public class XPSFonts
	{
		public static void InsertPublicationXPSFont (int aPubID, int aPpgID, string aGUID, string aHash)
		{
			DatabaseAccess.DBClient.AssignQueryCommandText ("Insert Publication XPSFont");
			DatabaseAccess.DBClient.Query.Parameters.Add ("pubID", aPubID);
			DatabaseAccess.DBClient.Query.Parameters.Add ("ppgID", aPpgID);
			DatabaseAccess.DBClient.Query.Parameters.Add ("pxfGUID", aGUID);
			DatabaseAccess.DBClient.Query.Parameters.Add ("xfoHash", aHash);
			DatabaseAccess.DBClient.Query.Execute ();
		}
		
		public static void DeletePublicationXPSFonts (int aPubID, int aPpgID, string aGUID)
		{
			DatabaseAccess.DBClient.AssignQueryCommandText ("Delete Publication XPSFonts");
			DatabaseAccess.DBClient.Query.Parameters.Add ("pubID", aPubID);
			DatabaseAccess.DBClient.Query.Parameters.Add ("ppgID", aPpgID);
			DatabaseAccess.DBClient.Query.Parameters.Add ("pxfGUID", aGUID);
			DatabaseAccess.DBClient.Query.Execute ();
		}
		
		/// <summary>
		/// The lookup by hash runs first, and the bytes are inserted only when it yields no value.
		/// Calling twice with the same hash therefore stores the font once.
		/// </summary>
		public static void CheckXPSFont (string aHash, byte[] aFontBytes)
		{
			DatabaseAccess.DBClient.AssignQueryCommandText ("Select XPSFont");
			DatabaseAccess.DBClient.Query.Parameters.Add ("xfoHash", aHash);
			Object o = DatabaseAccess.DBClient.Query.ExecuteScalar ();
			if (ConvertUtils.DBObjectToString (o) == null) 
			{
				DatabaseAccess.DBClient.AssignQueryCommandText ("Insert XPSFont");
				DatabaseAccess.DBClient.Query.Parameters.Add ("xfoHash", aHash);
				DatabaseAccess.DBClient.Query.Parameters.Add ("xfoFile", aFontBytes);
				DatabaseAccess.DBClient.Query.Execute ();
			}
			
		}
		
		public static void DeleteUnusedXPSFonts ()
		{
			DatabaseAccess.DBClient.AssignQueryCommandText ("Delete Unused XPSFonts");
			DatabaseAccess.DBClient.Query.Execute ();
		}
	}
}
