/*
 * Observable stream of StreamedImage values, exposing an IsSupported flag.
 */
using System;
using UniRx;
using Telletia.Common;

namespace Telletia.VideoStream
{
	public interface IObservableVideoStream : System.IObservable<StreamedImage>

	{
		bool IsSupported {get;}
	}
}
