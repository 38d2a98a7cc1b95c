/*
 * Simulates a location in the editor with its own child dummy under a root object rather than the
 * shared debug transform. Each frame, the child's local x, z and y become the Location arguments,
 * with the current time. The root is placed and scaled so that the child's starting local position
 * lands at the world origin.
 */
using DradaTia.Android;
using System;
using UniRx;
using UnityEngine;

namespace DradaTia.EditorDebug
{
	public class LocationSensor : IObservableLocationSensor
	{
		/// <summary>
		/// x holds the LON constant and z holds the LAT constant, matching the x and z fields the
		/// stream reads back.
		/// </summary>
		public static Vector3 Origin = new Vector3(Location.TELLETIA_LON, 0f, Location.TELLETIA_LAT);

		private static Transform staticDummy;
		private static readonly IObservable<Location> observable = Observable.EveryUpdate().DoOnSubscribe(OnSubscribe).DoOnCancel(OnCancel).Select(_ => staticDummy)
			.Select(transform => new Location(transform.localPosition.x, transform.localPosition.z, transform.localPosition.y, Time.time))
			.Share();


		private static void OnSubscribe()
		{
			Transform transformRoot = new GameObject("DummyDebug_LocationRoot").transform;
			Vector3 pos = LocationHelper.ToPosition(new Location(), Origin.z, Origin.x);
			transformRoot.position = pos;
			// World x is pos.x + Origin.x * (−pos.x / Origin.x) = 0, and z works out the same way,
			// so a child at local Origin sits at world x = z = 0 while the root is unrotated.
			transformRoot.localScale = new Vector3(-pos.x / Origin.x, 1, -pos.z / Origin.z);

			staticDummy = new GameObject("DummyDebug_LocationSensor").transform;
			staticDummy.SetParent(transformRoot);
			staticDummy.localPosition = Origin;
			staticDummy.localScale = Vector3.one;
		}

		private static void OnCancel()
		{
			// The child is destroyed together with its root, so destroying the parent removes both
			// objects.
			UnityEngine.Object.Destroy(staticDummy.parent.gameObject);
		}

		public IDisposable Subscribe(IObserver<Location> observer)
		{
			return observable.Subscribe(observer).AddTo(staticDummy);
		}

		public bool IsSupported
		{
			get { return Application.isEditor; }
		}
	}
}
