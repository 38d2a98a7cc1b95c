namespace Telletia.Unity.Common
{
    // Nomme les triggers/etats/calques d'un AnimatorController (constantes dans les classes filles).
    public abstract class AbstractBuildableAnimatorController
    {
    }
}
