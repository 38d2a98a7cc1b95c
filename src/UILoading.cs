/*
 * Loading screen with no behaviour of its own beyond the adaptive base.
 */
using Telletia.Unity.UI;

public class UILoading : AdaptiveUserInterface, IUserInterfaceLoading
{
}
