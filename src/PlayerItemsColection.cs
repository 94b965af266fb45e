/*
 * Holds the bag's stacks and builds stack entries. Each entry is joined to its item data from
 * ParseObjects, which must have loaded first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> The bag: size is counted in stacks. </summary>
[Serializable]
public class PlayerItemsColection
{
    public int size = 20;
    public List<PlayerItemsTemplate> items = new List<PlayerItemsTemplate>();

    public static PlayerItemsTemplate ItemFoSave(int itemId, int count)
    {
        PlayerItemsTemplate item = new PlayerItemsTemplate();
        item.itemId = itemId;
        item.count = count;
        // An id missing from the item data leaves itemInfo null.
        item.itemInfo = ParseObjects.instance.items.Items.Find(i => i.itemId == itemId);
        return item;
    }
}

[Serializable]
public class PlayerItemsTemplate
{
    public int itemId;
    public int count;

    /// <summary>
    /// A save keeps only id and count, so loading rebuilds itemInfo through ItemFoSave.
    /// </summary>
    [NonSerialized] public ItemTemplate itemInfo;
}

[Serializable]
public class ItemTemplate
{
    public int itemId;
    public string name;
    public string icon;
    public int max_stack;

    public string GetNameLocalization() { return name; }
    public Sprite GetIcon() { return MyLoad.sprite(icon); }
}
