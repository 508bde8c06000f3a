/*
 * Holds an immutable identifier string, display name and internal number for one identity.
 * Equality and hashing depend only on the identifier, so two instances with the same ID but
 * different names or numbers compare equal and share a hash.
 */
using System;

namespace Zendavio.Phobo
{
    public sealed class Identity
    {
        #region Public Fields

        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        public readonly string ID;

        /// <summary>
        /// Название
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// Внутренний номер
        /// </summary>
        public readonly int GurID;

        #endregion Public Fields

        #region Public Constructors

        public Identity(string aID, string aName, int aGurID)
        {
            // Only the ID is checked, because Equals and GetHashCode depend on it; Name may be
            // null.
            if (aID == null)
            {
                throw (new ArgumentNullException("ID"));
            }
            ID = aID;
            Name = aName;
            GurID = aGurID;
        }

        #endregion Public Constructors

        #region Public Methods

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Identity aSource = obj as Identity;

            if (aSource == null)
            {
                return false;
            }

            // Uses culture-sensitive, case-sensitive comparison of the IDs, and a result of 0
            // means equal.
            return string.Compare(this.ID, aSource.ID) == 0;
        }

        public override int GetHashCode()
        {
            // The constructor keeps ID non-null, so this call cannot fail on a null ID.
            return (ID.GetHashCode());
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion Public Methods
    }
}
