/*
 * Unity calls OnRectTransformDimensionsChange when this object's rect changes size, such as on
 * rotation, and each call is passed to the application.
 */
using Telletia.Unity.UI;
using UnityEngine;
using UnityEngine.Assertions;

public class UIScreenOrientationChanged : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private LRDApplication application;

    #endregion

    public void OnRectTransformDimensionsChange()
    {
        application.OnDimensionsChange();
    }
}
