/*
 * Runs xUnit tests against the database plug-in, with all data held by the one stub SQL server
 * that TestHost shares, which is why parallel test runs are turned off. Each test stores files
 * through a plug-in from TestHost.Start and reads them back through a fresh one, so only what the
 * server kept can pass. The tests cover the round trip of a stored file, upsert and delete, chunk
 * appends, previews, renamed columns in a table of the test's own, file table and stream paths,
 * and how SqlExecute rewrites its command.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Backload.Host;
using Backload.Plugin.Database;
using Backload.Plugin.Database.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DatabaseTests
{
    /// <summary>
    /// xUnit makes a new class instance for each test, so each test starts with its own handler and
    /// request values.
    /// </summary>
    private readonly FileHandler _handler = TestHost.Handler();

    /// <summary>
    /// Fails the test unless StoreFile reports exactly one row, then gives back the item's FileId
    /// as a Guid for later lookups.
    /// </summary>
    private Guid Store(FileStatusItem item, params byte[] data)
    {
        Assert.Equal(1, TestHost.Start(_handler).StoreFile(item, data));
        return Guid.Parse(item.FileId);
    }

    [Fact]
    public void StoredFileReadsBack()
    {
        // Set before the first Item call, because that call takes the basic storage info once and
        // the listed Path comes from it.
        _handler.RequestValues.BackloadValues.ObjectContext = "user1";
        var plugin = TestHost.Start(_handler);
        Assert.True(File.Exists(Path.Combine(TestHost.Server.DataFolder, "Files.db")));

        // The zero byte in the middle checks that the data comes back whole and is not cut short.
        var id = Store(TestHost.Item(_handler), 1, 0, 2);

        Assert.Equal(new byte[] { 1, 0, 2 }, plugin.GetData(id));
        var listed = plugin.GetFiles().Single(f => f.Id == id);
        Assert.Equal("a.txt", listed.Name);
        Assert.Equal(3, listed.Size);
        Assert.Equal(@"user1\", listed.Path);
        Assert.Equal("text/plain", plugin.GetFile(id).Type);

        var document = TestHost.Item(_handler, "a.docx");
        document.ContentType = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
        // A content type much longer than "text/plain" must come back unchanged.
        Assert.Equal(document.ContentType, plugin.GetFile(Store(document, 1)).Type);
    }

    [Fact]
    public void UpdateIsAnUpsertAndDeleteReturnsTheRow()
    {
        var id = Guid.NewGuid();
        // Calling UpdateFile on an id that has no row yet inserts one.
        TestHost.Start(_handler).UpdateFile(new StorageProviderFile(0, id, "b.txt", "b.txt", "text/plain", 1, DateTime.UtcNow, new byte[] { 7 }, null, "", null));
        var stored = (StorageProviderFile)TestHost.Start(_handler).GetFile(id);
        Assert.Equal(new byte[] { 7 }, stored.Data);

        stored.Name = "c.txt";
        TestHost.Start(_handler).UpdateFile(stored);
        Assert.Equal("c.txt", TestHost.Start(_handler).GetFile(id).Name);

        // DeleteFile hands back the row it removed, so a second delete of the same id finds
        // nothing and gives null.
        Assert.Equal("c.txt", TestHost.Start(_handler).DeleteFile(id).Name);
        Assert.Null(TestHost.Start(_handler).GetFile(id));
        Assert.Null(TestHost.Start(_handler).DeleteFile(id));
    }

    [Fact]
    public void ChunksAppendToTheStoredFile()
    {
        var id = Store(TestHost.Item(_handler), 1, 2, 3);

        var plugin = TestHost.Start(_handler);
        // Offset 3 equals the stored length, so the two bytes are appended: size 3 + 2 = 5, and
        // the meta bytes become {9}.
        plugin.StoreChunk(id, 3, new byte[] { 4, 5 }, new byte[] { 9 });

        var state = plugin.GetChunkInfo(id);
        Assert.Equal(5, state.Size);
        Assert.Equal(new byte[] { 9 }, state.Meta);
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, plugin.GetData(id));
    }

    [Fact]
    public void PreviewIsStored()
    {
        var id = Store(TestHost.Item(_handler), 1);

        Assert.Equal(1, TestHost.Start(_handler).StorePreview(id, new byte[] { 8, 8 }));

        Assert.Equal(new byte[] { 8, 8 }, TestHost.Start(_handler).GetFile(id).Preview);
    }

    [Fact]
    public void MappedColumnsTakeTheFile()
    {
        // Starting the plug-in first sets up the database that the raw connection then adds the
        // Uploads table to.
        TestHost.Start(_handler);
        using (var connection = new SqlConnection(TestHost.Server.ConnectionString()))
        {
            connection.Open();
            new SqlCommand("CREATE TABLE Uploads (FileId UniqueIdentifier, FileName NVarChar(256), Original NVarChar(256), Type VarChar(25), " +
                "Size BigInt, UploadTime DateTime, Content VarBinary(MAX), Folder VarChar(512), Meta VarBinary(512))", connection).ExecuteNonQuery();
        }
        var mapping = new ColumnMapping();
        mapping.Columns["Id"] = "FileId";
        mapping.Columns["Name"] = "FileName";
        mapping.Columns["Data"] = "Content";
        mapping.Columns["Path"] = "Folder";
        // Only Id, Name, Data and Path are renamed; the plug-in then writes to the Uploads table
        // through this mapping.
        var plugin = TestHost.Start(_handler, mapping, "Uploads");
        var item = TestHost.Item(_handler, "m.txt");

        Assert.Equal(1, plugin.StoreFile(item, new byte[] { 6 }));

        // Size comes from the item's FileSize of 3, not from the one byte of data stored.
        Assert.Equal(3, plugin.GetChunkInfo(Guid.Parse(item.FileId)).Size);
        using (var connection = new SqlConnection(TestHost.Server.ConnectionString()))
        {
            connection.Open();
            // Plain SQL under the mapped column names shows that the name and data went into
            // FileName and Content.
            var select = new SqlCommand("SELECT FileName, Content FROM Uploads WHERE FileId = @id", connection);
            select.Parameters.AddWithValue("@id", Guid.Parse(item.FileId));
            using (var reader = select.ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal("m.txt", reader.GetString(0));
                Assert.Equal(new byte[] { 6 }, (byte[])reader[1]);
            }
        }
    }

    [Fact]
    public void FileTableAndFileStreamAnswer()
    {
        var id = Store(TestHost.Item(_handler), 1, 2, 3);
        var plugin = TestHost.Start(_handler);

        var root = plugin.GetFileTableRoot();
        var info = plugin.GetFileStreamInfo(id);

        Assert.Equal(@"\\localhost\Files\Files", root);
        Assert.StartsWith(root + @"\", info.FilePath);
        Assert.Equal(3, info.FileSize);
        // No transaction token comes back with the stream info.
        Assert.Null(info.TxToken);
    }

    [Fact]
    public void FormatSqlQueryTurnsValuesIntoSlots()
    {
        var id = Store(TestHost.Item(_handler), 1);
        TestHost.Start(_handler).StorePreview(id, new byte[] { 8 });
        // The preview stored just above gets cleared by this update. SqlExecute rewrites args in
        // place: @p1, @Meta and @Data carry null or DBNull and become the literal null, and the
        // two real values are renumbered in order, with the id as {0} and 7L as {1}.
        var args = new CommandArgument
        {
            SqlCommand = "UPDATE Files SET Preview=@p1, Meta=@Meta, Data=@Data, Size=@p4 WHERE Id = @p0",
            SqlParameter = new object[] { id, null, new SqlParameter("@Meta", DBNull.Value), new SqlParameter("@Data", null), 7L }
        };

        Assert.Equal(1, new StorageProvider(_handler, TestHost.Server.ConnectionString()).SqlExecute(args));

        Assert.Equal("UPDATE Files SET Preview=null, Meta=null, Data=null, Size={1} WHERE Id = {0}", args.SqlCommand);
        Assert.Equal(new object[] { id, 7L }, args.SqlParameter);
        var row = TestHost.Start(_handler).GetFile(id);
        Assert.Null(row.Preview);
        Assert.Null(row.Data);
        Assert.Equal(7, row.Size);
    }
}
