using System;
using System.Threading;

namespace Zendavio.Common
{
	/// <summary>
	/// Некоторые функции работы с тредами.
	/// </summary>
	public static class ThreadUtils
	{
		/// <summary>
		/// Значение Thread.CurrentThread.CurrentCulture.Name для нового треда
		/// </summary>
		public static string DefaultThreadCulture;

		/// <summary>
		/// Синхронно выполняет делегат в потоке, соответствующем синхронизатору.
		/// Возникшее исключение выбрасывается в вызывающий поток, присоединяя к исключению исходный стек вызовов делегата (для возможности изучения реального места возникновения исключения).
		/// </summary>
		/// <param name="aSyncContext">Синхроинзатор.</param>
		/// <param name="aDelegate">Делегат.</param>
		/// <param name="aState">Состояние делегата.</param>
		public static void InvokeDelegateInSyncContext(SynchronizationContext aSyncContext, SendOrPostCallback aDelegate, object aState)
		{
			// Without a context, the delegate runs directly on the calling thread.
			if (aSyncContext == null)
				aDelegate(aState);
			else
				aSyncContext.Send(delegate(object state)
				{
					try
					{
						aDelegate(state);
					}
					catch (Exception e)
					{
						// The inner stack is added to e.Data before the exception is rethrown,
						// because it may be lost when Send passes the exception to the caller.
						// The key is set only once, so nested calls keep the innermost stack.
						if (!e.Data.Contains("Original stack"))
							e.Data.Add("Original stack", ApplicationLog.GetExceptionStack(e));
						throw;
					}
				}, aState);
		}
	}
}
