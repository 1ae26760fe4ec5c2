/*
 * Lets a filled inventory slot be dragged and dropped on another slot. On drop, the grandparent of
 * the raycast hit is checked for an empty slotInventory. A target with no requirement takes the
 * item, after unwearing it if it came from a wearing slot. A target with a requirement takes the
 * item only when requireItem equals the item's type, and then applies the wear. The dragged slot
 * always returns to its start, since items move by copying slot data, not by moving the slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class drag_n_drop : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private RectTransform target;
    private CanvasGroup canvasGroup;
    /// <summary>
    /// Recorded in OnPointerDown, before any drag starts, and restored when the drag ends.
    /// </summary>
    private Vector2 previous_position;
    public string requireItem = "";
    void Start(){
        target = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Empty slots cannot be dragged, and each drag callback repeats this check.
        if(GetComponent<slotInventory>().isFull != true)return;
        canvasGroup.alpha = .6f;
        // Turned off while dragging so that the raycast on drop hits what is under the pointer and
        // not this slot.
        canvasGroup.blocksRaycasts = false;
    }
    public void OnDrag(PointerEventData eventData)
    {
        if(GetComponent<slotInventory>().isFull != true)return;
        target.anchoredPosition += eventData.delta;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if(GetComponent<slotInventory>().isFull != true)return;
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = true;
        if(eventData.pointerCurrentRaycast.gameObject == null){
            target.anchoredPosition = previous_position;
        }else{
            // The hit object is taken to be two levels under the slot, which depends on the slot
            // prefab's layout; one with no grandparent is not in a slot.
            if(eventData.pointerCurrentRaycast.gameObject.transform.parent.parent != null && eventData.pointerCurrentRaycast.gameObject.transform.parent.parent.GetComponent<slotInventory>() != null){
                if(eventData.pointerCurrentRaycast.gameObject.transform.parent.parent.GetComponent<slotInventory>().isFull != true){
                    slotInventory targetSlot = eventData.pointerCurrentRaycast.gameObject.transform.parent.parent.GetComponent<slotInventory>();
                    string targetItemRequire = targetSlot.GetComponent<drag_n_drop>().requireItem;
                    // An empty requireItem marks an ordinary inventory slot; any other value marks
                    // a wearing slot that is matched against item_type.
                    if(targetItemRequire == ""){
                        //cancel wearing before change slot
                        if(GetComponent<drag_n_drop>().requireItem != ""){
                            GetComponent<wearingSlot>().cancelWearingSlot(GetComponent<slotInventory>().item_id);
                        }
                        SwapItem(targetSlot);
                        
                    }
                    else{
                        // If the type does not match, both slots stay as they are.
                        if(targetItemRequire == GetComponent<slotInventory>().item_type){
                            targetSlot.GetComponent<wearingSlot>().applyWearingSlot(GetComponent<slotInventory>().item_id);
                            SwapItem(targetSlot);
                        }
                    }
                }
            }
            target.anchoredPosition = previous_position;
        }
        
    }

    private void SwapItem(slotInventory targetSlot){
        slotInventory selfSlot = GetComponent<slotInventory>();
        // The data is copied to the target before this slot is cleared; in the other order,
        // cleared values would be copied.
        targetSlot.applyInfoToNewSlot(selfSlot);
        selfSlot.clearSlot();
    }

    public void OnPointerDown(PointerEventData eventdata)
    {
        previous_position = target.anchoredPosition;
        if(GetComponent<slotInventory>().isFull != true){
            target.anchoredPosition = previous_position;
        }
    }
}
