using System;
using System.Collections.Generic;
using System.Linq;

namespace IxnoTro.WindowsPhone
{
	/// <summary>
	/// Converts between non-negative longs and lowercase base-36 strings.
	/// </summary>
	public static class Base36
	{
		#region Constants and Fields

		private const string CharList = "0123456789abcdefghijklmnopqrstuvwxyz";

		#endregion

		#region Public Methods

		/// <summary>
		/// Encode a number into base36.
		/// </summary>
		/// <param name="input">the input.</param>
		/// <returns> The encoded number. </returns>
		public static string Encode(long input)
		{
			if (input < 0)
			{
				throw new ArgumentOutOfRangeException();
			}

			// lets push it into a char array.
			var clist = CharList.ToCharArray();

			// we need a stack to push and pull from.
			var stack = new Stack<char>();
			// Zero never enters the loop, so it is its own digit; 71 gives "1z" (1*36 + 35).
			if (input == 0)
			{
				return "0";
			}

			for (; input != 0; input /= 36)
			{
				stack.Push(clist[input % 36]);
			}

			return new string(stack.ToArray());
		}
		#endregion

		/// <summary>
		/// Decodes a Base36 Into an int64
		/// </summary>
		/// <param name="input">The input.</param>
		/// <returns></returns>
		public static long Decode(string input)
		{
			// Input is case-insensitive. A character outside the list throws.
			var reversed = input.ToLower().Reverse();
			long result = 0;
			var pos = 0;
			foreach (char c in reversed)
			{
				var digit = CharList.IndexOf(c);
				if (digit < 0)
				{
					throw new ArgumentOutOfRangeException("input");
				}

				result += digit * (long)Math.Pow(36, pos);
				pos++;
			}
			return result;
		}

	}
}
