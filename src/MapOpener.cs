/*
 * Runs each time the map panel is enabled: it refreshes the altar markers, turns the player icon
 * to match the real player's heading, and shows or hides the bed and grave markers, treating a
 * zero position as "not set".
 */
using UnityEngine;

public class MapOpener : MonoBehaviour
{
    public PanelMap panelMap;

    private void OnEnable()
    {
        panelMap.AltarActivation();

        // The map turns the opposite way to the world yaw, so a player facing 90 degrees gets an
        // icon rotated to 270 on the z axis.
        panelMap.MapPlayer.localEulerAngles = new Vector3(0, 0, 360 -  panelMap.RealPlayer.eulerAngles.y);  

        if (MyPlayer.instance.bedPosition != Vector3.zero)
        {
            panelMap.SetBedOn(MyPlayer.instance.bedPosition);
        }
        else
        {
            panelMap.SetBedOff();
        }

        if (MyPlayer.instance.diePosition != Vector3.zero)
        {
            panelMap.SetGraveOn(MyPlayer.instance.diePosition);
        }
        else
        {
            panelMap.SetGraveOff();
        }
    }
}
