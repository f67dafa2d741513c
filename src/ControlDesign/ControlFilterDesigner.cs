/*
 * A Windows Forms control designer that hides a fixed set of properties and events at design time.
 * After the base designer gathers each dictionary, the overrides delete entries whose keys come
 * from StringPool lookups, then hand the trimmed dictionary to the base class.
 */
using System.Collections;
using System.Windows.Forms.Design;

namespace ControlDesign
{
	internal class ControlFilterDesigner : ControlDesigner
	{
		/// <summary>
		/// Removes 14 property keys from the descriptor dictionary so those properties no longer
		/// appear for the component; under the IDictionary contract, removing a key that is not
		/// present does nothing.
		/// </summary>
		protected override void PostFilterProperties(IDictionary e)
		{
			e.Remove(StringPool.GetString(5106));
			e.Remove(StringPool.GetString(5128));
			e.Remove(StringPool.GetString(5162));
			e.Remove(StringPool.GetString(5188));
			e.Remove(StringPool.GetString(5210));
			e.Remove(StringPool.GetString(5224));
			e.Remove(StringPool.GetString(5248));
			e.Remove(StringPool.GetString(5272));
			e.Remove(StringPool.GetString(5294));
			e.Remove(StringPool.GetString(5306));
			e.Remove(StringPool.GetString(5328));
			e.Remove(StringPool.GetString(5350));
			e.Remove(StringPool.GetString(5362));
			e.Remove(StringPool.GetString(5384));
			// The base call comes after the removals, so base post-filtering only sees the
			// properties that are left.
			base.PostFilterProperties(e);
		}

		/// <summary>
		/// Uses the same approach as the property filter, removing 28 event keys before the base
		/// class runs.
		/// </summary>
		protected override void PostFilterEvents(IDictionary e)
		{
			e.Remove(StringPool.GetString(5400));
			e.Remove(StringPool.GetString(5414));
			e.Remove(StringPool.GetString(5440));
			e.Remove(StringPool.GetString(5454));
			e.Remove(StringPool.GetString(5482));
			e.Remove(StringPool.GetString(5514));
			e.Remove(StringPool.GetString(5562));
			e.Remove(StringPool.GetString(5590));
			e.Remove(StringPool.GetString(5632));
			e.Remove(StringPool.GetString(5652));
			e.Remove(StringPool.GetString(5674));
			e.Remove(StringPool.GetString(5696));
			e.Remove(StringPool.GetString(5716));
			e.Remove(StringPool.GetString(5744));
			e.Remove(StringPool.GetString(5782));
			e.Remove(StringPool.GetString(5802));
			e.Remove(StringPool.GetString(5818));
			e.Remove(StringPool.GetString(5830));
			e.Remove(StringPool.GetString(5846));
			e.Remove(StringPool.GetString(5882));
			e.Remove(StringPool.GetString(5930));
			e.Remove(StringPool.GetString(5976));
			e.Remove(StringPool.GetString(6026));
			e.Remove(StringPool.GetString(6056));
			e.Remove(StringPool.GetString(6082));
			e.Remove(StringPool.GetString(6118));
			e.Remove(StringPool.GetString(6158));
			e.Remove(StringPool.GetString(6184));
			base.PostFilterEvents(e);
		}
	}
}
