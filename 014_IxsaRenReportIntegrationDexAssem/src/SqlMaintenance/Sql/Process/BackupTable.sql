-- Copies the table's rows into a new backup table of the same columns.
set @Error = 0;
set @ErrorMessage = '';
begin try
    if object_id(quotename(@BackupTableSqlName), 'U') is not null
    begin
        set @Error = 1;
        set @ErrorMessage = 'Backup table already exists';
    end
    else
    begin
        declare @Sql nvarchar(max) = N'select * into ' + quotename(@BackupTableSqlName) + N' from ' + quotename(@TableSqlName) + N'; set @Count = @@rowcount;';
        exec sp_executesql @Sql, N'@Count int out', @Count = @BackupRecordCount out;
    end
end try
begin catch
    set @Error = 1;
    set @ErrorMessage = left(error_message(), 128);
end catch
