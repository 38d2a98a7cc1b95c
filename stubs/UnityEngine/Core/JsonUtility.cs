// Stand-in for UnityEngine's JsonUtility (Unity engine), on Newtonsoft.Json.
using Newtonsoft.Json;

namespace UnityEngine
{
    public static partial class JsonUtility
    {
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
    }
}
