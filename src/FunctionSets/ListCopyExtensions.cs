/*
 * Shallow list copy that passes null through: the new list holds the same element references.
 */
using System.Collections.Generic;

namespace FunctionSets {
	/// <summary>
	/// リストの複製（要素は参照のまま、リストだけを新しく作る）
	/// </summary>
	public static class ListCopyExtensions {
		public static List<T> Copy<T>(this List<T> lst) {
			return (lst == null) ? null : new List<T>(lst);
		}
	}
}
