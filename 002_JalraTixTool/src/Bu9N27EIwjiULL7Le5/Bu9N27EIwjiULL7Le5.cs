/*
 * Nested helper types of the partial class Bflssyutk1ihXPLJKL, plus a top-level ModuleBootstrap
 * class. Every static constructor shown starts with the call
 * jcPCWD5RFbctuq5Iph.WC61Cyp2mXSVo7lwXs.fWTWHZKMM1(), so that call runs before any of these types
 * is first used. The two explicit-layout unions let the bytes of one integer be read back as other
 * signed or unsigned widths.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bu9N27EIwjiULL7Le5
{
	internal partial class Bflssyutk1ihXPLJKL
	{
		private partial class J2hwHppCGSy1ouIQHjs<T> : gQoP8wp5rR5ccyfuErq where T : struct
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void Var_SetNull()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void Var_SetValue(object value)
			{
			}

			/// <summary>
			/// Runs once for each closed type, so J2hwHppCGSy1ouIQHjs&lt;int&gt; and
			/// J2hwHppCGSy1ouIQHjs&lt;double&gt; each make the shared call separately.
			/// </summary>
			static J2hwHppCGSy1ouIQHjs()
			{
				jcPCWD5RFbctuq5Iph.WC61Cyp2mXSVo7lwXs.fWTWHZKMM1();
			}
		}

		internal class ValueStack
		{
			private List<J1SoW8RNDkhpOrWUv9> items;

			/// <summary>
			/// SpecialName marks this method in metadata as having a special meaning to compilers
			/// and tools, the way property accessors are marked.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public int GetCount()
			{
				return 0;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Clear()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Push(J1SoW8RNDkhpOrWUv9 value)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public J1SoW8RNDkhpOrWUv9 Peek()
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public J1SoW8RNDkhpOrWUv9 Pop()
			{
				return null;
			}

			static ValueStack()
			{
				jcPCWD5RFbctuq5Iph.WC61Cyp2mXSVo7lwXs.fWTWHZKMM1();
			}
		}

		/// <summary>
		/// Has the member shape of the C# interpolated-string handler pattern: the constructor
		/// receives the total literal character count and the number of holes, and the Append
		/// methods take each piece in order.
		/// </summary>
		private struct InterpolationHandler
		{
			private System.Text.StringBuilder sb;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public InterpolationHandler(int literalLength, int formattedCount)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public InterpolationHandler(int literalLength, int formattedCount, IFormatProvider provider)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AppendLiteral(string value)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AppendFormatted<T>(T value)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AppendFormatted<T>(T value, string format)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AppendFormatted<T>(T value, int alignment)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AppendFormatted<T>(T value, int alignment, string format)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AppendFormatted(string value)
			{
			}

			/// <summary>
			/// A call with only a string binds to the one-argument string overload above, because
			/// C# prefers a candidate that needs no default arguments.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AppendFormatted(string value, int alignment = 0, string format = null)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AppendFormatted(object value, int alignment = 0, string format = null)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string ToStringAndClear()
			{
				return null;
			}

			static InterpolationHandler()
			{
				jcPCWD5RFbctuq5Iph.WC61Cyp2mXSVo7lwXs.fWTWHZKMM1();
			}
		}

		[Serializable]
		private sealed class ComparerCache<T>
		{
			public static readonly ComparerCache<T> Instance;

			public static Comparison<n2QlZ8K1l5Xi0AVisY> CachedComparison;

			[MethodImpl(MethodImplOptions.NoInlining)]
			static ComparerCache()
			{
				// Both calls run before Instance is assigned, so each closed ComparerCache<T> has
				// finished them by the time Instance can be read.
				jcPCWD5RFbctuq5Iph.WC61Cyp2mXSVo7lwXs.fWTWHZKMM1();
				zwnCJLDPHqinkAnYF6.oaXo9jMS3t5bkEowhR.srlisVbHd();
				Instance = new ComparerCache<T>();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal int Compare(n2QlZ8K1l5Xi0AVisY x, n2QlZ8K1l5Xi0AVisY y)
			{
				return 0;
			}
		}

		/// <summary>
		/// All fields share offset 0, so setting IntValue to -1 makes UIntValue read 4294967295 and
		/// ByteValue read 255.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct IntegerUnion32
		{
			[FieldOffset(0)]
			public byte ByteValue;

			[FieldOffset(0)]
			public sbyte SByteValue;

			[FieldOffset(0)]
			public ushort UShortValue;

			[FieldOffset(0)]
			public short ShortValue;

			[FieldOffset(0)]
			public uint UIntValue;

			[FieldOffset(0)]
			public int IntValue;
		}

		/// <summary>
		/// Eight bytes wide. Setting LongValue to -2 makes ULongValue read 18446744073709551614,
		/// and on a little-endian machine IntValue reads the low half, -2.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		private struct IntegerUnion64
		{
			[FieldOffset(0)]
			public byte ByteValue;

			[FieldOffset(0)]
			public sbyte SByteValue;

			[FieldOffset(0)]
			public ushort UShortValue;

			[FieldOffset(0)]
			public short ShortValue;

			[FieldOffset(0)]
			public uint UIntValue;

			[FieldOffset(0)]
			public int IntValue;

			[FieldOffset(0)]
			public ulong ULongValue;

			[FieldOffset(0)]
			public long LongValue;
		}
	}
}

/// <summary>
/// Its static constructor runs on the first access to the class and only makes the shared call.
/// </summary>
internal sealed class ModuleBootstrap
{
	static ModuleBootstrap()
	{
		jcPCWD5RFbctuq5Iph.WC61Cyp2mXSVo7lwXs.fWTWHZKMM1();
	}
}
