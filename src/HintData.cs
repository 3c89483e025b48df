/*
 * The static constructor fills a fixed table that maps level keys "L_01" to "L_10" to ordered
 * arrays of text-only hints, so every image is null. Init has an empty body, but calling it forces
 * the type to initialize, which fills the table.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Все хинты для каждого идекса уровня
/// </summary>
public class HintData
{
	/// <summary>
	/// The getter returns the shared dictionary itself, so callers can change entries, and each
	/// IsOpened flag persists on the shared Hint objects.
	/// </summary>
	public static Dictionary<string, Hint[]> Hints { get { return hints; } }
	private static readonly Dictionary<string, Hint[]> hints;
	
	public static void Init(){}
	
	static HintData()
	{
		hints = new Dictionary<string, Hint[]>();
		hints.Add("L_01", new Hint[]{
				new Hint("Make an offer to Salma."),
				new Hint("Make an offer again."),
				new Hint("Pay to write an article for Salma.")});
		hints.Add("L_02", new Hint[]{
				new Hint("Build a fence around house."),
				new Hint("Take a golf club."),
				new Hint("Hit the flag!")});
		hints.Add("L_03", new Hint[]{
				new Hint("Take a phone."),
				new Hint("Call to Putin.")});
		hints.Add("L_04", new Hint[]{
				new Hint("Send a message to Merkel."),
				new Hint("Stop Merkel by her assistant."),
				new Hint("Charge assistant's finger by his own resource."),
				new Hint("Attach Merkel!")});
		hints.Add("L_05", new Hint[]{
				new Hint("Put on earphones to Medvedev."),
				new Hint("Direct light to Medvedev.")});
		hints.Add("L_06", new Hint[]{
				new Hint("Take the spoon."),
				new Hint("Charge the spoon by food."),
				new Hint("Push food to Methew!")});
		hints.Add("L_07", new Hint[]{
				new Hint("Attach the portrait to the door.")});
		hints.Add("L_08", new Hint[]{
				new Hint("Get the badge from Bush's pocket."),
				new Hint("Attach the badge to Bush."),
				new Hint("Hide Arnold.")});
		hints.Add("L_09", new Hint[]{
				new Hint("Stand up Muntazar."),
				new Hint("Push a boot to Bush!"),
				new Hint("Push a boot again!")});
		hints.Add("L_10", new Hint[]{
				new Hint("Open the door."),
				new Hint("Sit down at the piano."),
				new Hint("Start playing."),
				new Hint("Stop playing."),
				new Hint("Stand up and dance!")});
	}

	public static Hint[] GetHint(string key)
	{
		
		// An unknown key gives null, not an empty array. A null key throws in ContainsKey.
		return hints.ContainsKey(key) ? hints[key] : null;
	}

}
