namespace Backload.Plugin.Database
{
    #region Namespaces.

    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;

    using Contracts;
    using Contracts.FileHandler;
    using Contracts.Services;
    using Contracts.Services.Database;
    using Contracts.Status;

    using Model;

    #endregion

    /// <summary>
    /// The plug-in's start: the host creates it for a request, takes the basic storage info, and
    /// runs each storage operation through a new CommandArgument on the StorageProvider.
    /// </summary>
    public class DatabasePlugin
    {

        #region Nested Types

        /// <summary>
        /// Row of the chunk info query: the stored size and meta of a partially uploaded file.
        /// </summary>
        public class ChunkState
        {
            public long Size { get; set; }
            public byte[] Meta { get; set; }
        }

        /// <summary>
        /// Row of the transaction token query.
        /// </summary>
        public class FileStreamInfo
        {
            public string FilePath { get; set; }
            public byte[] TxToken { get; set; }
            public long FileSize { get; set; }
        }

        #endregion

        #region Fields

        private IFileHandler _handler;
        private ICoreServices _core;
        private IColumnMapping _mapping;
        private string _tableName;
        private StorageProvider _provider;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Creates the StorageProvider on the connection string; the database is created on first use.
        /// </summary>
        public DatabasePlugin(IFileHandler handler, ICoreServices core, string connection, IColumnMapping mapping = null, string tableName = "Files")
        {
            this._handler = handler;
            this._core = core;
            this._mapping = mapping;
            this._tableName = tableName;
            this._provider = new StorageProvider(handler, connection);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The request's basic storage info, built while the context is not ready. The host keeps
        /// it as the handler's BasicStorageInfo and asks it for each file's info with Create(file).
        /// </summary>
        public IStorageInfo CreateStorageInfo()
        {
            return new StorageInfo(this._handler, this._core, null);
        }

        public IEnumerable<IBackloadStorageProviderFile> GetFiles()
        {
            var args = NewArgs();
            args.SetGetFilesArgs(CommandArgumentType.GetFiles, @"\", true);
            return this._provider.Get(args);
        }

        public IBackloadStorageProviderFile GetFile(Guid fileId)
        {
            var args = NewArgs();
            args.SetGetFileByIdArgs(CommandArgumentType.GetFileById, fileId);
            return this._provider.Get(args).AsQueryable().FirstOrDefault(e => e.Id == args.FileId);
        }

        public int StoreFile(IFileStatusItem file, byte[] data)
        {
            var row = new StorageProviderFile();
            row.Update(file, data);

            var args = NewArgs();
            args.SetSQLInsertArgs(row.Id, row.Name, row.Original, row.Type, row.Size, row.UploadTime, row.Data, row.Path, row.Meta);
            return this._provider.SqlExecute(args);
        }

        public IBackloadStorageProviderFile UpdateFile(IBackloadStorageProviderFile file)
        {
            var args = NewArgs();
            args.SetCrudCommandArgs(CommandArgumentType.CrudUpdate, file, true);
            return this._provider.Update(args);
        }

        public IBackloadStorageProviderFile DeleteFile(Guid fileId)
        {
            var args = NewArgs();
            args.SetCrudCommandArgs(CommandArgumentType.CrudDelete, fileId);
            return this._provider.Remove(args);
        }

        public byte[] GetData(Guid fileId)
        {
            var args = NewArgs();
            args.SetSqlGetDataArgs(fileId, fileId);
            return this._provider.SqlQuery<byte[]>(args).FirstOrDefault();
        }

        public ChunkState GetChunkInfo(Guid fileId)
        {
            var args = NewArgs();
            args.SetSqlChunkGetInfoArgs(fileId, fileId);
            return this._provider.SqlQuery<ChunkState>(args).FirstOrDefault();
        }

        /// <summary>
        /// Writes the chunk at the offset, then stores the new size, time and meta.
        /// </summary>
        public void StoreChunk(Guid fileId, long offset, byte[] chunk, byte[] meta = null)
        {
            var args = NewArgs();
            args.SetSQLUpdateChunkDataArgs(fileId, offset + ", " + chunk.Length, fileId, chunk);
            this._provider.SqlExecute(args);

            args.SetSQLUpdateChunkMetaArgs(fileId, fileId, offset + chunk.Length, DateTime.UtcNow, meta);
            this._provider.SqlExecute(args);
        }

        public int StorePreview(Guid fileId, byte[] preview)
        {
            var args = NewArgs();
            args.SetSQLUpdatePreviewArgs(fileId, fileId, preview);
            return this._provider.SqlExecute(args);
        }

        /// <summary>
        /// FileTableRootPath takes the table name as SQL literal text, so it goes in quoted.
        /// </summary>
        public string GetFileTableRoot()
        {
            var args = new CommandArgument(this._mapping, "'" + this._tableName.Replace("'", "''") + "'");
            args.SetSqlFileTableRootArgs();
            return this._provider.SqlQuery<string>(args).FirstOrDefault();
        }

        public FileStreamInfo GetFileStreamInfo(Guid fileId)
        {
            var args = NewArgs();
            args.SetSqlTxTokenArgs(fileId, new SqlParameter("@Id", fileId));
            return this._provider.SqlQuery<FileStreamInfo>(args).FirstOrDefault();
        }

        public int SaveChanges()
        {
            return this._provider.SaveChanges();
        }

        #endregion

        #region Internals

        private CommandArgument NewArgs()
        {
            return new CommandArgument(this._mapping, this._tableName);
        }

        #endregion
    }
}
