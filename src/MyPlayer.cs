using System;
using UnityEngine;

public class MyPlayer : MonoBehaviour
{
    /// <summary> Food and energy lost per second. </summary>
    const float FOOD_RATE = 0.1f;
    const float ENERGY_RATE = 0.05f;

    public static MyPlayer instance;

    public bool inMenu;

    /// <summary> Vector3.zero means no bed or grave is set. </summary>
    public Vector3 bedPosition;
    public Vector3 diePosition;

    public PlayerSkills skills = new PlayerSkills();
    public PlayerStats stats = new PlayerStats();
    public PlayerBalance balance = new PlayerBalance();
    public PlayerItemsColection bag = new PlayerItemsColection();
    public PlayerTutorial tutorial = new PlayerTutorial();
    public PlayerDifficult difficult = new PlayerDifficult();

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // The admin panel sets its instance in Start, so its flags count once it has been opened.
        PanelAdmin admin = PanelAdmin.instance;

        for (int i = 0; i < skills.time.Length; i++)
        {
            skills.time[i] = admin != null && admin.InfinitySkill ? skills.coolDown[i] : skills.time[i] + Time.deltaTime;
        }

        if (admin == null || !admin.InfinityStat)
        {
            stats.SetStatValue(StatEnum.FOOD, stats.GetStatValue(StatEnum.FOOD) - FOOD_RATE * Time.deltaTime);
            stats.SetStatValue(StatEnum.ENERGY, stats.GetStatValue(StatEnum.ENERGY) - ENERGY_RATE * Time.deltaTime);
        }
    }

    /// <summary>
    /// Fills the stacks of the same item up to max_stack, then opens new stacks while the bag has
    /// room; what does not fit is not added. A load raises no event.
    /// </summary>
    public void AddItem(PlayerItemsTemplate item, bool isLoad)
    {
        int maxStack = item.itemInfo.max_stack;
        int left = item.count;

        foreach (PlayerItemsTemplate stack in bag.items)
        {
            if (stack.itemId != item.itemId || left <= 0) continue;

            int add = Math.Min(left, maxStack - stack.count);
            stack.count += add;
            left -= add;
        }

        while (left > 0 && bag.items.Count < bag.size)
        {
            int add = Math.Min(left, maxStack);
            bag.items.Add(PlayerItemsColection.ItemFoSave(item.itemId, add));
            left -= add;
        }

        int added = item.count - left;
        if (!isLoad && added > 0)
        {
            Events.instance.Raise(new EventItemUpdateCount { item = item, delta = added });
        }
    }

    public void DeleteItems()
    {
        foreach (PlayerItemsTemplate stack in bag.items)
        {
            Events.instance.Raise(new EventItemDelete { item = stack });
        }

        bag.items.Clear();
    }

    /// <summary> Empties the bag into one pile in the world at the player's position. </summary>
    public void DropAll()
    {
        GameObject drop = new GameObject("Drop");
        drop.transform.position = transform.position;
        drop.AddComponent<ItemsDrop>().items.AddRange(bag.items);

        DeleteItems();
    }
}

public enum SkillsEnum { Fireboll, Heal, Speed }

public enum StatEnum { HP, FOOD, ENERGY }

public enum Difficult { Easy, Normal, Hard }

[Serializable]
public class PlayerSkills
{
    public bool[] active = { false, false, false };
    public float[] coolDown = { 10, 20, 30 };

    /// <summary> Seconds since the last use; the skill is ready once it reaches the cooldown. </summary>
    public float[] time = { 10, 20, 30 };

    public bool GetSkillActive(SkillsEnum skill) { return active[(int)skill]; }
    public void SetSkillActive(SkillsEnum skill, bool value) { active[(int)skill] = value; }
    public float GetSkillCoolDown(SkillsEnum skill) { return coolDown[(int)skill]; }
    public void SetSkillTime(SkillsEnum skill, float value) { time[(int)skill] = value; }
}

[Serializable]
public class PlayerStats
{
    public float[] values = { 120, 100, 80 };
    public float[] maxValues = { 120, 100, 80 };

    public float GetStatValue(StatEnum stat) { return values[(int)stat]; }
    public float GetMaxValue(StatEnum stat) { return maxValues[(int)stat]; }

    public void SetStatValue(StatEnum stat, float value)
    {
        values[(int)stat] = Math.Clamp(value, 0, maxValues[(int)stat]);
    }
}

[Serializable]
public class PlayerBalance
{
    [SerializeField] private int _golds;

    public int golds
    {
        get { return _golds; }
        set
        {
            int delta = value - _golds;
            _golds = value;
            Events.instance.Raise(new EventUpdateBalance { delta = delta });
        }
    }
}

[Serializable]
public class PlayerTutorial
{
    public bool tutorialQuest;
}

[Serializable]
public class PlayerDifficult
{
    public Difficult difficult;
}
