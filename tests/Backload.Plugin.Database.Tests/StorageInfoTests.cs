using System;
using System.IO;
using Backload.Contracts;
using Backload.Contracts.Context.Config;
using Xunit;

public class StorageLayoutTests
{
    /// <summary>
    /// The storage root that "~/Files" resolves to under the local web root, with its separators as
    /// produced.
    /// </summary>
    private const string Root = @"C:\inetpub\app\/Files\";

    [Theory]
    [InlineData("a;b")]
    [InlineData("/a/b/")]
    public void RelativeRootHoldsTheRequestFolders(string uploadContext)
    {
        var handler = TestHost.Handler();
        handler.RequestValues.BackloadValues.ObjectContext = "user1";
        handler.RequestValues.BackloadValues.UploadContext = uploadContext;
        handler.RequestValues.BackloadValues.Content = "images";

        var info = TestHost.Basic(handler);

        Assert.Equal(Root, info.StorageRoot);
        Assert.Equal("http://localhost/app/Files/", info.StorageRootUrl.AbsoluteUri);
        // The directory is built as root, then object context, then each upload context folder,
        // then content.
        Assert.Equal(Root + @"user1\a\b\images\", info.FileDirectory);
        // With no temp folder set, the aux files and thumbnails share the file directory.
        Assert.Equal(info.FileDirectory, info.FilePath);
        Assert.Equal(info.FileDirectory, info.AuxFilesDirectory);
        Assert.Equal(info.FileDirectory, info.ThumbsDirectory);
        Assert.Equal("http://localhost/app/Files/user1/a/b/images/", info.FileDirectoryUrl.AbsoluteUri);
        Assert.Equal(info.FileDirectoryUrl, info.ThumbsDirectoryUrl);
    }

    [Fact]
    public void InMemoryModeHasNoStorageRoot()
    {
        // In memory mode there is no root on disk, so the directory is only the object context
        // folder.
        var handler = TestHost.Handler(c => c.Configuration.Storage.Database.StorageMode = DbStorageMode.InMemory);
        handler.RequestValues.BackloadValues.ObjectContext = "user1";

        var info = TestHost.Basic(handler);

        Assert.Equal(string.Empty, info.StorageRoot);
        Assert.Equal(@"user1\", info.FileDirectory);
        Assert.Equal("http://localhost/app/user1/", info.FileDirectoryUrl.AbsoluteUri);
    }

    [Fact]
    public void AbsoluteRootTakesTheVirtualDirectoryOrWarns()
    {
        var withVirtual = TestHost.Basic(TestHost.Handler(c =>
        {
            c.Configuration.Storage.Database.RootPath = @"D:\Uploads";
            c.Configuration.Storage.Database.VirtualDirectory = "/uploads";
        }));
        Assert.Equal(@"D:\Uploads\", withVirtual.StorageRoot);
        Assert.Equal("http://localhost/app/uploads/", withVirtual.FileDirectoryUrl.AbsoluteUri);

        // Verbose trace output goes to Console.Error, so it is captured here and put back in
        // finally, so a failed assert does not leave other tests writing into this StringWriter.
        var error = Console.Error;
        var trace = new StringWriter();
        Console.SetError(trace);
        try
        {
            var without = TestHost.Basic(TestHost.Handler(c =>
            {
                c.Configuration.Storage.Database.RootPath = @"D:\Uploads";
                c.TraceManager.Enabled = true;
                c.TraceManager.TraceLevel = TraceLevelBackload.Verbose;
            }));
            // With no virtual directory, the absolute path is joined to the web app root with its
            // backslashes turned into slashes, and the warning checked below is written.
            Assert.Equal("http://localhost/app/D:/Uploads", without.StorageRootUrl.AbsoluteUri);
        }
        finally
        {
            Console.SetError(error);
        }
        Assert.StartsWith("Warning 50170 FilesRoot is an absolute path.", trace.ToString());

        // An absolute root under the server's own folder is taken as relative.
        var underServer = TestHost.Basic(TestHost.Handler(c => c.Configuration.Storage.Database.RootPath = @"C:\inetpub\app\Files"));
        Assert.Equal(Root, underServer.StorageRoot);
    }

    [Fact]
    public void TempFolderHoldsTheAuxFiles()
    {
        // The "~" temp folder resolves under the local web root, and the object context folder is
        // added after it.
        var handler = TestHost.Handler(c => c.Configuration.Storage.Database.TempFolder = "~/App_Data/Temp/");
        handler.RequestValues.BackloadValues.ObjectContext = "user1";

        var info = TestHost.Basic(handler);

        Assert.Equal(@"C:\inetpub\app\App_Data\Temp\user1\", info.AuxFilesDirectory);
        Assert.Equal(Root + @"user1\", info.FileDirectory);
    }

    /// <summary>
    /// An absolute URL is kept, a root-relative path is resolved against the web app root and a "~"
    /// path against the local folder; the size folder "80" is added to each.
    /// </summary>
    [Theory]
    [InlineData("http://cdn.test/types", "http://cdn.test/types/80/")]
    [InlineData("/Content/types", "http://localhost/app/Content/types/80/")]
    [InlineData("~/Content/types", @"C:\inetpub\app/Content\types/80\")]
    public void ContentTypeThumbnailsFollowTheConfiguredPath(string thumbnailPath, string root)
    {
        var handler = TestHost.Handler(c =>
        {
            c.Configuration.ContentTypes.ThumbnailPath = thumbnailPath;
            c.Configuration.ContentTypes.ThumbnailSize = "80";
        });

        var item = TestHost.Item(handler);

        Assert.Equal(root, handler.BasicStorageInfo.ContentTypeThumbsRoot);
        Assert.Equal(root + "FileNotFound.png", handler.BasicStorageInfo.FileNotFoundThumbsPath);
        // The alternate root stays under the web app's Backload/ContentTypes folder whatever path
        // is configured.
        Assert.Equal("http://localhost/app/Backload/ContentTypes/80/", handler.BasicStorageInfo.ContentTypeThumbsAltRoot);
        Assert.Equal(root + "text.png", item.StorageInfo.ContentTypeThumbsPath);
    }

    /// <summary>
    /// A folder name made of dots alone, such as ".." or "...", in either context makes building
    /// the storage info throw.
    /// </summary>
    [Theory]
    [InlineData("..", "")]
    [InlineData("user1", "a/.../b")]
    public void FolderOfOnlyDotsIsRefused(string objectContext, string uploadContext)
    {
        var handler = TestHost.Handler();
        handler.RequestValues.BackloadValues.ObjectContext = objectContext;
        handler.RequestValues.BackloadValues.UploadContext = uploadContext;

        Assert.Throws<ArgumentException>(() => TestHost.Basic(handler));
    }
}

public class FileInfoTests
{
    [Fact]
    public void FileLivesInTheUploadFolder()
    {
        var item = TestHost.Item(TestHost.Handler());

        // With no contexts, the file sits straight under the root and its thumbnail takes the
        // item's ThumbnailName.
        Assert.Equal(@"C:\inetpub\app\/Files\/a.txt", item.StorageInfo.FilePath);
        Assert.Equal(@"C:\inetpub\app\/Files\/a.txt.png", item.StorageInfo.ThumbnailPath);
        // Copies are off by default, so there is no copy path.
        Assert.Equal(string.Empty, item.StorageInfo.FileCopyPath);
    }

    [Theory]
    [InlineData("images", @"user1\images\", "user1/images/")]
    [InlineData("docs", @"user1\docs\", "user1/docs/")]
    [InlineData("", @"user1\", "user1/")]
    public void ContentTypeFolderTakesThePlaceOfTheRequestContent(string folder, string directory, string url)
    {
        var handler = TestHost.Handler();
        handler.RequestValues.BackloadValues.ObjectContext = "user1";
        handler.RequestValues.BackloadValues.Content = "images";

        var info = TestHost.Item(handler, "a.txt", folder).StorageInfo;

        Assert.Equal(@"C:\inetpub\app\/Files\" + directory, info.FileDirectory);
        Assert.Equal("http://localhost/app/Files/" + url, info.FileDirectoryUrl.AbsoluteUri);
        Assert.Equal(@"C:\inetpub\app\/Files\" + directory, info.AuxFilesDirectory);
    }

    /// <summary>
    /// A "~" copies root resolves under the local server folder; a plain name goes under the
    /// storage root.
    /// </summary>
    [Theory]
    [InlineData("~/Copies", @"C:\inetpub\app/Copies")]
    [InlineData("Backup", @"C:\inetpub\app\/Files\/Backup")]
    public void CopiesGoToTheCopiesRoot(string copiesRoot, string directory)
    {
        var handler = TestHost.Handler(c =>
        {
            c.Configuration.Storage.FileSystem.MakeCopies = true;
            c.Configuration.Storage.FileSystem.CopiesRoot = copiesRoot;
        });

        var item = TestHost.Item(handler);

        Assert.Equal(directory, handler.BasicStorageInfo.CopyDirectory);
        Assert.Equal(directory + "/a.txt", item.StorageInfo.FileCopyPath);
    }
}

public class ChunkInfoTests
{
    [Fact]
    public void Html5FormGivesTheChunk()
    {
        // The HTML5 plug-in reads its chunk index and count from the "chunk" and "chunks" form
        // fields.
        var handler = TestHost.Handler(c =>
        {
            c.Chunked = true;
            c.DataProvider.WebRequest.Form["chunk"] = "2";
            c.DataProvider.WebRequest.Form["chunks"] = "5";
        });

        var item = TestHost.Item(handler);
        var chunk = item.StorageInfo.ChunkInfo;

        Assert.Equal(2, chunk.ChunkIndex);
        Assert.Equal(5, chunk.ChunkParts);
        Assert.False(chunk.ChunksComplete);
        // Chunk 2 of 5 is not the last one; the uploaded list holds every index from 0 to the
        // current one as four-digit names.
        Assert.Equal(new[] { "0000", "0001", "0002" }, chunk.ChunksUploaded);
        // The partial file name is the file name plus the first eight characters of the file id.
        Assert.Equal("a.txt." + item.FileId.Substring(0, 8) + ".partial", chunk.ChunkName);
        Assert.Equal(handler.BasicStorageInfo.AuxFilesDirectory + chunk.ChunkName, chunk.ChunkPath);
    }

    [Fact]
    public void FineUploaderFormGivesTheChunkAndSize()
    {
        var handler = TestHost.Handler(c =>
        {
            c.Chunked = true;
            c.Plugin = PluginType.FineUploaderHtml5.ToString();
            c.DataProvider.WebRequest.Form["qqpartindex"] = "1";
            c.DataProvider.WebRequest.Form["qqtotalparts"] = "3";
            c.DataProvider.WebRequest.Form["qqtotalfilesize"] = "300";
        });

        var chunk = TestHost.Item(handler).StorageInfo.ChunkInfo;

        Assert.Equal(1, chunk.ChunkIndex);
        Assert.Equal(3, chunk.ChunkParts);
        Assert.Equal(300, chunk.ChunksFinalSize);
    }

    /// <summary>
    /// The index is the range start over the chunk length (4096 / 4096 = 1), and the parts are the
    /// total over the chunk length rounded up (10000 / 4096 gives 3).
    /// </summary>
    [Theory]
    [InlineData("bytes 4096-8191/10000", 1, 3)]
    [InlineData("bytes 0-4095/8192", 0, 2)]
    [InlineData("bytes 4096-8191/8192", 1, 2)]
    public void ContentRangeGivesTheChunk(string range, long index, long parts)
    {
        var handler = TestHost.Handler(c =>
        {
            c.Chunked = true;
            c.DataProvider.WebRequest.Headers["Content-Range"] = range;
        });

        var chunk = TestHost.Item(handler).StorageInfo.ChunkInfo;

        Assert.Equal(index, chunk.ChunkIndex);
        Assert.Equal(parts, chunk.ChunkParts);
        Assert.Equal(long.Parse(range.Split('/')[1]), chunk.ChunksFinalSize);
    }

    [Fact]
    public void PlainUploadIsComplete()
    {
        // A request with no chunk fields counts as a single complete upload with no parts.
        var chunk = TestHost.Item(TestHost.Handler()).StorageInfo.ChunkInfo;

        Assert.True(chunk.ChunksComplete);
        Assert.Equal(0, chunk.ChunkParts);
        Assert.Null(chunk.ChunksUploaded);
    }
}
