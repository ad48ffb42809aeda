/*
 * Returns the first attribute of type T on a member, optionally searching inherited ones, or null
 * when none is found.
 */
namespace TorsaRen.Framework
{
	#region using

	using System;
	using System.Reflection;
	#endregion

	public static class CustomAttributeExtensions
	{
		#region 方法

		public static T GetCustomAttribute<T>(MemberInfo element, bool inherit) where T : Attribute
		{
			object[] rAttrs = element.GetCustomAttributes(typeof(T), inherit);
			if (rAttrs != null && rAttrs.Length >= 1)
				return rAttrs[0] as T;

			return null;
		}

		#endregion
	}
}
