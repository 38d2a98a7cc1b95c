/*
 * Referenced object keyed by MapReferencedObjectIds, adding nothing to its base class.
 */
using Telletia.Unity.Common;

namespace Telletia.Unity.Activity {
    public class MapReferencedObject : ReferencedObject<MapReferencedObjectIds> {

    }
}
