-- Drops the function if it exists; @DropSuccess is 1 once it is gone and stays null when there was none.
if object_id(@ObjectName, 'TF') is not null
begin
    declare @Sql nvarchar(max) = N'drop function ' + quotename(@ObjectName) + N';';
    exec (@Sql);
    set @DropSuccess = case when object_id(@ObjectName, 'TF') is null then 1 else 0 end;
end
