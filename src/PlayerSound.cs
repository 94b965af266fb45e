/*
 * Plays the buy clip through the instance set in Awake, so BuyItem needs Awake first.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour
{
    static PlayerSound instance;

    public AudioSource source;
    public AudioClip buyClip;

    void Awake()
    {
        instance = this;
    }

    public static void BuyItem()
    {
        instance.source.PlayOneShot(instance.buyClip);
    }
}
