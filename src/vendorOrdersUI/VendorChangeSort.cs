/*
 * Orders VendorChange objects by descending score, the reverse of their own CompareTo.
 */
using System;
using System.Collections;

namespace vendorOrdersUI
{
	public class VendorChangeSort: IComparer
	{
		public int Compare(object x, object y)
		{
			VendorChange a=(VendorChange)x;
			VendorChange b=(VendorChange)y;

			return b.Score.CompareTo(a.Score);
		}
	}
}
