/*
 * Compares two byte arrays by content, byte by byte. It returns false when either array is null,
 * so two nulls are unequal. It also returns false on different lengths or at the first mismatch.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
	using System.Diagnostics;

	[ DebuggerStepThrough ]
	internal static class ByteExtensions
	{
		internal static bool ArrayEquals( this byte[] array , byte[] compareArray )
		{
			if( array == null || compareArray == null )
			{
				return false;
			}

			if( array.Length != compareArray.Length )
			{
				return false;
			}

			for( int i = 0 ; i < array.Length ; i++ )
			{
				if( !array[ i ].Equals( compareArray[ i ] ) )
				{
					return false;
				}
			}

			return true;
		}
	}
}
