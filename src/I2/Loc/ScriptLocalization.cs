/*
 * Exposes localized strings for a fixed set of term keys as static properties. Each property
 * forwards its own key to a shared Get helper, which passes it to
 * LocalizationManager.GetTermTranslation and returns that result unchanged, without caching.
 */
using UnityEngine;
 
namespace I2.Loc
{
	/// <summary>
	/// Callers can use the named properties for known terms, or Get directly for keys not listed
	/// here.
	/// </summary>
	public static class ScriptLocalization
	{
		// Add localization functions
		public static string Get ( string Term, bool FixForRTL=false ) { return LocalizationManager.GetTermTranslation(Term, FixForRTL);}
		/// <summary>
		/// Each read repeats the lookup, so the text follows whatever language is current at access
		/// time. The key string matches the property name exactly, and the right-to-left fix is
		/// always off.
		/// </summary>
		public static string _BALLS  { get { return Get("_BALLS", false); } }
public static string _BASE  { get { return Get("_BASE", false); } }
public static string _CHARACTERS  { get { return Get("_CHARACTERS", false); } }
public static string _CLOTHES  { get { return Get("_CLOTHES", false); } }
public static string _CLOTHES_BALLS  { get { return Get("_CLOTHES_BALLS", false); } }
public static string _CLOTHES_BALLS_OTHERS  { get { return Get("_CLOTHES_BALLS_OTHERS", false); } }
public static string _CLOTHES_BALLS_SHIRTS  { get { return Get("_CLOTHES_BALLS_SHIRTS", false); } }
public static string _CLOTHES_BALLS_TROUSERS  { get { return Get("_CLOTHES_BALLS_TROUSERS", false); } }
public static string _CLOTHES_CLUBS_OTHERS  { get { return Get("_CLOTHES_CLUBS_OTHERS", false); } }
public static string _CLOTHES_CLUBS  { get { return Get("_CLOTHES_CLUBS", false); } }
public static string _CLOTHES_CLUBS_SHIRTS  { get { return Get("_CLOTHES_CLUBS_SHIRTS", false); } }
public static string _CLOTHES_CLUBS_TROUSERS  { get { return Get("_CLOTHES_CLUBS_TROUSERS", false); } }
public static string _CLOTHES_FIRE  { get { return Get("_CLOTHES_FIRE", false); } }
public static string _CLUBS  { get { return Get("_CLUBS", false); } }
public static string _COINS  { get { return Get("_COINS", false); } }
public static string _EQUIPPED  { get { return Get("_EQUIPPED", false); } }
public static string _FIRE  { get { return Get("_FIRE", false); } }
public static string _FREE  { get { return Get("_FREE", false); } }
public static string _GENERAL  { get { return Get("_GENERAL", false); } }
public static string _OWNED  { get { return Get("_OWNED", false); } }
/// <summary>
/// Unlike the others, this key has no leading underscore, so the term must exist under exactly this
/// name.
/// </summary>
public static string TIENDA  { get { return Get("TIENDA", false); } }
	}
}
