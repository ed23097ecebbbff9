// Small working replacement for the localisation plug-in (I2.Loc): terms are read from the game's shipped
// Resources/Terms.json, a map from term to text.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static Dictionary<string, string> terms;

		public static bool TryGetTermTranslation(string term, out string translation)
		{
			if (terms == null)
			{
				terms = Resources.Load<Dictionary<string, string>>("Terms") ?? new Dictionary<string, string>();
			}
			return terms.TryGetValue(term, out translation);
		}
	}
}
