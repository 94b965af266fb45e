using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> Reads the game's item data from Resources/Items.json. </summary>
public class ParseObjects : MonoBehaviour
{
    public static ParseObjects instance;

    public ItemsData items;

    void Awake()
    {
        instance = this;
        items = JsonUtility.FromJson<ItemsData>(Resources.Load<TextAsset>("Items").text);
    }
}

[Serializable]
public class ItemsData
{
    public List<ItemTemplate> Items;
}
