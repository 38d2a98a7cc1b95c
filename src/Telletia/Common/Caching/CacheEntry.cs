/*
 * Base cache item holding a lookup key excluded from YAML, with overridable validity and removal
 * hooks.
 */
using YamlDotNet.Serialization;

namespace Telletia.Common.Caching {
    public class CacheEntry {
        public CacheEntry(string key) {
            Key = key;
        }

        /// <summary>
        /// Leaves Key null.
        /// </summary>
        protected CacheEntry() {
        }

        [YamlIgnore]
        public string Key { get; private set; }

        public virtual bool IsValid() {
            return true;
        }

        public virtual void Remove() {
        }
    }
}
