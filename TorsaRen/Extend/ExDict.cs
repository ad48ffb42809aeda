/*
 * A dictionary that can be filled from key/value pairs when constructed and, if built with a
 * default, returns that default for missing keys instead of throwing. The indexer hides the base
 * one with new, so the fallback applies only when the object is used through an ExDict-typed
 * reference.
 */
using System.Collections.Generic;

namespace TorsaRen.Extend
{
	public class ExDict<TKey, TValue> : Dictionary<TKey, TValue>
	{
		public struct KeyValue
		{
			public TKey Key;
			public TValue Value;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public KeyValue(TKey Key, TValue Value)
			{
				this.Key = Key;
				this.Value = Value;
			}
		}

		TValue DefValue;
		bool hasDefault;

		public new TValue this[TKey key]
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Without a default, base[key] throws KeyNotFoundException for a missing key.
				if (hasDefault)
				{
					TValue value;
					if (base.TryGetValue(key, out value))
						return value;
					return DefValue;
				}

				return base[key];
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				base[key] = value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ExDict(params KeyValue[] aKeyValue)
		{
			for (int i = 0; i < aKeyValue.Length; i++)
			{
				KeyValue keyValue = aKeyValue[i];
				// Add throws ArgumentException if the list repeats a key.
				Add(keyValue.Key, keyValue.Value);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ExDict(TValue aDefValue, params KeyValue[] aKeyValue) : this(aKeyValue)
		{
			DefValue = aDefValue;
			hasDefault = true;
		}
	}
}
