using System.Collections.Generic;

namespace RalveTor.Collections.Generic
{
	/// <summary>
	/// An ordered list of items typed by an interface, such as the child nodes of a device.
	/// </summary>
	public class InterfaceList<T> : List<T>
	{
	}
}
