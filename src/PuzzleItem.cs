/*
 * Lets a UI image be dragged with the pointer, resized between a tray layout and a board layout,
 * and locked into a target slot. SetUnfoundPosition must run first: it records both scales and
 * sizes from the current RectTransform and places the item in its tray, and ResetPosition reuses
 * those stored values. During a drag the item follows the pointer inside DragArea with a drag
 * material, switching to the found scale on begin and back to the tray scale on end. DragBegin and
 * DragEnd let a listener react, for example by calling ResetPosition or SetAsFound, which sets
 * isFound so later drags no longer rescale the item.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;


/// <summary>
/// Configures an element that can be dragged around the screen
/// </summary>
public class PuzzleItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private Material materialDrag;

    private Image image;

    /// <summary>
    /// Set in Start; until then every drag handler returns early, since image is only fetched
    /// there.
    /// </summary>
    bool bIsInitialized;

    /// <summary>
    /// The on screen area relative to which the panel can be dragged around :
    /// </summary>
    public RectTransform DragArea
    {
        set
        {
            dragArea = value;
        }
    }

    private RectTransform dragArea;

    Vector3 unfoundSize;

    Vector3 foundSize;

    Vector3 foundLocalScale;

    Vector3 unfoundLocalScale;

    Vector3 unfoundPosition = Vector3.zero;

    bool isFound;

    private RectTransform rectTransform;




    /// <summary>
    /// Called when the user begins a drag on a draggable element
    /// </summary>
    public Action<PuzzleItem, PointerEventData> DragBegin;

    /// <summary>
    /// Called when the user ends a drag on a draggable element
    /// </summary>
    public Action<PuzzleItem, PointerEventData> DragEnd;


    protected virtual void Awake()
    {

        rectTransform = GetComponent<RectTransform>();
    }

    // Use this for initialization
    protected virtual void Start()
    {
        image = GetComponent<Image>();
        bIsInitialized = true;
    }


    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!bIsInitialized)
            return;

       
        Debug.Log("OnBeginDrag");
       

        // Moves the item last among its siblings so it draws over the other pieces while dragged.
        rectTransform.SetAsLastSibling();

        OnDragBegin( eventData );

    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!bIsInitialized)
            return;


        Vector3 globalMousePos;
        // Projects the pointer's screen point onto the plane of dragArea, giving a world position
        // that is assigned to transform.position.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(dragArea, eventData.position, eventData.pressEventCamera, out globalMousePos);

        // Falls back to the image's default material when no drag material is set; OnEndDrag
        // restores the default.
        image.material = materialDrag == null ? image.defaultMaterial : materialDrag;

        transform.position = globalMousePos;


    }

    public void OnEndDrag(PointerEventData eventData)
    {

        if (!bIsInitialized)
            return;
        Debug.Log("OnEndDrag");

        image.material = image.defaultMaterial;

        OnDragEnd( eventData );
    }


    public void ResetPosition()
    {


        rectTransform.localScale = unfoundLocalScale;

        // The top inset comes from unfoundPosition.y and the left inset from x, each paired with
        // the matching tray size.
        rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, unfoundPosition.y, unfoundSize.y);
        rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, unfoundPosition.x, unfoundSize.x);
    }


    public void SetUnfoundPosition(Vector2 position, float scaleFactor)
    {
        unfoundPosition = position;

        isFound = false;

        // Example: localScale 1 and scaleFactor 2 give a found scale of 0.5 and a tray scale of 1;
        // a 100 by 80 rect gives a tray size of 200 by 160.
        foundLocalScale = rectTransform.localScale / scaleFactor;
        unfoundLocalScale = rectTransform.localScale;

        foundSize = new Vector2(rectTransform.rect.width, rectTransform.rect.height);
        unfoundSize = new Vector2(rectTransform.rect.width * scaleFactor, rectTransform.rect.height * scaleFactor);

        ResetPosition();

        

        
    }

    public void SetFoundPosition(Vector2 position)
    {
    }

    public void SetAsFound(RectTransform spot)
    {

        isFound = true;

        // Reparents to the slot's parent while keeping world position, so the slot's local values
        // copied below mean the same thing for this item.
        transform.SetParent( spot.transform.parent, true );
        rectTransform.localRotation = spot.localRotation;

        rectTransform.localScale = spot.localScale;
        rectTransform.localPosition = spot.localPosition;
        rectTransform.localScale = spot.localScale;


        // Anchors and pivot are copied before anchoredPosition and offsets, which are measured
        // relative to them.
        rectTransform.anchorMax = spot.anchorMax;
        rectTransform.anchorMin = spot.anchorMin;
        rectTransform.pivot = spot.pivot;

        rectTransform.anchoredPosition = spot.anchoredPosition;
        rectTransform.offsetMax = spot.offsetMax;
        rectTransform.offsetMin = spot.offsetMin;

    }

    protected virtual void OnDragEnd(PointerEventData eventData)
    {
        // Restores the tray scale before DragEnd fires; a found item keeps its slot scale.
        if (!isFound)
            rectTransform.localScale = unfoundLocalScale;

        if (DragEnd != null)
            DragEnd(this, eventData);
    }

    protected virtual void OnDragBegin(PointerEventData eventData)
    {
        // A found item keeps its scale and raises no DragBegin.
        if (isFound)
            return;

        rectTransform.localScale = foundLocalScale;

        if (DragBegin != null)
            DragBegin(this, eventData);
    }


    public void Hide()
    {
        // An inactive object receives no pointer events, so a hidden item cannot be dragged.
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
