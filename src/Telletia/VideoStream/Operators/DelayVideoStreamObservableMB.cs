/*
 * MonoBehaviour for an object with a Camera that builds a DelayVideoStreamObservable from that
 * camera, the base class's scale mode and display shader, and an inspector ring size that defaults
 * to 2.
 */
using UnityEngine;
using UniRx;
using Telletia.VideoStream.Observers;

namespace Telletia.VideoStream.Operators {

    [RequireComponent(typeof(Camera))]
    [System.Obsolete]
    public class DelayVideoStreamObservableMB : UnityCameraBackgroundObserverMB {

        [SerializeField] protected int bufferSize = 2;

        protected override UnityCameraBackgroundObserver CreateObserver () {
            return new DelayVideoStreamObservable(GetComponent<Camera>(), scaleMode, customDisplayShader, bufferSize);
        }
    }
}
