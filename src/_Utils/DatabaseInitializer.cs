/*
 * Prepares the central id scheme that IdGeneratorService uses. It creates a CentralIds table
 * holding the last issued id per table name, seeds rows for three tables, and creates the
 * GetNextId procedure. Every step has an existence guard, so running it on each start changes
 * nothing once the objects exist. The table step must come first, because seeding inserts into it.
 */
using Classic.Models;

namespace Classic._Utils
{
    public static class DatabaseInitializer
    {
        public static void EnsureDatabaseObjects(DatabaseContext context)
        {
            // 1️⃣ ایجاد جدول CentralIds
            string centralIdsSql = @"
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'CentralIds')
BEGIN
    CREATE TABLE CentralIds (
        TableName NVARCHAR(50) PRIMARY KEY,
        LastId DECIMAL(18,0) NOT NULL
    );
END";
            context.Database.ExecuteSqlCommand(centralIdsSql);

            // 2️⃣ مقداردهی اولیه CentralIds (مقدار پیش‌فرض 0)
            string initCentralIdsSql = @"
IF NOT EXISTS (SELECT * FROM CentralIds WHERE TableName = 'tbl_factor_item')
BEGIN
    INSERT INTO CentralIds (TableName, LastId)
    VALUES ('tbl_factor_item', ISNULL((SELECT MAX(id_tbl_faktor_item) FROM tbl_factor_item),0));
END

IF NOT EXISTS (SELECT * FROM CentralIds WHERE TableName = 'tbl_factor')
BEGIN
    INSERT INTO CentralIds (TableName, LastId)
    VALUES ('tbl_factor', ISNULL((SELECT MAX(id_tbl_factor) FROM tbl_factor),0));
END

IF NOT EXISTS (SELECT * FROM CentralIds WHERE TableName = 'tbl_hesab')
BEGIN
    INSERT INTO CentralIds (TableName, LastId)
    VALUES ('tbl_hesab', ISNULL((SELECT MAX(id_yekta_tbl_hesab) FROM tbl_hesab),0));
END
";
            // Each seed starts from the table's current highest id, or 0 when the table is empty;
            // with a maximum of 120, the next issued id is 121. A row that already exists is never
            // reseeded.
            context.Database.ExecuteSqlCommand(initCentralIdsSql);

            // 3️⃣ ایجاد Stored Procedure GetNextId
            string getNextIdProc = @"
IF OBJECT_ID('GetNextId', 'P') IS NULL
BEGIN
    EXEC('
        CREATE PROCEDURE GetNextId
            @TableName NVARCHAR(50),
            @NextId DECIMAL(18,0) OUTPUT
        AS
        BEGIN
            SET NOCOUNT ON;

            BEGIN TRAN;

            DECLARE @CurrentId DECIMAL(18,0);

            -- قفل رکورد برای جلوگیری از همزمانی
            SELECT @CurrentId = LastId
            FROM CentralIds WITH (UPDLOCK, HOLDLOCK, ROWLOCK)
            WHERE TableName = @TableName;

            IF @CurrentId IS NULL
            BEGIN
                INSERT INTO CentralIds (TableName, LastId) VALUES (@TableName, 0);
                SET @CurrentId = 0;
            END

            -- افزایش یک واحد
            SET @CurrentId = @CurrentId + 1;

            UPDATE CentralIds
            SET LastId = @CurrentId
            WHERE TableName = @TableName;

            SET @NextId = @CurrentId;

            COMMIT TRAN;
        END
    ')
END
";
            // CREATE PROCEDURE must be the first statement of its batch, hence the EXEC wrapper.
            // The UPDLOCK/HOLDLOCK read makes concurrent callers for the same table wait on that
            // row between the read and the update. A table name with no row gets a new row, and
            // its first id is 1.
            context.Database.ExecuteSqlCommand(getNextIdProc);
        }
    }
}
