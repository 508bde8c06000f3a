/*
 * Keeps a registry of named status objects; Add without a name keys the object by its runtime type
 * name, and Hashtable.Add throws if that key is already present. The indexer wraps a found object
 * in a fresh WebStatusItem on each read, or returns a shared item with no underlying object, which
 * answers every key with DisabledText.
 */
using System;
using System.Collections;

namespace Zendavio.Common {

    public sealed class WebStatus {
        private readonly Hashtable sourceObjects = new Hashtable();
        private static WebStatusItem emptyItem;
        private static WebStatus default_ = new WebStatus();
        public String DisabledText = "";

        public WebStatus() {
            emptyItem = new WebStatusItem(this, null);
        }

        public void Add(Object aStatusObject) {
            this.Add(aStatusObject, aStatusObject.GetType().Name);
        }

        public void Add(Object aStatusObject, String aName) {
            lock (this) {
                sourceObjects.Add(aName, aStatusObject);
            }
        }

        public WebStatusItem this[String name] {
            get {
                Object o = sourceObjects[name];
                if (o == null) {
                    return emptyItem;
                }
                return new WebStatusItem(this, o);
            }
        }

        public static WebStatus Default {
            get { return default_; }
        }
    }
}
