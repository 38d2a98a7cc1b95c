/*
 * A MecanimedObject typed by an animator-controller description class; it adds no members.
 */
namespace Telletia.Unity.Common
{
    public abstract class AbstractBuildableMecanimedObject<T> : MecanimedObject where T : AbstractBuildableAnimatorController
    {
    }
}
