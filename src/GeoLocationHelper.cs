/*
 * Maps the current region's two-letter ISO code to a DetectedCountry, with nine named countries
 * and OTHER for every other code; Awake stores the instance in geoLocationHelper.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// Tells which country the player is in, from the machine's region setting.
/// </summary>
public class GeoLocationHelper : MonoBehaviour {

	public enum DetectedCountry { GERMAN, FRENCH, ITALIAN, USA, JAPAN, KOREA, AUSTRALIA, CANADA, UK, OTHER }

	public static GeoLocationHelper geoLocationHelper;

	void Awake() {
		geoLocationHelper = this;
	}

	public DetectedCountry ReturnCountryForShare() {
		// The codes must match exactly, as the uppercase codes RegionInfo gives: "GB" gives UK,
		// while "NL" falls through to OTHER.
		switch (RegionInfo.CurrentRegion.TwoLetterISORegionName) {
			case "DE": return DetectedCountry.GERMAN;
			case "FR": return DetectedCountry.FRENCH;
			case "IT": return DetectedCountry.ITALIAN;
			case "US": return DetectedCountry.USA;
			case "JP": return DetectedCountry.JAPAN;
			case "KR": return DetectedCountry.KOREA;
			case "AU": return DetectedCountry.AUSTRALIA;
			case "CA": return DetectedCountry.CANADA;
			case "GB": return DetectedCountry.UK;
		}
		return DetectedCountry.OTHER;
	}
}
