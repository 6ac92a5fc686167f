// Stand-in for the host's contracts: the interfaces and enums that the plug-in and the host's
// part (example, tests) use, with only the members they call. The host program is not rebuilt.
using System;
using System.Collections.Generic;
using Backload.Contracts.Context;
using Backload.Contracts.Status;

namespace Backload.Contracts
{
    public enum PluginType { HTML5, FineUploaderHtml5 }

    public enum TraceLevelBackload { Off, Error, Warning, Info, Verbose }

    public interface IAccessInfo
    {
        string FileAccessToken { get; }
        string PreviewAccessToken { get; }
    }

    public interface IChunkInfo
    {
        string ChunksDirectory { get; }
        string ChunkPath { get; }
        long ChunksFinalSize { get; }
        bool ChunksComplete { get; }
        long ChunkParts { get; }
        long ChunkIndex { get; }
        string[] ChunksUploaded { get; }
        long ChunksUploadedSize { get; }
        string ChunkName { get; }
    }

    public interface IStorageInfo
    {
        string StorageRoot { get; }
        Uri StorageRootUrl { get; }
        string FileDirectory { get; }
        Uri FileDirectoryUrl { get; }
        string AuxFilesDirectory { get; }
        string ThumbsDirectory { get; }
        Uri ThumbsDirectoryUrl { get; }
        string MappingDirectory { get; }
        string CopyDirectory { get; }
        string ContentTypeThumbsRoot { get; }
        string ContentTypeThumbsAltRoot { get; }
        string ContentTypeThumbsPath { get; }
        string FileNotFoundThumbsPath { get; }
        string FilePath { get; }
        string ThumbnailPath { get; }
        string FileCopyPath { get; }
        IChunkInfo ChunkInfo { get; }
        IAccessInfo AccessInfo { get; }
        IStorageInfo Create();
        IStorageInfo Create(IFileStatusItem file);
    }
}

namespace Backload.Contracts.Context
{
    using Backload.Contracts.Context.Config;

    public interface IBackloadContext
    {
        Configuration Configuration { get; }
        bool Ready { get; }
        bool Chunked { get; }
        string Plugin { get; }
        BasePath BasePath { get; }
        TraceManager TraceManager { get; }
        DataProvider DataProvider { get; }
    }
}

namespace Backload.Contracts.FileHandler
{
    public interface IFileHandler
    {
        IBackloadContext Context { get; }
        IStorageInfo BasicStorageInfo { get; }
        RequestValues RequestValues { get; }
    }
}

namespace Backload.Contracts.Services
{
    /// <summary>Only handed on to the plug-in; it calls nothing on it.</summary>
    public interface ICoreServices { }
}

namespace Backload.Contracts.Status
{
    public interface IFileStatusItem
    {
        string FileId { get; }
        string FileName { get; }
        string OriginalName { get; }
        string ContentType { get; }
        long FileSize { get; }
        string ThumbnailName { get; }
        string ContentTypeFolder { get; }
        string ContentTypeThumbnail { get; }
        IStorageInfo StorageInfo { get; }
    }
}

namespace Backload.Contracts.Services.Database
{
    public enum CommandArgumentType
    {
        InternalDefault,
        GetFiles,
        GetFileById,
        CrudUpdate,
        CrudDelete,
        SqlCrudInsert,
        SqlGetData,
        SqlGetDataWithTx,
        SqlChunkGetInfo,
        SqlUpdateChunkData,
        SqlUpdateChunkMetaData,
        SqlUpdatePreviewData,
        SqlFileTableRoot
    }

    public interface IBackloadStorageProviderFile
    {
        long RowId { get; }
        Guid Id { get; }
        string Name { get; }
        string Original { get; }
        string Type { get; }
        long Size { get; }
        DateTime UploadTime { get; }
        byte[] Data { get; }
        byte[] Preview { get; }
        string Path { get; }
        byte[] Meta { get; }
    }

    public interface ICommandArgument
    {
        Guid FileId { get; }
        IBackloadStorageProviderFile FileContext { get; }
        string SqlCommand { get; set; }
        object[] SqlParameter { get; set; }
        string SqlCommandRaw { get; }
        string[] SqlCommandCols { get; }
    }

    public interface IColumnMapping
    {
        bool IsMapped { get; }
        string GetSqlCommand(ICommandArgument args);
    }

    public interface IBackloadStorageProvider
    {
        IEnumerable<IBackloadStorageProviderFile> Get(ICommandArgument args);
        IBackloadStorageProviderFile Add(ICommandArgument args);
        IBackloadStorageProviderFile Update(ICommandArgument args);
        IBackloadStorageProviderFile Remove(ICommandArgument args);
        IEnumerable<T> SqlQuery<T>(ICommandArgument args);
        int SqlExecute(ICommandArgument args);
        int SaveChanges();
    }
}
