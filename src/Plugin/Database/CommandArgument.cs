/*
 * Carries the inputs for one storage-provider operation: filters for file queries (path,
 * subfolders, pattern, exclusions), the file or file id for create, update and delete, and, for
 * SQL work, the command text, its raw form, its column list and its parameters. Callers either set
 * the properties directly or call one of the internal Set methods. Each Set method overwrites the
 * command type and the fields its operation uses and leaves every other field as it was, so an
 * instance reused across calls keeps values from earlier ones. The SQL setters build both texts
 * from resource templates, with the table name as the first placeholder. When a column mapping is
 * present and mapped, the mapping produces the final SqlCommand.
 */
using System;
using System.Collections.Generic;
using Backload.Contracts.Services.Database;

namespace Backload.Plugin.Database
{
	public class CommandArgument : ICommandArgument
	{
		/// <summary>
		/// These defaults mean a query built without SetGetFilesArgs searches from the root
		/// backslash and matches every name with "*".
		/// </summary>
		private string _path = @"\";
		private bool _inclSubFolder;
		private IList<string> _exclude;
		private string _pattern = "*";
		private bool _loadData;
		private IBackloadStorageProviderFile _fileContext;
		private Guid _fileId;
		private bool _saveChanges;
		private string _sqlCommand;
		private string _sqlCommandRaw;
		private string[] _sqlCommandCols;
		private object[] _sqlParameter;
		/// <summary>
		/// Inserted as {0} into every SQL template; the mapping constructor may replace the empty
		/// default with null, which string.Format also renders as empty text.
		/// </summary>
		private string _tableName = string.Empty;
		public CommandArgumentType _commandType = CommandArgumentType.InternalDefault;
		/// <summary>
		/// Assigned only by the second constructor; without it every SQL setter keeps the
		/// template-built SqlCommand.
		/// </summary>
		private IColumnMapping _columnMapping;

		public CommandArgument() { }

		public CommandArgument(IColumnMapping mapping, string tableName = null)
		{
			_columnMapping = mapping;
			_tableName = tableName;
		}

		public string Path
		{
			get { return _path; }
			set { _path = value; }
		}

		public bool InclSubFolder
		{
			get { return _inclSubFolder; }
			set { _inclSubFolder = value; }
		}

		public IList<string> Exclude
		{
			get { return _exclude; }
			set { _exclude = value; }
		}

		public string Pattern
		{
			get { return _pattern; }
			set { _pattern = value; }
		}

		public bool LoadData
		{
			get { return _loadData; }
			set { _loadData = value; }
		}

		public IBackloadStorageProviderFile FileContext
		{
			get { return _fileContext; }
			set { _fileContext = value; }
		}

		public Guid FileId
		{
			get { return _fileId; }
			set { _fileId = value; }
		}

		public bool SaveChanges
		{
			get { return _saveChanges; }
			set { _saveChanges = value; }
		}

		public string SqlCommand
		{
			get { return _sqlCommand; }
			set { _sqlCommand = value; }
		}

		public string SqlCommandRaw
		{
			get { return _sqlCommandRaw; }
			set { _sqlCommandRaw = value; }
		}

		public string[] SqlCommandCols
		{
			get { return _sqlCommandCols; }
			set { _sqlCommandCols = value; }
		}

		public object[] SqlParameter
		{
			get { return _sqlParameter; }
			set { _sqlParameter = value; }
		}

		public CommandArgumentType CommandType
		{
			get { return _commandType; }
			set { _commandType = value; }
		}

		public IColumnMapping ColumnMapping { get { return _columnMapping; } }

		public bool CustomResult { get; set; }

		/// <summary>
		/// When a file context is given, its Id becomes FileId; with a null context the previous
		/// FileId stays, while FileContext is still set to null.
		/// </summary>
		internal void SetCrudCommandArgs(CommandArgumentType commandType, IBackloadStorageProviderFile fileContext, bool saveChanges = false)
		{
			_commandType = commandType;
			_fileContext = fileContext;
			if (_fileContext != null)
				_fileId = _fileContext.Id;
			_saveChanges = saveChanges;
		}

		internal void SetCrudCommandArgs(CommandArgumentType commandType, Guid fileId, bool saveChanges = false)
		{
			_commandType = commandType;
			_fileId = fileId;
			_saveChanges = saveChanges;
		}

		internal void SetGetFileByIdArgs(CommandArgumentType commandType, Guid fileId, bool loadData = false)
		{
			_commandType = commandType;
			_fileId = fileId;
			_loadData = loadData;
		}

		/// <summary>
		/// Every filter field is overwritten, so omitting pattern or exclude stores null rather
		/// than keeping the "*" default or an earlier list.
		/// </summary>
		internal void SetGetFilesArgs(CommandArgumentType commandType, string path, bool inclSubFolder, string pattern = null, IList<string> exclude = null, bool loadData = false)
		{
			_commandType = commandType;
			_path = path;
			_inclSubFolder = inclSubFolder;
			_exclude = exclude;
			_pattern = pattern;
			_loadData = loadData;
		}

		internal void SetSqlChunkGetInfoArgs(Guid fileId, params object[] parameters)
		{
			_commandType = CommandArgumentType.SqlChunkGetInfo;
			_sqlParameter = parameters;
			_fileId = fileId;
			_sqlCommand = string.Format(Resources.Plugin.SQL_Chunk_GetInfo, _tableName);
			// string.Format already turns doubled braces in the template into single ones; the
			// Replace calls then collapse any doubled braces still left in the result, so the raw
			// text ends with single-brace placeholders.
			_sqlCommandRaw = string.Format(Resources.Plugin.SQL_Chunk_GetInfo_Raw, _tableName).Replace("{{", "{").Replace("}}", "}");
			_sqlCommandCols = new string[] { "Id", "Size", "Meta" };

		    // With no mapping, or one not marked as mapped, the template-built SqlCommand is
		    // final.
		    if (_columnMapping == null || !_columnMapping.IsMapped)
		        return;

            // This runs last so that GetSqlCommand(this) sees this operation's command type, raw
            // text, column list and parameters rather than those of an earlier call.
            _sqlCommand = _columnMapping.GetSqlCommand(this);

        }

		/// <summary>
		/// Unlike the other SQL setters it sets no parameters or file id, leaves braces in the raw
		/// text as formatted, never consults the column mapping, and stores an empty column list.
		/// </summary>
		internal void SetSqlFileTableRootArgs()
		{
			_commandType = CommandArgumentType.SqlFileTableRoot;
			_sqlCommand = string.Format(Resources.Plugin.SQL_Get_FileTable_Root, _tableName);
			_sqlCommandRaw = string.Format(Resources.Plugin.SQL_Get_FileTable_Root_Raw, _tableName);
			_sqlCommandCols = new string[] { };
		}

		internal void SetSqlGetDataArgs(Guid fileId, params object[] parameters)
		{
			_commandType = CommandArgumentType.SqlGetData;
			_sqlParameter = parameters;
			_fileId = fileId;
			_sqlCommand = string.Format(Resources.Plugin.SQL_Get_Data, _tableName);
			_sqlCommandRaw = string.Format(Resources.Plugin.SQL_Get_Data_Raw, _tableName).Replace("{{", "{").Replace("}}", "}");
			_sqlCommandCols = new string[] { "Id", "Data" };

            if (_columnMapping == null || !_columnMapping.IsMapped)
                return;

            _sqlCommand = _columnMapping.GetSqlCommand(this);
		}

		/// <summary>
		/// Leaves FileId unchanged, so it keeps whatever an earlier call stored.
		/// </summary>
		internal void SetSQLInsertArgs(params object[] parameters)
		{
			_commandType = CommandArgumentType.SqlCrudInsert;
			_sqlParameter = parameters;
			_sqlCommand = string.Format(Resources.Plugin.SQL_Insert, _tableName);
			_sqlCommandRaw = string.Format(Resources.Plugin.SQL_Insert_Raw, _tableName).Replace("{{", "{").Replace("}}", "}");
			_sqlCommandCols = new string[] { "Id", "Name", "Original", "Type", "Size", "UploadTime", "Data", "Path", "Meta" };

            if (_columnMapping == null || !_columnMapping.IsMapped)
                return;

            _sqlCommand = _columnMapping.GetSqlCommand(this);
		}

		internal void SetSqlTxTokenArgs(Guid fileId, params object[] parameters)
		{
			_commandType = CommandArgumentType.SqlGetDataWithTx;
			_sqlParameter = parameters;
			_fileId = fileId;
			_sqlCommand = string.Format(Resources.Plugin.SQL_Get_TxToken, _tableName);
			_sqlCommandRaw = string.Format(Resources.Plugin.SQL_Get_TxToken_Raw, _tableName).Replace("{{", "{").Replace("}}", "}");
			_sqlCommandCols = new string[] { "Id", "Data" };
            if (_columnMapping == null || !_columnMapping.IsMapped)
                return;

            _sqlCommand = _columnMapping.GetSqlCommand(this);
		}

		internal void SetSQLUpdateChunkDataArgs(Guid fileId, string pos, params object[] parameters)
		{
			_commandType = CommandArgumentType.SqlUpdateChunkData;

			_sqlParameter = parameters;
			_fileId = fileId;
			// pos fills the template's second placeholder after the table name, in both the
			// executable and the raw text.
			_sqlCommand = string.Format(Resources.Plugin.SQL_Update_Chunk_Data, _tableName, pos);
			_sqlCommandRaw = string.Format(Resources.Plugin.SQL_Update_Chunk_Data_Raw, _tableName, pos).Replace("{{", "{").Replace("}}", "}");
			_sqlCommandCols = new string[] { "Id", "Data" };

            if (_columnMapping == null || !_columnMapping.IsMapped)
                return;

            _sqlCommand = _columnMapping.GetSqlCommand(this);
		}

		internal void SetSQLUpdateChunkMetaArgs(Guid fileId, params object[] parameters)
		{
			_commandType = CommandArgumentType.SqlUpdateChunkMetaData;
			_sqlParameter = parameters;
			_fileId = fileId;
			_sqlCommand = string.Format(Resources.Plugin.SQL_Update_Chunk_Meta, _tableName);
			_sqlCommandRaw = string.Format(Resources.Plugin.SQL_Update_Chunk_Meta_Raw, _tableName).Replace("{{", "{").Replace("}}", "}");
			_sqlCommandCols = new string[] { "Id", "Size", "UploadTime", "Meta" };

            if (_columnMapping == null || !_columnMapping.IsMapped)
                return;

            _sqlCommand = _columnMapping.GetSqlCommand(this);
		}

		internal void SetSQLUpdatePreviewArgs(Guid fileId, params object[] parameters)
		{
			_commandType = CommandArgumentType.SqlUpdatePreviewData;
			_sqlParameter = parameters;
			_fileId = fileId;
			_sqlCommand = string.Format(Resources.Plugin.SQL_Update_Preview, _tableName);
			_sqlCommandRaw = string.Format(Resources.Plugin.SQL_Update_Preview_Raw, _tableName).Replace("{{", "{").Replace("}}", "}");
			_sqlCommandCols = new string[] { "Id", "Preview" };

            if (_columnMapping == null || !_columnMapping.IsMapped)
                return;

            _sqlCommand = _columnMapping.GetSqlCommand(this);
		}
	}
}
