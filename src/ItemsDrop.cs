using System.Collections.Generic;
using UnityEngine;

/// <summary> A pile of items dropped into the world. </summary>
public class ItemsDrop : MonoBehaviour
{
    public List<PlayerItemsTemplate> items = new List<PlayerItemsTemplate>();
}
