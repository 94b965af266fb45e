// The Unity player's part: builds the game's scene in code, wired as the scene wires it, steps
// frames and runs typed commands. Program and the tests use it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using RootMotion;
using Survival.Interface.Game;
using Survival.Interface.Game.AfterResurrect;
using Survival.Interface.Game.NewItem;
using Survival.Interface.Game.Shop;
using Survival.Interface.Game.Tutorial;
using Survival.Interface.Menu;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All state is static, so only one scene exists at a time. Build must run before Find or Do can
/// reach any object.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Length of every simulated frame: Do steps one, and Wait steps about 20 per second.
    /// </summary>
    const float FRAME = 0.05f;

    /// <summary> What each control's OnValueChanged calls, as the scene wires it. </summary>
    static Dictionary<GameObject, Action> onValueChanged = new Dictionary<GameObject, Action>();

    /// <summary>
    /// Creates each object in code and sets the fields the scene's inspector would set, then steps
    /// one frame. Later objects point at earlier ones.
    /// </summary>
    public static void Build(string persistentDataPath)
    {
        Engine.Clear();
        // Emptying the table keeps a second Build from running handlers of controls from an
        // earlier one.
        onValueChanged.Clear();
        // Screenshots of save slots are read from this folder, so it is set before anything loads.
        Application.persistentDataPath = persistentDataPath;
        // Lists the offer's product so its price reads $0.99; a product with no price gives an
        // empty string.
        MyIAP.instance.prices[PanelOfferBuy.OFFER_ITEM_NAME] = "$0.99";

        GameObject managers = Go("Managers");
        managers.AddComponent<ParseObjects>();
        SaveManager saveManager = managers.AddComponent<SaveManager>();
        saveManager.thirdPersonCamera = Go("ThirdPersonCamera");
        // The player camera starts hidden; SetThirdPerson and SetPlayerCamera switch which of the
        // two is active.
        saveManager.playerCamera = Go("PlayerCamera", null, false);
        PlayerSound sound = managers.AddComponent<PlayerSound>();
        sound.source = managers.AddComponent<AudioSource>();
        sound.buyClip = new AudioClip { name = "buy" };

        GameObject player = Go("Player");
        player.AddComponent<MyPlayer>();
        player.transform.position = new Vector3(10, 0, 5);
        player.transform.localEulerAngles = new Vector3(0, 90, 0);

        Go("Sky").AddComponent<TOD_Sky>();
        WeatherUpdateer weather = Go("Weather").AddComponent<WeatherUpdateer>();
        // Rain starts hidden and shows only while WeatherUpdateer is in use with isRainNow set.
        weather.rain = Go("Rain", weather.gameObject, false);

        CameraController cameraCtrl = Go("CameraPivot").AddComponent<CameraController>();
        GameObject canvas = Go("Canvas");

        PanelMenu menu = Add<PanelMenu>("Menu", canvas);
        menu.saveManager = saveManager;
        menu.panelOption = Add<PanelOption>("Option", menu.gameObject);
        menu.btnContinue = Go("BtnContinue", menu.gameObject);
        menu.btnLoad = Add<Button>("BtnLoad", menu.gameObject);
        menu.btnOtherApp = Add<Button>("BtnOtherApp", menu.gameObject);
        menu.cameraCtrl = cameraCtrl;
        menu.cameraPivot = cameraCtrl.gameObject;
        menu.cameraMain = Go("CameraMain", cameraCtrl.gameObject);
        menu.cameraStartRotation = new Vector3(10, 180, 0);
        menu.cameraEndRotation = new Vector3(20, 0, 0);
        menu.cameraStartPos = new Vector3(0, 2, -6);
        menu.cameraEndPos = new Vector3(0, 1.5f, -3);
        menu.time = 1;

        // New-game and load panels start hidden under the menu; the chained assignment stores the
        // same panel in the menu's field and in newGame.
        PanelNewGame newGame = menu.panelNewGame = Add<PanelNewGame>("NewGame", menu.gameObject, false);
        newGame.panelMenu = menu;
        newGame.panelAccept = Go("Accept", newGame.gameObject);
        newGame.DiffWindow = Go("DiffWindow", newGame.gameObject, false);
        newGame.TutorialWindow = Go("TutorialWindow", newGame.gameObject, false);
        menu.panelLoad = Add<PanelLoad>("Load", menu.gameObject, false);
        // Three slots per panel get ids 0, 1 and 2. All six have children of the same names, so
        // Find returns the first of each.
        for (int i = 0; i < 3; i++)
        {
            Slot<PanelNewGameSlot>("NewSlot" + i, newGame.gameObject, i).panelNewGame = newGame;
            Slot<PanelLoadSlot>("LoadSlot" + i, menu.panelLoad.gameObject, i).panelMenu = menu;
        }

        // Game starts inactive, so everything under it is inactive in the hierarchy and missing
        // from Show until Game is activated.
        GameObject game = menu.panelMain = Go("Game", canvas, false);
        TutorialController tutorial = menu.TutorialController = Add<TutorialController>("Tutorial", game, false);
        // All three steps start active; ResetStep leaves only Step0 shown.
        tutorial.steps = Enumerable.Range(0, 3).Select(i => Go("Step" + i, tutorial.gameObject)).ToArray();

        PanelNewItem newItem = Add<PanelNewItem>("NewItem", game);
        PanelNewItemSlotTemplate template = Add<PanelNewItemSlotTemplate>("ItemTemplate", newItem.gameObject, false);
        newItem.template = template.gameObject;
        template.panelNewItem = newItem;
        template.anim = template.gameObject.AddComponent<Animator>();
        template.icon = Add<Image>("Icon", template.gameObject);
        template.count = Add<Text>("Count", template.gameObject);
        template.imgDelete = Go("Delete", template.gameObject);

        PanelShopGold shop = Add<PanelShopGold>("Shop", game);
        shop.textGold = Add<Text>("Gold", shop.gameObject);
        // Each offer panel starts hidden with its time and cost texts, and the shop's offer also
        // links back to the shop.
        Offer<PanelOfferBuyShop>("OfferShop", shop.gameObject).shop = shop;
        Offer<PanelOfferBuy>("Offer", game);

        PanelAfterResurrect resurrect = Add<PanelAfterResurrect>("Resurrect", game, false);
        resurrect.toggleNotShow = Add<Toggle>("NotShow", resurrect.gameObject);

        PanelMap map = Add<PanelMap>("Map", game, false);
        map.gameObject.AddComponent<MapOpener>().panelMap = map;
        map.MapPlayer = Go("MapPlayer", map.gameObject).transform;
        map.RealPlayer = player.transform;
        map.bedIcon = Go("Bed", map.gameObject);
        map.graveIcon = Go("Grave", map.gameObject);
        map.scale = 0.5f;
        // Markers follow their altar by index: Altar0 is active and Altar1 not. After
        // AltarActivation, marker 0 shows and marker 1 stays hidden.
        map.altars = new[] { Go("Altar0"), Go("Altar1", null, false) };
        map.altarMarkers = new[] { Go("AltarMarker0", map.gameObject, false), Go("AltarMarker1", map.gameObject, false) };

        PanelAdmin admin = Add<PanelAdmin>("Admin", canvas, false);
        GameObject a = admin.gameObject;
        admin.Back = Go("AdminBack", canvas, false);
        // Control records the handler that Set runs after changing this control, as OnValueChanged
        // would in the scene.
        admin.itemDropDown = Control<Dropdown>("ItemDropDown", a, admin.ItemDropDownOnValueChanged);
        admin.itemDropDown.captionText = Add<Text>("Caption", a);
        admin.itemDropDown.captionImage = Add<Image>("CaptionImage", a);
        admin.itemInputField = Control<InputField>("ItemCount", a, null);
        admin.ToggleInfinitySkill = Control<Toggle>("InfinitySkill", a, admin.ToggleInfinitySkillOnValueChanged);
        admin.ToggleSkillFireboll = Control<Toggle>("Fireboll", a, admin.ToggleSkillFirebollOnValueChanged);
        admin.ToggleSkillHeal = Control<Toggle>("Heal", a, admin.ToggleSkillHealOnValueChanged);
        admin.ToggleSkillSpeed = Control<Toggle>("Speed", a, admin.ToggleSkillSpeedOnValueChanged);
        admin.ToggleInfinityStat = Control<Toggle>("InfinityStat", a, admin.ToggleInfinityStatOnValueChanged);
        admin.sliderHP = Control<Slider>("HP", a, admin.SliderHPOnValueChanged);
        admin.sliderFood = Control<Slider>("Food", a, admin.SliderFoodOnValueChanged);
        admin.sliderEnergy = Control<Slider>("Energy", a, admin.SliderEnergyOnValueChanged);
        admin.goldInputField = Control<InputField>("GoldInput", a, null);
        admin.bagSizeInputField = Control<InputField>("BagInput", a, null);
        admin.ToggleUseIK = Control<Toggle>("UseIK", a, null);
        admin.timeInputField = Control<InputField>("HourInput", a, null);
        admin.weatherUpdater = weather;
        admin.ToggleUseCustomWeather = Control<Toggle>("CustomWeather", a, admin.ToggleUseCustomWeatherOnValueChanged);
        admin.ToggleRainNow = Control<Toggle>("RainNow", a, admin.ToggleRainNowOnValueChanged);
        admin.weatherDropDown = Control<Dropdown>("WeatherDrop", a, admin.WeatherDropDownOnValueChanged);
        admin.cloudDropDown = Control<Dropdown>("CloudDrop", a, admin.CloudDropDownOnValueChanged);
        admin.ToggleUseConsole = Control<Toggle>("ConsoleToggle", a, admin.ToggleConsoleOnValueChanged);
        admin.consoleObj = Go("Console", canvas, false);
        admin.ToggleUseFPS = Control<Toggle>("FPSToggle", a, admin.ToggleFPSOnValueChanged);
        admin.fpsObj = Go("FPS", canvas, false);

        Engine.Step(FRAME);
    }

    /// <summary>
    /// Every object is made here, placed under parent or at the root when parent is null, and set
    /// active or not.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    static T Control<T>(string name, GameObject parent, Action changed) where T : Component, new()
    {
        T control = Add<T>(name, parent);
        if (changed != null) onValueChanged[control.gameObject] = changed;
        return control;
    }

    /// <summary>
    /// The Button lets Click refuse the slot while it is not interactable.
    /// </summary>
    static T Slot<T>(string name, GameObject parent, int id) where T : PanelMenuSlot, new()
    {
        T slot = Add<T>(name, parent);
        slot.gameObject.AddComponent<Button>();
        slot.id = id;
        slot.panelLine = Go("Line", slot.gameObject);
        slot.iconSave = Add<Image>("Screenshot", slot.gameObject);
        slot.textSaveTime = Add<Text>("SaveTime", slot.gameObject);
        slot.textNotEnable = Add<Text>("Empty", slot.gameObject);
        return slot;
    }

    static T Offer<T>(string name, GameObject parent) where T : PanelOfferBuy, new()
    {
        T offer = Add<T>(name, parent, false);
        offer.textTime = Add<Text>("OfferTime", offer.gameObject);
        offer.textCost = Add<Text>("OfferCost", offer.gameObject);
        return offer;
    }

    /// <summary>
    /// Names shared by slot children, such as Line, give the first match in Engine.all. An unknown
    /// name throws, and Do prints that.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.all.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("No object " + name);
    }

    /// <summary>
    /// Runs one typed line, then a frame: "object Method [number]" clicks, "object = value" sets a
    /// control as a user would, "wait seconds" runs frames, "show" prints the active objects.
    /// </summary>
    public static void Do(string line)
    {
        // Missing words throw IndexOutOfRangeException, which is printed; a bare wait does this.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // Option Close calls PanelOption.Close, and HP = 50 moves the slider, then runs
            // SliderHPOnValueChanged.
            if (words[0] == "wait") Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "show") Show();
            else if (words[1] == "=") Set(Find(words[0]), words[2]);
            else Click(Find(words[0]), words[1], words.Skip(2).ToArray());
        }
        catch (Exception e)
        {
            // An error ends only this command: its type and message are printed, and the frame
            // below still runs.
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
        Engine.Step(FRAME);
    }

    public static void Wait(float seconds)
    {
        // Rounds up to whole frames: wait 0.01 runs one and wait 0 none. Wait 1 runs about 20,
        // since float sums of 0.05 may land just under or over 1.
        for (float t = 0; t < seconds; t += FRAME) Engine.Step(FRAME);
    }

    static void Click(GameObject go, string method, string[] args)
    {
        // Only a Button is checked: a non-interactable button refuses every method, and objects
        // without one accept any.
        Button button = go.GetComponent<Button>();
        if (button != null && !button.interactable)
        {
            Console.WriteLine(go.name + " is not interactable");
            return;
        }
        // Components are searched first, then the GameObject itself, so Rain SetActive true
        // reaches GameObject.SetActive.
        foreach (object c in go.GetComponents<Component>().Append<object>(go))
        {
            // Only public methods are found, matched by name and argument count. With overloads of
            // the same count, like SlotTemplate.SetCount(int) and SetCount(bool), whichever
            // GetMethods lists first wins, and its order is not fixed.
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            // Invariant culture makes 0.5 parse the same everywhere. A word that does not fit the
            // type, or an enum parameter, throws.
            object[] values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            // DoNotWrapExceptions lets the method's own exception reach Do, which prints its type
            // rather than TargetInvocationException.
            m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, values, null);
            return;
        }
        throw new ArgumentException(go.name + " has no " + method);
    }

    static void Set(GameObject go, string value)
    {
        // bool.Parse takes true or false in any case. An object with none of these four controls
        // fails at the Dropdown line.
        if (go.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = bool.Parse(value);
        else if (go.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        else if (go.GetComponent<InputField>() is InputField input) input.text = value;
        else go.GetComponent<Dropdown>().value = int.Parse(value);

        // The handler runs on every set, even when the value did not change.
        if (onValueChanged.TryGetValue(go, out Action changed)) changed();
    }

    static void Show()
    {
        // Prints one line for each object active in the hierarchy, in Engine.all's order.
        foreach (GameObject go in Engine.all.Where(g => g.activeInHierarchy))
        {
            Console.WriteLine(go.name + string.Concat(go.GetComponents<Component>().Select(Describe)));
        }
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            // A transform at zero position and rotation adds nothing; Player, at 10,0,5 and turned
            // 90, shows both.
            case Transform t: return t.localPosition == Vector3.zero && t.localEulerAngles == Vector3.zero ? "" : " at " + t.localPosition + " " + t.localEulerAngles;
            case Text t: return t.enabled ? " text=" + t.text : "";
            case Image i: return i.enabled ? " sprite=" + i.sprite?.name : "";
            case Button b: return " interactable=" + b.interactable;
            case Toggle t: return " isOn=" + t.isOn;
            case Slider s: return " value=" + s.value;
            case InputField f: return " text=" + f.text;
            case Dropdown d: return " value=" + d.value;
            case TOD_Sky s: return " hour=" + s.Cycle.Hour + " weather=" + s.Weather + " clouds=" + s.Clouds;
            // The bag prints as id x count per stack, joined with commas: two stacks of item 3
            // holding 5 and 2 give 3x5,3x2.
            case MyPlayer p: return " inMenu=" + p.inMenu + " gold=" + p.balance.golds + " " + p.difficult.difficult + " bag=" + string.Join(",", p.bag.items.Select(i => i.itemId + "x" + i.count));
            default: return "";
        }
    }
}
