/*
 * A ReferencedObject component whose id is a UIReferencedObjectIds value; it adds no members.
 */
using Telletia.Unity.Common;

namespace Telletia.Unity.Activity
{
    public class UIReferencedObject : ReferencedObject<UIReferencedObjectIds>
    {
    }
}
