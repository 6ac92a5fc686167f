/*
 * Maps one row of the Files table for LINQ to SQL and implements the file contract that
 * StorageProvider stores. An instance is filled either from another provider file, copying every
 * field including RowId, or from an upload status item. The status item supplies the id, names,
 * type and size, while data and preview arrive as optional arguments and the upload time becomes
 * the current UTC time. Column attributes name the backing fields as Storage, so LINQ to SQL reads
 * and writes the fields directly.
 */
using System;
using System.Data.Linq.Mapping;
using Backload.Contracts.Services.Database;
using Backload.Contracts.Status;

namespace Backload.Plugin.Database.Model
{
    [Table(Name = "Files")]
    public class StorageProviderFile : IBackloadStorageProviderFile
    {
        public StorageProviderFile() { }
        public StorageProviderFile(Guid id) { Id = id; }
        public StorageProviderFile(IBackloadStorageProviderFile file) { Update(file); }

        public StorageProviderFile(long rowId, Guid id, string name, string original,
            string type, long size, DateTime uploaded, byte[] data, byte[] preview, string path, byte[] meta)
        {
            _rowId = rowId;
            _id = id;
            _name = name;
            _original = original;
            _type = type;
            _size = size;
            _uploadTime = uploaded;
            _data = data;
            _preview = preview;
            _path = path;
            _meta = meta;
        }

        public StorageProviderFile(IFileStatusItem file)
        {
            Update(file);
        }

        private long _rowId;
        /// <summary>
        /// The database generates this identity value, and AutoSync.Always reads it back after
        /// every insert and update.
        /// </summary>
        [Column(IsDbGenerated = true, DbType = "BigInt NOT NULL IDENTITY", AutoSync = AutoSync.Always, Storage = "_rowId")]
        public long RowId { get { return _rowId; } set { _rowId = value; } }

        private Guid _id;
        /// <summary>
        /// Primary key; StorageProvider finds rows to update and remove by this value.
        /// </summary>
        [Column(Storage = "_id", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid Id { get { return _id; } set { _id = value; } }

        private string _name;
        [Column(DbType = "NVarChar(256) NOT NULL", CanBeNull = false, Storage = "_name")]
        public string Name { get { return _name; } set { _name = value; } }

        private string _original;
        [Column(DbType = "NVarChar(256) NOT NULL", CanBeNull = false, Storage = "_original")]
        public string Original { get { return _original; } set { _original = value; } }

        private string _type;
        [Column(DbType = "VarChar(255) NOT NULL", CanBeNull = false, Storage = "_type")]
        public string Type { get { return _type; } set { _type = value; } }

        private long _size;
        [Column(DbType = "BigInt NOT NULL", Storage = "_size")]
        public long Size { get { return _size; } set { _size = value; } }
        
        private DateTime _uploadTime;
        [Column(DbType = "DateTime NOT NULL", Storage = "_uploadTime")]
        public DateTime UploadTime { get { return _uploadTime; } set { _uploadTime = value; } }

        private byte[] _data;
        /// <summary>
        /// UpdateCheck.Never here and on Preview and Meta keeps the binary columns out of the
        /// original-value comparison LINQ to SQL makes when it updates or deletes a row.
        /// </summary>
        [Column(DbType = "VarBinary(MAX)", CanBeNull = true, UpdateCheck = UpdateCheck.Never, Storage = "_data")]
        public byte[] Data { get { return _data; } set { _data = value; } }

        private byte[] _preview;
        [Column(DbType = "VarBinary(MAX)", CanBeNull = true, UpdateCheck = UpdateCheck.Never, Storage = "_preview")]
        public byte[] Preview { get { return _preview; } set { _preview = value; } }

        private string _path;
        [Column(CanBeNull = false, DbType = "VarChar(512) NOT NULL", Storage = "_path")]
        public string Path { get { return _path; } set { _path = value; } }

        private byte[] _meta;
        [Column(DbType = "VarBinary(512)", CanBeNull = true, UpdateCheck = UpdateCheck.Never, Storage = "_meta")]
        public byte[] Meta { get { return _meta; } set { _meta = value; } }

        public IBackloadStorageProviderFile Update(IBackloadStorageProviderFile file)
        {
            // Returning this lets the copy constructor reuse the method.
            this.RowId = file.RowId;
            this.Id = file.Id;
            this.Name = file.Name;
            this.Original = file.Original;
            this.Type = file.Type;
            this.Size = file.Size;
            this.UploadTime = file.UploadTime;
            this.Data = file.Data;
            this.Preview = file.Preview;
            this.Path = file.Path;
            this.Meta = file.Meta;
            return this;
        }

        public void Update(IFileStatusItem file, byte[] data = null, byte[] preview = null)
        {
            // A FileId that is null or not a valid Guid makes Guid.Parse throw; a fresh Guid is
            // then used instead.
            try
            {
                this.Id = Guid.Parse(file.FileId);
            }
            catch (Exception)
            {
                this.Id = Guid.NewGuid();
            }

            this.Name = file.FileName;
            this.Original = file.OriginalName;
            this.Type = file.ContentType;
            this.Size = file.FileSize;
            // Omitted data and preview arguments clear any bytes stored before, as happens in the
            // constructor taking a status item.
            this.Data = data;
            this.Preview = preview;
            this.UploadTime = DateTime.UtcNow;

            // A directory starting with a backslash or containing a colon loses as many leading
            // characters as StorageRoot has. For example, root "C:\Files" (8 characters) and
            // directory "C:\Files\Uploads" give "\Uploads"; other directories are kept unchanged.
            var path = file.StorageInfo.FileDirectory;
            if (path.StartsWith(@"\") || path.Contains(":"))
                path = path.Remove(0, file.StorageInfo.StorageRoot.Length);

            this.Path = path;
        }
    }
}
