/*
 * Drags a UI element with one pointer at a time. The static idSelecc claims the first pointer and
 * ignores the others until that drag ends, and the static itemBeingDragged lets drop handlers find
 * the element. If no drop has reparented it, ending the drag snaps it back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Item : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{

    public static GameObject itemBeingDragged;
    public static bool itemDragged = false;
    Vector3 startPosition;
    Transform startParent;
    Slot parent = null;

    public Canvas canvas;

    public static int idSelecc = -1;

    void Start()
    {
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
        // A drag started by a second pointer while another holds the element is ignored; the
        // claiming pointer passes straight through.
        if (eventData.pointerId != idSelecc)
        {
            if (idSelecc == -1)
            {
                idSelecc = eventData.pointerId;

            }
            else
            {
                return;
            }
        }


        itemBeingDragged = gameObject;
		startPosition = transform.position;
		startParent = transform.parent;

		// Lets raycasts pass through the element so the slot underneath it receives OnDrop.
		GetComponent<CanvasGroup>().blocksRaycasts = false;

        
        itemDragged = true;
    }


	public void OnDrag(PointerEventData eventData)
	{

        if (eventData.pointerId != idSelecc)
        {
            return;
        }

        transform.position = eventData.position;
    }



	public void OnEndDrag(PointerEventData eventData)
	{
        if (eventData.pointerId == idSelecc)
        {
            idSelecc = -1;
        }
        else
        {
            return;
        }

        itemBeingDragged = null;
        itemDragged = false;

        GetComponent<CanvasGroup>().blocksRaycasts = true;

        // Unity delivers OnDrop before OnEndDrag, so an accepted drop has already reparented the
        // element by this point.
        if (transform.parent == startParent)
        {
			transform.position = startPosition;
		}

	}

    
}
