/*
 * Loads a sprite from Resources by path, or null when none exists.
 */
using UnityEngine;

public static class MyLoad
{
    public static Sprite sprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }
}
