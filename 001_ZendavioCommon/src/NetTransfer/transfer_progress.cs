/*
 * Defines interfaces for objects that report transfer progress, with a change event; the extended
 * interface adds counts of total and transferred units.
 */
using System;

namespace Zendavio.Common.NetTransfer
{
	public interface IProgressTrackable
	{
		int Percentage { get; }
		long Progress { get; }
		long Total { get; }
        event EventHandler<TransferProgressChangedArgs> ProgressChanged;
	}
	public interface IProgressTrackableEx : IProgressTrackable
	{
		long TotalUnits { get; }
		long TransferredUnits { get; }
	}
}
