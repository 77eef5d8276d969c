-- Keeps everyone but administrators out of the database while tables are upgraded.
set @Success = 0;
begin try
    declare @Sql nvarchar(max) = N'alter database ' + quotename(@DatabaseName) + N' set restricted_user with rollback immediate;';
    exec (@Sql);
    set @Success = case when (select user_access_desc from sys.databases where name = @DatabaseName) = 'RESTRICTED_USER' then 1 else 0 end;
end try
begin catch
    set @Success = 0;
end catch
