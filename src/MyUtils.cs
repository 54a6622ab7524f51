/*
 * Extension helpers that pick random items from collections, find audio sources by clip, blend UI
 * image colors, and store booleans in PlayerPrefs as 0 or 1.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class MyUtils
{
    /// <summary>
    /// Returns default(T) on an empty collection. The integer Random.Range leaves out its upper
    /// bound, so the index always falls in 0..Count-1.
    /// </summary>
    public static T RandomElement<T>(this ICollection<T> list)
    {
        if (list.Count < 1)
        {
            return default (T);
        }
        return list.ElementAt(Random.Range(0, list.Count));
    }
    public static GameObject RandomElementExceptionName(this ICollection<GameObject> list, string name)
    {
        if (list.Count < 1)
        {
            return null;
        }
        List<GameObject> t = new List<GameObject>();
        // Null entries and entries named name are dropped before the random pick, so if every
        // element matches, the result is null.
        foreach (GameObject element in list.Where(l => l != null && l.name != name))
        {
            t.Add(element);
        }
		if (t.Count < 1)
		{
			return null;
		}
        return t.RandomElement();
    }
    public static AudioSource GetElementAtName(this ICollection<AudioSource> list, string name)
    {
        if (list.Count < 1)
        {
            return null;
        }
        // Matches on the clip's name, so when several sources share a clip name, the first one is
        // returned.
        return list.FirstOrDefault(s => s.clip.name == name);   
    }
    public static AudioSource GetEmptySrc(this ICollection<AudioSource> list)
    {
        if (list.Count < 1)
        {
            return null;
        }
        return list.FirstOrDefault(s => s.clip == null); 
    }
    public static AudioSource GetNotPlaying (this ICollection<AudioSource> list)
    {
        if (list.Count < 1)
        {
            return null;
        }
        return list.FirstOrDefault(s => s.isPlaying == false);
    }
    public static void ToGray(this Image img, float time)
    {
        // time weights toward the current color: 0 sets gray outright, 1 keeps the color, and 0.5
        // lands midway.
        img.color = Color.Lerp(Color.gray, img.color, time);
    }
    public static void ToWhite(this Image img, float time)
    {
        img.color = Color.Lerp(Color.white, img.color, time);
    }
    public static void ToColor(this Image img, Color color, float time)
    {
        img.color = Color.Lerp(color, img.color, time);
    }
	public static void SaveBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static bool LoadBool(string name)
	{
		// A missing key is written as false, so later reads find it stored.
		if (!PlayerPrefs.HasKey(name))
		{
			SaveBool(name, false);
			return false;
		}
		return PlayerPrefs.GetInt(name) == 1;
	}
}
