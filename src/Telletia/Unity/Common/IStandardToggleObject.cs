/*
 * Contract for objects that can be turned on or off and asked which state they are in.
 */
namespace Telletia.Unity.Common
{
    public interface IStandardToggleObject
    {
        void On();
        void Off();
        bool IsOn();
        bool IsOff();
    }
}
