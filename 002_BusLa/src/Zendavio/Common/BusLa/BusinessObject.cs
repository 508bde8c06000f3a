/*
 * Typed base whose Clone returns the derived type through serialization cloning.
 */
using System;

namespace Zendavio.Common.BusLa
{
	[Serializable()]
	public abstract class BusinessObject<T> : BusinessObjectBase where T : BusinessObject <T>, new()
	{
		public T Clone()
		{
			return (T) CreateClone();
		}
	}
}
