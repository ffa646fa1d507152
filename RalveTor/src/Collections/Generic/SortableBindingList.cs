/*
 * Lets a bound view sort the list by one property: ApplySortCore reorders the items in place by
 * that property's values and records the sort, which the Core overrides report back.
 */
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
		private bool _isSorted;

		private PropertyDescriptor _sortProperty;

		private ListSortDirection _sortDirection;

		protected override bool SupportsSortingCore => true;

		protected override bool IsSortedCore => _isSorted;

		protected override PropertyDescriptor SortPropertyCore => _sortProperty;

		protected override ListSortDirection SortDirectionCore => _sortDirection;

		protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
		{
			// Descending flips the sign of each comparison, so comparing 3 with 5 gives a positive
			// result instead of a negative one.
			var sign = direction == ListSortDirection.Ascending ? 1 : -1;
			((List<T>)Items).Sort((x, y) => sign * Comparer.Default.Compare(prop.GetValue(x), prop.GetValue(y)));
			_isSorted = true;
			_sortProperty = prop;
			_sortDirection = direction;
			// A Reset change makes bound views reread every row after the in-place sort.
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		protected override void RemoveSortCore()
		{
			_isSorted = false;
			_sortProperty = null;
		}
	}
}
