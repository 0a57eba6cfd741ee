/*
 * A drop target that accepts only a dragged element whose name equals its own. It leaves a tagged
 * copy at the slot, moves the element into the slot, disables further hits on both, and reports
 * the match through MinijuegoFichas.acierto.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour, IDropHandler {

	GameObject copia;

	public AudioSource sonido_correcto;
	public AudioSource sonido_incorrecto;

	public void OnDrop(PointerEventData evenData)
    {

        if (Item.itemBeingDragged.transform.name == gameObject.name)
        {



            copia = Instantiate(Item.itemBeingDragged);
			copia.tag = "cloned";
			copia.transform.SetParent(gameObject.transform);
			copia.transform.position = gameObject.transform.position;

			copia.transform.localScale = gameObject.transform.localScale;

			if (copia.GetComponent<Shadow>()) { copia.GetComponent<Shadow>().enabled = false; }


			copia.AddComponent<Animator>();

			if (gameObject.GetComponent<Shadow>()) { gameObject.GetComponent<Shadow>().enabled = false; }

			if (Item.itemBeingDragged.GetComponent<Shadow>()) { Item.itemBeingDragged.GetComponent<Shadow>().enabled = false; }


			Item.itemBeingDragged.transform.position = transform.position;
            // Reparenting is what stops Item.OnEndDrag from snapping the element back.
            Item.itemBeingDragged.transform.SetParent(transform);

			Item.itemBeingDragged.GetComponent<Image>().raycastTarget = false;

			gameObject.GetComponent<Image>().raycastTarget = false;

			MinijuegoFichas.acierto = true;
			sonido_correcto.Play();
			


		}
		else
		{
			// On a mismatch the parent is unchanged, so the element returns to its start position
			// when the drag ends.
			sonido_incorrecto.Play();
		}




    }
	
}
