using System.Collections.Generic;

namespace com.branevia.system.collections.generic
{
	/// <summary>
	/// A list made with room for a number of items.
	/// </summary>
	public class XList<T> : List<T>
	{
		public XList(int p_capacity) : base(p_capacity)
		{
		}
	}
}
