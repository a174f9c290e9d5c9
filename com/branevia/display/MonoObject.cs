/*
 * Declares an empty subclass of Unity's Object with a parameterless constructor.
 */
using UnityEngine;

namespace com.branevia.display
{
	public class MonoObject : Object
	{
		public MonoObject()
		{
		}
	}
}
