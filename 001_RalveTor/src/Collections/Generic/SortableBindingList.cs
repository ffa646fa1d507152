using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace RalveTor.Collections.Generic
{
	/// <summary>
	/// A binding list that a bound view can sort by one property.
	/// </summary>
	public class SortableBindingList<T> : BindingList<T>
	{
		private bool isSorted;

		private PropertyDescriptor sortProperty;

		private ListSortDirection sortDirection;

		protected override bool SupportsSortingCore => true;

		protected override bool IsSortedCore => this.isSorted;

		protected override PropertyDescriptor SortPropertyCore => this.sortProperty;

		protected override ListSortDirection SortDirectionCore => this.sortDirection;

		protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
		{
			var sign = direction == ListSortDirection.Ascending ? 1 : -1;
			((List<T>)this.Items).Sort((x, y) => sign * Comparer.Default.Compare(prop.GetValue(x), prop.GetValue(y)));
			this.isSorted = true;
			this.sortProperty = prop;
			this.sortDirection = direction;
			this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		protected override void RemoveSortCore()
		{
			this.isSorted = false;
			this.sortProperty = null;
		}
	}
}
