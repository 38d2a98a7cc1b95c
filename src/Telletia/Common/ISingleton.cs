/*
 * Contract with an Initialize hook, which Singletons.Get calls on each instance it creates.
 */
namespace Telletia.Common
{
	public interface ISingleton
	{
		void Initialize();
	}
}
