/*
 * Runs a lowest-priority background loop, without a database connection, that regenerates
 * in-memory thumbnails whose desired size has changed. It registers itself as
 * ImageProcessing.ReThumbThread while running. After each pass it waits on the base Event or
 * WakeUpEvent. Errors other than thread aborts are logged and the loop keeps going.
 */
using System;
using Zendavio.Common;
using Zendavio.Common.Data;
using System.Threading;
using Zendavio.Common.NetTransfer;
using Zendavio.SQL.Calroren;
using ApplicationConfig = Zendavio.Phobo.Config;

namespace Zendavio.Phobo.BusLa
{
    public sealed class ThreadProcessingReThumb : BaseThread
	{
		#region Private Variables

		AutoResetEvent fWakeUpEvent;

		#endregion

		#region Private Properties

		public AutoResetEvent WakeUpEvent
		{
			get
			{
				return fWakeUpEvent;
				}
			}

		#endregion

		#region Constructors

		public ThreadProcessingReThumb()
		{
			fWakeUpEvent = new AutoResetEvent(false);
			// Lowest priority keeps thumbnail regeneration from competing with the copy and thumb
			// threads.
			Priority = System.Threading.ThreadPriority.Lowest;
			Start();
			}

		#endregion

		public string Status;
		
		#region Private Methods

		protected override void BeforeRun()
		{
			base.BeforeRun();
			ImageProcessing.ReThumbThread = this;
			}

		protected override void AfterRun()
		{
			base.AfterRun();
			ImageProcessing.ReThumbThread = null;
			}


		protected override void Run()
		{
			while (!Terminated)
			{
				try
				{
					Status = "Checking for thumbs to recreate";
					CheckThumbsToRecreate();
					Status = "Idle";
					}
				catch (Exception e)
				{
					if (e is System.Threading.ThreadAbortException)
					{
						Status = "Thread aborted";
						}
					else
					{
						Status = "Error: " + e.Message;
						ApplicationLog.LogException(e);
						}
					}

				System.Threading.WaitHandle.WaitAny(new System.Threading.WaitHandle[] { Event, WakeUpEvent });
				}
			Status = "Terminated";
			}

		void CheckThumbsToRecreate()
		{
			var lData = ImageProcessing.GetThumbsToRecreate();
			foreach (var lIt in lData)
			{
				var lPicture = lIt.Item1;
				var lThumbSize = lIt.Item2;
				// Skips pairs whose size is no longer the picture's desired size, whose desired
				// size is null, or whose size is already the current one.
				if ((lThumbSize == lPicture.DesiredThumbSize)&&(lPicture.DesiredThumbSize != null)&&(lThumbSize != lPicture.CurrentThumbSize))
				{
					// The thumbnail is built outside the lock and the desired size is checked
					// again under the lock, so a result whose size was replaced during generation
					// is dropped instead of stored.
					var lThumbWPF = lPicture.GenerateThumbnail(lThumbSize);
					lock (lPicture)
					{
						if ((lThumbSize == lPicture.DesiredThumbSize)&&(lPicture.DesiredThumbSize != null))
						{
							lPicture.ThumbnailWPF = lThumbWPF;
							lPicture.CurrentThumbSize = lThumbSize;
							}
						}
					}
				}
			}

		#endregion
		}
}
