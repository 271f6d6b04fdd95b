/*
 * A BindingList that a bound DataGridView can sort by a property in either direction; values are
 * compared when they are IComparable, and nulls come first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TigerSwLoadUtils.Lists
{
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool _isSorted;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return _isSorted; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // Items is the wrapped inner list, which the parameterless BindingList constructor
            // makes a List<T>. Sorting it in place reorders the bound list without raising a
            // change per item.
            List<T> items = (List<T>)Items;
            items.Sort(delegate(T x, T y)
            {
                int result = Compare(prop.GetValue(x), prop.GetValue(y));
                // Descending just negates the comparison: for values 1 and 2, Compare gives -1 and
                // descending returns 1, so 2 comes first and nulls come last.
                return direction == ListSortDirection.Ascending ? result : -result;
            });

            _sortProperty = prop;
            _sortDirection = direction;
            _isSorted = true;
            // A Reset with index -1 tells bound controls to reread the whole list, since any
            // position may have changed.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // Only the sort state is cleared; the items stay in their sorted order and the last
            // direction is kept.
            _isSorted = false;
            _sortProperty = null;
        }

        private static int Compare(object x, object y)
        {
            if (x == null)
            {
                return y == null ? 0 : -1;
            }

            if (y == null)
            {
                return 1;
            }

            IComparable comparable = x as IComparable;
            // Values that are not IComparable count as equal, so their relative order is whatever
            // List.Sort, which is not stable, leaves.
            return comparable != null ? comparable.CompareTo(y) : 0;
        }
    }
}
