using Telletia.Common;

namespace DradaTia
{
	public interface IObservableSensor 
	{
		bool IsSupported {get;}
	}
}
