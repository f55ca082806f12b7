/*
 * Holds the current session's figures as static fields and keeps three kinds of record lists in
 * PlayerPrefs: one per level under LEVEL plus the level number, one under COMBO and one under
 * CAREER. Each list is a count stored under KEY_LOCAL_SCORE_COUNTER plus the list name, with
 * numbered entries under the _NAME, _SCORE and _DATE keys. Saving reads the whole list, adds the
 * new record, sorts it and writes back at most MAX_RECORD entries.
 */
using System;
using System.Collections;
using UnityEngine;

// The figures of the current session and the local record lists (per track, best combo, career),
// kept in PlayerPrefs best first.
public static class SkatingScore {

	public static int TOTAL_SCORE;
	public static int BEST_COMBO;
	public static int CAREER_TOTAL;
	public static int EXP_GAIN;
	public static int LEVEL_INDEX;
	public static int TRICK_LANDED;
	public static int TRICK_BAILED;
	public static int LONGEST_GRAB;
	public static int LONGEST_GRIND;
	public static int LONGEST_SLIDE;
	public static int LONGEST_MANU;
	public static bool HAS_SUBMITTED;

	// the leaderboard shows this many records
	const int MAX_RECORD = 15;

	public static void ResetRecord()
	{
		// LEVEL_INDEX is not cleared here and keeps its value across a reset.
		TOTAL_SCORE = BEST_COMBO = CAREER_TOTAL = EXP_GAIN = TRICK_LANDED = TRICK_BAILED = 0;
		LONGEST_GRAB = LONGEST_GRIND = LONGEST_SLIDE = LONGEST_MANU = 0;
		HAS_SUBMITTED = false;
	}

	public static void SaveLocalScore(string name, int level, int score) { SaveRecord("LEVEL" + level, name, score); }
	public static void SaveLocalCombo(string name, int combo) { SaveRecord("COMBO", name, combo); }
	public static void SaveLocalCareerScore(string name, int score) { SaveRecord("CAREER", name, score); }

	public static ArrayList GetLocalScore(int level) { return GetRecords("LEVEL" + level); }
	public static ArrayList GetLocalCombo() { return GetRecords("COMBO"); }
	public static ArrayList GetLocalCareer() { return GetRecords("CAREER"); }

	static ArrayList GetRecords(string list)
	{
		ArrayList records = new ArrayList();
		// A missing counter gives 0, so a list never saved comes back empty; missing entry keys
		// fall back to an empty string or 0.
		int count = PlayerPrefs.GetInt(CONST.KEY_LOCAL_SCORE_COUNTER + list, 0);
		for(int i = 0; i < count; i++)
		{
			RecordTemplate record = new RecordTemplate();
			record.name = PlayerPrefs.GetString(list + i + "_NAME", "");
			record.score = PlayerPrefs.GetInt(list + i + "_SCORE", 0);
			record.date = PlayerPrefs.GetString(list + i + "_DATE", "");
			records.Add(record);
		}
		return records;
	}

	static void SaveRecord(string list, string name, int score)
	{
		ArrayList records = GetRecords(list);
		RecordTemplate record = new RecordTemplate();
		record.name = name;
		record.score = score;
		// The date is stored as text in the device's current short date format.
		record.date = DateTime.Now.ToShortDateString();
		records.Add(record);
		// The order comes from RecordListSorter, and the new record is placed among the old ones
		// before the list is trimmed.
		records.Sort(new RecordListSorter());
		// For example, 15 stored records plus the new one make 16; after sorting only the first 15
		// are written, so the record that sorts last is dropped.
		int count = Mathf.Min(records.Count, MAX_RECORD);
		for(int i = 0; i < count; i++)
		{
			RecordTemplate r = (RecordTemplate)records[i];
			PlayerPrefs.SetString(list + i + "_NAME", r.name);
			PlayerPrefs.SetInt(list + i + "_SCORE", r.score);
			PlayerPrefs.SetString(list + i + "_DATE", r.date);
		}
		// The counter is written after the entries, and GetRecords ignores any entry beyond it.
		PlayerPrefs.SetInt(CONST.KEY_LOCAL_SCORE_COUNTER + list, count);
		PlayerPrefs.Save();
	}
}
