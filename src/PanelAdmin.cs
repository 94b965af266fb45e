/*
 * Debug cheat panel that reads and edits live game state: items, skills, stats, gold, bag size,
 * time of day, weather, console and FPS overlays. Show opens it only in debug builds and first
 * copies the current state into every control through UpdateAll. The OnValueChanged and Btn
 * methods are UI callbacks that write control values back into MyPlayer.instance, TOD_Sky or
 * weatherUpdater. The item dropdown is filled once in Start, and its option order follows
 * ParseObjects.instance.items.Items, so a dropdown index is used directly as an index into that
 * list.
 */
using System.Globalization;
using UnityEngine.UI;
using UnityEngine;

public class PanelAdmin : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it stays null until this object has run Start once.
    /// </summary>
    public static PanelAdmin instance;

    public GameObject Back;

    [Header("Items")]
    public Dropdown itemDropDown;
    public InputField itemInputField;

    [Header("Skills")]
    public bool InfinitySkill;
    public Toggle ToggleInfinitySkill;
    public Toggle ToggleSkillFireboll;
    public Toggle ToggleSkillHeal;
    public Toggle ToggleSkillSpeed;

    [Header("Stats")]
    public bool InfinityStat;
    public Toggle ToggleInfinityStat;
    public Slider sliderHP;
    public Slider sliderFood;
    public Slider sliderEnergy;

    [Header("Set gold")]
    public InputField goldInputField;

    [Header("Bag size")]
    public InputField bagSizeInputField;

    [Header("IK")]
    public Toggle ToggleUseIK;

    [Header("Time")]
    public InputField timeInputField;

    [Header("Weather")]
    public WeatherUpdateer weatherUpdater;
    public Toggle ToggleUseCustomWeather;
    public Toggle ToggleRainNow;
    public Dropdown weatherDropDown;
    public Dropdown cloudDropDown;

    [Header("Console")]
    public Toggle ToggleUseConsole;
    public GameObject consoleObj;

    [Header("FPS")]
    public Toggle ToggleUseFPS;
    public GameObject fpsObj;

    public void Show()
    {
        // Outside debug builds Show does nothing, so the panel and its backdrop stay hidden.
        if (BuildSettings.isDebug)
        {
            Back.SetActive(true);
            gameObject.SetActive(true);

            UpdateAll();
        }
    }

    public void Hide()
    {
        Back.SetActive(false);
        gameObject.SetActive(false);
    }

    void Start()
    {
        instance = this;
        FillItemDropDown();
    }

    void UpdateAll()
    {
        UpdateToggleSkill();
        UpdateSliderStat();
        UpdateGold();
        UpdateBag();
        UpdateTime();
        UpdateToggleUseCustomWeather();
        UpdateToggleRainNow();
        UpdateToggleConsole();
        UpdateToggleFPS();

        // The two infinity toggles are refreshed after everything else and only copy this panel's
        // own flags, not player state.
        UpdateToggleInfinitySkill();
        UpdateToggleInfinityStat();
    }

    /// <summary>
    /// Builds one option per item, with text "itemId localized name" and the item icon, then
    /// selects the first entry by hand. The list must not be empty, because options[0] is read
    /// straight after the loop.
    /// </summary>
    private void FillItemDropDown()
    {
        itemDropDown.ClearOptions();

        foreach (ItemTemplate item in ParseObjects.instance.items.Items)
        {
            Dropdown.OptionData option = new Dropdown.OptionData();
            option.text = item.itemId + " " + item.GetNameLocalization();
            option.image = item.GetIcon();
            itemDropDown.options.Add(option);
        }

        itemDropDown.value = 0;
        itemDropDown.captionText.text = itemDropDown.options[itemDropDown.value].text;
        itemDropDown.captionImage.sprite = itemDropDown.options[itemDropDown.value].image;
    }

    public void ItemDropDownOnValueChanged()
    {
        // The dropdown index matches the item list index because FillItemDropDown adds options in
        // list order; the amount field is preset to the item's max stack.
        int count = ParseObjects.instance.items.Items[itemDropDown.value].max_stack;
        itemInputField.text = count.ToString();
    }

    public void BtnAddItem()
    {
        int itemId = ParseObjects.instance.items.Items[itemDropDown.value].itemId;
        // int.Parse throws on an empty or non-numeric field, so the item is only added for a whole
        // number.
        int count = int.Parse(itemInputField.text);
        // The second argument is passed as false; what it switches is decided inside AddItem.
        MyPlayer.instance.AddItem(PlayerItemsColection.ItemFoSave(itemId, count), false);
    }

    public void BtnDropAll()
    {
        MyPlayer.instance.DropAll();
    }

    public void BtnRemoveAll()
    {
        MyPlayer.instance.DeleteItems();
    }

    void UpdateToggleSkill()
    {
        ToggleSkillFireboll.isOn = MyPlayer.instance.skills.GetSkillActive(SkillsEnum.Fireboll);
        ToggleSkillHeal.isOn = MyPlayer.instance.skills.GetSkillActive(SkillsEnum.Heal);
        ToggleSkillSpeed.isOn = MyPlayer.instance.skills.GetSkillActive(SkillsEnum.Speed);
    }

    void UpdateToggleInfinitySkill()
    {
        ToggleInfinitySkill.isOn = InfinitySkill;
    }

    public void ToggleInfinitySkillOnValueChanged()
    {
        InfinitySkill = ToggleInfinitySkill.isOn;
    }

    public void ToggleSkillFirebollOnValueChanged()
    {
        MyPlayer.instance.skills.SetSkillActive(SkillsEnum.Fireboll, ToggleSkillFireboll.isOn);
        // The NewSkill event is raised whether the toggle turned the skill on or off.
        WorldEvents.NewSkill(SkillsEnum.Fireboll);
    }
    public void ToggleSkillHealOnValueChanged()
    {
        MyPlayer.instance.skills.SetSkillActive(SkillsEnum.Heal, ToggleSkillHeal.isOn);
        WorldEvents.NewSkill(SkillsEnum.Heal);
    }
    public void ToggleSkillSpeedOnValueChanged()
    {
        MyPlayer.instance.skills.SetSkillActive(SkillsEnum.Speed, ToggleSkillSpeed.isOn);
        WorldEvents.NewSkill(SkillsEnum.Speed);
    }
    /// <summary>
    /// Sets each of the three skills' timers to its own cooldown value, taken from
    /// GetSkillCoolDown.
    /// </summary>
    public void ResetSkillCD()
    {
        float value;

        SkillsEnum skill = SkillsEnum.Fireboll;
        value = MyPlayer.instance.skills.GetSkillCoolDown(skill);
        MyPlayer.instance.skills.SetSkillTime(skill, value);

        skill = SkillsEnum.Heal;
        value = MyPlayer.instance.skills.GetSkillCoolDown(skill);
        MyPlayer.instance.skills.SetSkillTime(skill, value);

        skill = SkillsEnum.Speed;
        value = MyPlayer.instance.skills.GetSkillCoolDown(skill);
        MyPlayer.instance.skills.SetSkillTime(skill, value);
    }

    /// <summary>
    /// Sliders hold a fraction of the maximum: 50 HP out of a 100 max gives 0.5.
    /// </summary>
    void UpdateSliderStat()
    {
        float value;

        value = MyPlayer.instance.stats.GetStatValue(StatEnum.HP) / MyPlayer.instance.stats.GetMaxValue(StatEnum.HP);
        sliderHP.value = value;

        value = MyPlayer.instance.stats.GetStatValue(StatEnum.FOOD) / MyPlayer.instance.stats.GetMaxValue(StatEnum.FOOD);
        sliderFood.value = value;

        value = MyPlayer.instance.stats.GetStatValue(StatEnum.ENERGY) / MyPlayer.instance.stats.GetMaxValue(StatEnum.ENERGY);
        sliderEnergy.value = value;
    }

    void UpdateToggleInfinityStat()
    {
        ToggleInfinityStat.isOn = InfinityStat;
    }

    public void ToggleInfinityStatOnValueChanged()
    {
        InfinityStat = ToggleInfinityStat.isOn;
    }

    public void SliderHPOnValueChanged()
    {
        // Turns the fraction back into an absolute value: slider 0.5 with max 100 stores 50 HP.
        float value = sliderHP.value * MyPlayer.instance.stats.GetMaxValue(StatEnum.HP);
        MyPlayer.instance.stats.SetStatValue(StatEnum.HP, value);
    }

    public void SliderFoodOnValueChanged()
    {
        float value = sliderFood.value * MyPlayer.instance.stats.GetMaxValue(StatEnum.FOOD);
        MyPlayer.instance.stats.SetStatValue(StatEnum.FOOD, value);
    }

    public void SliderEnergyOnValueChanged()
    {
        float value = sliderEnergy.value * MyPlayer.instance.stats.GetMaxValue(StatEnum.ENERGY);
        MyPlayer.instance.stats.SetStatValue(StatEnum.ENERGY, value);
    }

    void UpdateGold()
    {
        goldInputField.text = MyPlayer.instance.balance.golds.ToString();
    }

    public void BtnSetGold()
    {
        // int.Parse throws on text that is not a whole number, leaving the gold unchanged.
        int gold = int.Parse(goldInputField.text);
        MyPlayer.instance.balance.golds = gold;
    }

    void UpdateBag()
    {
        bagSizeInputField.text = MyPlayer.instance.bag.size.ToString();
    }

    public void BtnBagSize()
    {
        // int.Parse throws on text that is not a whole number, leaving the bag size unchanged.
        int bag = int.Parse(bagSizeInputField.text);
        MyPlayer.instance.bag.size = bag;
    }

    void UpdateTime()
    {
        timeInputField.text = TOD_Sky.Instance.Cycle.Hour.ToString();
    }

    public void BtnSetTime()
    {
        string value = timeInputField.text;
        // Commas become dots so that "13,5" and "13.5" both parse to 13.5 under the invariant
        // culture.
        value = value.Replace(",", ".");
        float time = float.Parse(value, CultureInfo.InvariantCulture);
        TOD_Sky.Instance.Cycle.Hour = time;
    }

    void UpdateToggleUseCustomWeather()
    {
        ToggleUseCustomWeather.isOn = weatherUpdater.use;
    }

    void UpdateToggleRainNow()
    {
        ToggleRainNow.isOn = weatherUpdater.isRainNow;
    }

    /// <summary>
    /// Turning custom weather on pushes the current rain, weather and cloud selections into the
    /// updater at once, so it does not keep stale values.
    /// </summary>
    public void ToggleUseCustomWeatherOnValueChanged()
    {
        weatherUpdater.use = ToggleUseCustomWeather.isOn;

        if (weatherUpdater.use)
        {
            ToggleRainNowOnValueChanged();
            WeatherDropDownOnValueChanged();
            CloudDropDownOnValueChanged();
        }
    }

    public void ToggleRainNowOnValueChanged()
    {
        weatherUpdater.isRainNow = ToggleRainNow.isOn;
    }

    public void WeatherDropDownOnValueChanged()
    {
        // The weather dropdown index is used directly as an index into TOD_Weather.weathers.
        weatherUpdater.Weather = TOD_Weather.weathers[weatherDropDown.value].Weather;
    }

    public void CloudDropDownOnValueChanged()
    {
        // The cloud dropdown is offset by one: index 0 selects enum value 1, index 1 selects value
        // 2.
        weatherUpdater.Clouds = (TOD_CloudType)(cloudDropDown.value + 1);
    }

    void UpdateToggleConsole()
    {
        // The toggle mirrors whether the console object is active itself, ignoring its parents.
        ToggleUseConsole.isOn = consoleObj.activeSelf;
    }

    public void ToggleConsoleOnValueChanged()
    {
        consoleObj.SetActive(ToggleUseConsole.isOn);
    }
    
    void UpdateToggleFPS()
    {
        ToggleUseFPS.isOn = fpsObj.activeSelf;
    }

    public void ToggleFPSOnValueChanged()
    {
        fpsObj.SetActive(ToggleUseFPS.isOn);
    }
}
