/*
 * An ApplicationException subtype whose constructors pass their arguments straight to the base
 * class.
 */
using System;

namespace Zendavio.ZenleNor
{
	public class ReplicationPackageInstallationException : ApplicationException
	{
		public ReplicationPackageInstallationException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Keeps the wrapped cause available through InnerException.
		/// </summary>
		public ReplicationPackageInstallationException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
