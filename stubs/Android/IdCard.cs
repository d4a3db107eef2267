// Part of the stand-ins for the real-name checks, the anti-addiction service's (AntiAddiction.cs) and the cash server's
// payout (stubs/GameServer links this file): the second-generation ID card number (GB 11643), 17 digits whose 7th to
// 14th are the birth date, then a check character over them.
using System;
using System.Globalization;
using System.Linq;

namespace AndroidStandIn
{
	public static class IdCard
	{
		public static bool Valid(string id, out DateTime birth)
		{
			birth = default;
			if (id == null || id.Length != 18 || !id.Take(17).All(char.IsDigit) || !DateTime.TryParseExact(id.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birth)) return false;
			int[] w = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
			int sum = 0;
			for (int i = 0; i < 17; i++) sum += (id[i] - '0') * w[i];
			return char.ToUpperInvariant(id[17]) == "10X98765432"[sum % 11];
		}
	}
}
