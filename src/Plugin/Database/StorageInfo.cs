/*
 * Works out where the database storage plugin keeps uploaded files and how they are reached by
 * URL, and exposes the result through IStorageInfo. Initialize runs in two modes. Before the
 * context is Ready, it builds the basic layout from configuration and request values: root, upload
 * folders, temp folder, copies and content-type thumbnails. Once the context is Ready and a file
 * is given, it copies that basic layout from the handler's BasicStorageInfo and adjusts it to the
 * file's content-type folder. It then fills the file's paths and its chunk data, which
 * GetChunkInfo reads from the POST form or the Content-Range header.
 */
namespace Backload.Plugin.Database
{
    #region Namespaces.

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Contracts;
    using Contracts.Context;
    using Contracts.Context.Config;
    using Contracts.FileHandler;
    using Contracts.Services;
    using Contracts.Status;

    using Resources;

    #endregion

    /// <summary>
    /// Holds every directory, path and URL for one storage context. When built per file, it also
    /// holds the file's chunk and access data. All directory strings use the backslash in _sep as
    /// separator and end with it.
    /// </summary>
    public class StorageInfo : IStorageInfo
    {

        #region Nested Types

        /// <summary>
        /// Carries the file and preview access tokens. Both are empty strings unless the
        /// two-argument constructor is used, and only code in this assembly can change them.
        /// </summary>
        public class AccessInfos : IAccessInfo
        {

            #region Fields

            private string _fileAccessToken = string.Empty;
            private string _previewAccessToken = string.Empty;

            #endregion    

            #region Constructors and Destructors

            internal AccessInfos()
            {                


            }

            internal AccessInfos(string fileToken, string previewToken)
            {
                this._fileAccessToken = fileToken;
                this._previewAccessToken = previewToken;

            } 
            #endregion

            #region Public Properties

            public string FileAccessToken
            {
                get { return this._fileAccessToken; }
                internal set { this._fileAccessToken = value; }
            }

            public string PreviewAccessToken
            {
                get { return this._previewAccessToken; }
                internal set { this._previewAccessToken = value; }
            }
            #endregion

        }

        /// <summary>
        /// Chunk state for one uploaded file. SetChunkInfo and GetChunkInfo fill it through the
        /// internal setters and then expose it read-only through IChunkInfo.
        /// </summary>
        public class ChunkInfos : IChunkInfo
        {

            #region Fields

            private string _chunksDirectory = string.Empty;
            private string _chunkPath = string.Empty;
            private long _chunksFinalSize;
            /// <summary>
            /// Starts as true, so an upload that is not chunked counts as complete. SetChunkInfo
            /// sets it to false only when the context reports a chunked upload.
            /// </summary>
            public bool _chunksComplete = true;
            private long _chunkParts;
            private long _chunkIndex;
            /// <summary>
            /// Zero-padded chunk indices from "0000" up to the current index. The array stays null
            /// for uploads that are not chunked.
            /// </summary>
            private string[] _chunksUploaded;
            private long _chunksUploadedSize;
            private string _chunkName;

            #endregion   

            #region Constructors and Destructors

            internal ChunkInfos()
            {             
            }

            #endregion

            #region Public Properties

            public string ChunksDirectory
            {
                get { return this._chunksDirectory; }
                internal set { this._chunksDirectory = value; }
            }
            
            public string ChunkPath
            {
                get { return this._chunkPath; }
                internal set { this._chunkPath = value; }
            }

            public long ChunksFinalSize
            {
                get { return this._chunksFinalSize; }
                internal set { this._chunksFinalSize = value; }
            }

            public bool ChunksComplete
            {
                get { return this._chunksComplete; }
                internal set { this._chunksComplete = value; }
            }

            public long ChunkParts
            {
                get { return this._chunkParts; }
                internal set { this._chunkParts = value; }
            }

            public long ChunkIndex
            {
                get { return this._chunkIndex; }
                internal set { this._chunkIndex = value; }
            }

            public string[] ChunksUploaded
            {
                get { return this._chunksUploaded; }
                internal set { this._chunksUploaded = value; }
            }

            public long ChunksUploadedSize
            {
                get { return this._chunksUploadedSize; }
                internal set { this._chunksUploadedSize = value; }
            }

            public string ChunkName
            {
                get { return this._chunkName; }
                internal set { this._chunkName = value; }
            }

            #endregion

        }

        #endregion

        #region Fields

        /// <summary>
        /// Request handler that supplies the context, the request values and, in per-file mode, the
        /// basic layout to copy.
        /// </summary>
        private IFileHandler _handler;
        private IBackloadContext _context;
        private ICoreServices _core;

        /// <summary>
        /// Separator joined into every directory string. Initialize sets it again to the same
        /// backslash.
        /// </summary>
        private string _sep = "\\";   
        private string _mappingDirectory = string.Empty;
        private string _copyDirectory = string.Empty;      
        private string _fileCopyPath = string.Empty;

        /// <summary>
        /// Local root folder for stored files. InMemory and CreateTempFile modes leave it empty,
        /// and other modes always end it with _sep.
        /// </summary>
        private string _storageRoot = string.Empty;
        
        private IFileStatusItem _file;
        private string _fileDirectory = string.Empty;
        private string _thumbsDirectory = string.Empty;
        
        private Uri _storageRootUrl;
        private Uri _thumbsDirectoryUrl;
        private Uri _fileDirectoryUrl;

        /// <summary>
        /// Temporary folder for chunk parts and similar files. It comes from the TempFolder
        /// setting, or from the storage root when that setting is empty.
        /// </summary>
        private string _auxFilesDirectory;

        private IAccessInfo _accessInfo;
        private IChunkInfo _chunkInfo;
        
        /// <summary>
        /// Thumbnail path used for the file's content type. It starts with the default File.png and
        /// is replaced per file in Initialize.
        /// </summary>
        private string _contentTypeThumbsPath = string.Empty;
        private string _contentTypeThumbsAltPath = string.Empty;
        private string _contentTypeThumbsRoot = string.Empty;
        private string _contentTypeThumbsAltRoot = string.Empty;
        private string _fileNotFoundThumbsPath = string.Empty;

        #endregion

        #region Constructors and Destructors

        internal StorageInfo()
        {           
            
        }
        /// <summary>
        /// Keeps only the handler, its context and the core services. It does not call Initialize,
        /// so every path and URL stays at its default. Create() uses this constructor to make an
        /// empty instance tied to the same handler.
        /// </summary>
        internal StorageInfo(IFileHandler handler, ICoreServices core)
        {
            this._handler = handler;
            this._context = handler.Context;

            this._core = core;  
        }

        internal StorageInfo(IFileStatusItem file)
        {
            Initialize(this._handler, this._core, file);    
        }

        /// <summary>
        /// Builds a fully initialized instance, either the basic layout or a per-file layout
        /// depending on the context's Ready flag.
        /// </summary>
        internal StorageInfo(IFileHandler handler, ICoreServices core, IFileStatusItem file)
        {
            Initialize(handler, core, file);
        }

        #endregion

        #region Internals

        /// <summary>
        /// Per-file step. It starts from the handler's basic layout, which SetUploadFolder built
        /// with the request's Content value as the last folder. If the file's content-type folder
        /// differs (ignoring case), it cuts that Content folder off the end of each directory and
        /// URL and appends the file's own folder. Example: FileDirectory "D:\store\images\" with
        /// Content "images" gives cSub 7 and "D:\store\". Appending ContentTypeFolder "pdf" then
        /// gives "D:\store\pdf\". The storage root and the copy directory are not changed.
        /// </summary>
        private void CopyFromHandler()
        {
            IStorageInfo handlerInfo = this._handler.BasicStorageInfo;

            this._storageRoot = handlerInfo.StorageRoot;
            this._storageRootUrl = handlerInfo.StorageRootUrl;
            this._fileDirectory = handlerInfo.FileDirectory;
            this._fileDirectoryUrl = handlerInfo.FileDirectoryUrl;
            this._auxFilesDirectory = handlerInfo.AuxFilesDirectory;

            this._thumbsDirectory = handlerInfo.ThumbsDirectory;
            this._thumbsDirectoryUrl = handlerInfo.ThumbsDirectoryUrl;

            this._mappingDirectory = handlerInfo.MappingDirectory;

            this._copyDirectory = handlerInfo.CopyDirectory;

            this._contentTypeThumbsRoot = handlerInfo.ContentTypeThumbsRoot;
            this._contentTypeThumbsAltRoot = handlerInfo.ContentTypeThumbsAltRoot;

            this._fileNotFoundThumbsPath = handlerInfo.FileNotFoundThumbsPath;

            // Comparison ignores case. When the two folders match, the handler's paths are used
            // exactly as copied.
            if (this._file.ContentTypeFolder.ToLower() != this._handler.RequestValues.BackloadValues.Content.ToLower())
            {
                string ctPath = this._file.ContentTypeFolder + this._sep;
                string ctUrl = this._file.ContentTypeFolder + "/";

                string fileDirUrl = this._fileDirectoryUrl.AbsoluteUri;
                string thumbsDirUrl = this._thumbsDirectoryUrl.AbsoluteUri;

                if (this._handler.RequestValues.BackloadValues.Content != string.Empty)
                {
                    // Content length plus one also removes the separator that follows the Content
                    // folder, "\" in paths and "/" in URLs.
                    int cSub = this._handler.RequestValues.BackloadValues.Content.Length + 1;
                    this._fileDirectory = handlerInfo.FileDirectory.Substring(0, handlerInfo.FileDirectory.Length - cSub);
                    fileDirUrl = handlerInfo.FileDirectoryUrl.AbsoluteUri.Substring(0, handlerInfo.FileDirectoryUrl.AbsoluteUri.Length - cSub);
                    this._auxFilesDirectory = handlerInfo.AuxFilesDirectory.Substring(0, handlerInfo.AuxFilesDirectory.Length - cSub);

                    this._thumbsDirectory = handlerInfo.ThumbsDirectory.Substring(0, handlerInfo.ThumbsDirectory.Length - cSub);
                    thumbsDirUrl = handlerInfo.ThumbsDirectoryUrl.AbsoluteUri.Substring(0, handlerInfo.ThumbsDirectoryUrl.AbsoluteUri.Length - cSub);

                    this._mappingDirectory = handlerInfo.MappingDirectory.Substring(0, handlerInfo.MappingDirectory.Length - cSub);
                }

                // An empty content-type folder leaves the trimmed parent directories as they are,
                // so the file lands one level above the Content folder.
                if (this._file.ContentTypeFolder != string.Empty)
                {
                    this._fileDirectory += ctPath;
                    fileDirUrl += ctUrl;
                    this._auxFilesDirectory += ctPath;
                    this._thumbsDirectory += ctPath;
                    thumbsDirUrl += ctUrl;
                    this._mappingDirectory += ctPath;
                }

                // The URLs are rebuilt from the edited strings because the Uri fields were copied
                // from the handler unchanged.
                this._fileDirectoryUrl = new Uri(fileDirUrl);
                this._thumbsDirectoryUrl = new Uri(thumbsDirUrl);
            }
        }

        /// <summary>
        /// The entry point for both modes. The storage root is reset from configuration on every
        /// call before either branch runs.
        /// </summary>
        internal void Initialize(IFileHandler handler, ICoreServices core, IFileStatusItem file)
        {
            this._handler = handler;
            this._context = handler.Context;
            this._core = core;

            this._sep = "\\";

            this._storageRoot = this._context.Configuration.Storage.Database.RootPath;

            // Basic mode, before the context is Ready. The order matters: SetUploadFolder reads
            // the root and its URL from SetRootFolder, and SetCopyInfo reads both the root and the
            // temp folder. In this mode FilePath and ThumbnailPath hold directories, not file
            // paths.
            if (!this._context.Ready)
            {                
                SetRootFolder();
                SetUploadFolder();
                SetCopyInfo();

                this.FilePath = this._fileDirectory;
                this.ThumbnailPath = this._thumbsDirectory;

                SetContentTypeInfo();

                return;
            }

            // Per-file mode. If the context is Ready but file is null, only the handler, core and
            // raw root are set, and ChunkInfo and AccessInfo stay null.
            if (file != null)
            {
                // _file must be set before CopyFromHandler, which reads its ContentTypeFolder.
                this._file = file;
                this._chunkInfo = new ChunkInfos();
                this._accessInfo = new AccessInfos();

                CopyFromHandler();

                this.FilePath = Path.Combine(this._fileDirectory, this._file.FileName);
                this.ThumbnailPath = Path.Combine(this._thumbsDirectory, this._file.ThumbnailName);
                         
                // _copyDirectory here is the value copied from the handler, so the copy path sits
                // beside other copies under the same folder.
                if (this._context.Configuration.Storage.FileSystem.MakeCopies)
                {                    
                    this._fileCopyPath = Path.Combine(this._copyDirectory, file.FileName);
                }


                // Replaces the default File.png chosen in basic mode with the thumbnail for this
                // file's content type, under both the main root and the alternative root.
                this._contentTypeThumbsPath = this._contentTypeThumbsRoot + this._file.ContentTypeThumbnail;
                this._contentTypeThumbsAltPath = this._contentTypeThumbsAltRoot + this._file.ContentTypeThumbnail;

                SetChunkInfo(file);
            }
        }

        #region Virtual Path
        
        private void SetRootAbsolute()
        {
            string vDir = this._context.Configuration.Storage.Database.VirtualDirectory;


            if (vDir.Length > 1)
            {
                if (!vDir.ToLower().StartsWith("http"))
                {
                    if (this._context.BasePath.WebAppRoot.EndsWith("/"))
                    {
                        // Avoids a doubled slash when WebAppRoot already ends with one.
                        vDir = vDir.TrimStart('/');
                    }

                    vDir = this._context.BasePath.WebAppRoot + vDir;
                }


                if (!vDir.EndsWith("/"))
                {
                    vDir += "/";
                }

                
                this._storageRootUrl = new Uri(vDir, UriKind.RelativeOrAbsolute);

                return;
            }

            // The fallback is written to the trace only at Verbose level or higher, as a warning.
            if (this._context.TraceManager.Enabled && 
                this._context.TraceManager.TraceLevel >= TraceLevelBackload.Verbose)
            {
                this._context.TraceManager.WriteTraceInfo(
                    System.Diagnostics.SourceLevels.Warning, 50170, Tracing.WARN_0050170);
            }

            this._storageRootUrl = new Uri(
                this._context.BasePath.WebAppRoot + "/" + new DirectoryInfo(this._storageRoot).Name, UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// Turns a root that is relative to the web root into a local path and a URL. A leading
        /// "~/", "/" or "\" is removed, and only the "~/" form also has its slashes turned into
        /// backslashes. Example: "~/Files/Up" becomes "Files\Up", the URL becomes WebAppRoot +
        /// "/Files/Up/", and the local root becomes LocalWebRoot combined with "Files\Up".
        /// </summary>
        private void SetRootRelative()
        {
            if (this._storageRoot.StartsWith("~/"))
            {
                this._storageRoot = this._storageRoot.Replace("~/", "").Replace("/", "\\");
            }
            else if (this._storageRoot.StartsWith("/"))
            {
                this._storageRoot = this._storageRoot.Remove(0, 1);
            }
            else if (this._storageRoot.StartsWith("\\"))
            {
                this._storageRoot = this._storageRoot.Remove(0, 1);
            }

            string vDir = this._storageRoot.Replace("\\", "/");

            // An empty relative root keeps vDir empty, so the URL is just WebAppRoot + "/" and the
            // local root becomes LocalWebRoot itself.
            if (vDir != string.Empty 
                && !vDir.EndsWith("/"))
            {
                vDir += "/";
            }

            this._storageRootUrl = new Uri(this._context.BasePath.WebAppRoot + "/" + vDir, UriKind.RelativeOrAbsolute);

            this._storageRoot = Path.Combine(this._context.BasePath.LocalWebRoot, this._storageRoot);
        }

        #endregion

        #region Root

        /// <summary>
        /// Decides between absolute and relative root handling, then makes sure the root ends with
        /// the separator.
        /// </summary>
        private void SetRootFolder()
        {
            // These modes keep no files under a fixed root. The root stays empty, and the early
            // return also skips adding the trailing separator.
            if (this._context.Configuration.Storage.Database.StorageMode == DbStorageMode.InMemory ||
                this._context.Configuration.Storage.Database.StorageMode == DbStorageMode.CreateTempFile)
            {
                this._storageRoot = string.Empty;

                this._storageRootUrl = new Uri(this._context.BasePath.WebAppRoot + "/", UriKind.RelativeOrAbsolute);

                return;
            }

            // Every occurrence of LocalServer is removed from a root that has a drive colon. If no
            // colon remains, the root lies under the server folder and is handled as relative
            // below.
            if (this._storageRoot.Contains(":"))
            {
                this._storageRoot = this._storageRoot.Replace(this._context.BasePath.LocalServer, "");
            }

            // A remaining colon (drive letter) or a leading "\\" (network share) marks the root as
            // absolute.
            if (this._storageRoot.Contains(":") || this._storageRoot.StartsWith("\\\\"))
            {
                SetRootAbsolute();
            }
            else
            {
                SetRootRelative();
            }
            
            if (!this._storageRoot.EndsWith(this._sep))
            {
                this._storageRoot += this._sep;
            }
        }

        #endregion

        #region Upload Directory

        private void SetUploadFolder()
        {
            char[] trimChars = { ' ', '\\', '/' };

            List<string> folders = new List<string>();            

            this._auxFilesDirectory = this._context.Configuration.Storage.Database.TempFolder;

            // A leading "~" maps the temp folder under LocalServer and turns its slashes into
            // backslashes.
            if (this._auxFilesDirectory.StartsWith("~"))
            {
                this._auxFilesDirectory = this._context.BasePath.LocalServer + this._auxFilesDirectory.Remove(0,1).Replace("/", "\\");
            }

            if (!string.IsNullOrEmpty(this._auxFilesDirectory) && !this._auxFilesDirectory.EndsWith(this._sep))
            {
                this._auxFilesDirectory += this._sep;
            }

            string objectContext = this._handler.RequestValues.BackloadValues.ObjectContext.Trim(trimChars);

            if (!string.IsNullOrWhiteSpace(objectContext))
            {
                folders.Add(objectContext);
            }

            objectContext = this._handler.RequestValues.BackloadValues.UploadContext.Trim(trimChars);

            if (!string.IsNullOrWhiteSpace(objectContext))
            {
                // Only the first of ";", "/", "\" found in that order is turned into a comma, and
                // commas always split. So "a;b/c" gives "a" and "b/c"; ValidateFolderName still
                // checks both slash-separated parts.
                if (objectContext.Contains(";"))
                {
                    objectContext = objectContext.Replace(';', ',');
                }
                else if (objectContext.Contains("/"))
                {
                    objectContext = objectContext.Replace('/', ',');
                }
                else if (objectContext.Contains("\\"))
                {
                    objectContext = objectContext.Replace('\\', ',');
                }

                folders.AddRange(objectContext.Split(','));
            }

            objectContext = this._handler.RequestValues.BackloadValues.Content.Trim(trimChars);

            if (!string.IsNullOrWhiteSpace(objectContext))
            {
                folders.Add(objectContext);
            }

            // Each folder is checked before any path is built, so a rejected name throws
            // ArgumentException and no directory is set.
            foreach (string folder in folders)
            {
                ValidateFolderName(folder);
            }

            if (folders.Count > 0)
            {
                string foldersPath = string.Join(this._sep, folders) + this._sep;
                // A root of just the separator is dropped, so the folder chain itself becomes the
                // file directory.
                if (this._storageRoot == "\\")
                {                
                    this._fileDirectory = foldersPath;
                }
                else
                {
                    this._fileDirectory = this._storageRoot + foldersPath;
                }


                // With no TempFolder configured, aux files share the file directory. Otherwise the
                // same folder chain is appended under the temp folder.
                if (string.IsNullOrEmpty(this._auxFilesDirectory))
                {
                    this._auxFilesDirectory = this._storageRoot + foldersPath;
                }
                else
                {
                    this._auxFilesDirectory += foldersPath;
                }


                // Thumbnails are kept beside the files, in the same directory and under the same
                // URL.
                this._thumbsDirectory = this._fileDirectory;
                this._fileDirectoryUrl = new Uri(this._storageRootUrl.AbsoluteUri + foldersPath.Replace('\\', '/'), UriKind.RelativeOrAbsolute);
                this._thumbsDirectoryUrl = new Uri(this._fileDirectoryUrl.AbsoluteUri, UriKind.RelativeOrAbsolute);
            }
            else
            {
                // With no folders from the request, everything sits directly in the storage root.
                this._fileDirectory = this._storageRoot;

                if (string.IsNullOrEmpty(this._auxFilesDirectory))
                {
                    this._auxFilesDirectory = this._storageRoot;
                }

                this._thumbsDirectory = this._fileDirectory;

                this._fileDirectoryUrl = new Uri(this._storageRootUrl.AbsoluteUri, UriKind.RelativeOrAbsolute);
                this._thumbsDirectoryUrl = new Uri(this._storageRootUrl.AbsoluteUri, UriKind.RelativeOrAbsolute);
            }

            this._mappingDirectory = this._fileDirectory;
        }

        /// <summary>
        /// Splits a folder on "\" and "/" and rejects any trimmed part longer than one character
        /// made only of dots, such as ".." or "...". A single "." and empty parts pass.
        /// </summary>
        private static void ValidateFolderName(string folder)
        {
            foreach (string part in folder.Split('\\', '/'))
            {
                string name = part.Trim();
                if (name.Length > 1 && name.Trim('.').Length == 0)
                {
                    throw new ArgumentException("Invalid folder name in upload request.");
                }
            }
        }

        #endregion

        #region Chunk Directory
        
        /// <summary>
        /// Fills ChunkInfos for the file. The chunk directory is always the temp folder. The
        /// partial file name adds a tag made from the first eight characters of FileId, lowercased
        /// and padded with "_". Example: FileId "AbC" and "photo.jpg" give
        /// "photo.jpg.abc_____.partial". An empty FileName leaves ChunkName null and ChunkPath
        /// empty.
        /// </summary>
        private void SetChunkInfo(IFileStatusItem file)
        {
            var chunkInfo = (ChunkInfos) this._chunkInfo;

            chunkInfo.ChunksDirectory = this._auxFilesDirectory;            

            if (file.FileName != string.Empty)
            {
                string tc = file.FileId.PadRight(8, '_').Substring(0, 8).ToLower();

                chunkInfo.ChunkName = file.FileName + "." + tc + ".partial";

                chunkInfo.ChunkPath = this._auxFilesDirectory + chunkInfo.ChunkName;
            }

            // A non-chunked upload keeps ChunksComplete at its default of true and ChunksUploaded
            // at null.
            if (!this._context.Chunked)
            {
                return;
            }

            GetChunkInfo();

            // Marked incomplete on every chunked request. Deciding completion is left to the
            // callers that read ChunkIndex and ChunkParts.
            chunkInfo.ChunksComplete = false;
                
            // Lists every index up to the current one. For example, ChunkIndex 2 gives "0000",
            // "0001", "0002".
            chunkInfo.ChunksUploaded = new string[chunkInfo.ChunkIndex + 1];
            
            for (long i = 0; i <= chunkInfo.ChunkIndex; i++)
            {
                chunkInfo.ChunksUploaded[i] = String.Format("{0:0000}", i);
            }

        }

        /// <summary>
        /// Reads the current chunk index, the part count and, where available, the total size into
        /// ChunkInfos. It always returns null, so its result only lies in those side effects. The
        /// HTML5 and FineUploaderHtml5 plugins send form fields, and any other case falls back to
        /// the Content-Range header.
        /// </summary>
        private string GetChunkInfo()
        {
            var chunkInfo = (ChunkInfos) this._chunkInfo;

            string chunkNow = string.Empty;
            string chunkParts = string.Empty;

            if (this._context.Plugin == PluginType.HTML5.ToString())
            {
                #region Get values from POST

                chunkNow = this._context.DataProvider.WebRequest.Form["chunk"];
                chunkParts = this._context.DataProvider.WebRequest.Form["chunks"];

                #endregion
            }
            else if (this._context.Plugin == PluginType.FineUploaderHtml5.ToString())
            {

                #region Get values from POST

                chunkNow = this._context.DataProvider.WebRequest.Form["qqpartindex"];
                chunkParts = this._context.DataProvider.WebRequest.Form["qqtotalparts"];

                long qqTotalFileSize = 0;

                // A missing or non-numeric total size leaves ChunksFinalSize at 0 instead of
                // throwing.
                long.TryParse(this._context.DataProvider.WebRequest.Form["qqtotalfilesize"] ?? "", out qqTotalFileSize);

                chunkInfo.ChunksFinalSize = qqTotalFileSize;
                #endregion
            }

            // When a part count was posted, both values are parsed with long.Parse, which throws
            // FormatException on non-numeric text.
            if (!string.IsNullOrEmpty(chunkParts))
            {
                if (chunkNow == null || chunkParts == null)
                {
                    return null;
                }

                chunkInfo.ChunkIndex = long.Parse(chunkNow);
                chunkInfo.ChunkParts = long.Parse(chunkParts);
            }
            else
            {

                #region Content-Range (Get values from HTTP-HEADER)

                string rangePart = this._context.DataProvider.WebRequest.Headers["Content-Range"];

                // With no header, the index and the part count keep their default of 0.
                if (rangePart == null)
                {
                    return null;
                }

                // Drops the first six characters, the unit prefix, leaving "start-end/total", for
                // example "1000-1999/2500".
                rangePart = rangePart.Remove(0, 6);

                string[] range = rangePart.Split('/');

                chunkNow = range[0];
                chunkInfo.ChunksFinalSize = long.Parse(range[1]);

                string[] chunk = chunkNow.Split('-');

                long chunkStart = long.Parse(chunk[0]);
                // The range end is inclusive, so one is added to get the exclusive end and the
                // chunk length.
                long chunkEnd = long.Parse(chunk[1]) + 1;

                long chunkLength = chunkEnd - chunkStart;

                // The division is between two longs and runs before the cast, so Ceiling has no
                // effect. Example: start 1000 and length 1000 give index 1.
                chunkInfo.ChunkIndex = (long)Math.Ceiling((double)(chunkStart / chunkLength));

                // A chunk reaching the total size is taken as the last, so the part count is its
                // index plus one. Otherwise the count is the total divided by this chunk's length,
                // rounded up: 2500 / 1000 gives 3.
                if (chunkEnd >= chunkInfo.ChunksFinalSize)
                {
                    chunkInfo.ChunkParts = chunkInfo.ChunkIndex + 1;
                }
                else
                {
                    chunkInfo.ChunkParts = (long)Math.Ceiling((double)chunkInfo.ChunksFinalSize / chunkLength);
                }

                #endregion
            }
            
            return null;
        }

        #endregion

        #region Thumbnails
        
        /// <summary>
        /// Sets the content-type thumbnail roots and the default thumbnails. The alternative root
        /// is always the built-in folder under the web app. The main root depends on ThumbnailPath:
        /// an "http" URL, a path under the web app when it starts with "/", or otherwise a local
        /// folder. Each root ends with the ThumbnailSize folder.
        /// </summary>
        private void SetContentTypeInfo()
        {
            string cTypeThumbPath = this._context.Configuration.ContentTypes.ThumbnailPath;

            this._contentTypeThumbsAltRoot = this._context.BasePath.WebAppRoot +
                    "/Backload/ContentTypes/" + this._context.Configuration.ContentTypes.ThumbnailSize + "/";

            if (cTypeThumbPath.ToLower().StartsWith("http"))
            {
                if (!cTypeThumbPath.EndsWith("/"))
                {
                    cTypeThumbPath += "/";
                }

                this._contentTypeThumbsRoot = cTypeThumbPath + this._context.Configuration.ContentTypes.ThumbnailSize + "/";
            }
            else if (cTypeThumbPath.ToLower().StartsWith("/"))
            {
                if (!cTypeThumbPath.EndsWith("/"))
                {
                    cTypeThumbPath += "/";
                }

                this._contentTypeThumbsRoot = this._context.BasePath.WebAppRoot +
                    cTypeThumbPath + this._context.Configuration.ContentTypes.ThumbnailSize + "/";
                
            }
            else
            {
                // A local path without a drive colon has "~/" removed and is placed under
                // LocalServer.
                if (!cTypeThumbPath.Contains(":"))
                {
                    cTypeThumbPath = cTypeThumbPath.Replace("~/", "").Replace('/', '\\');

                    cTypeThumbPath = Path.Combine(this._context.BasePath.LocalServer, cTypeThumbPath);
                }

                this._contentTypeThumbsRoot = Path.Combine(cTypeThumbPath , this._context.Configuration.ContentTypes.ThumbnailSize + "\\");
            }

            // Defaults for basic mode. Per-file Initialize replaces the two File.png paths but
            // keeps FileNotFound.png.
            this._fileNotFoundThumbsPath = this._contentTypeThumbsRoot + "FileNotFound.png";
            this._contentTypeThumbsPath = this._contentTypeThumbsRoot + "File.png";
            this._contentTypeThumbsAltPath = this._contentTypeThumbsAltRoot + "File.png";
        }
        #endregion

        #region Copies
        /// <summary>
        /// Resolves the copies folder only when CopiesRoot is set. "~/" is placed under
        /// LocalServer, a value without a colon under the storage root. A value with a colon is
        /// rooted, so Path.Combine returns it unchanged and the temp folder is ignored.
        /// FileCopyPath holds this directory until the per-file step adds the file name.
        /// </summary>
        private void SetCopyInfo()
        {
            if (this._context.Configuration.Storage.FileSystem.CopiesRoot != string.Empty)
            {
                this._copyDirectory = this._context.Configuration.Storage.FileSystem.CopiesRoot;

                if (this._copyDirectory.StartsWith("~/"))
                {
                    this._copyDirectory = Path.Combine(this._context.BasePath.LocalServer, this._copyDirectory.Replace("~/", ""));
                }
                else if (!this._copyDirectory.Contains(':'))
                {
                    this._copyDirectory = Path.Combine(this._storageRoot, this._copyDirectory);
                }
                else
                {
                    this._copyDirectory = Path.Combine(this._auxFilesDirectory, this._copyDirectory);
                }

                this._fileCopyPath = this._copyDirectory;
            }
        }
        #endregion

        #endregion

        #region Properties

        #region Public Properties

        /// <summary>
        /// The file's full path in per-file mode, or the file directory in basic mode.
        /// </summary>
        public string FilePath { get; set; }
        
        public string ThumbnailPath { get; set; }
        
        public string MappingsPath { get; set; }

        public string MappingDirectory
        {
            get { return this._mappingDirectory; }
            set { this._mappingDirectory = value; }
        }

        /// <summary>
        /// Null until Initialize runs in per-file mode.
        /// </summary>
        public IChunkInfo ChunkInfo
        {
            get { return this._chunkInfo; }
        }

        public string CopyDirectory
        {
            get { return this._copyDirectory; }
            set { this._copyDirectory = value; }
        }

        public string FileCopyPath
        {
            get { return this._fileCopyPath; }
            set { this._fileCopyPath = value; }
        }
        
        public string StorageRoot
        {
            get { return this._storageRoot; }
            set { this._storageRoot = value; }
        }
        
        public Uri StorageRootUrl
        {
            get { return this._storageRootUrl; }
            set { this._storageRootUrl = value; }
        }

        public string FileDirectory
        {
            get { return this._fileDirectory; }
            set { this._fileDirectory = value; }
        }

        public string ThumbsDirectory
        {
            get { return this._thumbsDirectory; }
            set { this._thumbsDirectory = value; }
        }

        public Uri ThumbsDirectoryUrl
        {
            get { return this._thumbsDirectoryUrl; }
            set { this._thumbsDirectoryUrl = value; }
        }
        
        public Uri FileDirectoryUrl
        {
            get { return this._fileDirectoryUrl; }
            set { this._fileDirectoryUrl = value; }
        }

        /// <summary>
        /// Read-only from outside. It is set by SetUploadFolder, or copied and adjusted by
        /// CopyFromHandler.
        /// </summary>
        public string AuxFilesDirectory
        {
            get { return this._auxFilesDirectory; }
        }
        
        public string ContentTypeThumbsPath
        {
            get { return this._contentTypeThumbsPath; }
        }

        public string ContentTypeThumbsAltPath
        {
            get { return this._contentTypeThumbsAltPath; }
        }

        public string ContentTypeThumbsRoot
        {
            get { return this._contentTypeThumbsRoot; }
        }

        public string ContentTypeThumbsAltRoot
        {
            get { return this._contentTypeThumbsAltRoot; }
        }

        public string FileNotFoundThumbsPath
        {
            get { return this._fileNotFoundThumbsPath; }
        }
        
        /// <summary>
        /// Null until per-file Initialize creates empty tokens.
        /// </summary>
        public IAccessInfo AccessInfo
        {
            get { return  this._accessInfo; }
        }
        #endregion

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Returns an instance that shares this handler and core but has no paths computed.
        /// </summary>
        public IStorageInfo Create()
        {
            return new StorageInfo(this._handler, this._core);
        }

        /// <summary>
        /// Returns a fully initialized instance for the file. Which mode runs depends on the
        /// context's Ready flag when it is called.
        /// </summary>
        public IStorageInfo Create(IFileStatusItem file)
        {
            return new StorageInfo(this._handler, this._core, file);
        }
        #endregion    

        #endregion
    }
}
