-- The host's tables take no NULLs: every column without a default gets the empty value of its type.
set @Success = 0;
begin try
    declare @Sql nvarchar(max) = N'';
    select @Sql = @Sql + N'alter table ' + quotename(@TableSqlName) + N' add constraint ' + quotename('DF_' + @TableSqlName + '_' + c.name) + N' default ' +
        case when t.name in ('char', 'varchar', 'nchar', 'nvarchar', 'text') then N'''''' when t.name in ('datetime', 'date') then N'''19000101''' when t.name in ('binary', 'varbinary', 'image') then N'0x' else N'0' end +
        N' for ' + quotename(c.name) + N';'
    from sys.columns c join sys.types t on t.user_type_id = c.user_type_id
    where c.object_id = object_id(quotename(@TableSqlName), 'U') and c.default_object_id = 0 and c.is_identity = 0 and c.is_computed = 0;
    exec (@Sql);
    set @Success = 1;
end try
begin catch
    set @Success = 0;
end catch
