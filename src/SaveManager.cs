using UnityEngine;

public class SaveManager : MonoBehaviour
{
    public GameObject thirdPersonCamera;
    public GameObject playerCamera;

    /// <summary> Puts the player back to a new game's parts and saves them to the current slot. </summary>
    public void NewGame()
    {
        SaveData data = new SaveData();
        SetPlayer(data);
        SaveLoad.Save(SaveLoad.GetCurrentSlot(), data);
    }

    public void LoadGame()
    {
        SetPlayer(SaveLoad.Load(SaveLoad.GetCurrentSlot()));
    }

    void SetPlayer(SaveData data)
    {
        MyPlayer player = MyPlayer.instance;
        player.skills = data.skills;
        player.stats = data.stats;
        player.balance = data.balance;
        player.tutorial = data.tutorial;
        player.difficult = data.difficult;

        // Items go back through AddItem, which finds each item's info; a load shows no pop-ups.
        player.bag = new PlayerItemsColection();
        player.bag.size = data.bag.size;
        foreach (PlayerItemsTemplate item in data.bag.items)
        {
            player.AddItem(PlayerItemsColection.ItemFoSave(item.itemId, item.count), true);
        }
    }

    public void SetThirdPerson()
    {
        thirdPersonCamera.SetActive(true);
        playerCamera.SetActive(false);
    }

    public void SetPlayerCamera()
    {
        thirdPersonCamera.SetActive(false);
        playerCamera.SetActive(true);
    }
}
