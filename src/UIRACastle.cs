/*
 * Castle AR screen using only its base class and interface.
 */
using UnityEngine;

public class UIRACastle : UIRAActivity, IUserInterfaceRACastle
{

}
