using System;
using System.Collections.Generic;

using FirebirdSql.Data.Isql;

namespace Zendavio.Common.Data
{
    /// <summary>
    /// Атрибут для упрощения и стандартизации 
    /// найменования хот-фиксов в Робо Клиенте.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class, // which targets can use this attribute
        AllowMultiple = false,
        Inherited = false)]
    public class DatabaseHotfixAttribute : Attribute
    {
        string name;
        int id;

        public DatabaseHotfixAttribute(int aID,
            string aName)
        {
            id = aID;
            name = aName;
        }

        /// <summary>
        /// Порядковый номер хот-фикса в Робо.
        /// </summary>
        public int ID
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Текстовое представление хот-фикса.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }
    }

    /// <summary>
    /// Абстрактный хот-фикс.
    /// </summary>
    public abstract class Hotfix
    {
        private static int fCurrentIndex;
        private static int fCurrentCount;

        /// <summary>
        /// Событие обновления информации прогресса хот-фикса.
        /// </summary>
        public static EventHandler<HotfixProgressArgs> HotfixProgress;

        /// <summary>
        /// Текущий номер хот-фикса в пачке хот-фиксов.
        /// </summary>
        public static int CurrentIndex
        {
            get
            {
                return fCurrentIndex;
            }
            set
            {
                fCurrentIndex = value;
            }
        }

        /// <summary>
        /// Количество хот-фиксов в пачке.
        /// </summary>
        public static int CurrentCount
        {
            get
            {
                return fCurrentCount;
            }
            set
            {
                fCurrentCount = value;
            }
        }

        /// <summary>
        /// Идентификатор хот-фикса, обычно определённый в
        /// атрибуте DatabaseHotfixAttribute.ID.
        /// </summary>
        protected int id;

        /// <summary>
        /// Назва хотфікса.
        /// </summary>
        protected string name;

        /// <summary>
        /// Применяет хот-фикс.
        /// </summary>
        /// <param name="aDBConnection"></param>
        public abstract void Apply(DBConnection aDBConnection);

        /// <summary>
        /// Both the progress event and the index and count counters are static, so all hotfixes
        /// share them. Only one batch should report progress at a time.
        /// </summary>
        public void OnReportProgress(int aProgress)
        {
            if (HotfixProgress != null)
            {
                HotfixProgress(this, new HotfixProgressArgs(aProgress));
            }
        }

        public int ID
        {
            get
            {
                return id;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Признак необходимости задержки после применения хот-фикса.
        /// По умолчанию возвращает <code>false</code>; наследники могут переопределить.
        /// </summary>
        public virtual bool NeedDelay
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Аргумент событий прогресса выполнения хот-фиксов.
    /// </summary>
    public class HotfixProgressArgs : EventArgs
    {
        private int fProgress;

        /// <summary>
        /// Процент от выполнения хот-фикса.
        /// </summary>
        public int Progress
        {
            get
            {
                return fProgress;
            }
        }

        public HotfixProgressArgs(int aProgress)
        {
            fProgress = aProgress;
        }
    }

    /// <summary>
    /// Хот-фикс приложения с/без необходимости прогона скриптов в базе данных.
    /// Использует для информации о хот-фиксе таблицу Hotfix в БД Робо, в которой
    /// колонка hotID - ID хот-фикса в порядке добавления; hotName - текстовое
    /// представление хот-фикса.
    /// </summary>
    public abstract class ApplicationHotfix : Hotfix
    {
        private bool fIgnoreDuplicate;

        /// <summary>
        /// Игнорировать ошибку регистрации хот-фикса,
        /// если он уже записан в базе данных.
        /// </summary>
        public bool IgnoreDuplicate
        {
            get
            {
                return fIgnoreDuplicate;
            }
            set
            {
                fIgnoreDuplicate = value;
            }
        }

        public ApplicationHotfix()
            : base()
        {
            // A subclass without DatabaseHotfixAttribute fails here with a NullReferenceException.
            DatabaseHotfixAttribute hotfixAttribute =
                (DatabaseHotfixAttribute)Attribute.GetCustomAttribute(GetType(), typeof(DatabaseHotfixAttribute));
            id = hotfixAttribute.ID;
            name = hotfixAttribute.Name;
        }

        /// <summary>
        /// Only records the hotfix in the Hotfix table, under its ID and name. "%%dbo" is left for
        /// later command text processing.
        /// </summary>
        public override void Apply(DBConnection aDBConnection)
        {
            DBQuery insertScript;
            switch (aDBConnection.Platform)
            {
                case DBPlatform.FB:

                    insertScript = new DBQuery(aDBConnection);
                    try
                    {
                        insertScript.CommandText =
                            string.Format(
                            "INSERT INTO %%dbo.Hotfix (hotID,hotName) VALUES ({0},'{1}')",
                            id,
                            name == null ? null : name.Replace("'", "''"));
                        insertScript.Execute();
                    }
                    catch (FirebirdSql.Data.FirebirdClient.FbException)
                    {
                        // Every FbException is ignored when IgnoreDuplicate is set, not only
                        // duplicate-key errors.
                        if (!IgnoreDuplicate)
                        {
                            throw;
                        }
                    }
                    finally
                    {
                        if (insertScript!=null)
                            insertScript.Dispose();
                    }

                    break;
                default: throw new ApplicationException(
                    string.Format(
                        "Database upgrade functionality in not implemented for platform {0}",
                        aDBConnection.Platform));
            }
        }
    }

    /// <summary>
    /// Хот-фикс приложения со скриптом для прогона в БД Робо.
    /// </summary>
    public class SqlHotfix : Hotfix
    {
        private string sqlScript;

        /// <summary>
        /// Текст SQL-скрипта для прогона в БД. Синтаксис скрипта определён исходя из платформы.
        /// </summary>
        public string SqlScript
        {
            get
            {
                return sqlScript;
            }
            set
            {
                sqlScript = value;
            }
        }

        public SqlHotfix(
            int aID,
            string aName,
            string aSqlScript)
            : base()    
        {
            id = aID;
            name = aName;
            sqlScript = aSqlScript;
        }

        public override void Apply(DBConnection aDBConnection)
        {
            switch (aDBConnection.Platform)
            {
                case DBPlatform.FB:
                    // The script may contain isql commands,
                    // that's why we're using FirebirdSql.Data.Isql to parse and execute it

                    FbScript fbScript = new FbScript(SqlScript);
                    fbScript.Parse();

                    // remove specific commands
                    for (int i = 0; i < fbScript.Results.Count; )
                    {
                        string scriptstr = fbScript.Results[i].Text.Trim().ToLower();

                        if (scriptstr.StartsWith("commit"))
                            fbScript.Results.RemoveAt(i);
                        else
                            if (scriptstr.StartsWith("comment"))
                                fbScript.Results.RemoveAt(i);
                            else
                                if (scriptstr.StartsWith("set names"))
                                    fbScript.Results.RemoveAt(i);
                                else
                                    if (scriptstr.StartsWith("connect"))
                                        fbScript.Results.RemoveAt(i);
                                    else
                                        i++;

                    }

                    FbBatchExecution fbbatch = new FbBatchExecution(
                        aDBConnection.ConnectionContext.fb);
                    fbbatch.AppendSqlStatements(fbScript);

                    // execute with automatic commit
                    try
                    {  
                        // Passing true commits automatically after the statements, which is why
                        // explicit COMMIT statements were removed above.
                        fbbatch.Execute(true);
                    }
                    catch (FirebirdSql.Data.FirebirdClient.FbException fbce)
                    {
                        // ignore "exception executed successfully" message
                        if (!fbce.Message.ToLower().Contains("exception ok 'scriptfinished'"))
                            throw;
                    }

                    // issuing this command starts a new transaction
                    // that's why we need to reopen connection
                    if (!aDBConnection.IsOpen())
                        aDBConnection.Connect();

                    break;
                default: throw new ApplicationException(
                    string.Format(
                        "Database upgrade functionality in not implemented for platform {0}",
                        aDBConnection.Platform));
            }            
        }
    }

    /// <summary>
    /// Список хот-фиксов.
    /// </summary>
    public class HotfixList : SortedList<string, Hotfix>
    {
        /// <summary>
        /// Hotfixes are keyed and ordered by string, so the order is ordinal-by-string, not
        /// numeric: "10" sorts before "9".
        /// </summary>
        public HotfixList()
        {
        }
    }
}
