/*
 * Plays the assigned clip each time a pointer is pressed on this object, through an AudioSource
 * that Start adds to the same GameObject.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonSoundOnClick : MonoBehaviour, IPointerDownHandler
{
    public AudioClip click;
    AudioSource source;

    // Use this for initialization
    void Start()
    {
        source = gameObject.AddComponent<AudioSource>();
        source.clip = click;
        source.loop = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        source.Play();
    }
}
