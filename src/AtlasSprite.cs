/*
 * Loads every sprite under one Resources path at construction and indexes it by name without
 * extension. GetSprite returns the sprite stored under that name, or logs the name and returns
 * null when it is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class AtlasSprite
{
    private Dictionary<string, Sprite> spriteDic;

    public AtlasSprite(string path)
    {
        spriteDic = new Dictionary<string, Sprite>();
        LoadSprite(path);
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so two sprites whose names match once the extension
    /// is stripped stop the load.
    /// </summary>
    private void LoadSprite(string path)
    {
        // ロードしたアトラス
        Sprite[] sprites = Resources.LoadAll<Sprite>(path);

        // Dictionaryに登録
        foreach (Sprite s in sprites)
            spriteDic.Add(Path.GetFileNameWithoutExtension(s.name), s);

    }

    /// <summary>
    /// スプライトの取得
    /// </summary>
    /// <param name="imgName">画像の名前（拡張子はなし）</param>
    public Sprite GetSprite(string imgName)
    {
        if (!spriteDic.ContainsKey(imgName))
        {
            Debug.Log("以下のspriteが見つかりません: " + imgName);
            return null;
        }
        return spriteDic[imgName];
    }
}
