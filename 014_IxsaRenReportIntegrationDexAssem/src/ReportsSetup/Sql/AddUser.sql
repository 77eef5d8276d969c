-- Makes the reports login a reader of one database; @ReturnCode 0 when done.
set @ReturnCode = -1;
declare @Login sysname = @LoginNamePrefix + db_name();
begin try
    declare @Sql nvarchar(max) = N'use ' + quotename(@DatabaseName) + N';
        if database_principal_id(@Login) is null exec (N''create user '' + quotename(@Login) + N'' for login '' + quotename(@Login));
        exec sp_addrolemember ''db_datareader'', @Login;';
    exec sp_executesql @Sql, N'@Login sysname', @Login = @Login;
    set @ReturnCode = 0;
end try
begin catch
    set @ReturnCode = error_number();
end catch
