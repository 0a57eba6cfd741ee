/*
 * Uses the same name-matching drop check as Slot but leaves no copy, uses RawImage hit flags, and
 * plays either clip through one AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SlotFichas : MonoBehaviour, IDropHandler
{

    public AudioClip sonido_correcto;
    public AudioClip sonido_incorrecto;

    AudioSource audio;

    void Start() {
        audio = GetComponent<AudioSource>();
    }

    public void OnDrop(PointerEventData evenData)
    {

        if (Item.itemBeingDragged.transform.name == gameObject.name)
        {

            Item.itemBeingDragged.transform.position = transform.position;
            Item.itemBeingDragged.transform.SetParent(transform);

            // Turning off raycast hits on both stops the element from being dragged again and the
            // slot from accepting another drop.
            Item.itemBeingDragged.GetComponent<RawImage>().raycastTarget = false;

            gameObject.GetComponent<RawImage>().raycastTarget = false;

            MinijuegoFichas.acierto = true;
            audio.PlayOneShot(sonido_correcto);



        }
        else
        {
            audio.PlayOneShot(sonido_incorrecto);
        }

    }

}
