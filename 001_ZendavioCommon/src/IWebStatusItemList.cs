using System.Collections;

namespace Zendavio.Common
{
	/// <summary>
	/// Returns a page with webstatusitems
	/// </summary>
	public interface IWebStatusItemList
	{
		/// <summary>
		/// Get the object used to render the webstatus item list
		/// </summary>
		ArrayList GetObjects();
	}
}
