-- Ends every session of the reports login; @ReturnCode 0 when none is left.
set @ReturnCode = -1;
declare @Login sysname = @LoginNamePrefix + db_name();
declare @Sql nvarchar(max) = N'';
select @Sql = @Sql + N'kill ' + convert(nvarchar(10), session_id) + N';' from sys.dm_exec_sessions where login_name = @Login and session_id <> @@spid;
begin try
    exec (@Sql);
    set @ReturnCode = 0;
end try
begin catch
    set @ReturnCode = error_number();
end catch
