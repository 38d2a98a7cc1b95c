/*
 * Lets a UI image be dragged with the pointer, moving it to where the pointer meets the plane of
 * an assigned drag area. Start records the resting position and applies the rest look, and the
 * drag callbacks do nothing until Start has run. Beginning or ending a drag swaps sprite and
 * material, then raises DragBegin or DragEnd with this item and the pointer event.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MarketItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private Sprite spriteDrag;
    [SerializeField]
    private Sprite spriteDrop;

    [SerializeField]
    private Material materialDrag;
    [SerializeField]
    private Material materialDrop;

    [SerializeField]
    private MarketItemType type;

    [SerializeField]
    private string term;

    private Image image;

    private bool bIsInitialized;

    private RectTransform dragArea;
    /// <summary>
    /// Assign before any drag, since OnDrag projects the pointer onto this rectangle's plane.
    /// </summary>
    public RectTransform DragArea { set { dragArea = value; } }

    /// <summary>
    /// World-space position taken in Start, so later layout moves are not reflected in
    /// ResetPosition.
    /// </summary>
    private Vector3 initialPosition = Vector3.zero;

    public Action<MarketItem, PointerEventData> DragBegin;
    public Action<MarketItem, PointerEventData> DragEnd;

    public MarketItemType Type => type;
    public string Term => term;

    protected virtual void Start()
    {
        initialPosition = transform.position;

        image = GetComponent<Image>();
        image.sprite = spriteDrop;
        // An empty material field falls back to the Image's default material.
        image.material = materialDrop == null ? image.defaultMaterial : materialDrop;

        bIsInitialized = true;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Guards against events arriving before Start has fetched the Image.
        if (!bIsInitialized)
        {
            return;
        }
        Debug.Log("OnBeginDrag");

        image.material = materialDrag == null ? image.defaultMaterial : materialDrag;
        if (spriteDrag != null)
        {
            image.sprite = spriteDrag;
        }

        OnDragBegin(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!bIsInitialized)
        {
            return;
        }

        // On an overlay canvas pressEventCamera is null, which this call treats as screen space.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(
            dragArea, eventData.position, eventData.pressEventCamera, out Vector3 worldPoint);
        transform.position = worldPoint;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!bIsInitialized)
        {
            return;
        }
        Debug.Log("OnEndDrag");

        image.material = materialDrop == null ? image.defaultMaterial : materialDrop;
        if (spriteDrag != null)
        {
            image.sprite = spriteDrop;
        }

        OnDragEnd(eventData);
    }

    public void ResetPosition()
    {
        transform.position = initialPosition;
    }

    /// <summary>
    /// An override that skips the base call stops the event from reaching listeners.
    /// </summary>
    protected virtual void OnDragEnd(PointerEventData eventData) => DragEnd?.Invoke(this, eventData);
    protected virtual void OnDragBegin(PointerEventData eventData) => DragBegin?.Invoke(this, eventData);

    public void Hide()
    {
        // An inactive object no longer receives drag events.
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
