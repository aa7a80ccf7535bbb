/*
 * Lets the mouse drag this object and always returns it to where the drag began. OnMouseDown saves
 * the start position in GameManager.Instance, which every Drag shares, plus the cursor offset.
 * OnMouseDrag keeps the object under the cursor, OnMouseUp restores the saved position, and each
 * step raises its event.
 */
using System;
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour {
    private Vector3 screenPoint;
    private Vector3 offset;

    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;

    void Start()
    {
        

    }

    void OnMouseDown()
    {
        GameManager.Instance.is_old_position = this.gameObject.transform.position;
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
        if (ActionDownEvent != null) { ActionDownEvent(); }
       
    }

    void OnMouseDrag()
    {
        Vector2 mainPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        // Assigning a Vector2 to transform.position sets z to 0.
        Vector2 screenPos = Camera.main.ScreenToWorldPoint(mainPos) + offset;
        transform.position = screenPos;

        if (ActionMoveEvent != null) { ActionMoveEvent(); }
    }

    void OnMouseUp()
    {
        this.gameObject.transform.position = GameManager.Instance.is_old_position;
        if (ActionUpEvent != null) { ActionUpEvent(); }

    }
    void Update()
    {

    }
}
