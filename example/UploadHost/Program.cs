// Plays the host's part for one upload request: builds the host's objects, starts the plug-in,
// stores the given files (whole or in chunks) and reads them back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Backload.Contracts;
using Backload.Host;
using Backload.Plugin.Database;
using Stubs.SqlServer;

/// <summary>
/// Reads options and file paths from the command line and runs one upload against the database
/// plug-in. Unless a connection string is given, it starts a local TDS server in a new temp folder
/// and stops it when the run ends. Run builds the host context and handler, takes the plug-in's
/// basic storage info, and only then marks the context ready. It stores each file whole, or as a
/// first part followed by chunks at their offsets. It then lists the rows, compares each read-back
/// with the file on disk, deletes one file and lists the rows again.
/// </summary>
internal static class Program
{
    /// <summary>
    /// Returns 0 on success and 1 for a missing file or an ArgumentException from the run. It
    /// returns 2, through Usage, for an unknown option or for no files at all. Any other exception
    /// leaves Main after the finally block has stopped the server.
    /// </summary>
    private static int Main(string[] args)
    {
        string objectContext = string.Empty, connection = null;
        long chunk = 0;
        var files = new List<string>();
        for (var i = 0; i < args.Length; i++)
        {
            // An option without its value falls through to the "--" test and ends in Usage, and so
            // does a --chunk value that is not a positive whole number. For example, "--chunk 0"
            // and "--chunk abc" both give exit code 2. A repeated option keeps its last value.
            if (args[i] == "--context" && i + 1 < args.Length)
                objectContext = args[++i];
            else if (args[i] == "--chunk" && i + 1 < args.Length && long.TryParse(args[i + 1], out chunk) && chunk > 0)
                i++;
            else if (args[i] == "--connection" && i + 1 < args.Length)
                connection = args[++i];
            else if (args[i].StartsWith("--"))
                return Usage();
            else
                files.Add(args[i]);
        }
        if (files.Count == 0)
            return Usage();
        // Every path is checked before a server is started, so a missing file exits with 1 without
        // touching any database.
        var missing = files.FirstOrDefault(f => !File.Exists(f));
        if (missing != null)
        {
            Console.Error.WriteLine("No such file: " + missing);
            return 1;
        }

        // With --connection the string is used as given and no server starts. Otherwise each run
        // gets its own data folder, named by a new Guid, so separate runs do not share database
        // files.
        var server = connection == null ? new TdsServer(Path.Combine(Path.GetTempPath(), "upload-host-" + Guid.NewGuid().ToString("N"))) : null;
        try
        {
            Run(server == null ? connection : server.ConnectionString(), objectContext, chunk, files);
            return 0;
        }
        catch (ArgumentException e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
        finally
        {
            if (server != null)
                server.Stop();
        }
    }

    private static int Usage()
    {
        Console.Error.WriteLine("Usage: UploadHost.exe [--context NAME] [--chunk BYTES] [--connection STRING] FILE...");
        return 2;
    }

    private static void Run(string connection, string objectContext, long chunk, List<string> files)
    {
        var context = new BackloadContext { Plugin = PluginType.HTML5.ToString() };
        context.Configuration.Storage.Database.RootPath = "~/Files";
        context.Configuration.Storage.Database.TempFolder = "~/App_Data/Temp/";
        context.Configuration.Storage.FileSystem.MakeCopies = true;
        context.Configuration.Storage.FileSystem.CopiesRoot = "~/Copies";
        context.BasePath.WebAppRoot = "http://localhost/app";
        context.BasePath.LocalWebRoot = @"C:\inetpub\app\";
        context.BasePath.LocalServer = @"C:\inetpub\app";
        context.TraceManager.Enabled = true;
        context.TraceManager.TraceLevel = TraceLevelBackload.Verbose;
        var handler = new FileHandler { Context = context };
        handler.RequestValues.BackloadValues.ObjectContext = objectContext;

        var plugin = new DatabasePlugin(handler, new CoreServices(), connection);
        var basic = plugin.CreateStorageInfo();
        Console.WriteLine("File directory:  " + basic.FileDirectory + " (" + basic.FileDirectoryUrl + ")");
        Console.WriteLine("Aux folder:      " + basic.AuxFilesDirectory);
        Console.WriteLine("Thumbs folder:   " + basic.ThumbsDirectory);
        Console.WriteLine("Copy folder:     " + basic.CopyDirectory);
        // CreateStorageInfo is called while Ready is still false, and the result is stored on the
        // handler before Ready is set. Per the plug-in's own summary, the basic info is built
        // while the context is not ready, so keep this order.
        handler.BasicStorageInfo = basic;
        context.Ready = true;

        var stored = new Dictionary<Guid, string>();
        foreach (var path in files)
        {
            var data = File.ReadAllBytes(path);
            var name = Path.GetFileName(path);
            // FileSize is always the whole file's length, even when the file is sent in chunks.
            // The content type is looked up from the file name's extension.
            var item = new FileStatusItem { FileId = Guid.NewGuid().ToString(), FileName = name, OriginalName = name, ThumbnailName = name, FileSize = data.Length, ContentType = MimeMapping.GetMimeMapping(name) };
            item.StorageInfo = basic.Create(item);
            Console.WriteLine();
            Console.WriteLine(name + " (" + item.ContentType + ", " + data.Length + " bytes)");
            Console.WriteLine("  file path:      " + item.StorageInfo.FilePath);
            Console.WriteLine("  thumbnail path: " + item.StorageInfo.ThumbnailPath);
            Console.WriteLine("  copy path:      " + item.StorageInfo.FileCopyPath);
            // The Guid parsed back from FileId is the row key for chunks, read-back and delete.
            // The dictionary maps it to the source path for the later comparison.
            var id = Guid.Parse(item.FileId);
            stored[id] = path;
            // A chunk size of 0 means no chunking, and a file no larger than one chunk is also
            // stored whole. For example, a 10-byte file with --chunk 4 is sent at offsets 0, 4 and
            // 8, in parts of 4, 4 and 2 bytes.
            if (chunk == 0 || data.Length <= chunk)
            {
                plugin.StoreFile(item, data);
                continue;
            }

            // Chunked and the Content-Range header mark the request as chunked only while this
            // file's parts are sent. Both are cleared afterwards so the next file is treated as
            // whole. For the 10-byte example the header reads "bytes 0-3/10", then "bytes 4-7/10",
            // then "bytes 8-9/10".
            context.Chunked = true;
            for (long offset = 0; offset < data.Length; offset += chunk)
            {
                var part = data.Skip((int)offset).Take((int)Math.Min(chunk, data.Length - offset)).ToArray();
                context.DataProvider.WebRequest.Headers["Content-Range"] = "bytes " + offset + "-" + (offset + part.Length - 1) + "/" + data.Length;
                // A new storage info is created for each part after the header is set; its
                // ChunkInfo is only printed.
                var info = basic.Create(item).ChunkInfo;
                Console.WriteLine("  chunk " + info.ChunkIndex + " of " + info.ChunkParts + ", final size " + info.ChunksFinalSize + ": bytes " + offset + "-" + (offset + part.Length - 1));
                // The first part is stored through StoreFile, which inserts the row with that part
                // as its data. Each later part is written into the row at its offset by
                // StoreChunk.
                if (offset == 0)
                    plugin.StoreFile(item, part);
                else
                    plugin.StoreChunk(id, offset, part);
            }
            context.Chunked = false;
            context.DataProvider.WebRequest.Headers.Remove("Content-Range");
        }

        List(plugin);
        foreach (var file in stored)
            Console.WriteLine(file.Key + " read back " + (plugin.GetData(file.Key).SequenceEqual(File.ReadAllBytes(file.Value)) ? "equal to " : "NOT equal to ") + file.Value);
        Console.WriteLine();
        // Deletes the file under the dictionary's first key and prints the returned name; the
        // second listing shows the remaining rows.
        Console.WriteLine("Deleted " + plugin.DeleteFile(stored.Keys.First()).Name);
        List(plugin);
    }

    private static void List(DatabasePlugin plugin)
    {
        Console.WriteLine();
        Console.WriteLine("Stored files:");
        foreach (var file in plugin.GetFiles())
            Console.WriteLine(file.Id + "  " + file.Name + "  " + file.Size + " bytes  " + file.Path);
    }
}
