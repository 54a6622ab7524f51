/*
 * Checks helpers that run without a loaded scene: string lookups keyed on the LANG variable, the
 * GOStack pool, SFun's hierarchy, texture, colour, UI-size and terrain helpers, list and audio
 * extension methods, Image fades, and the saved flags and cash. Language cases go through
 * InLanguage, which sets LANG for one check and puts the English default back afterwards. Objects
 * are built directly and destroyed at the end of their test, and the saves test starts from
 * PlayerPrefs.DeleteAll so keys from earlier tests do not leak in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs that need no scene: language lookups, the object pool, SFun, MyUtils and the cash.
public class HelperTests
{
    static void InLanguage(string lang, Action check)
    {
        // The lookups are expected to follow LANG at call time, since each check runs right after
        // it changes.
        Environment.SetEnvironmentVariable("LANG", lang);
        // The finally puts LANG back to English even when an assertion throws, so a failed check
        // does not leave later tests in another language.
        try { check(); }
        finally { Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8"); }
    }

    [Fact]
    public void LocalizationGivesRussianForRussianAndUkrainianAndEnglishElse()
    {
        // With LANG in English, a known key gives English, and an unknown key gives the fixed text
        // parse error rather than the key.
        Assert.Equal("Yes", Localization.inst.GetString("do"));
        Assert.Equal("parse error", Localization.inst.GetString("nothing"));
        InLanguage("ru_RU.UTF-8", () => Assert.Equal("Да", Localization.inst.GetString("do")));
        // Ukrainian also maps to Russian here, unlike LanguageController below; German falls back
        // to English.
        InLanguage("uk_UA.UTF-8", () => Assert.Equal("Да", Localization.inst.GetString("do")));
        InLanguage("de_DE.UTF-8", () => Assert.Equal("Yes", Localization.inst.GetString("do")));
    }

    [Fact]
    public void LanguageControllerGivesRussianForRussianOnlyAndUnknownCodesBack()
    {
        Assert.Equal("Start engine", LanguageController.GetString("tutor1"));
        // Unknown codes come back unchanged, where Localization gives parse error instead.
        Assert.Equal("tutor9", LanguageController.GetString("tutor9"));
        InLanguage("ru_RU.UTF-8", () => Assert.Equal("Запусти двигатель", LanguageController.GetString("tutor1")));
        // Only Russian switches this lookup, and systemLangShort agrees: ru for Russian, en for
        // Ukrainian.
        InLanguage("uk_UA.UTF-8", () => Assert.Equal("Start engine", LanguageController.GetString("tutor1")));
        InLanguage("ru_RU.UTF-8", () => Assert.Equal("ru", SFun.systemLangShort()));
        InLanguage("uk_UA.UTF-8", () => Assert.Equal("en", SFun.systemLangShort()));
    }

    [Fact]
    public void PoolHandsOutInactiveClonesAndGrowsWhenAllAreInUse()
    {
        var parent = new GameObject("pool");
        // The pool starts with two clones of the bullet object, kept under parent.
        var pool = new GOStack(parent, new GameObject("bullet"), 2);
        GameObject first = pool.Get();
        Assert.False(first.activeSelf);
        Assert.Same(parent.transform, first.transform.parent);
        // A clone that is still inactive counts as free, so asking again without activating it
        // returns the same one.
        Assert.Same(first, pool.Get());
        first.SetActive(true);
        GameObject second = pool.Get();
        Assert.NotSame(first, second);
        second.SetActive(true);
        // Both starting clones are now active, so this Get has to grow the pool with a new clone,
        // also parented under the pool object.
        GameObject third = pool.Get();
        Assert.NotSame(first, third);
        Assert.NotSame(second, third);
        Assert.Same(parent.transform, third.transform.parent);
        third.SetActive(true);
        // Reset deactivates the grown clone as well as the first two, freeing them for reuse.
        pool.Reset();
        Assert.False(first.activeSelf || second.activeSelf || third.activeSelf);
        UnityEngine.Object.Destroy(parent);
    }

    [Fact]
    public void HierarchyLookupsFindInactiveChildrenAndAncestors()
    {
        var root = new GameObject("root");
        var child = new GameObject("child");
        child.transform.SetParent(root.transform);
        var leaf = new GameObject("leaf");
        leaf.transform.SetParent(child.transform);
        // Deactivating the middle object checks that the name search still reaches inactive
        // descendants.
        child.SetActive(false);
        Assert.Same(leaf, root.getChildGameObject("leaf"));
        // The search includes the starting object itself and gives null when no name matches.
        Assert.Same(root, root.getChildGameObject("root"));
        Assert.Null(root.getChildGameObject("none"));
        // The number counts steps above the direct parent: 0 gives child, 1 gives root.
        Assert.Same(child, SFun.getParentGameObject(leaf, 0));
        Assert.Same(root, SFun.getParentGameObject(leaf, 1));
        var other = new GameObject("other");
        other.transform.SetParent(child.transform);
        // With leaf and other both under child, index 1 is the second slot, which the assertion
        // reads back.
        SFun.moveInHierarchy(1, leaf);
        Assert.Equal(1, leaf.transform.GetSiblingIndex());
        UnityEngine.Object.Destroy(root);
    }

    [Fact]
    public void SpriteTextureIsCutFromAnAtlasAndSavedAsPng()
    {
        var atlas = new Texture2D(4, 4);
        // Pixel i gets red i/16, filled row by row from the bottom, so pixel (x, y) holds (4y +
        // x)/16.
        atlas.SetPixels(Enumerable.Range(0, 16).Select(i => new Color(i / 16f, 0, 0)).ToArray());
        Texture2D cut = SFun.textureFromSprite(Sprite.Create(atlas, new Rect(1, 2, 2, 2), new Vector2(0, 0)));
        // The rect starts at x 1, y 2 and is 2 by 2, so it covers indices 9 and 10 in row 2 and 13
        // and 14 in row 3.
        Assert.Equal(new[] { 9, 10, 13, 14 }.Select(i => i / 16f), cut.GetPixels(0, 0, 2, 2).Select(c => c.r));
        // A sprite covering the whole atlas gets the atlas itself back, not a copy.
        Assert.Same(atlas, SFun.textureFromSprite(Sprite.Create(atlas, new Rect(0, 0, 4, 4), new Vector2(0, 0))));

        string file = Path.Combine(Path.GetTempPath(), "cut" + Environment.ProcessId);
        SFun.SaveTextureToFile(cut, file);
        // SaveTextureToFile appends .png to the path it is given, so the file is read back under
        // that name.
        byte[] png = File.ReadAllBytes(file + ".png");
        File.Delete(file + ".png");
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        Assert.Equal(2, png[19]);
        Assert.Equal(2, png[23]);
    }

    [Fact]
    public void HexColoursAndUiSizes()
    {
        // ColorToHex writes only red, green and blue, so the alpha of 7 is dropped.
        Assert.Equal("FF8000", SFun.ColorToHex(new Color32(255, 128, 0, 7)));
        // Eight digits carry an alpha too; four digits are rejected with an ArgumentException or a
        // subclass of it.
        Color32 c = SFun.HexToColor("FF800080");
        Assert.Equal(new byte[] { 255, 128, 0, 128 }, new[] { c.r, c.g, c.b, c.a });
        Assert.ThrowsAny<ArgumentException>(() => SFun.HexToColor("FF80"));

        var parent = new GameObject("panel", typeof(RectTransform));
        var child = new GameObject("button", typeof(RectTransform));
        foreach (var rect in new[] { parent.GetComponent<RectTransform>(), child.GetComponent<RectTransform>() })
        {
            rect.anchorMin = new Vector2(0.25f, 0.5f);
            rect.anchorMax = new Vector2(0.75f, 1);
        }
        // The anchors span half the width and half the height, so the panel measures half the
        // screen each way.
        Assert.Equal(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f), SFun.getSizeGameObject(parent));
        // The child's anchors are applied inside the parent's size, 0.5 of 0.5 giving a quarter of
        // the screen, even though child is never parented in the hierarchy.
        Assert.Equal(new Vector2(Screen.width * 0.25f, Screen.height * 0.25f), SFun.getSizeGameObjectChild(parent, child));
        UnityEngine.Object.Destroy(parent);
        UnityEngine.Object.Destroy(child);
    }

    [Fact]
    public void TerrainPaintMovesTheLargerWeightAndFillsOneLayer()
    {
        // A 2 by 2 alphamap with three layers.
        var terrain = new TerrainData(2, 2, 3);
        float[,,] map = terrain.GetAlphamaps(0, 0, 2, 2);
        map[0, 0, 0] = 0.6f; map[0, 0, 1] = 0.3f;
        map[1, 1, 0] = 0.2f; map[1, 1, 1] = 0.7f;
        terrain.SetAlphamaps(0, 0, map);
        // At each point layer 1 ends with the larger of the two weights and layer 0 with zero: 0.6
        // and 0.3 become 0 and 0.6, and 0.2 and 0.7 become 0 and 0.7.
        SFun.UpdateTerrainTexture(terrain, 0, 1);
        map = terrain.GetAlphamaps(0, 0, 2, 2);
        Assert.Equal(new[] { 0f, 0.6f, 0f, 0.7f }, new[] { map[0, 0, 0], map[0, 0, 1], map[1, 1, 0], map[1, 1, 1] });

        // LoadTerrain fills the given layer with 1 and clears the others, checked here at one
        // point.
        SFun.LoadTerrain(terrain, 2);
        map = terrain.GetAlphamaps(0, 0, 2, 2);
        Assert.Equal(new[] { 0f, 0f, 1f }, new[] { map[1, 0, 0], map[1, 0, 1], map[1, 0, 2] });
        // A layer number past the three that exist leaves every weight at zero, so the whole map
        // sums to 0.
        SFun.LoadTerrain(terrain, 5);
        Assert.Equal(0f, terrain.GetAlphamaps(0, 0, 2, 2).Cast<float>().Sum());
    }

    [Fact]
    public void RandomPicksSkipNamesAndEmptyLists()
    {
        var a = new GameObject("a");
        var b = new GameObject("b");
        Assert.Null(new List<GameObject>().RandomElement());
        // The named object and the null entry are both passed over, leaving b as the pick.
        Assert.Same(b, new List<GameObject> { a, null, b }.RandomElementExceptionName("a"));
        // When nothing but the named object is left, the pick is null, as it is for an empty list.
        Assert.Null(new List<GameObject> { a }.RandomElementExceptionName("a"));
        Assert.Null(new List<GameObject>().RandomElementExceptionName("a"));
        // 400 draws from four values are expected to hit each of them, which checks that the pick
        // reaches both ends of the array.
        Assert.Equal(new[] { 0, 1, 2, 3 }, Enumerable.Range(0, 400).Select(_ => new[] { 0, 1, 2, 3 }.RandomElement()).Distinct().OrderBy(i => i));
        UnityEngine.Object.Destroy(a);
        UnityEngine.Object.Destroy(b);
    }

    [Fact]
    public void AudioLookupsByClipNameEmptySourceAndNotPlaying()
    {
        var go = new GameObject("audio");
        AudioSource horn = go.AddComponent<AudioSource>(), empty = go.AddComponent<AudioSource>();
        horn.clip = AudioClip.Create("horn", 8000, 1, 8000, false);
        var sources = new List<AudioSource> { horn, empty };
        // Sources are matched by their clip's name; the one with no clip counts as empty.
        Assert.Same(horn, sources.GetElementAtName("horn"));
        Assert.Same(empty, sources.GetEmptySrc());
        horn.Play();
        // Once horn plays, the only idle source is the empty one, and an empty list gives null.
        Assert.Same(empty, sources.GetNotPlaying());
        Assert.Null(new List<AudioSource>().GetNotPlaying());
        UnityEngine.Object.Destroy(go);
    }

    [Fact]
    public void ColourFadesWeightTheCurrentColour()
    {
        var image = new GameObject("image", typeof(RectTransform)).AddComponent<Image>();
        image.color = new Color(1, 0, 0);
        // The weight keeps that share of the current colour and takes the rest from the target: at
        // 0.5, red blends with gray 0.5 into 0.75, 0.25, 0.25.
        image.ToGray(0.5f);
        Assert.Equal(new Color(0.75f, 0.25f, 0.25f), image.color);
        // Weight 0 takes the target fully, while weight 1 below keeps the current white and
        // ignores the blue.
        image.ToWhite(0);
        Assert.Equal(Color.white, image.color);
        image.ToColor(new Color(0, 0, 1), 1);
        Assert.Equal(Color.white, image.color);
        UnityEngine.Object.Destroy(image.gameObject);
    }

    [Fact]
    public void SavedBoolsAndCashStartAtZeroAndAreKept()
    {
        PlayerPrefs.DeleteAll();
        // Loading a missing key gives false and also writes the key, so it exists afterwards.
        Assert.False(MyUtils.LoadBool("sound"));
        Assert.True(PlayerPrefs.HasKey("sound"));
        MyUtils.SaveBool("sound", true);
        Assert.True(MyUtils.LoadBool("sound"));
        // Only a stored 1 reads as true; other numbers such as 2 read false.
        PlayerPrefs.SetInt("sound", 2);
        Assert.False(MyUtils.LoadBool("sound"));

        // With the prefs wiped, cash reads 0 and its key is created on reading; adding to it saves
        // the new total at once.
        Assert.Equal(0, GlobalObserver.inst.Cash);
        Assert.True(PlayerPrefs.HasKey("cash"));
        GlobalObserver.inst.Cash += 15;
        Assert.Equal(15, PlayerPrefs.GetInt("cash"));
    }
}
