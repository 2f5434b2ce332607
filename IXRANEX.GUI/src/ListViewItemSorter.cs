/*
 * Sorts ListView rows by one column's text, compared without regard to case. Attaching
 * ColumnClickDelegate to a ListView's ColumnClick event picks the column or flips its direction on
 * each click, then re-sorts that list, which uses this sorter when it is the list's item sorter.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace IXRANEX.GUI
{
	public class ListViewItemSorter:IComparer
	{
		private int sortColumn;
		
		private SortOrder sortOrder;
		
		private CaseInsensitiveComparer objectCompare;

		public ListViewItemSorter()
		{
			sortOrder = SortOrder.None;
			objectCompare = new CaseInsensitiveComparer();
			ColumnClickDelegate = new ColumnClickEventHandler ( ColumnClicked );
		}

		public ColumnClickEventHandler ColumnClickDelegate;

		private void ColumnClicked ( Object sender, ColumnClickEventArgs e )
		{
			// Clicking the current column again toggles the order; None or Descending both become
			// Ascending.
			if ( e.Column == SortColumn )
			{
				if ( SortOrder == SortOrder.Ascending )
				{
					SortOrder = SortOrder.Descending;
				}
				else
				{
					SortOrder = SortOrder.Ascending;
				}
			}
			else
			{
				SortColumn = e.Column;
				SortOrder = SortOrder.Ascending;
			}

			ListView lv = sender as ListView;

			if(lv != null)
			{
				lv.Sort();
			}
		}

		public int Compare ( Object x, Object y )
		{
			int resultOfCompare;

			ListViewItem item1 = (ListViewItem)x;
			ListViewItem item2 = (ListViewItem)y;

			// Column 0 is the item's own text; a column index past an item's sub-items throws.
			resultOfCompare = objectCompare.Compare ( item1.SubItems[sortColumn].Text, item2.SubItems[sortColumn].Text );

			// With None, every pair compares equal.
			if ( sortOrder == SortOrder.Ascending ) return resultOfCompare;
			else if ( sortOrder == SortOrder.Descending ) return -resultOfCompare;
			else return 0;
		}

		public int SortColumn
		{
			set
			{
				sortColumn = value;
			}
			get
			{
				return sortColumn;
			}
		}

		public SortOrder SortOrder
		{
			set
			{
				sortOrder = value;
			}
			get
			{
				return sortOrder;
			}
		}
	}
}
