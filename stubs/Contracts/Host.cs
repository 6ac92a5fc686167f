// Stand-in for the host's own objects that it hands in to the plug-in, as plain classes with
// settable members. The host program is not rebuilt.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using Backload.Contracts;
using Backload.Contracts.Context;
using Backload.Contracts.Context.Config;
using Backload.Contracts.FileHandler;
using Backload.Contracts.Services;
using Backload.Contracts.Services.Database;
using Backload.Contracts.Status;

namespace Backload.Contracts.Context.Config
{
    public enum DbStorageMode { Default, InMemory, CreateTempFile }

    public class Configuration
    {
        public StorageSection Storage { get; set; } = new StorageSection();
        public ContentTypesSection ContentTypes { get; set; } = new ContentTypesSection();
    }

    public class StorageSection
    {
        public DatabaseSection Database { get; set; } = new DatabaseSection();
        public FileSystemSection FileSystem { get; set; } = new FileSystemSection();
    }

    public class DatabaseSection
    {
        public string RootPath { get; set; } = string.Empty;
        public string VirtualDirectory { get; set; } = string.Empty;
        public DbStorageMode StorageMode { get; set; }
        public string TempFolder { get; set; } = string.Empty;
    }

    public class FileSystemSection
    {
        public bool MakeCopies { get; set; }
        public string CopiesRoot { get; set; } = string.Empty;
    }

    public class ContentTypesSection
    {
        public string ThumbnailPath { get; set; } = string.Empty;
        public string ThumbnailSize { get; set; } = string.Empty;
    }
}

namespace Backload.Contracts.Context
{
    public class BasePath
    {
        public string WebAppRoot { get; set; } = string.Empty;
        public string LocalWebRoot { get; set; } = string.Empty;
        public string LocalServer { get; set; } = string.Empty;
    }

    /// <summary>Writes each trace as one line (level, id, text) to standard error.</summary>
    public class TraceManager
    {
        public bool Enabled { get; set; }
        public TraceLevelBackload TraceLevel { get; set; }

        public void WriteTraceInfo(SourceLevels level, int id, string text)
        {
            Console.Error.WriteLine("{0} {1} {2}", level, id, text);
        }
    }

    public class WebRequest
    {
        public NameValueCollection Form { get; set; } = new NameValueCollection();
        public NameValueCollection Headers { get; set; } = new NameValueCollection();
    }

    public class DataProvider
    {
        public WebRequest WebRequest { get; set; } = new WebRequest();
    }
}

namespace Backload.Contracts.FileHandler
{
    public class BackloadValues
    {
        public string ObjectContext { get; set; } = string.Empty;
        public string UploadContext { get; set; } = string.Empty;
        public string Content { get; set; } = string.Empty;
    }

    public class RequestValues
    {
        public BackloadValues BackloadValues { get; set; } = new BackloadValues();
    }
}

namespace Backload.Host
{
    public class BackloadContext : IBackloadContext
    {
        public Configuration Configuration { get; set; } = new Configuration();
        public bool Ready { get; set; }
        public bool Chunked { get; set; }
        public string Plugin { get; set; } = string.Empty;
        public BasePath BasePath { get; set; } = new BasePath();
        public TraceManager TraceManager { get; set; } = new TraceManager();
        public DataProvider DataProvider { get; set; } = new DataProvider();
    }

    public class FileHandler : IFileHandler
    {
        public IBackloadContext Context { get; set; }
        public IStorageInfo BasicStorageInfo { get; set; }
        public RequestValues RequestValues { get; set; } = new RequestValues();
    }

    public class FileStatusItem : IFileStatusItem
    {
        public string FileId { get; set; } = string.Empty;
        public string FileName { get; set; } = string.Empty;
        public string OriginalName { get; set; } = string.Empty;
        public string ContentType { get; set; } = string.Empty;
        public long FileSize { get; set; }
        public string ThumbnailName { get; set; } = string.Empty;
        public string ContentTypeFolder { get; set; } = string.Empty;
        public string ContentTypeThumbnail { get; set; } = string.Empty;
        public IStorageInfo StorageInfo { get; set; }
    }

    public class CoreServices : ICoreServices { }

    /// <summary>Maps the plug-in's column names to the names of another table's columns.</summary>
    public class ColumnMapping : IColumnMapping
    {
        public IDictionary<string, string> Columns { get; } = new Dictionary<string, string>();

        public bool IsMapped { get { return Columns.Count > 0; } }

        public string GetSqlCommand(ICommandArgument args)
        {
            string name;
            return string.Format(args.SqlCommandRaw,
                args.SqlCommandCols.Select(c => Columns.TryGetValue(c, out name) ? name : c).ToArray());
        }
    }
}
