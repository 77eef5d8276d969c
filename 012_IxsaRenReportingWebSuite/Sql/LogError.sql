-- One row of the error log (de00990) of the system database.
insert [dbo].[de00990] (zErrorNumber, zDatabaseName, zUserID, zTableName, zKeyFieldValue1, zKeyFieldValue2, zLocation, zOperation, zErrorValue, zWindowName, zErrorComment, zErrorDate)
select isnull(max(zErrorNumber), 0) % 32767 + 1, db_name(), isnull(@UserID, ''), '', '', '', left(isnull(@ErrorCategory, ''), 80), left(@ProductName, 30), @ErrorValue % 32768, @AssemblyFileVersion + ' (' + @AssemblyProductVersion + ')', isnull(@ErrorMessage, ''), getdate()
from [dbo].[de00990];
