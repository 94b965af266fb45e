using System;
using System.IO;
using UnityEngine;

/// <summary> Save slots: each save and its time are kept in PlayerPrefs, its screenshot beside them. </summary>
public static class SaveLoad
{
    public static int GetCurrentSlot()
    {
        return PlayerPrefs.GetInt("CurrentSlot", -1);
    }

    public static void SetCurrentSlot(int slot)
    {
        PlayerPrefs.SetInt("CurrentSlot", slot);
    }

    /// <summary> An empty string means the slot is free. </summary>
    public static string GetSaveTimeSlot(int slot)
    {
        return PlayerPrefs.GetString("SaveTime" + slot, string.Empty);
    }

    public static void Save(int slot, SaveData data)
    {
        PlayerPrefs.SetString("Save" + slot, JsonUtility.ToJson(data));
        PlayerPrefs.SetString("SaveTime" + slot, DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
    }

    public static SaveData Load(int slot)
    {
        return JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString("Save" + slot));
    }

    public static Sprite LoadScreanShot(int slot)
    {
        string path = Path.Combine(Application.persistentDataPath, "ScreenShot" + slot + ".png");
        if (!File.Exists(path)) return null;

        Texture2D texture = new Texture2D(2, 2);
        texture.name = path;
        texture.LoadImage(File.ReadAllBytes(path));
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}

/// <summary> The player's parts as a save holds them; a new one is a new game's. </summary>
[Serializable]
public class SaveData
{
    public PlayerSkills skills = new PlayerSkills();
    public PlayerStats stats = new PlayerStats();
    public PlayerBalance balance = new PlayerBalance();
    public PlayerItemsColection bag = new PlayerItemsColection();
    public PlayerTutorial tutorial = new PlayerTutorial();
    public PlayerDifficult difficult = new PlayerDifficult();
}
