/*
 * Keeps contact memories and two equipment pick lists in one SQLite file under the user's local
 * application data folder, and converts table rows to QsoMemory objects and back. The constructor
 * fixes the file and image folder paths. InitializeDatabase must then run before any other call so
 * the tables exist, and every later method opens its own short-lived connection to that file.
 * Saving a memory inserts the row, reads back its new Id, then adds the other station's radio and
 * antenna to the pick lists. Every read returns newest first by Id, and the search turns a
 * free-text question into AND-joined LIKE clauses.
 */
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace QSOMemoryBook.Data;

/// <summary>
/// Holds no open connection between calls, only two paths, so each public method connects, works
/// and disposes on its own and can be called in any order once InitializeDatabase has run.
/// </summary>
public sealed class DatabaseManager
{
    /// <summary>
    /// Set once in the constructor and used to build the connection string in every method, so all
    /// methods read and write the same file.
    /// </summary>
    private readonly string _databasePath;
    /// <summary>
    /// Created on disk here but only exposed through ImagesFolder; this class stores photo paths as
    /// text and never reads or writes image files itself.
    /// </summary>
    private readonly string _imagesFolder;

    public string DatabasePath => _databasePath;

    public string ImagesFolder => _imagesFolder;

    /// <summary>
    /// Builds two sibling folders under one per-user application folder: Data holds the database
    /// file and Images sits beside it. Nothing here touches the database, so the file itself may
    /// not exist until InitializeDatabase or another method opens a connection.
    /// </summary>
    public DatabaseManager()
    {
        string baseFolder =
            Path.Combine(
                Environment.GetFolderPath(
                    Environment.SpecialFolder.LocalApplicationData),
                "QSOMemoryBook");

        string dataFolder =
            Path.Combine(
                baseFolder,
                "Data");

        // CreateDirectory does nothing when the folder already exists, so constructing a second
        // manager is harmless; the folder must exist before SQLite can create the file inside it.
        Directory.CreateDirectory(dataFolder);

        _databasePath =
            Path.Combine(
                dataFolder,
                "QSOMemoryBook.db");

        _imagesFolder =
            Path.Combine(
                baseFolder,
                "Images");

        // Made up front so callers can copy photos into ImagesFolder without checking whether it
        // exists.
        Directory.CreateDirectory(_imagesFolder);
    }

    /// <summary>
    /// Safe to run on every start: each CREATE uses IF NOT EXISTS and each seed row uses INSERT OR
    /// IGNORE. A second run therefore adds no duplicates, leaves existing contacts alone and keeps
    /// pick list names added since. Other methods fail with a missing-table error if this has never
    /// run against the file.
    /// </summary>
    public void InitializeDatabase()
    {
        using SqliteConnection connection =
            new(
                $"Data Source={_databasePath}");

        // With a plain Data Source string, Microsoft.Data.Sqlite opens in read-write-create mode,
        // so the first Open creates an empty database file at _databasePath.
        connection.Open();

        // Dates are TEXT columns holding round-trip ISO strings written by AddQsoMemory,
        // FrequencyHz is an integer count of hertz, and IsFavorite holds 0 or 1. Only MemoryType,
        // IsFavorite and DateCreated are NOT NULL; MemoryType and IsFavorite get defaults if an
        // insert leaves them out.
        string createQsoMemoriesTable =
            @"CREATE TABLE IF NOT EXISTS QsoMemories
(
    Id                  INTEGER PRIMARY KEY AUTOINCREMENT,

    MemoryType          TEXT NOT NULL DEFAULT 'QSO',

    Callsign            TEXT,
    OperatorName        TEXT,
    Qth                 TEXT,
    Country             TEXT,
    GridSquare          TEXT,
    Address             TEXT,
    StateProvince       TEXT,
    DxccEntity          TEXT,
    LookupProvider      TEXT,

    QsoStartLocal       TEXT,
    QsoStartUtc         TEXT,
    QsoEndLocal         TEXT,
    QsoEndUtc           TEXT,

    FrequencyHz         INTEGER,
    Band                TEXT,
    Mode                TEXT,

    RstSent             TEXT,
    RstReceived         TEXT,

    TheirRadio          TEXT,
    TheirAntenna        TEXT,
    TheirPower          TEXT,

    MyRadio             TEXT,
    MyAntenna           TEXT,
    MyPower             TEXT,

    MemoryStory         TEXT,
    OperatorNotes       TEXT,

    QslPhotoPath        TEXT,

    IsFavorite          INTEGER NOT NULL DEFAULT 0,

    DateCreated         TEXT NOT NULL,
    DateModified        TEXT
);";

        using SqliteCommand createQsoMemoriesCommand =
            new(
                createQsoMemoriesTable,
                connection);

        // Run before the pick list tables, though none of the tables references another, so the
        // order of the three CREATE statements does not matter.
        createQsoMemoriesCommand.ExecuteNonQuery();

        // COLLATE NOCASE together with UNIQUE makes names differing only in letter case count as
        // duplicates, so "dipole" and "Dipole" cannot both be stored.
        string createRadioPickListTable =
            @"CREATE TABLE IF NOT EXISTS RadioPickList
(
    Id          INTEGER PRIMARY KEY AUTOINCREMENT,
    RadioName   TEXT NOT NULL COLLATE NOCASE UNIQUE
);";

        using SqliteCommand createRadioPickListCommand =
            new(
                createRadioPickListTable,
                connection);

        createRadioPickListCommand.ExecuteNonQuery();

        string createAntennaPickListTable =
            @"CREATE TABLE IF NOT EXISTS AntennaPickList
(
    Id            INTEGER PRIMARY KEY AUTOINCREMENT,
    AntennaName   TEXT NOT NULL COLLATE NOCASE UNIQUE
);";

        using SqliteCommand createAntennaPickListCommand =
            new(
                createAntennaPickListTable,
                connection);

        createAntennaPickListCommand.ExecuteNonQuery();

        // Starter entries for the radio pick list. Because of INSERT OR IGNORE, removing a name
        // here later does not delete it from databases that already hold it.
        string[] defaultRadios =
        {
            "Icom IC-7300",
            "Icom IC-7610",
            "Icom IC-705",
            "Yaesu FT-991A",
            "Yaesu FTDX10",
            "Yaesu FTDX101D",
            "Kenwood TS-590SG",
            "Kenwood TS-890S",
            "Elecraft K3",
            "Elecraft K4",
            "FlexRadio",
            "Other"
        };

        // One command per name on the shared open connection; each insert commits on its own since
        // no transaction wraps the loop.
        foreach (string radioName in defaultRadios)
        {
            // OR IGNORE turns a UNIQUE clash into a silent skip instead of an error, which is what
            // makes re-running the seed harmless.
            string insertRadioSql =
                "INSERT OR IGNORE INTO RadioPickList (RadioName) VALUES (@RadioName);";

            using SqliteCommand insertRadioCommand =
                new(
                    insertRadioSql,
                    connection);

            insertRadioCommand.Parameters.AddWithValue(
                "@RadioName",
                radioName);

            insertRadioCommand.ExecuteNonQuery();
        }

        // Starter antenna names, seeded the same way as the radios, so re-running the seed neither
        // duplicates nor removes entries.
        string[] defaultAntennas =
        {
            "Dipole",
            "Half-Wave Dipole",
            "Inverted-V",
            "End-Fed Half-Wave (EFHW)",
            "Vertical",
            "Magnetic Loop",
            "2-Element Yagi",
            "3-Element Yagi",
            "Hexbeam",
            "Delta Loop",
            "Long Wire",
            "Other"
        };

        foreach (string antennaName in defaultAntennas)
        {
            string insertAntennaSql =
                "INSERT OR IGNORE INTO AntennaPickList (AntennaName) VALUES (@AntennaName);";

            using SqliteCommand insertAntennaCommand =
                new(
                    insertAntennaSql,
                    connection);

            insertAntennaCommand.Parameters.AddWithValue(
                "@AntennaName",
                antennaName);

            insertAntennaCommand.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Returns the row with the highest Id, which under AUTOINCREMENT is the most recently inserted
    /// one, or null when the table is empty.
    /// </summary>
    public QsoMemory? GetLatestQsoMemory()
    {
        using SqliteConnection connection =
            new(
                $"Data Source={_databasePath}");

        connection.Open();

        // The reader below reads columns by position, so this SELECT list must keep the same order
        // as the ordinals used there; inserting a column in the middle would shift every later
        // index.
        string sql =
            @"SELECT
    Id,
    MemoryType,
    Callsign,
    OperatorName,
    Qth,
    Country,
    GridSquare,
    Address,
    StateProvince,
    DxccEntity,
    LookupProvider,

    QsoStartLocal,
    QsoStartUtc,
    QsoEndLocal,
    QsoEndUtc,

    FrequencyHz,
    Band,
    Mode,

    RstSent,
    RstReceived,

    TheirRadio,
    TheirAntenna,
    TheirPower,

    MyRadio,
    MyAntenna,
    MyPower,

    MemoryStory,
    OperatorNotes,

    QslPhotoPath,

    IsFavorite,
    DateCreated,
    DateModified

FROM QsoMemories
ORDER BY Id DESC
LIMIT 1;";

        using SqliteCommand command =
            new(
                sql,
                connection);

        using SqliteDataReader reader =
            command.ExecuteReader();

        // Read returns false only when there are no rows, which is the empty-table case reported
        // as null.
        if (!reader.Read())
        {
            return null;
        }

        // NULL text columns become empty strings and a NULL frequency becomes 0, so callers never
        // get null for these properties. IsFavorite is true only for a stored 1; NULL or any other
        // number reads as false.
        QsoMemory result = new()
        {
            Id = reader.GetInt32(0),

            MemoryType =
                reader.IsDBNull(1)
                ? ""
                : reader.GetString(1),

            Callsign =
                reader.IsDBNull(2)
                ? ""
                : reader.GetString(2),

            OperatorName =
                reader.IsDBNull(3)
                ? ""
                : reader.GetString(3),

            Qth =
                reader.IsDBNull(4)
                ? ""
                : reader.GetString(4),

            Country =
                reader.IsDBNull(5)
                ? ""
                : reader.GetString(5),

            GridSquare =
                reader.IsDBNull(6)
                ? ""
                : reader.GetString(6),

            Address =
                reader.IsDBNull(7)
                ? ""
                : reader.GetString(7),

            StateProvince =
                reader.IsDBNull(8)
                ? ""
                : reader.GetString(8),

            DxccEntity =
                reader.IsDBNull(9)
                ? ""
                : reader.GetString(9),

            LookupProvider =
                reader.IsDBNull(10)
                ? ""
                : reader.GetString(10),

            FrequencyHz =
                reader.IsDBNull(15)
                ? 0
                : reader.GetInt64(15),

            Band =
                reader.IsDBNull(16)
                ? ""
                : reader.GetString(16),

            Mode =
                reader.IsDBNull(17)
                ? ""
                : reader.GetString(17),

            RstSent =
                reader.IsDBNull(18)
                ? ""
                : reader.GetString(18),

            RstReceived =
                reader.IsDBNull(19)
                ? ""
                : reader.GetString(19),

            TheirRadio =
                reader.IsDBNull(20)
                ? ""
                : reader.GetString(20),

            TheirAntenna =
                reader.IsDBNull(21)
                ? ""
                : reader.GetString(21),

            TheirPower =
                reader.IsDBNull(22)
                ? ""
                : reader.GetString(22),

            MyRadio =
                reader.IsDBNull(23)
                ? ""
                : reader.GetString(23),

            MyAntenna =
                reader.IsDBNull(24)
                ? ""
                : reader.GetString(24),

            MyPower =
                reader.IsDBNull(25)
                ? ""
                : reader.GetString(25),

            MemoryStory =
                reader.IsDBNull(26)
                ? ""
                : reader.GetString(26),

            OperatorNotes =
                reader.IsDBNull(27)
                ? ""
                : reader.GetString(27),

            QslPhotoPath =
                reader.IsDBNull(28)
                ? ""
                : reader.GetString(28),

            IsFavorite =
                !reader.IsDBNull(29) &&
                reader.GetInt32(29) == 1
        };

        // The four time columns and the two record dates are filled after the initializer because
        // each needs a parse that may fail. A NULL or unparseable value simply leaves the property
        // at its default instead of throwing. The UTC times keep their Z as UTC, not local time.
        if (!reader.IsDBNull(11) &&
            DateTime.TryParse(
                reader.GetString(11),
                out DateTime qsoStartLocal))
        {
            result.QsoStartLocal = qsoStartLocal;
        }

        if (!reader.IsDBNull(12) &&
            DateTime.TryParse(
                reader.GetString(12),
                CultureInfo.InvariantCulture,
                DateTimeStyles.RoundtripKind,
                out DateTime qsoStartUtc))
        {
            result.QsoStartUtc = qsoStartUtc;
        }

        if (!reader.IsDBNull(13) &&
            DateTime.TryParse(
                reader.GetString(13),
                out DateTime qsoEndLocal))
        {
            result.QsoEndLocal = qsoEndLocal;
        }

        if (!reader.IsDBNull(14) &&
            DateTime.TryParse(
                reader.GetString(14),
                CultureInfo.InvariantCulture,
                DateTimeStyles.RoundtripKind,
                out DateTime qsoEndUtc))
        {
            result.QsoEndUtc = qsoEndUtc;
        }

        if (!reader.IsDBNull(30) &&
            DateTime.TryParse(
                reader.GetString(30),
                out DateTime dateCreated))
        {
            result.DateCreated = dateCreated;
        }

        if (!reader.IsDBNull(31) &&
            DateTime.TryParse(
                reader.GetString(31),
                out DateTime dateModified))
        {
            result.DateModified = dateModified;
        }

        return result;
    }

    /// <summary>
    /// Returns every radio name for a pick list; the result is empty, not null, when the table has
    /// no rows.
    /// </summary>
    public List<string> GetRadioPickList()
    {
        List<string> result = new();

        using SqliteConnection connection =
            new(
                $"Data Source={_databasePath}");

        connection.Open();

        // ORDER BY on a column declared COLLATE NOCASE sorts with that collation, so "dipole" and
        // "Hexbeam" sort alphabetically regardless of case.
        string sql =
            @"SELECT RadioName FROM RadioPickList ORDER BY RadioName;";

        using SqliteCommand command =
            new(
                sql,
                connection);

        using SqliteDataReader reader =
            command.ExecuteReader();

        while (reader.Read())
        {
            result.Add(
                reader.GetString(0));
        }

        return result;
    }

    /// <summary>
    /// Same as GetRadioPickList but for antennas, with the same case-insensitive ordering from the
    /// column collation.
    /// </summary>
    public List<string> GetAntennaPickList()
    {
        List<string> result = new();

        using SqliteConnection connection =
            new(
                $"Data Source={_databasePath}");

        connection.Open();

        string sql =
            @"SELECT AntennaName FROM AntennaPickList ORDER BY AntennaName;";

        using SqliteCommand command =
            new(
                sql,
                connection);

        using SqliteDataReader reader =
            command.ExecuteReader();

        while (reader.Read())
        {
            result.Add(
                reader.GetString(0));
        }

        return result;
    }

    /// <summary>
    /// Called both by the user interface and by AddQsoMemory. Names are trimmed first, so "
    /// Vertical " and "Vertical" land in the same row.
    /// </summary>
    public void AddRadioToPickList(string radioName)
    {
        radioName = radioName.Trim();

        // Blank or all-space names are dropped without touching the database, which keeps empty
        // entries out of the pick list when a contact has no radio filled in.
        if (string.IsNullOrWhiteSpace(radioName))
        {
            return;
        }

        using SqliteConnection connection =
            new(
                $"Data Source={_databasePath}");

        connection.Open();

        // A name already present in any letter case is ignored, so the stored spelling is
        // whichever came first.
        string sql =
            @"INSERT OR IGNORE INTO RadioPickList (RadioName)
VALUES (@RadioName);";

        using SqliteCommand command =
            new(
                sql,
                connection);

        command.Parameters.AddWithValue(
            "@RadioName",
            radioName);

        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Mirrors AddRadioToPickList for the antenna table, with the same trimming, blank check and
    /// case-insensitive duplicate skip.
    /// </summary>
    public void AddAntennaToPickList(string antennaName)
    {
        antennaName = antennaName.Trim();

        if (string.IsNullOrWhiteSpace(antennaName))
        {
            return;
        }

        using SqliteConnection connection =
            new(
                $"Data Source={_databasePath}");

        connection.Open();

        string sql =
            @"INSERT OR IGNORE INTO AntennaPickList (AntennaName)
VALUES (@AntennaName);";

        using SqliteCommand command =
            new(
                sql,
                connection);

        command.Parameters.AddWithValue(
            "@AntennaName",
            antennaName);

        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Inserts one contact and returns its database Id. The Id on the passed object is not used,
    /// and the object is not updated with the new one.
    /// </summary>
    public long AddQsoMemory(
        QsoMemory memory)
    {
        using SqliteConnection connection =
            new(
                $"Data Source={_databasePath}");

        connection.Open();

        // Two statements in one command: the INSERT, then SELECT last_insert_rowid(), which
        // returns the rowid just assigned on this same connection. Running the SELECT on a
        // different connection would not see that Id.
        string sql =
            @"INSERT INTO QsoMemories
(
    MemoryType,
    Callsign,
    OperatorName,
    Qth,
    Country,
    GridSquare,
    Address,
    StateProvince,
    DxccEntity,
    LookupProvider,

    QsoStartLocal,
    QsoStartUtc,
    QsoEndLocal,
    QsoEndUtc,

    FrequencyHz,
    Band,
    Mode,

    RstSent,
    RstReceived,

    TheirRadio,
    TheirAntenna,
    TheirPower,

    MyRadio,
    MyAntenna,
    MyPower,

    MemoryStory,
    OperatorNotes,

    QslPhotoPath,

    IsFavorite,

    DateCreated,
    DateModified
)
VALUES
(
    @MemoryType,
    @Callsign,
    @OperatorName,
    @Qth,
    @Country,
    @GridSquare,
    @Address,
    @StateProvince,
    @DxccEntity,
    @LookupProvider,

    @QsoStartLocal,
    @QsoStartUtc,
    @QsoEndLocal,
    @QsoEndUtc,

    @FrequencyHz,
    @Band,
    @Mode,

    @RstSent,
    @RstReceived,

    @TheirRadio,
    @TheirAntenna,
    @TheirPower,

    @MyRadio,
    @MyAntenna,
    @MyPower,

    @MemoryStory,
    @OperatorNotes,

    @QslPhotoPath,

    @IsFavorite,

    @DateCreated,
    @DateModified
);

SELECT last_insert_rowid();";

        using SqliteCommand command =
            new(
                sql,
                connection);

        // Parameter names must match the placeholders in the SQL above one for one. A placeholder
        // with no matching parameter makes the command fail when it runs.
        command.Parameters.AddWithValue(
            "@MemoryType",
            memory.MemoryType);

        command.Parameters.AddWithValue(
            "@Callsign",
            memory.Callsign);

        command.Parameters.AddWithValue(
            "@OperatorName",
            memory.OperatorName);

        command.Parameters.AddWithValue(
            "@Qth",
            memory.Qth);

        command.Parameters.AddWithValue(
            "@Country",
            memory.Country);

        command.Parameters.AddWithValue(
            "@GridSquare",
            memory.GridSquare);

        command.Parameters.AddWithValue(
            "@Address",
            memory.Address);

        command.Parameters.AddWithValue(
            "@StateProvince",
            memory.StateProvince);

        command.Parameters.AddWithValue(
            "@DxccEntity",
            memory.DxccEntity);

        command.Parameters.AddWithValue(
            "@LookupProvider",
            memory.LookupProvider);

        // The "O" round-trip format writes a culture-independent ISO 8601 string with fractional
        // seconds, and the readers' DateTime.TryParse accepts that form.
        command.Parameters.AddWithValue(
            "@QsoStartLocal",
            memory.QsoStartLocal.ToString("O"));

        command.Parameters.AddWithValue(
            "@QsoStartUtc",
            memory.QsoStartUtc.ToString("O"));

        // End times are nullable on the model; a missing one is stored as an empty string rather
        // than NULL, and the readers' TryParse then fails on it, so the property stays unset when
        // loaded.
        command.Parameters.AddWithValue(
            "@QsoEndLocal",
            memory.QsoEndLocal?.ToString("O") ?? "");

        command.Parameters.AddWithValue(
            "@QsoEndUtc",
            memory.QsoEndUtc?.ToString("O") ?? "");

        // Stored as an INTEGER count of hertz; the readers map a NULL back to 0.
        command.Parameters.AddWithValue(
            "@FrequencyHz",
            memory.FrequencyHz);

        command.Parameters.AddWithValue(
            "@Band",
            memory.Band);

        command.Parameters.AddWithValue(
            "@Mode",
            memory.Mode);

        command.Parameters.AddWithValue(
            "@RstSent",
            memory.RstSent);

        command.Parameters.AddWithValue(
            "@RstReceived",
            memory.RstReceived);

        command.Parameters.AddWithValue(
            "@TheirRadio",
            memory.TheirRadio);

        command.Parameters.AddWithValue(
            "@TheirAntenna",
            memory.TheirAntenna);

        command.Parameters.AddWithValue(
            "@TheirPower",
            memory.TheirPower);

        command.Parameters.AddWithValue(
            "@MyRadio",
            memory.MyRadio);

        command.Parameters.AddWithValue(
            "@MyAntenna",
            memory.MyAntenna);

        command.Parameters.AddWithValue(
            "@MyPower",
            memory.MyPower);

        command.Parameters.AddWithValue(
            "@MemoryStory",
            memory.MemoryStory);

        command.Parameters.AddWithValue(
            "@OperatorNotes",
            memory.OperatorNotes);

        command.Parameters.AddWithValue(
            "@QslPhotoPath",
            memory.QslPhotoPath);

        // Booleans are stored as 1 or 0 to match the INTEGER column; the readers treat only 1 as
        // true.
        command.Parameters.AddWithValue(
            "@IsFavorite",
            memory.IsFavorite ? 1 : 0);

        command.Parameters.AddWithValue(
            "@DateCreated",
            memory.DateCreated.ToString("O"));

        // Same empty-string convention as the end times when no modification date is set.
        command.Parameters.AddWithValue(
            "@DateModified",
            memory.DateModified?.ToString("O") ?? "");

        // ExecuteScalar returns the first column of the first row produced, which here comes from
        // the SELECT, since the INSERT yields no rows.
        object? result =
            command.ExecuteScalar();

        // last_insert_rowid comes back as a 64-bit integer, so the conversion keeps the full range
        // of the Id.
        long newId =
            Convert.ToInt64(result);

        // Runs after the insert on separate connections, so the contact is already saved even if
        // updating a pick list fails. A new radio name typed for one contact appears in the pick
        // list from then on.
        AddRadioToPickList(
            memory.TheirRadio);

        AddAntennaToPickList(
            memory.TheirAntenna);

        return newId;
    }

    /// <summary>
    /// Sets the photo path and stamps DateModified with the current local time in round-trip
    /// format. If no row has memoryId, the UPDATE matches nothing and no error is raised.
    /// </summary>
    public void UpdateQsoMemoryPhoto(
        long memoryId,
        string qslPhotoPath)
    {
        using SqliteConnection connection =
            new(
                $"Data Source={_databasePath}");

        connection.Open();

        string sql =
            @"UPDATE QsoMemories
SET
    QslPhotoPath = @QslPhotoPath,
    DateModified = @DateModified
WHERE Id = @Id;";

        using SqliteCommand command =
            new(
                sql,
                connection);

        command.Parameters.AddWithValue(
            "@QslPhotoPath",
            qslPhotoPath);

        // Uses DateTime.Now, so the stored time carries the local offset in its "O" string.
        command.Parameters.AddWithValue(
            "@DateModified",
            DateTime.Now.ToString("O"));

        command.Parameters.AddWithValue(
            "@Id",
            memoryId);

        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Loads every contact, newest Id first, using the same column order and null handling as
    /// GetLatestQsoMemory; an empty table gives an empty list.
    /// </summary>
    public List<QsoMemory> GetAllQsoMemories()
    {
        List<QsoMemory> result = new();

        using SqliteConnection connection =
            new(
                $"Data Source={_databasePath}");

        connection.Open();

        string sql =
            @"SELECT
    Id,
    MemoryType,
    Callsign,
    OperatorName,
    Qth,
    Country,
    GridSquare,
    Address,
    StateProvince,
    DxccEntity,
    LookupProvider,

    QsoStartLocal,
    QsoStartUtc,
    QsoEndLocal,
    QsoEndUtc,

    FrequencyHz,
    Band,
    Mode,

    RstSent,
    RstReceived,

    TheirRadio,
    TheirAntenna,
    TheirPower,

    MyRadio,
    MyAntenna,
    MyPower,

    MemoryStory,
    OperatorNotes,

    QslPhotoPath,

    IsFavorite,
    DateCreated,
    DateModified

FROM QsoMemories
ORDER BY Id DESC;";

        using SqliteCommand command =
            new(
                sql,
                connection);

        using SqliteDataReader reader =
            command.ExecuteReader();

        // One QsoMemory per row. All rows are read into memory before the method returns, so the
        // list size grows with the whole table.
        while (reader.Read())
        {
            QsoMemory memory = new()
            {
                Id = reader.GetInt32(0),

                MemoryType =
                    reader.IsDBNull(1)
                    ? ""
                    : reader.GetString(1),

                Callsign =
                    reader.IsDBNull(2)
                    ? ""
                    : reader.GetString(2),

                OperatorName =
                    reader.IsDBNull(3)
                    ? ""
                    : reader.GetString(3),

                Qth =
                    reader.IsDBNull(4)
                    ? ""
                    : reader.GetString(4),

                Country =
                    reader.IsDBNull(5)
                    ? ""
                    : reader.GetString(5),

                GridSquare =
                    reader.IsDBNull(6)
                    ? ""
                    : reader.GetString(6),

                Address =
                    reader.IsDBNull(7)
                    ? ""
                    : reader.GetString(7),

                StateProvince =
                    reader.IsDBNull(8)
                    ? ""
                    : reader.GetString(8),

                DxccEntity =
                    reader.IsDBNull(9)
                    ? ""
                    : reader.GetString(9),

                LookupProvider =
                    reader.IsDBNull(10)
                    ? ""
                    : reader.GetString(10),

                FrequencyHz =
                    reader.IsDBNull(15)
                    ? 0
                    : reader.GetInt64(15),

                Band =
                    reader.IsDBNull(16)
                    ? ""
                    : reader.GetString(16),

                Mode =
                    reader.IsDBNull(17)
                    ? ""
                    : reader.GetString(17),

                RstSent =
                    reader.IsDBNull(18)
                    ? ""
                    : reader.GetString(18),

                RstReceived =
                    reader.IsDBNull(19)
                    ? ""
                    : reader.GetString(19),

                TheirRadio =
                    reader.IsDBNull(20)
                    ? ""
                    : reader.GetString(20),

                TheirAntenna =
                    reader.IsDBNull(21)
                    ? ""
                    : reader.GetString(21),

                TheirPower =
                    reader.IsDBNull(22)
                    ? ""
                    : reader.GetString(22),

                MyRadio =
                    reader.IsDBNull(23)
                    ? ""
                    : reader.GetString(23),

                MyAntenna =
                    reader.IsDBNull(24)
                    ? ""
                    : reader.GetString(24),

                MyPower =
                    reader.IsDBNull(25)
                    ? ""
                    : reader.GetString(25),

                MemoryStory =
                    reader.IsDBNull(26)
                    ? ""
                    : reader.GetString(26),

                OperatorNotes =
                    reader.IsDBNull(27)
                    ? ""
                    : reader.GetString(27),

                QslPhotoPath =
                    reader.IsDBNull(28)
                    ? ""
                    : reader.GetString(28),

                IsFavorite =
                    !reader.IsDBNull(29) &&
                    reader.GetInt32(29) == 1
            };

            // A missing or unparseable time leaves that property at its default rather than
            // stopping the whole load.
            if (!reader.IsDBNull(11) &&
                DateTime.TryParse(
                    reader.GetString(11),
                    out DateTime qsoStartLocal))
            {
                memory.QsoStartLocal = qsoStartLocal;
            }

            if (!reader.IsDBNull(12) &&
                DateTime.TryParse(
                    reader.GetString(12),
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.RoundtripKind,
                    out DateTime qsoStartUtc))
            {
                memory.QsoStartUtc = qsoStartUtc;
            }

            if (!reader.IsDBNull(13) &&
                DateTime.TryParse(
                    reader.GetString(13),
                    out DateTime qsoEndLocal))
            {
                memory.QsoEndLocal = qsoEndLocal;
            }

            if (!reader.IsDBNull(14) &&
                DateTime.TryParse(
                    reader.GetString(14),
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.RoundtripKind,
                    out DateTime qsoEndUtc))
            {
                memory.QsoEndUtc = qsoEndUtc;
            }

            if (!reader.IsDBNull(30) &&
                DateTime.TryParse(
                    reader.GetString(30),
                    out DateTime dateCreated))
            {
                memory.DateCreated = dateCreated;
            }

            if (!reader.IsDBNull(31) &&
                DateTime.TryParse(
                    reader.GetString(31),
                    out DateTime dateModified))
            {
                memory.DateModified = dateModified;
            }

            result.Add(memory);
        }

        return result;
    }

    /// <summary>
    /// Turns a free-text question into SQL: filler words are dropped, a known callsign prefix
    /// becomes a prefix-or-country test, and every other word must appear somewhere in the
    /// searchable columns. For example, "Show me VE with dipole?" keeps VE as the prefix and dipole
    /// as the only active word.
    /// </summary>
    public List<QsoMemory> SearchQsoMemories(
        string searchText)
    {
        List<QsoMemory> result = new();

        searchText = searchText.Trim();

        // Empty or blank input returns an empty list at once rather than all rows.
        if (string.IsNullOrWhiteSpace(searchText))
        {
            return result;
        }

        // ------------------------------------------------------------
        // DXCC PREFIX MAP
        //
        // Maps:
        //     8P
        // to:
        //     Barbados
        //
        // so a search understands both:
        //     SHOW ME 8P
        //     SHOW ME VE
        //     SHOW ME Canada
        //     SHOW ME Barbados
        // ------------------------------------------------------------
        Dictionary<string, string> dxccPrefixMap =
            new(StringComparer.OrdinalIgnoreCase)
            {
                ["8P"] = "Barbados",

                ["VE"] = "Canada",
                ["VA"] = "Canada",
                ["VY"] = "Canada",

                ["9Y"] = "Trinidad",
                ["9Z"] = "Trinidad"
            };

        // ------------------------------------------------------------
        // WORDS TO IGNORE
        // ------------------------------------------------------------
        HashSet<string> ignoreWords =
            new(StringComparer.OrdinalIgnoreCase)
            {
                "show",
                "me",
                "find",
                "list",
                "all",
                "who",
                "when",
                "did",
                "i",
                "work",
                "worked",
                "how",
                "many",
                "contacts",
                "contact",
                "stations",
                "station",
                "qso",
                "qsos",
                "my",
                "from",
                "with",
                "the",
                "a",
                "an",
                "please"
            };

        // Drops question marks and commas, then splits on spaces only. A tab or a full stop stays
        // inside its word, so "VE." would not match the prefix map and would be searched as the
        // text "VE.".
        string[] words =
            searchText
                .Replace("?", "")
                .Replace(",", "")
                .Split(
                    ' ',
                    StringSplitOptions.RemoveEmptyEntries);

        List<string> activeWords = new();

        // If several mapped prefixes appear, each overwrites the last, so "8P VE" searches only VE
        // and Canada.
        string? usablePrefix = null;

        string? expandedCountry = null;

        foreach (string word in words)
        {
            string cleanWord =
                word.Trim();

            // Checked before the prefix map, so a word in both sets would be ignored; none
            // currently is.
            if (ignoreWords.Contains(cleanWord))
            {
                continue;
            }

            // A matched prefix is removed from the word list, so "VE" is not also searched as
            // plain text in every column.
            if (dxccPrefixMap.TryGetValue(
                    cleanWord,
                    out string? mappedCountry))
            {
                usablePrefix =
                    cleanWord;

                expandedCountry =
                    mappedCountry;

                continue;
            }

            // Country names such as "Canada" are not map keys, so they land here and match through
            // the Country LIKE clause like any other word.
            activeWords.Add(
                cleanWord);
        }

        using SqliteConnection connection =
            new(
                $"Data Source={_databasePath}");

        connection.Open();

        List<string> searchClauses =
            new();

        // The column names and parameter names are fixed text; the user's words reach the query
        // only as parameter values bound further down.
        if (!string.IsNullOrWhiteSpace(usablePrefix))
        {
            // --------------------------------------------------------
            // PREFIX / COUNTRY EXPANSION
            //
            // Example:
            //     VE
            //
            // expands to:
            //
            //     Callsign LIKE 'VE%'
            //
            // PLUS
            //
            //     OR
            //     Country LIKE '%Canada%'
            //
            // Example:
            //     8P
            //
            // expands to:
            //
            //     Callsign LIKE '8P%'
            //     OR
            //     Country LIKE '%Barbados%'
            // --------------------------------------------------------
            searchClauses.Add(
                $@"(
       Callsign LIKE @Prefix
    OR Country  LIKE @PrefixCountry
)");
        }

        // Each word gets its own numbered parameter, so the SQL text and the binding loop below
        // must use the same index i for the same word.
        for (int i = 0; i < activeWords.Count; i++)
        {
            string paramName =
                $"@Search{i}";

            // A word matches if it appears anywhere in any of these columns. Address,
            // LookupProvider and the date columns are not searched, so a street name or a time
            // finds nothing.
            searchClauses.Add(
                $@"(
       Callsign       LIKE {paramName}
    OR OperatorName   LIKE {paramName}
    OR Qth            LIKE {paramName}
    OR Country        LIKE {paramName}
    OR GridSquare     LIKE {paramName}
    OR StateProvince  LIKE {paramName}
    OR DxccEntity     LIKE {paramName}
    OR Band           LIKE {paramName}
    OR Mode           LIKE {paramName}
    OR RstSent        LIKE {paramName}
    OR RstReceived    LIKE {paramName}
    OR TheirRadio     LIKE {paramName}
    OR TheirAntenna   LIKE {paramName}
    OR TheirPower     LIKE {paramName}
    OR MyRadio        LIKE {paramName}
    OR MyAntenna      LIKE {paramName}
    OR MyPower        LIKE {paramName}
    OR MemoryStory    LIKE {paramName}
    OR OperatorNotes  LIKE {paramName}
)");
        }

        // Reached when every word was ignored, for example "show me all contacts", so no
        // unfiltered query is ever sent.
        if (searchClauses.Count == 0)
        {
            return result;
        }

        // AND between clauses means every remaining word, plus the prefix test if present, must
        // match the same contact. For "VE dipole" the WHERE becomes (prefix or Canada) AND (dipole
        // anywhere).
        string whereClause =
            string.Join(
                " AND ",
                searchClauses);

        string sql =
            @"SELECT
    Id,
    MemoryType,
    Callsign,
    OperatorName,
    Qth,
    Country,
    GridSquare,
    Address,
    StateProvince,
    DxccEntity,
    LookupProvider,

    QsoStartLocal,
    QsoStartUtc,
    QsoEndLocal,
    QsoEndUtc,

    FrequencyHz,
    Band,
    Mode,

    RstSent,
    RstReceived,

    TheirRadio,
    TheirAntenna,
    TheirPower,

    MyRadio,
    MyAntenna,
    MyPower,

    MemoryStory,
    OperatorNotes,

    QslPhotoPath,

    IsFavorite,
    DateCreated,
    DateModified

FROM QsoMemories

WHERE " + whereClause + @"

ORDER BY Id DESC;";

        using SqliteCommand command =
            new(
                sql,
                connection);

        // Bound only when the prefix clause was added, so the parameter set always matches the SQL
        // text.
        if (!string.IsNullOrWhiteSpace(usablePrefix))
        {
            command.Parameters.AddWithValue(
                "@Prefix",
                usablePrefix + "%");

            // "VE" therefore matches callsigns starting VE or any Country containing Canada, so a
            // Canadian station with another prefix is still found.
            command.Parameters.AddWithValue(
                "@PrefixCountry",
                "%" + expandedCountry + "%");
        }

        for (int i = 0; i < activeWords.Count; i++)
        {
            // Surrounding % makes a substring match. SQLite's LIKE ignores case for ASCII letters,
            // so "dipole" also finds "Half-Wave Dipole". A % or _ typed by the user acts as a
            // wildcard.
            command.Parameters.AddWithValue(
                "@Search" + i,
                "%" + activeWords[i] + "%");
        }

        using SqliteDataReader reader =
            command.ExecuteReader();

        // Rows arrive newest Id first and are mapped exactly as in GetAllQsoMemories, with NULL
        // text read as empty strings and NULL frequency as 0.
        while (reader.Read())
        {
            QsoMemory memory =
                new()
                {
                    Id =
                        reader.GetInt32(0),

                    MemoryType =
                        reader.IsDBNull(1)
                        ? ""
                        : reader.GetString(1),

                    Callsign =
                        reader.IsDBNull(2)
                        ? ""
                        : reader.GetString(2),

                    OperatorName =
                        reader.IsDBNull(3)
                        ? ""
                        : reader.GetString(3),

                    Qth =
                        reader.IsDBNull(4)
                        ? ""
                        : reader.GetString(4),

                    Country =
                        reader.IsDBNull(5)
                        ? ""
                        : reader.GetString(5),

                    GridSquare =
                        reader.IsDBNull(6)
                        ? ""
                        : reader.GetString(6),

                    Address =
                        reader.IsDBNull(7)
                        ? ""
                        : reader.GetString(7),

                    StateProvince =
                        reader.IsDBNull(8)
                        ? ""
                        : reader.GetString(8),

                    DxccEntity =
                        reader.IsDBNull(9)
                        ? ""
                        : reader.GetString(9),

                    LookupProvider =
                        reader.IsDBNull(10)
                        ? ""
                        : reader.GetString(10),

                    FrequencyHz =
                        reader.IsDBNull(15)
                        ? 0
                        : reader.GetInt64(15),

                    Band =
                        reader.IsDBNull(16)
                        ? ""
                        : reader.GetString(16),

                    Mode =
                        reader.IsDBNull(17)
                        ? ""
                        : reader.GetString(17),

                    RstSent =
                        reader.IsDBNull(18)
                        ? ""
                        : reader.GetString(18),

                    RstReceived =
                        reader.IsDBNull(19)
                        ? ""
                        : reader.GetString(19),

                    TheirRadio =
                        reader.IsDBNull(20)
                        ? ""
                        : reader.GetString(20),

                    TheirAntenna =
                        reader.IsDBNull(21)
                        ? ""
                        : reader.GetString(21),

                    TheirPower =
                        reader.IsDBNull(22)
                        ? ""
                        : reader.GetString(22),

                    MyRadio =
                        reader.IsDBNull(23)
                        ? ""
                        : reader.GetString(23),

                    MyAntenna =
                        reader.IsDBNull(24)
                        ? ""
                        : reader.GetString(24),

                    MyPower =
                        reader.IsDBNull(25)
                        ? ""
                        : reader.GetString(25),

                    MemoryStory =
                        reader.IsDBNull(26)
                        ? ""
                        : reader.GetString(26),

                    OperatorNotes =
                        reader.IsDBNull(27)
                        ? ""
                        : reader.GetString(27),

                    QslPhotoPath =
                        reader.IsDBNull(28)
                        ? ""
                        : reader.GetString(28),

                    IsFavorite =
                        !reader.IsDBNull(29) &&
                        reader.GetInt32(29) == 1
                };

            // Same tolerant parsing of the four time columns as in the other readers, leaving
            // unset any value that does not parse.
            if (!reader.IsDBNull(11) &&
                DateTime.TryParse(
                    reader.GetString(11),
                    out DateTime qsoStartLocal))
            {
                memory.QsoStartLocal = qsoStartLocal;
            }

            if (!reader.IsDBNull(12) &&
                DateTime.TryParse(
                    reader.GetString(12),
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.RoundtripKind,
                    out DateTime qsoStartUtc))
            {
                memory.QsoStartUtc = qsoStartUtc;
            }

            if (!reader.IsDBNull(13) &&
                DateTime.TryParse(
                    reader.GetString(13),
                    out DateTime qsoEndLocal))
            {
                memory.QsoEndLocal = qsoEndLocal;
            }

            if (!reader.IsDBNull(14) &&
                DateTime.TryParse(
                    reader.GetString(14),
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.RoundtripKind,
                    out DateTime qsoEndUtc))
            {
                memory.QsoEndUtc = qsoEndUtc;
            }

            if (!reader.IsDBNull(30) &&
                DateTime.TryParse(
                    reader.GetString(30),
                    out DateTime dateCreated))
            {
                memory.DateCreated = dateCreated;
            }

            if (!reader.IsDBNull(31) &&
                DateTime.TryParse(
                    reader.GetString(31),
                    out DateTime dateModified))
            {
                memory.DateModified = dateModified;
            }

            result.Add(
                memory);
        }

        // Empty when nothing matched, never null.
        return result;
    }
}
