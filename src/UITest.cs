/*
 * Adaptive interface with no behaviour beyond its base class.
 */
using UnityEngine;
using Telletia.Unity.UI;

public class UITest : AdaptiveUserInterface {

}
