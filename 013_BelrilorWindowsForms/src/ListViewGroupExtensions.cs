/*
 * Reads the non-public ID property of a ListViewGroup by reflection, looking the property up once
 * in the static constructor and reusing it on each call.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace Belrilor.Windows.Forms
{
	internal static class ListViewGroupExtensions
	{
		private static PropertyInfo propertyInfo_ListViewGroupID;
		static ListViewGroupExtensions()
		{
			propertyInfo_ListViewGroupID = typeof(ListViewGroup).GetProperty("ID", BindingFlags.Instance | BindingFlags.NonPublic);
		}
		public static int GetGroupID(this ListViewGroup group)
		{
			if (group == null)
			{
				throw new NullReferenceException("ListViewGroupExtensions.GetGroupID parameter group must no be a null-reference.");
			}
			// GetValue returns an object, so it is unboxed to int here.
			return (int)propertyInfo_ListViewGroupID.GetValue(group, null);
		}
	}
}
