-- Removes the reports login's user from every database and, with @DropLogins, the login itself; @ReturnCode 0 when done.
set @ReturnCode = -1;
declare @Login sysname = @LoginNamePrefix + db_name();
declare @Name sysname, @Sql nvarchar(max);
begin try
    declare Databases cursor local fast_forward for select name from sys.databases where database_id > 4 and state_desc = 'ONLINE';
    open Databases;
    fetch next from Databases into @Name;
    while @@fetch_status = 0
    begin
        set @Sql = N'use ' + quotename(@Name) + N'; if database_principal_id(@Login) is not null exec (N''drop user '' + quotename(@Login));';
        exec sp_executesql @Sql, N'@Login sysname', @Login = @Login;
        fetch next from Databases into @Name;
    end
    close Databases;
    deallocate Databases;
    if @DropLogins = 1 and suser_id(@Login) is not null
    begin
        set @Sql = N'drop login ' + quotename(@Login);
        exec (@Sql);
    end
    set @ReturnCode = 0;
end try
begin catch
    set @ReturnCode = error_number();
end catch
