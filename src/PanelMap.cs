using UnityEngine;

public class PanelMap : MonoBehaviour
{
    public Transform MapPlayer;
    public Transform RealPlayer;

    public GameObject bedIcon;
    public GameObject graveIcon;

    /// <summary> Map units per world unit. </summary>
    public float scale = 1;

    /// <summary> The altars in the world, and their markers on the map in the same order. </summary>
    public GameObject[] altars;
    public GameObject[] altarMarkers;

    public void AltarActivation()
    {
        for (int i = 0; i < altars.Length; i++)
        {
            altarMarkers[i].SetActive(altars[i].activeSelf);
        }
    }

    public void SetBedOn(Vector3 position) { SetIcon(bedIcon, position); }
    public void SetBedOff() { bedIcon.SetActive(false); }
    public void SetGraveOn(Vector3 position) { SetIcon(graveIcon, position); }
    public void SetGraveOff() { graveIcon.SetActive(false); }

    void SetIcon(GameObject icon, Vector3 position)
    {
        // The map is the world seen from above: world x and z are the map's x and y.
        icon.transform.localPosition = new Vector3(position.x * scale, position.z * scale, 0);
        icon.SetActive(true);
    }
}
