namespace Zendavio.Common
{
	/// <summary>
	/// Summary description for IWorkerURL.
	/// </summary>
	public interface IWorkerURL
	{

		/// <summary>
		/// The url to the worker page. The new webstatus worker server class will call this for all 
		/// worker server items.
		/// </summary>
		string WorkerURL();
	}
}
