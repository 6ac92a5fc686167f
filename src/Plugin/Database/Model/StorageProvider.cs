/*
 * Stores file records in a SQL Server table through LINQ to SQL and backs file get, add, update
 * and remove as well as raw SQL queries and commands. Add and Update both upsert by FileId and
 * submit at once. SqlQuery and SqlExecute first rewrite the named parameters in the argument into
 * the positional {n} form that DataContext.ExecuteQuery and ExecuteCommand expect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;
using Backload.Contracts.FileHandler;
using Backload.Contracts.Services.Database;

namespace Backload.Plugin.Database.Model
{
    [System.Data.Linq.Mapping.Database(Name = "Files")]
    public class StorageProvider : DataContext, IBackloadStorageProvider
    {
        private readonly IFileHandler _handler;
        /// <summary>
        /// Static, so it is shared by every instance: once one constructor has tried to create the
        /// database, later ones skip the attempt even if it failed.
        /// </summary>
        private static bool _created;
        public StorageProvider(IFileHandler handler, string connection, string path = null) : base(connection)
        {
            _handler = handler;
            if (DatabaseExists() || _created)
                return;

            try
            {
                CreateDatabase();
            }
            catch { }

            _created = true;
        }

        public Table<StorageProviderFile> Files { get { return GetTable<StorageProviderFile>(); } }

        public IEnumerable<IBackloadStorageProviderFile> Get(ICommandArgument args)
        {
            return Files;
        }

        public IBackloadStorageProviderFile Add(ICommandArgument args)
        {
            return Update(args);
        }

        public IBackloadStorageProviderFile Update(ICommandArgument args)
        {
            // A tracked row is changed in place; otherwise a new row is built from FileContext.
            // Either way the input FileContext is returned, not the stored entity.
            var file = Files.Where(e => e.Id == args.FileId).FirstOrDefault();
            if (file != null)
                file.Update(args.FileContext);
            else
                Files.InsertOnSubmit(new StorageProviderFile(args.FileContext));

            SubmitChanges();
            return args.FileContext;
        }

        public IBackloadStorageProviderFile Remove(ICommandArgument args)
        {
            var file = Files.Where(e => e.Id == args.FileId).FirstOrDefault();
            if (file != null)
                Files.DeleteOnSubmit(file);

            SubmitChanges();
            return file;
        }

        public IEnumerable<T> SqlQuery<T>(ICommandArgument args)
        {
            // byte[] results skip the SQL text and read the Data column by LINQ for the id in the
            // first parameter.
            var isDirect = typeof(T).Name == "Byte[]";

            FormatSqlQuery(args);
            
            if (isDirect)
            {
                // After formatting, this is the unwrapped value, and it must parse as a Guid.
                Guid guid = Guid.Parse(args.SqlParameter[0].ToString());
                return Files.Where(e => e.Id == guid).Select(e => e.Data).Cast<T>().AsEnumerable();
            }

            return this.ExecuteQuery<T>(args.SqlCommand, args.SqlParameter ?? new object[0]);
        }

        public int SqlExecute(ICommandArgument args)
        {
            FormatSqlQuery(args);
            return ExecuteCommand(args.SqlCommand, args.SqlParameter);
        }

        public int SaveChanges()
        {
            SubmitChanges(ConflictMode.FailOnFirstConflict);
            // Returns the constant 1 after a successful submit; a conflict surfaces as an
            // exception instead.
            return 1;
        }

        /// <summary>
        /// Formats the SQL query by replacing parameters with values.
        /// </summary>
        /// <param name="args">The arguments.</param>
        private static void FormatSqlQuery(ICommandArgument args)
        {
            if (!args.SqlCommand.Contains('@') || args.SqlParameter == null || args.SqlParameter.Length == 0)
                return;

            var idx = 0;
            IList<object> sqlParameter = new List<object>();

            for (int i = 0; i < args.SqlParameter.Length; i++)
            {
                // Plain values match @p0, @p1 and so on by array index; an SqlParameter matches by
                // its own name.
                var replacement = "@p" + i;
                var position = "{" + idx + "}";

                if (args.SqlParameter[i] is SqlParameter)
                {
                    var param = (SqlParameter)args.SqlParameter[i];
                    replacement = param.ParameterName;

                    // A null or DBNull value is written as the literal null, is left out of the
                    // value list and does not advance idx. For example, [id, null, 5] with "@p0,
                    // @p1, @p2" becomes "{0}, null, {1}" with values [id, 5].
                    if (param.Value != null && param.Value.GetType() != typeof(DBNull))
                        sqlParameter.Add(param.Value);
                    else
                        position = "null";
                }
                else if (args.SqlParameter[i] != null)
                    sqlParameter.Add(args.SqlParameter[i]);
                else
                    position = "null";

                args.SqlCommand = args.SqlCommand.Replace(replacement, position);

                if (position != "null")
                    idx += 1;
            }

            // The argument itself is rewritten, so the caller's args now hold the unwrapped
            // values.
            args.SqlParameter = sqlParameter.ToArray();
        }
    }
}
