/*
 * Exposes a status object to a view by name: the indexer reads the public field or property tagged
 * with a matching WebStatusAttribute, and enumeration walks the elements of an IWebStatusItemList,
 * each wrapped in its own WebStatusItem. The elements are copied when the wrapper is built, so
 * later changes to the list are not seen by that wrapper. An item with no underlying object
 * answers every name with the owner's DisabledText and enumerates nothing.
 */
using System;
using System.Reflection;
using System.Collections;

namespace Zendavio.Common {

    public class WebStatusItem : ICollection {
        private WebStatus status;
        private Object[] items = new Object[0];
        private Object underlyingObject = null;

        public WebStatusItem(WebStatus status, Object underlyingObject) {
            this.status = status;
            this.underlyingObject = underlyingObject;
            if (underlyingObject != null) {
                CreateStatusItems();
            }
        }

        /// <summary>
        /// The count and the copy come from two separate GetObjects calls; objects that are not
        /// lists keep the empty array.
        /// </summary>
        private void CreateStatusItems() {
            if (underlyingObject is IWebStatusItemList) {
                IWebStatusItemList list = (IWebStatusItemList)underlyingObject;
                items = new Object[list.GetObjects().Count];
                list.GetObjects().CopyTo(items);
            }
        }

        public Object UnderlyingObject {
            get {
                return underlyingObject;
            }
        }

        /// <summary>
        /// The name match is case-sensitive and compares against the attribute's ParamName, not the
        /// member name; only fields and properties are read, and no match returns null.
        /// </summary>
        public Object this[String name] {
            get {
                if (underlyingObject == null) {
                    return status.DisabledText;
                }
                Type t = underlyingObject.GetType();

                MemberInfo[] members = t.GetMembers(BindingFlags.Public | BindingFlags.Instance);

                foreach (MemberInfo mi in members) {
                    if (mi.IsDefined(typeof(WebStatusAttribute), true)) {
                        Object[] attributes = mi.GetCustomAttributes(typeof(WebStatusAttribute), true);
                        if (attributes.Length == 1) {
                            if (((WebStatusAttribute)attributes[0]).ParamName == name) {
                                switch (mi.MemberType) {
                                    case MemberTypes.Field:
                                        return t.GetField(mi.Name).GetValue(underlyingObject);
                                    case MemberTypes.Property:
                                        return t.GetProperty(mi.Name).GetValue(underlyingObject, null);
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
                return null;
            }
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator() {
            return new WebStatusItemEnumerator(this);
        }

        /// <summary>
        /// With two items, Reset sets index to 0. MoveNext returns 0 &lt; 2 and makes index 1, so
        /// Current reads items[0]. The next MoveNext lets Current read items[1], and the third sees
        /// 2 &lt; 2 and returns false.
        /// </summary>
        private class WebStatusItemEnumerator : IEnumerator {
            private WebStatusItem item;
            private int index;

            internal WebStatusItemEnumerator(WebStatusItem item) {
                this.item = item;
                Reset();
            }

            /// <summary>
            /// An empty list uses -1, so MoveNext fails at once and Current throws.
            /// </summary>
            public void Reset() {
                if (item.items.Length == 0) {
                    index = -1;
                }
                else {
                    index = 0;
                }
            }

            public Object Current {
                get {
                    if (index < 0) {
                        throw new InvalidOperationException("Invalid Operation");
                    }
                    // Each element is wrapped with the same WebStatus, so nested names resolve the
                    // same way.
                    return new WebStatusItem(item.status, item.items[index - 1]);
                }
            }

            public bool MoveNext() {
                if (index < 0) return false;
                return index++ < item.items.Length;
            }
        }
        #endregion

        #region ICollection Members

        public bool IsSynchronized {
            get {
                return false;
            }
        }

        public int Count {
            get {
                return items.Length;
            }
        }

        public void CopyTo(Array array, int index) {
            throw new NotImplementedException("This method is not supported");
        }

        public object SyncRoot {
	        get { return this; }
        }

        #endregion
    }

    /// <summary>
    /// Marks a public instance field or property as readable by WebStatusItem under the given
    /// parameter name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false)]
    public sealed class WebStatusAttribute : Attribute {
        private String paramName;

        public WebStatusAttribute(String aParamName) {
            paramName = aParamName;
        }

        public String ParamName {
            get { return paramName; }
        }
    }
}
