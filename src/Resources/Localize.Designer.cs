namespace Backload.Resources {
    using System;
    
    
    internal static class Localize {
        private const string _controllerAccessDenied = @"Controller access denied";
        private const string _controllerAccessDeniedCode = @"1";
        private const string _executionCanceledMessage = @"Execution canceled";
        private const string _executionCanceledMessageCode = @"1011";
        private const string _fileDeleteException = @"Exception occurred while deleting the file";
        private const string _fileDeleteExceptionCode = @"13";
        private const string _fileExitsError = @"File already exists";
        private const string _fileExitsFoundCode = @"101";
        private const string _fileNotFoundError = @"File not found";
        private const string _fileNotFoundErrorCode = @"102";
        private const string _fileOverwriteMessage = @"Existing file overwritten";
        private const string _fileOverwriteMessageCode = @"1001";
        private const string _fileReadException = @"Exception occurred while reading the file";
        private const string _fileReadExceptionCode = @"11";
        private const string _fileWriteException = @"Exception occurred while storing the file";
        private const string _fileWriteExceptionCode = @"12";
        private const string _fineUploaderError = @"Plugin handler has detected an undefined error.";
        private const string _fineUploaderErrorCode = @"103";
        private const string _folderStructureNotReady = @"Upload folder structure not ready";
        private const string _folderStructureNotReadyCode = @"10";
        private const string _permissionDenied = @"Permission denied";
        private const string _permissionDeniedCode = @"2";

        /// <summary>
        ///   Looks up a localized string similar to Controller access denied.
        /// </summary>
        public static string ControllerAccessDenied {
            get {
                return _controllerAccessDenied;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to 1.
        /// </summary>
        public static string ControllerAccessDeniedCode {
            get {
                return _controllerAccessDeniedCode;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to Execution canceled.
        /// </summary>
        public static string ExecutionCanceledMessage {
            get {
                return _executionCanceledMessage;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to 1011.
        /// </summary>
        public static string ExecutionCanceledMessageCode {
            get {
                return _executionCanceledMessageCode;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to Exception occurred while deleting the file.
        /// </summary>
        public static string FileDeleteException {
            get {
                return _fileDeleteException;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to 13.
        /// </summary>
        public static string FileDeleteExceptionCode {
            get {
                return _fileDeleteExceptionCode;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to File already exists.
        /// </summary>
        public static string FileExitsError {
            get {
                return _fileExitsError;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to 101.
        /// </summary>
        public static string FileExitsFoundCode {
            get {
                return _fileExitsFoundCode;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to File not found.
        /// </summary>
        public static string FileNotFoundError {
            get {
                return _fileNotFoundError;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to 102.
        /// </summary>
        public static string FileNotFoundErrorCode {
            get {
                return _fileNotFoundErrorCode;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to Existing file overwritten.
        /// </summary>
        public static string FileOverwriteMessage {
            get {
                return _fileOverwriteMessage;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to 1001.
        /// </summary>
        public static string FileOverwriteMessageCode {
            get {
                return _fileOverwriteMessageCode;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to Exception occurred while reading the file.
        /// </summary>
        public static string FileReadException {
            get {
                return _fileReadException;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to 11.
        /// </summary>
        public static string FileReadExceptionCode {
            get {
                return _fileReadExceptionCode;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to Exception occurred while storing the file.
        /// </summary>
        public static string FileWriteException {
            get {
                return _fileWriteException;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to 12.
        /// </summary>
        public static string FileWriteExceptionCode {
            get {
                return _fileWriteExceptionCode;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to Plugin handler has detected an undefined error..
        /// </summary>
        public static string FineUploaderError {
            get {
                return _fineUploaderError;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to 103.
        /// </summary>
        public static string FineUploaderErrorCode {
            get {
                return _fineUploaderErrorCode;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to Upload folder structure not ready.
        /// </summary>
        public static string FolderStructureNotReady {
            get {
                return _folderStructureNotReady;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to 10.
        /// </summary>
        public static string FolderStructureNotReadyCode {
            get {
                return _folderStructureNotReadyCode;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to Permission denied.
        /// </summary>
        public static string PermissionDenied {
            get {
                return _permissionDenied;
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to 2.
        /// </summary>
        public static string PermissionDeniedCode {
            get {
                return _permissionDeniedCode;
            }
        }
    }
}
