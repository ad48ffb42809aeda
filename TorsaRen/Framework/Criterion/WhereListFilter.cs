/*
 * Tests objects of type T in memory against a WhereList condition tree. The constructor turns the
 * tree into private nodes: nested WhereLists become PWhereList, and each enabled leaf node is
 * paired with the property of T whose name is its Bind. Evaluation reads each property by
 * reflection, passes the value to the node's QueryValue, and combines the results by ComposeKind.
 * Query applies the root list lazily to a sequence.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 一个类的属性值匹配的工具。
	/// 
	/// 通常用于IWhereNode、WhereList匹配具体的类。
	/// </summary>
	public class WhereListFilter<T>
	{
		/// <summary>
		/// A Bind that names no property of T throws here, not at query time.
		/// </summary>
		public WhereListFilter(WhereList whereList)
		{
			Filter = new PWhereList(whereList);
		}

		private PWhereList Filter;

		public bool QueryEntity(T source)
		{
			return Filter.QueryEntity(source);
		}

		public IEnumerable<T> Query(IEnumerable<T> source)
		{
			return Filter.Query(source);
		}

		private interface IPWhereNode<NT>
		{
			bool QueryEntity(NT source);
		}

		/// <summary>
		/// Leaf wrapper that pairs a condition node with the reflected property it tests.
		/// </summary>
		private class PWhereNode : IPWhereNode<T>
		{
			private IWhereNode whereNode;

			public IWhereNode WhereNode
			{
				get { return whereNode; }
				set { whereNode = value; }
			}
			private PropertyInfo propertyInfo;

			public PropertyInfo PropertyInfo
			{
				get { return propertyInfo; }
				set { propertyInfo = value; }
			}

			public bool QueryEntity(T source)
			{
				var v = PropertyInfo.GetValue(source, null);
				return WhereNode.QueryValue(v);
			}
		}

		/// <summary>
		/// Translated list node; nested lists contribute only through QueryEntity, so only the
		/// root's MaxResults limits Query.
		/// </summary>
		private class PWhereList : IPWhereNode<T>
		{
			private int maxResults;

			public int MaxResults
			{
				get { return maxResults; }
				set { maxResults = value; }
			}
			private WhereNodeComposeKind composeKind;

			public WhereNodeComposeKind ComposeKind
			{
				get { return composeKind; }
				set { composeKind = value; }
			}
			private IList<IPWhereNode<T>> items;

			public IList<IPWhereNode<T>> Items
			{
				get { return items; }
				set { items = value; }
			}

			public PWhereList(WhereList whereList)
			{
				// A null whereList leaves Items null, which QueryEntity treats as match-all.
				if (whereList != null)
				{
                    var mr = this;
					mr.MaxResults = whereList.MaxResults;
					mr.ComposeKind = whereList.ComposeKind;

					Items = new List<IPWhereNode<T>>();

					foreach (var wn in whereList)
					{
						// Nested lists are checked before Enabled, so they are kept even when
						// disabled, while disabled leaves are dropped.
						if (wn is WhereList)
							Items.Add(new WhereListFilter<T>.PWhereList(wn as WhereList));
						else if (wn.Enabled)
						{
							var p = typeof(T).GetProperty(wn.Bind);
							if (p == null)
								throw new Exception("类型中没有发现指名名字的属性：" + wn.Bind);
							Items.Add(new PWhereNode { PropertyInfo = p, WhereNode = wn });
						}
					}
				}
			}

			public bool QueryEntity(T source)
			{
				// An empty list matches every entity under either kind.
				if (Items == null || Items.Count == 0) return true;

				// Any kind other than And is treated as OR. Both branches stop at the first
				// deciding item.
				if (ComposeKind == WhereNodeComposeKind.And)
				{
					foreach (var wn in Items)
					{
						if (!wn.QueryEntity(source)) return false;
					}
					return true;
				}
				else
				{//Or
					foreach (var wn in Items)
					{
						if (wn.QueryEntity(source)) return true;
					}
					return false;
				}
			}

			public IEnumerable<T> Query(IEnumerable<T> source)
			{
				// Iterator: source is read only while results are enumerated. MaxResults of zero
				// or less means no limit; with 2, the loop stops before reading the item after the
				// second match.
				int i = 0;
				foreach (var item in source)
				{
					if (MaxResults > 0 && i == MaxResults) break;

					if (QueryEntity(item))
					{
                        i++;
						yield return item;
					}
				}
			}
		}

	}
}
