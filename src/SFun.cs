/*
 * Holds independent static helpers that share no state: hierarchy lookups, sprite-to-texture
 * copying, hex color conversion, a connectivity coroutine, anchor-based UI sizes, a language code,
 * PNG saving and terrain alphamap edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public static class SFun{

    /// <summary>
    /// The search includes inactive objects and the starting object itself, returns the first name
    /// match found, and returns null when nothing matches.
    /// </summary>
    public static GameObject getChildGameObject(this GameObject fromGameObject, string withName)
    {
        foreach (Transform t in fromGameObject.transform.GetComponentsInChildren<Transform>(true))
        {
            if (t.gameObject.name == withName) return t.gameObject;
        }
        return null;

    }
    /// <summary>
    /// A count of 0 returns the direct parent and 1 the grandparent; asking for more ancestors than
    /// exist throws on a null parent.
    /// </summary>
    public static GameObject getParentGameObject(GameObject fromGameObject,int count)
    {
        Transform parent = fromGameObject.transform.parent;
       for (int i = 0; i < count;i++)
        {
            parent = parent.transform.parent;
        }
        return parent.gameObject;
    }
    public static Texture2D textureFromSprite(Sprite sprite)
    {
        // Only a sprite narrower than its texture, such as an atlas entry, has its pixels copied
        // into a new texture, which needs a readable source. Otherwise the sprite's own texture
        // object is returned.
        if (sprite.rect.width != sprite.texture.width)
        {
            Texture2D newText = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x,
                                                    (int)sprite.textureRect.y,
                                                    (int)sprite.textureRect.width,
                                                    (int)sprite.textureRect.height);
            newText.SetPixels(newColors);
            newText.Apply();
            return newText;
        }
        else
            return sprite.texture;
    }
    /// <summary>
    /// Gives six uppercase hex digits with no alpha and no '#': (255, 128, 0) becomes "FF8000".
    /// </summary>
    public static string ColorToHex(Color32 color)
    {
        return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
    }
    /// <summary>
    /// Expects exactly eight digits in RRGGBBAA order, so a six-digit string throws at the alpha
    /// substring.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, a);
    }

    /// <summary>
    /// Must run through StartCoroutine; the callback gets true only when the request finishes with
    /// no error.
    /// </summary>
    public static IEnumerator checkInternetConnection(Action<bool> action)
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            action(false);
        }
        else
        {
            action(true);
        }
    }

    public static void moveInHierarchy(int delta, GameObject go)
    {
        int sibIndex = go.transform.GetSiblingIndex();
        go.transform.SetSiblingIndex(sibIndex + delta);
    }

   /// <summary>
   /// Uses only the anchor span times the screen size and ignores offsets: anchors from 0.25 to
   /// 0.75 on a 1920-pixel-wide screen give 960.
   /// </summary>
   public static Vector2 getSizeGameObject(GameObject go)
    {
       float fWidth = Screen.width * (go.GetComponent<RectTransform>().anchorMax.x - go.GetComponent<RectTransform>().anchorMin.x);
       float fHeight = Screen.height * (go.GetComponent<RectTransform>().anchorMax.y - go.GetComponent<RectTransform>().anchorMin.y);

        return new Vector2(fWidth, fHeight);
    }


    /// <summary>
    /// Multiplies the child's span by the parent's span: a 0.5 span inside a 0.5 span on a
    /// 1000-pixel screen gives 250.
    /// </summary>
    public static Vector2 getSizeGameObjectChild(GameObject goParent,GameObject goChild)
    {
        float fWidth = Screen.width * (goChild.GetComponent<RectTransform>().anchorMax.x - goChild.GetComponent<RectTransform>().anchorMin.x) *
            (goParent.GetComponent<RectTransform>().anchorMax.x - goParent.GetComponent<RectTransform>().anchorMin.x);
        float fHeight = Screen.height * (goChild.GetComponent<RectTransform>().anchorMax.y - goChild.GetComponent<RectTransform>().anchorMin.y) *
        (goParent.GetComponent<RectTransform>().anchorMax.y - goParent.GetComponent<RectTransform>().anchorMin.y);

        return new Vector2(fWidth, fHeight);
    }

    /// <summary>
    /// Only Russian maps to "ru"; every other language gives "en".
    /// </summary>
    public static string systemLangShort()
    {
        if (Application.systemLanguage.ToString().Equals("Russian"))
            return "ru";
            return "en";

    }

    /// <summary>
    /// ".png" is always appended. Off Android the path is relative to the working directory, while
    /// on Android it goes under persistentDataPath.
    /// </summary>
    public static void SaveTextureToFile(Texture2D texture, string fileName)
    {
        byte[] bytes = texture.EncodeToPNG();
        if (Application.platform != RuntimePlatform.Android)
        {
            System.IO.File.WriteAllBytes(fileName + ".png" , bytes);
        }
        else
        {
            Debug.Log("Android save file. path = " + Application.persistentDataPath + "/" + fileName + ".png");
            System.IO.File.WriteAllBytes (Application.persistentDataPath + "/" + fileName + ".png", bytes);
        }
    }
    /// <summary>
    /// Moves weight from one layer into another by keeping the larger of the two and then zeroing
    /// the source: a source of 0.6 and a target of 0.3 end as 0 and 0.6.
    /// </summary>
    public static void UpdateTerrainTexture(TerrainData terrainData, int textureNumberFrom, int textureNumberTo)
    {
        float[,,] map = terrainData.GetAlphamaps(0, 0, terrainData.alphamapWidth, terrainData.alphamapHeight);

        for (int x = 0; x < terrainData.alphamapWidth; x++)
        {
            for (int z = 0; z < terrainData.alphamapHeight; z++)
            {
                map[x, z, textureNumberTo] = Mathf.Max(map[x, z, textureNumberFrom], map[x, z, textureNumberTo]);
                map[x, z, textureNumberFrom] = 0;
            }
        }

        terrainData.SetAlphamaps(0, 0, map);
    }


    /// <summary>
    /// Paints every cell with only the chosen layer at full weight; an out-of-range level leaves
    /// every layer at 0.
    /// </summary>
    public static void LoadTerrain(TerrainData terrain_data, int texture_level)
    {
        float[,,] map = terrain_data.GetAlphamaps(0, 0, terrain_data.alphamapWidth, terrain_data.alphamapHeight);

        for (int i = 0; i < terrain_data.alphamapWidth; i++)
        {
            for (int j = 0; j < terrain_data.alphamapHeight; j++)
            {
                for (int layer = 0; layer < terrain_data.alphamapLayers; layer++)
                {	
                    if(layer == texture_level)
                        map[i, j, layer] = 1f;
                    else
                        map[i, j, layer] = 0f;
                }
            }
        }
        terrain_data.SetAlphamaps(0, 0, map);
    }
}
