set @Success = 0;
begin try
    declare @Sql nvarchar(max) = N'alter database ' + quotename(@DatabaseName) + N' set multi_user;';
    exec (@Sql);
    set @Success = case when (select user_access_desc from sys.databases where name = @DatabaseName) = 'MULTI_USER' then 1 else 0 end;
end try
begin catch
    set @Success = 0;
end catch
