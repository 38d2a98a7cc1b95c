using System;
using UnityEngine;
using UniRx;
using DradaTia;

/// <summary>
/// Cette classe utilise un plugin appelé DradaTia qui permet
/// d'utilise les différents capteur du telephone dans Unity.
/// Ici on l'utilise pour récupérer la position de l'utilisateur
/// ainsi que l'orientation de l'écran afin d'adapter les mouvements
/// dans l'espace de la Référentielle à la position de l'utilisateur.
/// Cela permet de rendre coherrant les mouvements de l'utilisateur
/// dans le monde réel à ceux dans le monde affiché sur l'écran.
/// </summary>
public class SensorsAR : MonoBehaviour
{

    public Transform referentiel; // le transform de la référentiel
    public Transform pivot; // le transform de la caméra
    public Transform translation; // le transform local

    /// <summary>
    /// La position de la référentielle définie par la classe Location
    /// </summary>
    public Location origin = Location.TELLETIA;

    // DradaTia Sources.
    private IObservableLocationSensor locationSensor;
    private IObservableOrientationSensor orientationSensor;

    readonly CompositeDisposable disposables = new CompositeDisposable();

    protected void Awake()
    {
        // Si il n'y a pas de translation assigné, on utilise le transform.
        if (translation == null)
        {
            translation = transform;
        }

        // De même pour le pivot.
        if (pivot == null)
        {
            pivot = transform;
        }

        // Obtention des capteurs via DradaTia.
        locationSensor = BestSensors.GPS;
        orientationSensor = BestSensors.Orientation;
    }

    /// <summary>
    /// On utilise les capteurs GPS et Orientation de DradaTia.
    /// </summary>
    protected void OnEnable()
    {
        locationSensor.SetAltitude(0).ToPosition(origin).Subscribe(OnNextPosition).AddTo(disposables, this);
        orientationSensor.Subscribe(OnNextOrientation).AddTo(disposables, this);
    }

    protected void OnDisable()
    {
        disposables.Clear();
    }

    /// <summary>
    /// On modifie la position du transform local en obtenant la position exprimée dans
    /// l'espace local du transform de la Référentielle.
    /// </summary>
    protected virtual void OnNextPosition(Vector3 position)
    {
        translation.position = referentiel.TransformPoint(position);
    }

    /// <summary>
    /// On multiplie l'orientation relative du pivot à celle de la Référentielle par l'orientation
    /// récupérée par les capteurs.
    /// </summary>
    protected virtual void OnNextOrientation(Quaternion orientation)
    {
        pivot.rotation = referentiel.rotation * orientation;
    }
}
