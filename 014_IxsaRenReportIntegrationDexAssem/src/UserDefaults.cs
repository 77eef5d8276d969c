/*
 * Reads and writes one text value per user and name, opening a new DataAccess on the system
 * database for each call. Save replaces a value by deleting the row for that user and name and
 * then inserting the new one in one batch; Get reads it back with trailing spaces trimmed.
 */
using IxsaRen.ReportIntegration.DexAssembly.Extensions;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    /// <summary>
    /// Named values kept per user in the system database's de00490 (zUserID, zUserDefaultType,
    /// zUserDefaultValue); a null user id means the current user.
    /// </summary>
    public static class UserDefaults
    {
        public static string Get(string userId, string name)
        {
            using (var dataAccess = new DataAccess(UseDatabase.System))
            using (var command = dataAccess.CreateSqlCommand("select rtrim(zUserDefaultValue) as UserDefaultValue from de00490 where zUserID = @UserID and zUserDefaultType = @UserDefaultType;"))
            {
                command.AddString("@UserID", 15, userId ?? Dex.UserId);
                command.AddString("@UserDefaultType", 201, name);
                // ExecuteScalar gives null when no row matches, and the as cast turns a DBNull
                // value into null too, so a missing name and a null value look the same; rtrim
                // returns "abc  " as "abc".
                return command.ExecuteScalar() as string;
            }
        }

        public static void Save(string userId, string name, string value)
        {
            // Deleting first keeps a single row per user and name: an existing value is replaced,
            // and a first save only inserts.
            using (var dataAccess = new DataAccess(UseDatabase.System))
            using (var command = dataAccess.CreateSqlCommand("delete from de00490 where zUserID = @UserID and zUserDefaultType = @UserDefaultType; insert de00490 (zUserID, zUserDefaultType, zUserDefaultValue) values (@UserID, @UserDefaultType, @UserDefaultValue);"))
            {
                command.AddString("@UserID", 15, userId ?? Dex.UserId);
                command.AddString("@UserDefaultType", 201, name);
                command.AddString("@UserDefaultValue", 255, value);
                command.ExecuteNonQuery();
            }
        }
    }
}
