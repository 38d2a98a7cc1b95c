using System;
using UniRx;
using Telletia.Common;

namespace Telletia.VideoStream
{
	public interface IObservableVideoStream : UniRx.IObservable<StreamedImage>

	{
		bool IsSupported {get;}
	}
}
