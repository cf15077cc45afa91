/*
 * Holds the built-in campaign as JSON written with single quotes and returns it with double
 * quotes. The campaign lists the levels, each level's timed enemy waves, and the prices of the
 * player's items. In debug mode every price becomes 1.
 */
using System.Text.RegularExpressions;

/// <summary>
/// The built-in story, used when no story file lies in persistentDataPath.
/// </summary>
public static class Default
{
	/// <summary>
	/// Each level's required holds the id of the level before it, or is empty. A wave sends
	/// quantity enemies of one kind and level between its start and end values.
	/// </summary>
	const string Story = @"{
	'challenges': [
		{ 'id': 'tutorial', 'levelfile': 'level0', 'required': '',
			'waves': [ { 'enemy': 'rhino', 'level': 0, 'quantity': 3, 'start': 1, 'end': 10 } ] },
		{ 'id': 'mainwall1', 'levelfile': 'level1', 'wall': 'MAIN WALL', 'day': 1, 'required': '', 'narration': 'chapter1',
			'waves': [ { 'enemy': 'rhino', 'level': 0, 'quantity': 5, 'start': 1, 'end': 20 },
				{ 'enemy': 'narval', 'level': 0, 'quantity': 2, 'start': 10, 'end': 25 } ] },
		{ 'id': 'mainwall2', 'levelfile': 'level2', 'wall': 'MAIN WALL', 'day': 2, 'required': 'mainwall1',
			'waves': [ { 'enemy': 'rhino', 'level': 1, 'quantity': 6, 'start': 1, 'end': 25 },
				{ 'enemy': 'toktok', 'level': 0, 'quantity': 3, 'start': 5, 'end': 20 },
				{ 'enemy': 'jellyfish', 'level': 0, 'quantity': 2, 'start': 15, 'end': 30 } ] },
		{ 'id': 'mainwall3', 'levelfile': 'level3', 'wall': 'MAIN WALL', 'day': 3, 'required': 'mainwall2',
			'waves': [ { 'enemy': 'narval', 'level': 1, 'quantity': 4, 'start': 1, 'end': 20 },
				{ 'enemy': 'spidermama', 'level': 0, 'quantity': 2, 'start': 10, 'end': 30 },
				{ 'enemy': 'ghostshark', 'level': 0, 'quantity': 2, 'start': 15, 'end': 35 } ] },
		{ 'id': 'mainwall4', 'levelfile': 'level4', 'wall': 'MAIN WALL', 'day': 4, 'required': 'mainwall3', 'boss': true,
			'waves': [ { 'enemy': 'rhino', 'level': 1, 'quantity': 4, 'start': 1, 'end': 15 },
				{ 'enemy': 'bigshell', 'level': 0, 'quantity': 1, 'start': 20, 'end': 20 } ] }
	],
	'player': {
		'bigGuns': [
			{ 'id': 'bg_vulcain', 'text': 'VULCAIN_GUN', 'fullName': 'Vulcain gun', 'prices': [0, 400, 800] }
		],
		'specialAbilities': [
			{ 'id': 'sa_timefreeze', 'text': 'TIMEFREEZE', 'fullName': 'Time freeze', 'prices': [0, 300, 600] },
			{ 'id': 'sa_jammer', 'text': 'JAMMER', 'fullName': 'Jammer', 'prices': [0, 300, 600] }
		],
		'upgrades': {
			'Damage': { 'id': 'up_damage', 'prices': [0, 100, 250, 500] },
			'Ammo': { 'id': 'up_ammo', 'prices': [0, 100, 250, 500] },
			'Armor': { 'id': 'up_armor', 'prices': [0, 150, 300] }
		},
		'dropChances': { 'bigGun': 0.05, 'specialAbility': 0.05 }
	}
}";

	/// <summary>
	/// The staging story (debug) is the same campaign with every price at 1.
	/// </summary>
	public static string getJSONStory(bool debug)
	{
		// Every single quote becomes a double quote, so no text in the story may contain an
		// apostrophe.
		var story = Story.Replace('\'', '"');
		if (debug)
		{
			// The outer pattern finds "prices": followed by one space and a bracketed list, such
			// as "prices": [0, 400, 800]. The inner pattern turns each run of digits into 1, which
			// gives [1, 1, 1], so the free level 0 also costs 1. dropChances is left unchanged.
			story = Regex.Replace(story, @"""prices"": \[[^\]]*\]", m => Regex.Replace(m.Value, @"\d+", "1"));
		}
		return story;
	}
}
