/*
 * Starts the game on a pointer press on this UI object, then hides the object so it cannot fire
 * again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragToStart : MonoBehaviour, IPointerDownHandler
{
    void Start()
    {
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        GameManager.instance.StartGame();
        gameObject.SetActive(false);
    }
}
