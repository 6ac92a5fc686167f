/*
 * Holds fixed text for a database storage plugin. It has log message templates, whose {n} slots
 * String.Format fills, and SQL statement templates for a table of stored files. Every value is a
 * compile-time constant behind a read-only static property, so there is no shared state and no
 * call order. Most SQL statements come in two forms: a plain one with fixed column names such as
 * Id, Name, Data and Meta, and a _Raw one that leaves the column names as format slots for a later
 * pass. In both forms the table name is spliced in as text at {0}, while row values travel as @p
 * parameters.
 */
namespace Backload.Resources
{
  
    /// <summary>
    ///Contains resources
    ///* VERSION -> Plugin version
    /// * VERB -> Verbose 
    /// * INFO -> Information
    /// * WARN -> Warning
    /// * ERR -> Error
    /// * SCOP -> Scope
    /// * CRIT -> Critical
    /// * each number represents format value
    /// * 0 --> boundary
    /// * 1 --> format object
    /// * 2 --> further formatting infos
    /// * 3 --> enviroment info
    /// * 4 --> plugin/library instance name
    /// * 5 ...
    /// </summary>
    internal static class Plugin
    {
        /// <summary>
        /// Returned by Version. It is a separate constant from Tracing's version, so the two values
        /// can differ, as they do here.
        /// </summary>
        const string _version = "2.2.7.0.0912";

        public static string Version
        {
            get { return _version; }
        }

        //Single messages

        const string _verb_001101 = "Changed database connection string to absolute path ({0}).";
        /// <summary>
        /// Takes one format argument at {0}, shown in brackets after the sentence. String.Format
        /// throws FormatException if it is given no arguments.
        /// </summary>
        public static string VERB_001101
        {
            get { return _verb_001101; }
        }

        const string _verb_001102 = "Folder for database file created ({0}).";
        public static string VERB_001102
        {
            get { return _verb_001102; }
        }

        /// <summary>
        /// Has no slots, so it can be written out without formatting.
        /// </summary>
        const string _verb_001103 = "DataContext (ServiceProvider) started.";
        public static string VERB_001103
        {
          get { return _verb_001103; }
        }

        /// <summary>
        /// This is the success counterpart of VERB_001110. It takes the retrieved path at {0},
        /// while WARN_00111170 takes the failure reason at {0} instead.
        /// </summary>
        const string _verb_001111 = "SqlFileTable storage path retrieved from Sql Server ({0}).";
        public static string VERB_001111
        {
            get { return _verb_001111; }
        }

        const string _verb_001110 = "Get SqlFileTable storage path from Sql Server.";
        public static string VERB_001110
        {
            get { return _verb_001110; }
        }

        const string _verb_001305 = "Removing file from context ({0}).";
        public static string VERB_001305
        {
            get { return _verb_001305; }
        }

        /// <summary>
        /// Takes three arguments in order: the file at {0}, the bracketed value at {1} and the
        /// chunk index at {2}. VERB_001620 uses the same order, so one argument list serves both
        /// the start and the finish message.
        /// </summary>
        const string _verb_001610 = "Start storing file chunk for file {0} ({1}) with index {2}.";
        public static string VERB_001610
        {
            get { return _verb_001610; }
        }

        const string _verb_001611 = "Finished storing the file {0} ({1}) to SqlFileStream.";
        public static string VERB_001611
        {
            get { return _verb_001611; }
        }

        const string _verb_001620 = "Finished storing file chunk for file {0} ({1}) with index {2}.";
        public static string VERB_001620
        {
            get { return _verb_001620; }
        }

        const string _err__00161280 = "Exception occurred while moving file {0} from temp folder to SqlFileStream ({2}).";
        public static string ERR__00161280
        {
            get { return _err__00161280; }
        }

        const string _info_017009  = "Initializing database plugin with {0} data context finished.";
        public static string INFO_017009
        {
            get { return _info_017009; }
        }
        
        /// <summary>
        /// {0} receives the completion answer. A bool argument prints as True or False, for example
        /// "Uploaded file chunks complete? True".
        /// </summary>
        const string _verb_001612 = "Uploaded file chunks complete? {0}";
        public static string VERB_001612
        {
          get { return _verb_001612;}          
        }
        
        /// <summary>
        /// {0} is the old name and {1} the new one. ERR__00161580 takes the same two arguments in
        /// the same order, so a failed rename can reuse the argument list.
        /// </summary>
        const string _verb_001615 = "File renamed from {0} to {1}.";
        public static string VERB_001615
        {
          get { return _verb_001615;}          
        }
        
        const string _err__00161580 = "Exception occurred while try to rename file from {0} to {1}.";
        public static string ERR__00161580
        {
          get { return _err__00161580;}          
        }

        /// <summary>
        /// Takes two arguments: the file at {0} and its id at {1}.
        /// </summary>
        const string _warn_00162170 = "Thumbnail creation failed for file {0} (id: {1})";
        public static string WARN_00162170
        {
          get { return _warn_00162170;}          
        }
        //Messages may be grouped
        const string _info_017001 = "Initializing database plugin (Version: {0}) started.";
        public static string INFO_017001
        {
            get { return _info_017001; }
        }

        const string _sql_Insert_Raw = "INSERT INTO {0} ([{{0}}], [{{1}}], [{{2}}], [{{3}}], [{{4}}], [{{5}}], [{{6}}], [{{7}}], [{{8}}]) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)";               
        const string _sql_Insert = "INSERT INTO {0} (Id, Name, Original, Type, Size, UploadTime, Data, Path, Meta) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)";        

        const string _sql_Update_Preview = "UPDATE {0} SET Preview=@p1 WHERE Id = @p0";
        const string _sql_Update_Preview_Raw = "UPDATE {0} SET [{{1}}]=@p1 WHERE [{{0}}] = @p0";
        const string _sql_Update_Chunk_Meta = "UPDATE {0} SET Size=@p1,UploadTime=@p2,Meta=@p3 WHERE Id = @p0";
        /// <summary>
        /// Raw slot numbers apply only within each statement. Here {1}, {2} and {3} are the size,
        /// upload time and meta columns, while in SQL_Chunk_GetInfo_Raw {1} and {2} are size and
        /// meta. Only {0}, the key column, means the same in every raw statement.
        /// </summary>
        const string _sql_Update_Chunk_Meta_Raw = "UPDATE {0} SET [{{1}}]=@p1,[{{2}}]=@p2,[{{3}}]=@p3 WHERE [{{0}}] = @p0";
        const string _sql_Update_Chunk_Data = "UPDATE {0} SET Data .WRITE(@p1,{1}) WHERE Id = @p0";
        /// <summary>
        /// Here single-braced {1} is filled in the first pass along with the table name, while
        /// {{1}} only becomes the data-column slot {1} for the second pass. Passing the offset text
        /// in the second pass instead would put it where the column name belongs.
        /// </summary>
        const string _sql_Update_Chunk_Data_Raw = "UPDATE {0} SET [{{1}}] .WRITE(@p1,{1}) WHERE [{{0}}] = @p0";
        const string _sql_Get_Data = "SELECT Data FROM {0} WHERE Id=@p0";
        const string _sql_Get_Data_Raw = "SELECT [{{1}}] FROM {0} WHERE [{{0}}]=@p0";

        public static string SQL_Update_Preview
        {
            get { return _sql_Update_Preview; }
        }
        public static string SQL_Update_Preview_Raw
        {
            get { return _sql_Update_Preview_Raw; }
        }

        public static string SQL_Update_Chunk_Meta
        {
            get { return _sql_Update_Chunk_Meta; }
        }
        public static string SQL_Update_Chunk_Meta_Raw
        {
            get { return _sql_Update_Chunk_Meta_Raw; }
        }
        public static string SQL_Update_Chunk_Data
        {
            get { return _sql_Update_Chunk_Data; }
        }
        public static string SQL_Update_Chunk_Data_Raw
        {
            get { return _sql_Update_Chunk_Data_Raw; }
        }
        public static string SQL_Get_Data_Raw
        {
            get { return _sql_Get_Data_Raw; }
        }
        public static string SQL_Get_Data
        {
            get { return _sql_Get_Data; }
        }

        public static string SQL_Insert
        {
            get { return _sql_Insert; }            
        }

        public static string SQL_Insert_Raw
        {
            get { return _sql_Insert_Raw; }
        }
        
        const string _sql_Chunk_GetInfo = "SELECT Size, Meta FROM {0} WHERE Id = @p0";
        const string _sql_Chunk_GetInfo_Raw = "SELECT [{{1}}], [{{2}}] FROM {0} WHERE [{{0}}] = @p0";
        public static string SQL_Chunk_GetInfo
        {
          get
          {
            return _sql_Chunk_GetInfo;
          }          
        }
        public static string SQL_Chunk_GetInfo_Raw
        {
          get
          {
            return _sql_Chunk_GetInfo_Raw;
          }
        }
        
        const string _sql_Get_TxToken = "SELECT Data.PathName() AS FilePath, GET_FILESTREAM_TRANSACTION_CONTEXT() AS TxToken, DATALENGTH(Data) AS FileSize FROM {0} WHERE Id = @Id";
        /// <summary>
        /// After the table-name pass only {0} (key column) and {1} (data column) remain. The data
        /// column slot appears twice, once for PathName() and once for DATALENGTH().
        /// </summary>
        const string _sql_Get_TxToken_Raw = "SELECT [{{1}}].PathName() AS FilePath, GET_FILESTREAM_TRANSACTION_CONTEXT() AS TxToken, DATALENGTH([{{1}}]) AS FileSize FROM {0} WHERE [{{0}}] = @Id";
        public static string SQL_Get_TxToken
        {
          get { return _sql_Get_TxToken; }
        }
        public static string SQL_Get_TxToken_Raw
        {
          get { return _sql_Get_TxToken_Raw; }
        }

        /// <summary>
        /// {0} is spliced in as text, so it must expand to a valid argument for FileTableRootPath,
        /// such as a quoted table name. The template has no doubled braces, so the plain and raw
        /// forms read the same and one String.Format completes either.
        /// </summary>
        const string _sql_Get_FileTable_Root = "SELECT FileTableRootPath({0})";
        const string _sql_Get_FileTable_Root_Raw = "SELECT FileTableRootPath({0})";
        public static string SQL_Get_FileTable_Root
        {
          get
          {
            return "SELECT FileTableRootPath({0})";
          }          
        }
        public static string SQL_Get_FileTable_Root_Raw
        {
          get
          {
            return "SELECT FileTableRootPath({0})";
          }          
        }
        
        /// <summary>
        /// Has no slots. The limit of 50 appears only in this text; nothing in this class checks
        /// it.
        /// </summary>
        const string _license_Error = "Standard license can handle only 50 files.";
        public static string License_Error
        {
          get { return _license_Error; }          
        }
        
        /// <summary>
        /// Has no slots, so it can be used as is, for example as an exception message.
        /// </summary>
        const string _methodNotSupported = "Method not supported.";
        public static string MethodNotSupported
        {
          get {return _methodNotSupported;}          
        }
        
        const string _warn_00111170 = "Could not retrieve SqlFileTable storage path from Sql Server ({0}).";
        public static string WARN_00111170
        {
          get { return _warn_00111170;}          
        }        
    }
}
