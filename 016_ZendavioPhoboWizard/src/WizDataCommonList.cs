/*
 * Base list for wizard data items loaded from a database, where subclasses override virtual hooks
 * to run the query and map each row to a new TData. It has two loading paths, one filling a
 * DataTable and one reading an IDataReader inside DBClient.Query.Execute. Both clear the list, add
 * only rows the mapper accepts, record the load ID and then call AfterListReaded. The non-force
 * methods skip loading when the requested ID matches the cached one, while the force methods
 * always reload.
 */
using System.Collections.Generic;
using System.Data;
using Zendavio.Common.Data;

namespace Zendavio.Phobo.Wizard
{
    public abstract class WizDataCommonList<TData> : List<TData>, IWizDataList where TData: WizDataCommonObject, new()
    {
        /// <summary>
        /// ID of the last completed load, or -1 when nothing is loaded; on a fresh or cleared list,
        /// a request with ID -1 therefore counts as already loaded.
        /// </summary>
        protected int usedID;
        
        /// <summary>
        /// Set to true only while a force load with the flag is running, so subclass mappers can
        /// read it, and set back to false once loading ends.
        /// </summary>
        private bool initializePictureForce;
        public bool InitializePictureForce { get { return initializePictureForce; } }

        public WizDataCommonList() : base()
        {
            ClearUsing();
            initializePictureForce = false;
        }

        private void ClearUsing()
        {
            usedID = (-1);
        }

        /// <summary>
        /// Hides List&lt;TData&gt;.Clear so the cached ID is reset as well, but only when the call
        /// is made through this type.
        /// </summary>
        public new void Clear()
        {
            ClearUsing();
            base.Clear();
        }

        /// <summary>
        /// Linear scan that returns the index of the first item with a matching ID, or -1.
        /// </summary>
        public int FindID(int aID)
        {
            int i;
            TData vData;
            for (i = 0; i < Count; i++)
            {
                vData = base[i];
                if (vData.ID == aID) return i;
            }
            return (-1);
        }

        public bool ExistName(string aName)
        {
            int i;
            TData vData;
            for (i = 0; i < Count; i++)
            {
                vData = base[i];
                if (vData.Name == aName) return true;
            }
            return false;
        }

        /// <summary>
        /// True only if a single item matches both the ID and the name.
        /// </summary>
        public bool ExistItem(int aID, string aName)
        {
            int i;
            TData vData;
            for (i = 0; i < Count; i++)
            {
                vData = base[i];
                if (vData.ID == aID && vData.Name == aName) return true;
            }
            return false;
        }

        public bool IsValidIndex(int aIndex)
        {
            return (aIndex >= 0 && aIndex < Count);
        }

        public bool IsFirstIndex(int aIndex)
        {
            return (aIndex == 0);
        }

        public bool IsLastIndex(int aIndex)
        {
            return (aIndex == (Count - 1));
        }

        /// <summary>
        /// Returns -1 both for invalid input and for index 0. For example, with Count 4, index 3
        /// gives 2, index 0 gives -1 and index 7 gives -1.
        /// </summary>
        public int GetPrevIndex(int aIndex)
        {
            if (!IsValidIndex(aIndex)) return -1;
            return (aIndex - 1);
        }

        /// <summary>
        /// With Count 4, index 2 gives 3, while index 3 (the last one) gives -1.
        /// </summary>
        public int GetNextIndex(int aIndex)
        {
            if ((aIndex < 0) || (aIndex >= (Count - 1))) return -1;
            return (aIndex + 1);
        }

        public bool IsEmpty()
        {
            return (Count <= 0);
        }
        
        protected virtual void AfterListReaded()
        {
        }

        public bool InitFromDB(int aInitializeID)
        {
            if (usedID == aInitializeID) return false; //уже загружен список с такими параметрами
            return InitForceFromDB(aInitializeID, false);
        }

        /// <summary>
        /// Clear runs first, so a load that fails partway leaves usedID at -1. Rows the mapper
        /// rejects are skipped, and because the base mapper rejects every row, the list stays empty
        /// unless a subclass overrides it.
        /// </summary>
        public bool InitForceFromDB(int aInitializeID, bool aInitializePictureForce)
        {
            Clear();
            initializePictureForce = aInitializePictureForce;
            using (DataTable vTable = new DataTable())
            {
                InitQueryAndExecute(aInitializeID, vTable);
                TData vData;
                foreach (DataRow vRow in vTable.Rows)
                {
                    vData = new TData();
                    if (FillDataFromTableRow(vData, vRow)) base.Add(vData);
                }
            }
            // The ID is recorded only after all rows are added, so AfterListReaded sees the
            // finished list.
            usedID = aInitializeID;
            initializePictureForce = false;
            AfterListReaded();
            // Returns true after any completed load, even if no rows were added.
            return true; //данные есть
        }
        
        protected virtual void InitQueryAndExecute(int aInitializeID, DataTable aTableResult)
        {
        }

        protected virtual bool FillDataFromTableRow(TData aData, DataRow aRow)
        {
            return false;
        }

        public bool InitFromDBReader(DBClient aDBClient, int aInitializeID)
        {
            if (usedID == aInitializeID) return false; //уже загружен список с такими параметрами
            return InitForceFromDBReader(aDBClient, aInitializeID, false);
        }

        public bool InitForceFromDBReader(DBClient aDBClient, int aInitializeID, bool aInitializePictureForce)
        {
            Clear();
            initializePictureForce = aInitializePictureForce;

            // Reading, the ID update and AfterListReaded all run inside this delegate, yet the
            // method returns true whatever Execute does with it.
            aDBClient.Query.Execute(delegate {
                using (IDataReader vReader = InitQueryAndExecuteReader(aInitializeID))
                {
                    TData vData;
                    while (vReader.Read())
                    {
                        vData = new TData();
                        if (FillDataFromDataReader(vData, vReader)) base.Add(vData);
                    }
                }
                usedID = aInitializeID;
                initializePictureForce = false;
                AfterListReaded();
            });

            return true; //данные есть
        }

        /// <summary>
        /// The base version returns null, so subclasses that use the reader path must override it.
        /// </summary>
        protected virtual IDataReader InitQueryAndExecuteReader(int aInitializeID)
        {
            return null;
        }

        protected virtual bool FillDataFromDataReader(TData aData, IDataReader aRow)
        {
            return false;
        }
    }
}
