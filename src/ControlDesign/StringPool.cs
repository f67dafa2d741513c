using System.Globalization;

namespace ControlDesign
{
	/// <summary>
	/// The string pool's text stays hidden, so an offset gives a key made from the offset alone:
	/// its decimal text. It is never null, since Remove(null) throws.
	/// </summary>
	internal static class StringPool
	{
		internal static string GetString(int offset) =>
			offset.ToString(CultureInfo.InvariantCulture);
	}
}
