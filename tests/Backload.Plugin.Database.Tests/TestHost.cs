/*
 * Builds the host objects the tests need and joins the database plug-in to them. Handler makes a
 * context with fixed roots, Start opens a plug-in on the shared stub server, and Basic fixes the
 * request's storage info. Item builds that basic info on first use and then derives each file's
 * info from it.
 */
using System;
using System.IO;
using Backload.Contracts;
using Backload.Contracts.Services.Database;
using Backload.Host;
using Backload.Plugin.Database;
using Stubs.SqlServer;

/// <summary>Plays the host: builds its objects for one upload request and joins the plug-in to them.</summary>
internal static class TestHost
{
    /// <summary>
    /// One static server in a fresh temp folder is shared by every test and class in the run.
    /// </summary>
    public static readonly TdsServer Server = new TdsServer(Path.Combine(Path.GetTempPath(), "tds-" + Guid.NewGuid().ToString("N")));

    public static FileHandler Handler(Action<BackloadContext> configure = null)
    {
        var context = new BackloadContext { Plugin = PluginType.HTML5.ToString() };
        context.Configuration.Storage.Database.RootPath = "~/Files";
        context.BasePath.WebAppRoot = "http://localhost/app";
        context.BasePath.LocalWebRoot = @"C:\inetpub\app\";
        context.BasePath.LocalServer = @"C:\inetpub\app";
        // Runs after the defaults so a test can override any of them.
        if (configure != null)
            configure(context);
        return new FileHandler { Context = context };
    }

    public static DatabasePlugin Start(FileHandler handler, IColumnMapping mapping = null, string tableName = "Files")
    {
        return new DatabasePlugin(handler, new CoreServices(), Server.ConnectionString(), mapping, tableName);
    }

    /// <summary>The basic storage info, taken while the context is not ready; then the context is ready.</summary>
    public static IStorageInfo Basic(FileHandler handler)
    {
        handler.BasicStorageInfo = Start(handler).CreateStorageInfo();
        ((BackloadContext)handler.Context).Ready = true;
        return handler.BasicStorageInfo;
    }

    public static FileStatusItem Item(FileHandler handler, string name = "a.txt", string contentTypeFolder = "")
    {
        // The basic info is taken only once, so request values set after this point do not reach
        // it.
        if (handler.BasicStorageInfo == null)
            Basic(handler);
        var item = new FileStatusItem
        {
            FileId = Guid.NewGuid().ToString(), FileName = name, OriginalName = name, ContentType = "text/plain",
            FileSize = 3, ThumbnailName = name + ".png", ContentTypeFolder = contentTypeFolder, ContentTypeThumbnail = "text.png"
        };
        item.StorageInfo = handler.BasicStorageInfo.Create(item);
        return item;
    }
}
