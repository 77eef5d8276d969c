-- Drops the procedure if it exists; @DropSuccess is 1 once it is gone and stays null when there was none.
if object_id(@ObjectName, 'P') is not null
begin
    declare @Sql nvarchar(max) = N'drop procedure ' + quotename(@ObjectName) + N';';
    exec (@Sql);
    set @DropSuccess = case when object_id(@ObjectName, 'P') is null then 1 else 0 end;
end
